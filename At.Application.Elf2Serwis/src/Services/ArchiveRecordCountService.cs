/*
 * Reads the archive record counts from the device once per request and hands the controller's
 * reply to OnReadParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;


namespace At.Application.Elf2Serwis.Services
{
    public class ArchiveRecordCountService : BaseService
    {
        public ArchiveRecordCountService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            // Removing before adding leaves one subscription even if a read is started again
            // before the previous reply arrives.
            ElfController.ArchiveRecordCountRead -= ElfController_ArchiveRecordCountRead;
            ElfController.ArchiveRecordCountRead += ElfController_ArchiveRecordCountRead;
            ElfController.ReadArchiveRecordCount();
        }

        private void ElfController_ArchiveRecordCountRead(object sender, ArchiveRecordCountReadEventArgs e)
        {
            ElfController.ArchiveRecordCountRead -= ElfController_ArchiveRecordCountRead;
            OnReadParameter(e);
        }
    }
}
