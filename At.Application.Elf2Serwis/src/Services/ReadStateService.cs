using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytu stanu urządzenia
    /// </summary>
    public class ReadStateService : BaseService
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ReadStateService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.StateRead -= ElfController_StateRead;
            ElfController.StateRead += ElfController_StateRead;
            ElfController.ReadState();
        }

        /// <summary>
        /// Obsłużenie zdarzenia Stan jest odczytana
        /// </summary>
        /// <param name="sender">Podmiot wysyłający zdarzenie</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_StateRead(object sender, StateReadEventArgs e)
        {
            ElfController.StateRead -= ElfController_StateRead;
            OnReadParameter(e);
        }
    }
}
