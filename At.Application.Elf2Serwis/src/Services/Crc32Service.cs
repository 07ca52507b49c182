/*
 * Reads the program CRC32 from the device on request and forwards the single reply to
 * OnReadParameter, detaching the handler as soon as it fires.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class Crc32Service : BaseService
    {
        public Crc32Service(ElfController elfController) : base(elfController)
        {
        }

        private void ElfController_ProgramCrc32Read(object sender, ProgramCrc32ReadEventArgs e)
        {
            ElfController.ProgramCrc32Read -= ElfController_ProgramCrc32Read;
            OnReadParameter(e);
        }

        protected override void OnReadDevice()
        {
            // Remove-then-add leaves one subscription however often a read is started.
            ElfController.ProgramCrc32Read -= ElfController_ProgramCrc32Read;
            ElfController.ProgramCrc32Read += ElfController_ProgramCrc32Read;
            ElfController.ReadCrc32();
        }
    }
}
