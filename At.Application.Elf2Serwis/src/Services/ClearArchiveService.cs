/*
 * Clears the device's archives as a write operation; reading does nothing. The write calls
 * ConfigController, attaches a one-shot handler for the clear reply, connects if needed and then
 * sends the clear command. The reply reaches OnWriteParameter.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;


namespace At.Application.Elf2Serwis.Services
{
    public class ClearArchiveService : BaseService<ArchivesConfigModel, ResponseEventArgs>
    {
        public ClearArchiveService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            
        }

        protected override void OnWriteDevice(ArchivesConfigModel model)
        {
            ConfigController();
            ElfController.ArchivesCleared -= ElfController_ArchivesCleared;
            ElfController.ArchivesCleared += ElfController_ArchivesCleared;
            if (!ElfController.IsConnected)
                ElfController.Connect();
            ElfController.ClearArchives(false);
        }

        private void ElfController_ArchivesCleared(object sender, ResponseEventArgs e)
        {
            // Detaching here keeps each clear request paired with one reply.
            ElfController.ArchivesCleared -= ElfController_ArchivesCleared;
            OnWriteParameter(e);
        }
    }
}
