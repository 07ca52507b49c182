using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Serwis do odczytu ilości odebranych bajtów
    /// </summary>
    public class ReceivedByteService : BaseService
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler ELF2</param>
        public ReceivedByteService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.ReceivedByteCountRead -= ElfController_ReceivedByteCountRead;
            ElfController.ReceivedByteCountRead += ElfController_ReceivedByteCountRead;
            ElfController.ReadReceivedByteCount();
        }

        /// <summary>
        /// Obsłużenie zdarzenia odczytu ilości odebranych bajtów
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumnety zdarzenia</param>
        private void ElfController_ReceivedByteCountRead(object sender, ReceivedByteCountReadEventArgs e)
        {
            ElfController.ReceivedByteCountRead -= ElfController_ReceivedByteCountRead;
            OnReadParameter(e);
        }
    }
}
