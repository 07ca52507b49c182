/*
 * Provides the network number toolbar panel and its view model. It mirrors the customer number
 * panel, with a byte NetworkNumber in place of the customer number. The view model reads the
 * device into its model on a background thread while the heat meter manager is in the
 * ReadByFactoryNumber state. It writes the model back only when it is valid. The control hosts the
 * view model as DataContext and disables itself during frame edit mode.
 */
using System;
using System.Windows.Controls;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using At.Application.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public partial class SideNetworkNumberControl : SubContent
    {
        public override string Title { get; } = LanguageManager.Current.GetString("Label_NetworkNumberOptions");

        public SideNetworkNumberViewModel ViewModel
        {
            get { return (SideNetworkNumberViewModel)DataContext; }
            private set { DataContext = value; }
        }

        public SideNetworkNumberControl()
        {
            InitializeComponent();
            ViewModel = new SideNetworkNumberViewModel();

            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        protected override void OnDispose()
        {
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            ViewModel?.Cleanup();
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameeditcontrol, bool iseditmode)
        {
            IsEnabled = !iseditmode;
        }
    }

    public class SideNetworkNumberViewModel : SideSerialNumberViewModel<SideNetworkNumberModel>
    {
        /// <summary>
        /// A byte, so the editable range is 0 to 255; any narrower limit is left to the model's
        /// IsValid.
        /// </summary>
        public byte NetworkNumber
        {
            get { return _model.NetworkNumber; }
            set
            {
                if (value == _model.NetworkNumber)
                    return;
                _model.NetworkNumber = value;
                RaisePropertyChanged(nameof(NetworkNumber));
            }
        }

        protected override void ReadCommand()
        {
            // Returns without starting a thread when the connection settings check fails.
            if (!HeatMeterManager.Current.CheckConnectionSettings())
                return;

            new Thread(() =>
            {
                HeatMeterManager.Current.State = HeatMeterManagerState.ReadByFactoryNumber;
                // Wait rethrows a failure from ReadDevice as an AggregateException. Only the inner
                // exception's message is shown, and a missing inner exception gives a null
                // message.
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
                    // Runs after success or failure, so the binding picks up whatever value the
                    // model now holds, and then the manager goes back to Waiting.
                    RaisePropertyChanged(nameof(NetworkNumber));
                    HeatMeterManager.Current.State = HeatMeterManagerState.Waiting;
                }
            }).Start();
        }

        protected override void WriteCommand()
        {
            // The write is fire-and-forget: nothing here waits for or reports its result.
            if (_model.IsValid)
            {
                new Thread(() => HeatMeterManager.Current.WriteByFactoryNumber(_model)).Start();
            }
        }
    }
}
