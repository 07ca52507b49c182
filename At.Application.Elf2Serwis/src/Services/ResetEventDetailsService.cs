using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa reset szczgółów zdarzeń
    /// </summary>
    public class ResetEventDetailsService : BaseService
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ResetEventDetailsService(ElfController elfController)
            :base(elfController)
        {
        }

        /// <summary>
        /// Dipose - usunięcie subskrypcji
        /// </summary>
        public override void Dispose()
        {
            ElfController.EventsReset -= ElfController_EventsReset;
            base.Dispose();
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.EventsReset -= ElfController_EventsReset;
            ElfController.EventsReset += ElfController_EventsReset;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            ElfController.ResetEvents(false);
        }

        /// <summary>
        /// Obsłużenie zresetowania szczegółów zdarzeń
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_EventsReset(object sender, ResponseEventArgs e)
        {
            ElfController.EventsReset -= ElfController_EventsReset;
            OnReadParameter(e);
        }
    }
}
