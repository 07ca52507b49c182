/*
 * Reads the device's program CRC through the shared controller and forwards the reply event to the
 * base service's OnReadParameter.
 */
using At.Application.Elf2Serwis.Languages;
using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class CrcService : BaseService
    {
        public CrcService(ElfController elfController) : base(elfController)
        {
        }

        private void ElfController_ProgramCrcRead(object sender, ProgramCrcReadEventArgs e)
        {
            ElfController.ProgramCrcRead -= ElfController_ProgramCrcRead;
            OnReadParameter(e);
        }

        protected override void OnReadDevice()
        {
            // Removing first stops a second read from attaching the handler twice, and the handler
            // detaches itself after one reply.
            ElfController.ProgramCrcRead -= ElfController_ProgramCrcRead;
            ElfController.ProgramCrcRead += ElfController_ProgramCrcRead;
            ElfController.ReadCrc();
        }
    }

  
}
