using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytania rozmiaru dziennika
    /// </summary>
    public class ReadLogsSizeService : BaseService
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ReadLogsSizeService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.LogSizeRead -= ElfController_LogSizeRead;
            ElfController.LogSizeRead += ElfController_LogSizeRead;
            ElfController.ReadLogSize();
        }

        /// <summary>
        /// Obsłużenie zdarzenia jeśli jest dostępny rozmiar
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_LogSizeRead(object sender, LogSizeReadEventArgs e)
        {
            ElfController.LogSizeRead -= ElfController_LogSizeRead;
            OnReadParameter(e);
        }
    }
}
