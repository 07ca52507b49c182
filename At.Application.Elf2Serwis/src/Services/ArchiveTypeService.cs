/*
 * Reads and writes the device's last-archive type setting through the controller. Each request
 * gets one self-removing handler that forwards the reply to OnReadParameter or OnWriteParameter.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;


namespace At.Application.Elf2Serwis.Services
{
    public class ArchiveTypeService : BaseService<LastArchiveModel, ResponseEventArgs>
    {
        public ArchiveTypeService(ElfController elfController) : base(elfController)
        {
        }

        private void ElfController_ArchiveTypeRead(object sender, LastArchivLastReadEventArgs e)
        {
            ElfController.LastArchivLastRead -= ElfController_ArchiveTypeRead;
            OnReadParameter(e);
        }
        private void ElfController_ArchiveTypeWrite(object sender, ResponseEventArgs e)
        {
            ElfController.LastArchivLastWritten -= ElfController_ArchiveTypeWrite;
            OnWriteParameter(e);
        }

        protected override void OnReadDevice()
        {
            ElfController.LastArchivLastRead -= ElfController_ArchiveTypeRead;
            ElfController.LastArchivLastRead += ElfController_ArchiveTypeRead;
            ElfController.ReadLastArchivLast();
        }

        protected override void OnWriteDevice(LastArchiveModel model)
        {
            // The handler is attached before connecting and writing, so the reply to this write
            // cannot arrive before there is a handler for it.
            ElfController.LastArchivLastWritten -= ElfController_ArchiveTypeWrite;
            ElfController.LastArchivLastWritten += ElfController_ArchiveTypeWrite;
            if (!ElfController.IsConnected)
                ElfController.Connect();
            // The model's archive type is passed by its numeric value, so the two enums must share
            // values; the byte cast keeps only the low eight bits.
            ElfController.WriteLastArchivLast((AT.Protocols.Pt012018.Enums.LastArchivType)(byte)(int)model.ArchiveType);
        }
    }
}
