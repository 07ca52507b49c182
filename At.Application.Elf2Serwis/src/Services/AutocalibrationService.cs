/*
 * Reads and writes a device's autocalibration values (Ref1, Ref2, Ca, Cb) through the shared
 * controller and passes replies to the base service through OnReadParameter and OnWriteParameter.
 * Each request attaches a one-shot handler that detaches itself when the reply arrives. Writing
 * blocks the caller until the written-handler reports success or the configured response timeout
 * passes.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using Elf2.Core;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using System;

namespace At.Application.Elf2Serwis.Services
{
    public class AutocalibrationService : BaseService<RegulationSegmentModel, ResponseEventArgs>
    {
        bool _wasWriten;
        public AutocalibrationService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            // Removing the handler before adding it keeps at most one subscription, so repeated
            // reads don't deliver the same reply twice.
            ElfController.AutocalibrationRead -= ElfController_AutocalibrationRead;
            ElfController.AutocalibrationRead += ElfController_AutocalibrationRead;
            ElfController.ReadAutocalibration();
        }

        protected override void OnWriteDevice(RegulationSegmentModel model)
        {
            _wasWriten = false;
            ElfController.AutocalibrationWritten -= ElfController_AutocalibrationWritten;
            ElfController.AutocalibrationWritten += ElfController_AutocalibrationWritten;
            if (ElfController.WriteAutocalibration(model.Ref1, model.Ref2, model.Ca, model.Cb, false))
            {
                var startTime = DateTime.Now;
                var delay = CommunicationManager.Current.ResponseTimeout;
                // Spins without sleeping until the handler sets _wasWriten; a reply with an error
                // code leaves the flag false, so the loop then ends only by timing out and
                // throwing.
                while (!_wasWriten)
                    if (DateTime.Now.Subtract(startTime).TotalMilliseconds > delay)
                        throw new Exception(LanguageManager.Current.GetString("Exception_SaveError"));
            }
            else
                throw new Exception(LanguageManager.Current.GetString("Exception_SaveError"));
        }

        private void ElfController_AutocalibrationRead(object sender, AutocalibrationReadEventArgs e)
        {
            ElfController.AutocalibrationRead -= ElfController_AutocalibrationRead;
            OnReadParameter(e);
        }

        private void ElfController_AutocalibrationWritten(object sender, ResponseEventArgs e)
        {
            ElfController.AutocalibrationWritten -= ElfController_AutocalibrationWritten;
            if (e.ErrorCode == ErrorCodes.NoError)
                _wasWriten = true;

            OnWriteParameter(e);
        }
    }


}
