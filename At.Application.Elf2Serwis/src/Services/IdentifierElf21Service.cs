/*
 * Reads the device's full serial number and writes its client number. Each request attaches a
 * handler to the matching controller event; the handler detaches itself on the first reply and
 * forwards it to OnReadParameter or OnWriteParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Services
{
    public class IdentifierElf21Service : BaseService<IdentifierElf21Model, ResponseEventArgs>
    {
        public IdentifierElf21Service(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            ElfController.FullSnRead -= ElfController_IdentifiersElf21Read;
            ElfController.FullSnRead += ElfController_IdentifiersElf21Read;
            ElfController.ReadFullSn();
        }

        protected override void OnWriteDevice(IdentifierElf21Model model)
        {
            ElfController.ClientNumberWritten -= ElfController_ClientNumberWritten;
            ElfController.ClientNumberWritten += ElfController_ClientNumberWritten;

            // A write opens the connection if it is down; the read path does not do this.
            if (!ElfController.IsConnected)
                ElfController.Connect();

            // ClientNumber is unwrapped with .Value, so the model must hold a client number.
            ElfController.WriteClientNumber(model.ClientNumber.Value);
        }

        private void ElfController_IdentifiersElf21Read(object sender, FullSnReadEventArgs e)
        {
            ElfController.FullSnRead -= ElfController_IdentifiersElf21Read;
            OnReadParameter(e);
        }

        private void ElfController_ClientNumberWritten(object sender, ResponseEventArgs e)
        {
            ElfController.ClientNumberWritten -= ElfController_ClientNumberWritten;
            OnWriteParameter(e);
        }
    }
}
