/*
 * Reads the device's global register with a one-shot handler that forwards the reply to
 * OnReadParameter. Dispose also removes the handler, so an unanswered read does not leave this
 * service subscribed to the controller.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Services
{
    public class ReadGlobalRegisterService : BaseService
    {
        public ReadGlobalRegisterService(ElfController elfController) : base(elfController)
        {
        }

        public override void Dispose()
        {
            ElfController.GlobalRegisterRead -= ElfController_GlobalRegisterRead;
            base.Dispose();
        }

        protected override void OnReadDevice()
        {
            // Removing before adding keeps a single subscription when a read is repeated before
            // its reply arrives.
            ElfController.GlobalRegisterRead -= ElfController_GlobalRegisterRead;
            ElfController.GlobalRegisterRead += ElfController_GlobalRegisterRead;
            ElfController.ReadGlobalRegister();
        }

        private void ElfController_GlobalRegisterRead(object sender, GlobalRegisterReadEventArgs e)
        {
            ElfController.GlobalRegisterRead -= ElfController_GlobalRegisterRead;
            OnReadParameter(e);
        }
    }
}
