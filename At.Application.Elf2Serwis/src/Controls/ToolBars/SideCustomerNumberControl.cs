/*
 * Provides the customer number toolbar panel and its view model. SideCustomerNumberViewModel adds
 * CustomerNumber to the shared serial-number base and implements the read and write commands. A
 * read has the serial number service read the device into the model on a background thread. A
 * write sends the model to the heat meter manager only when it is valid. The control sets this
 * view model as DataContext and disables itself during frame edit mode.
 */
using System;
using System.Windows.Controls;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public partial class SideCustomerNumberControl : SubContent
    {
        public override string Title { get; } = LanguageManager.Current.GetString("Label_CustomerNumberOptions");

        public SideCustomerNumberViewModel ViewModel
        {
            get { return (SideCustomerNumberViewModel) DataContext; }
            private set { DataContext = value; }
        }

        public SideCustomerNumberControl()
        {
            InitializeComponent();
            ViewModel = new SideCustomerNumberViewModel();

            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        protected override void OnDispose()
        {
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            ViewModel?.Cleanup();
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            IsEnabled = !isEditMode;
        }
    }


    public class SideCustomerNumberViewModel : SideSerialNumberViewModel<SideCustomerkNumberModel>
    {
        public uint CustomerNumber
        {
            get { return _model.CustomerNumber; }
            set
            {
                if (value.Equals(_model.CustomerNumber))
                    return;
                _model.CustomerNumber = value;
                RaisePropertyChanged(nameof(CustomerNumber));
            }
        }

        /// <summary>
        /// Connection settings are checked on the calling thread, and a failed check starts
        /// nothing. During the read the manager state is ReadByFactoryNumber, and it is returned to
        /// Waiting whatever the outcome.
        /// </summary>
        protected override void ReadCommand()
        {
            if (!HeatMeterManager.Current.CheckConnectionSettings())
                return;

            new Thread(() =>
            {
                HeatMeterManager.Current.State = HeatMeterManagerState.ReadByFactoryNumber;
                // ReadDevice runs on a task, so its exception arrives from Wait wrapped in an
                // AggregateException. The inner exception's message is what the alert shows.
                var task = Task.Factory.StartNew(() => { HeatMeterManager.Current.SerialNumberService.ReadDevice(_model); });
                try
                {
                    task.Wait();
                }
                catch (AggregateException e)
                {
                    DialogManager.Current.OnShowAlert(e.InnerException?.Message,
                        LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
                finally
                {
                    // Raised in finally so the binding re-reads CustomerNumber from the model
                    // after a success or a failure.
                    RaisePropertyChanged(nameof(CustomerNumber));
                    HeatMeterManager.Current.State = HeatMeterManagerState.Waiting;
                }
            }).Start();
        }

        /// <summary>
        /// An invalid model does nothing. A valid one is written on a new thread, and nothing here
        /// waits for the result.
        /// </summary>
        protected override void WriteCommand()
        {
            if (_model.IsValid)
            {
                new Thread(() => { HeatMeterManager.Current.WriteByFactoryNumber(_model); }).Start();
            }
        }
    }
}
