/*
 * Reads and writes the device's configuration of four pulse inputs through the shared
 * ElfController. A read subscribes a one-shot handler, requests the configuration and passes the
 * reply to OnReadParameter. A write turns each of the four input models into a
 * PulseInputConfiguration and sends all four in one call. It then blocks the calling thread,
 * polling _wasWritten until the written handler sets it or the timeout passes. Both handlers
 * unsubscribe themselves on their first reply.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Interfaces;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using System;
using System.Threading;

namespace At.Application.Elf2Serwis.Services
{
    public class EntryImpulsService : BaseService<EntryImpulsModel, ResponseEventArgs>
    {
        #region  [Fields]

        /// <summary>
        /// Set by the written handler and polled by WriteEntryImpulse; cleared before every write
        /// so that a reply to an earlier write cannot end the new wait.
        /// </summary>
        private bool _wasWritten;
        private bool _wasReset;

        #endregion

        #region [Constructor]

        public EntryImpulsService(ElfController elfController) : base(elfController)
        {
        }

        #endregion

        #region [Methods] 

        protected override void OnReadDevice()
        {
            // Removing before adding leaves a single subscription even when a previous read never
            // got its reply.
            ElfController.PulseInputConfigurationRead -= ElfController_PulseInputConfigurationRead;
            ElfController.PulseInputConfigurationRead += ElfController_PulseInputConfigurationRead;
            ElfController.ReadPulseInputConfiguration();
        }

        protected override void OnWriteDevice(EntryImpulsModel model)
        {          
            WriteEntryImpulse(model);
        }

        private void WriteEntryImpulse(EntryImpulsModel model)
        {
            _wasWritten = false;
            ElfController.PulseInputConfigurationWritten -= ElfController_PulseInputConfigurationWritten;
            ElfController.PulseInputConfigurationWritten += ElfController_PulseInputConfigurationWritten;

            // A false return means the request was not sent, so the method fails at once instead
            // of waiting for a reply that cannot come.
            if (ElfController.WritePulseInputConfiguration(GetPulseInputConfiguration(model.ImpulsOne), GetPulseInputConfiguration(model.ImpulsTwo), GetPulseInputConfiguration(model.ImpulsThree), GetPulseInputConfiguration(model.ImpulsFour)))
            {
                var prevTime = DateTime.Now;
                // The timeout is compared with elapsed milliseconds; for example, a
                // ResponseTimeout of 500 makes the loop give up once more than 1000 ms have
                // passed.
                var timeout = CommunicationManager.Current.ResponseTimeout * 2;

                while (!_wasWritten)
                {
                    if (DateTime.Now.Subtract(prevTime).TotalMilliseconds > timeout)
                        throw new Exception(Languages.LanguageManager.Current.GetString("Exception_SaveError", false));

                    // Sleeps twice the sending interval between checks; the flag is set from the
                    // event handler, not from this loop.
                    Thread.Sleep((int)(CommunicationManager.Current.SendingInterval) * 2);
                }
            }
            else
                throw new Exception(Languages.LanguageManager.Current.GetString("Exception_SaveError", false));     
        }

        #endregion

        #region [Events] 

        private void ElfController_PulseInputConfigurationRead(object sender, PulseInputConfigurationReadEventArgs e)
        {
            ElfController.PulseInputConfigurationRead -= ElfController_PulseInputConfigurationRead;
            OnReadParameter(e);
        }

        private PulseInputConfiguration GetPulseInputConfiguration(IEntryPulsInputModel impulsOne)
        {
            // An inactive input ignores its unit, exponent, divisor and weight and is sent as a
            // disabled, all-zero configuration.
            if (impulsOne.State == State.InActiv)
                return GetInactiveImpulse();

            Int6 powerOfTen;

            // Maps the enum to its signed exponent, so PowerOfTen.MinusTwo becomes -2; any value
            // outside MinusThree to Three throws.
            switch (impulsOne.PowerOfTen)
            {
                case PowerOfTen.MinusThree:
                    powerOfTen = -3;
                    break;
                case PowerOfTen.MinusTwo:
                    powerOfTen = -2;
                    break;
                case PowerOfTen.MinusOne:
                    powerOfTen = -1;
                    break;
                case PowerOfTen.Zero:
                    powerOfTen = 0;
                    break;
                case PowerOfTen.One:
                    powerOfTen = 1;
                    break;
                case PowerOfTen.Two:
                    powerOfTen = 2;
                    break;
                case PowerOfTen.Three:
                    powerOfTen = 3;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(impulsOne.PowerOfTen));
            }

            // The unit enum is cast through Byte onto PulseInputUnits, so both enums must use the
            // same numeric values.
            return new PulseInputConfiguration(true, (PulseInputUnits)(Byte)impulsOne.Unit, powerOfTen, impulsOne.PulseInput.PulseDivisor, impulsOne.PulseInput.PulseWeight);

        }

        private static PulseInputConfiguration GetInactiveImpulse()
        {
            return new PulseInputConfiguration(false, 0, 0, 0, 0);
        }

        private void ElfController_PulseInputConfigurationWritten(object sender, ResponseEventArgs e)
        {
            // Unsubscribing before passing on the result keeps later replies from reaching this
            // service.
            ElfController.PulseInputConfigurationWritten -= ElfController_PulseInputConfigurationWritten;
            _wasWritten = true;
            OnWriteParameter(e);
        }

        #endregion
    }
}
