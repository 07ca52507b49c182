/*
 * Reads the device identifiers and writes the serial and client numbers together. A read
 * subscribes to IdentifiersRead and a write subscribes to ClientNumberReadOrWritten. Each handler
 * unsubscribes itself on the first reply and forwards it to OnReadParameter or OnWriteParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Services
{
    public class IdentifierService : BaseService<IdentifierModel, ResponseEventArgs>
    {
        public IdentifierService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {           
            ElfController.IdentifiersRead -= ElfController_IdentifiersRead;
            ElfController.IdentifiersRead += ElfController_IdentifiersRead;
            ElfController.ReadIdentifiers();
        }

        protected override void OnWriteDevice(IdentifierModel model)
        {
            ElfController.ClientNumberReadOrWritten -= ElfController_ClientNumberWritten;
            // The write listens on ClientNumberReadOrWritten, so the first reply raised on that
            // event completes it.
            ElfController.ClientNumberReadOrWritten += ElfController_ClientNumberWritten;

            if (!ElfController.IsConnected)
                ElfController.Connect();
            // Both SerialNumber and ClientNumber are unwrapped with .Value, so each must hold a
            // value.
            ElfController.WriteClientNumber(model.SerialNumber.Value, model.ClientNumber.Value);
        }

        private void ElfController_IdentifiersRead(object sender, IdentifiersReadEventArgs e)
        {
            ElfController.IdentifiersRead -= ElfController_IdentifiersRead;
            OnReadParameter(e);
        }

        private void ElfController_ClientNumberWritten(object sender, ResponseEventArgs e)
        {
            ElfController.ClientNumberReadOrWritten -= ElfController_ClientNumberWritten;
            OnWriteParameter(e);
        }
    }
}
