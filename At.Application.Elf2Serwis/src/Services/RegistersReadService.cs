using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Serwis do odczytu rejestrów
    /// </summary>
    public class RegistersReadService : BaseService
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler ELF2</param>
        public RegistersReadService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.RegistersRead -= ElfController_RegistersRead;
            ElfController.RegistersRead += ElfController_RegistersRead;
            ElfController.ReadRegisters();
        }

        /// <summary>
        /// Obsłużenie zdarzenia informującego o odczytaniu rejestrów
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_RegistersRead(object sender, RegistersReadEventArgs e)
        {
            ElfController.RegistersRead -= ElfController_RegistersRead;
            OnReadParameter(e);
        }
    }
}
