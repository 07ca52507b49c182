/*
 * Reads the critical event thresholds from the device. OnReadDevice subscribes a one-shot handler
 * and asks the controller for the thresholds, and the handler forwards the reply to
 * OnReadParameter.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;


namespace At.Application.Elf2Serwis.Services
{
    public class CriticalThresholdsService : BaseService<CriticalThresholdsModel, ResponseEventArgs>
    {
        public CriticalThresholdsService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            // Remove-then-add keeps a single handler even when reads are started repeatedly.
            ElfController.CriticalEventThresholdRead -= ElfController_CriticalThresholdsRead;
            ElfController.CriticalEventThresholdRead += ElfController_CriticalThresholdsRead;
            ElfController.ReadCriticalEventThreshold();
        }

        private void ElfController_CriticalThresholdsRead(object sender, CriticalEventThresholdReadEventArgs e)
        {
            // Detached before forwarding, so only the first reply per read is passed on.
            ElfController.CriticalEventThresholdRead -= ElfController_CriticalThresholdsRead;
            OnReadParameter(e);
        }

        protected override void OnWriteDevice(CriticalThresholdsModel model)
        {
        }
    }
}
