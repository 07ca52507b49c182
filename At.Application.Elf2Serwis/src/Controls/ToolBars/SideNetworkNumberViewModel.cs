/*
 * Adds a network number to the serial-number side panel. A read runs on a new thread: it sets the
 * manager state, waits for the read by serial number on a task, shows any failure in an alert, and
 * in every case refreshes NetworkNumber and sets the state back to Waiting. A write starts a
 * thread only when the model is valid.
 */
using System;
using System.Text;
using GalaSoft.MvvmLight;
using At.Application.Elf2Serwis.Models;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using System.Threading;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public class SideNetworkNumberViewModel: SideSerialNumberViewModel<SideNetworkNumberModel>
    {

        #region Properites

        /// <summary>
        /// Stored in the model that is passed to the manager, so a value filled in by a read
        /// appears after the refresh in the finally block.
        /// </summary>
        public byte NetworkNumber
        {
            get
            {
                return _model.NetworkNumber;
            }
            set
            {
                if (value == _model.NetworkNumber)
                {
                    return;
                }

                _model.NetworkNumber = value;
                RaisePropertyChanged("NetworkNumber");

            }
        }

        #endregion


        #region Methods

        protected override void ReadCommand()
        {
            new Thread(() =>
            {
                HeatMeterManager.Current.State = HeatMeterManagerState.ReadByFactoryNumber;
                var task = Task.Factory.StartNew(() => HeatMeterManager.Current.ReadBySerialNumber(_model));

                try
                {
                    // Wait wraps a failure in AggregateException, and the alert shows the inner
                    // exception's message.
                    task.Wait();
                }
                catch (AggregateException ex)
                {
                    DialogManager.Current.OnShowAlert(ex.InnerException?.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
                finally
                {
                    this.RaisePropertyChanged("NetworkNumber");
                    HeatMeterManager.Current.State = HeatMeterManagerState.Waiting;
                }

            }).Start();
        }

        protected override void WriteCommand()
        {
            // An invalid model does nothing and shows no message.
            if (_model.IsValid)
            {
                new Thread(() =>
                {
                    HeatMeterManager.Current.WriteByFactoryNumber(_model);

                }).Start();
            }
        }
        #endregion

    }
}
