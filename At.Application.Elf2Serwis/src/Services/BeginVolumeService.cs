/*
 * Writes a begin-volume model to the device as a chain of separate requests: an optional
 * volume-and-energy reset, an optional work time reset, then up to four pulse-input volumes. Each
 * step attaches one shared handler to the matching controller event, sends, and polls a flag until
 * the reply comes or the response timeout passes. A counter set up front holds how many replies
 * are still due. The handler decrements it, remembers an error, and reports the result once it
 * reaches zero. Reading is not supported.
 */
using AT.Protocols.Pt012018.Enums;

using System;
using System.Threading;
using System.Windows;

using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do napisania wolumenu
    /// </summary>
    public class BeginVolumeService : BaseService<BeginVolumeModel, ResponseEventArgs>
    {
        /// <summary>
        /// Set by the reply handler and polled by the wait loops; cleared before each send.
        /// </summary>
        private bool _wasWritten;
        /// <summary>
        /// Replies still expected for the current write, counted by CountNotNull and decremented by
        /// the handler.
        /// </summary>
        private byte _notNullCounter;
        private BeginVolumeModel _currentModel;
        /// <summary>
        /// Most recent reply carrying an error; reported instead of the closing reply.
        /// </summary>
        private ResponseEventArgs _failure;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public BeginVolumeService(ElfController elfController)
            : base(elfController) { }

        private void ResetWorkTime()
        {
            _wasWritten = false;
            // Removing before adding keeps at most one subscription.
            ElfController.WorkTimeReset -= ElfController_VolumeValueWritten;
            ElfController.WorkTimeReset += ElfController_VolumeValueWritten;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            // The wait happens only when the request was sent; on false this step's count stays,
            // and OnWriteDevice then reports that no data was received.
            if (ElfController.ResetWorkTime(false))
            {
                DateTime currentTime = DateTime.Now;
                uint timeout = CommunicationManager.Current.ResponseTimeout;
                while (!_wasWritten)
                {
                    // The timeout is in milliseconds, e.g. 3000 with a 100 ms sending interval
                    // allows about 30 polls.
                    if (DateTime.Now.Subtract(currentTime).TotalMilliseconds > timeout)
                    {
                        break;
                    }

                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                }
            }

            // Detached after waiting, so a reply that comes after the timeout is not handled here.
            ElfController.WorkTimeReset -= ElfController_VolumeValueWritten;
        }

        private void ResetVolume()
        {
            _wasWritten = false;
            ElfController.VolumeAndEnergyReset -= ElfController_VolumeValueWritten;
            ElfController.VolumeAndEnergyReset += ElfController_VolumeValueWritten;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            if (ElfController.ResetVolumeAndEnergy(false))
            {
                DateTime currentTime = DateTime.Now;
                uint timeout = CommunicationManager.Current.ResponseTimeout;
                while (!_wasWritten)
                {
                    if (DateTime.Now.Subtract(currentTime).TotalMilliseconds > timeout)
                    {
                        break;
                    }

                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                }


            }
            ElfController.VolumeAndEnergyReset -= ElfController_VolumeValueWritten;
        }

        private void CountNotNull()
        {
            // One count per step that OnWriteDevice will run, under the same conditions, e.g.
            // ResetVolume with VolumeOne and VolumeThree gives 3.
            if (_currentModel.ResetVolume) _notNullCounter++;
            if (_currentModel.ResetWorkTiem) _notNullCounter++;
            if (_currentModel.VolumeOne.HasValue)
                _notNullCounter++;
            if (_currentModel.VolumeTwo.HasValue)
                _notNullCounter++;
            if (_currentModel.VolumeThree.HasValue)
                _notNullCounter++;
            if (_currentModel.VolumeFour.HasValue)
                _notNullCounter++;
        }

        private void WriteVolume(VolumeRegisters registers, decimal value)
        {
            _wasWritten = false;
            ElfController.VolumeValueWritten -= ElfController_VolumeValueWritten;
            ElfController.VolumeValueWritten += ElfController_VolumeValueWritten;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            // Sets bit 7 of the register byte (OR 0x80). The decimal-to-uint cast drops fractions
            // (12.9 gives 12) and throws OverflowException for negative values, which
            // WriteDevice's catch shows as an alert.
            if (ElfController.WriteVolume((VolumeRegisters)((byte)((byte)registers | (1 << 7))), (uint)value))
            {
                DateTime currentTime = DateTime.Now;
                uint timeout = CommunicationManager.Current.ResponseTimeout;
                while (!_wasWritten)
                {
                    if (DateTime.Now.Subtract(currentTime).TotalMilliseconds > timeout)
                    {
                        break;
                    }

                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                }
            }
            ElfController.VolumeValueWritten -= ElfController_VolumeValueWritten;
        }

        private void ElfController_VolumeValueWritten(object sender, ResponseEventArgs e)
        {
            // One handler serves all three events, so it detaches from each of them; only one is
            // attached at a time.
            _notNullCounter--;
            ElfController.VolumeAndEnergyReset -= ElfController_VolumeValueWritten;
            ElfController.WorkTimeReset -= ElfController_VolumeValueWritten;
            ElfController.VolumeValueWritten -= ElfController_VolumeValueWritten;
            _wasWritten = true;
            // A later error replaces an earlier one.
            if (e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError) _failure = e;
            // With a count of 2, a failed first reply leaves 1 and is stored; a good second reply
            // leaves 0, and the stored failure is what gets reported.
            if (_notNullCounter == 0) OnWriteParameter(_failure ?? e);
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            // Only writes are supported; a ReadDevice call ends in an alert from the base class
            // catch.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Zapis parametrów
        /// </summary>
        /// <param name="model">Model do zapisu</param>
        protected override void OnWriteDevice(BeginVolumeModel model)
        {
            // Per-call state, cleared so a previous write's count or error does not carry over.
            _notNullCounter = 0;
            _failure = null;
            _currentModel = model;
            CountNotNull();
            if (model.ResetVolume)
            {
                // Each request is preceded by a pause of one sending interval.
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                ResetVolume();
            }
            if (model.ResetWorkTiem)
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                ResetWorkTime();
            }
            if (model.VolumeOne.HasValue)
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                WriteVolume(VolumeRegisters.PulseInput1, (decimal)model.VolumeOne.Value);
            }
            if (model.VolumeTwo.HasValue)
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                WriteVolume(VolumeRegisters.PulseInput2, (decimal)model.VolumeTwo.Value);
            }
            if (model.VolumeThree.HasValue)
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                WriteVolume(VolumeRegisters.PulseInput3, (decimal)model.VolumeThree.Value);
            }
            if (model.VolumeFour.HasValue)
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                WriteVolume(VolumeRegisters.PulseInput4, (decimal)model.VolumeFour.Value);
            }

            // The WPF application-wide property is true only when no step failed and every reply
            // arrived. With nothing selected the count is 0, this is true, and no WriteParameter
            // event is raised.
            System.Windows.Application.Current.Properties["BeginVolumeWritten"] = _failure == null && _notNullCounter == 0;
            // A write that was not sent or not answered leaves the count above zero.
            if (_notNullCounter != 0) OnWriteParameter(new ResponseEventArgs(AT.Protocols.Pt012018.ErrorCodes.DataNotRecievedFromDevice, null));
        }
    }
}
