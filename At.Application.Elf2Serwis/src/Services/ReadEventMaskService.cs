using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa odczytu parametru Maska zdarzeń
    /// </summary>
    public class ReadEventMaskService : BaseService
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ReadEventMaskService(ElfController elfController)
            :base(elfController)
        {
        }

        /// <summary>
        /// Dipose - usunięcie subskrypcji
        /// </summary>
        public override void Dispose()
        {
            ElfController.EventMaskRead -= ElfController_EventMaskRead;
            base.Dispose();
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.EventMaskRead -= ElfController_EventMaskRead;
            ElfController.EventMaskRead += ElfController_EventMaskRead;
            ElfController.ReadEventMask();
        }

        /// <summary>
        /// Obsłużenie informacji że odczytano zdarzenie z maską
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_EventMaskRead(object sender, EventMaskReadEventArgs e)
        {
            ElfController.EventMaskRead -= ElfController_EventMaskRead;
            OnReadParameter(e);
        }
    }
}
