/*
 * Reads diagnostic data from the device through the shared controller and hands the reply event to
 * the base service's OnReadParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class VolumeDiagnosticDataService : BaseService
    {
        public VolumeDiagnosticDataService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            ElfController.DiagnosticDataRead -= ElfController_DiagnosticDataRead;
            ElfController.DiagnosticDataRead += ElfController_DiagnosticDataRead;
            ElfController.ReadDiagnosticData();
        }

        private void ElfController_DiagnosticDataRead(object sender, DiagnosticDataReadEventArgs e)
        {
            // Detaching inside the handler makes each subscription serve exactly one reply, and
            // removing it before adding in OnReadDevice prevents duplicate handlers.
            ElfController.DiagnosticDataRead -= ElfController_DiagnosticDataRead;
            OnReadParameter(e);
        }
    }
}
