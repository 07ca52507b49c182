using AT.Protocols.Pt012018.Enums;

using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytania dziennika
    /// </summary>
    public class ReadLogsService : BaseService
    {
        /// <summary>
        /// Obiekt synchronizacji
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Indeks logu
        /// </summary>
        private ushort _logIndex;

        /// <summary>
        /// Typ logu
        /// </summary>
        private LogTypes _logType;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ReadLogsService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Ustawia parametry usługi
        /// </summary>
        /// <param name="firstLogIndex">indeks pierwszego logu do odczytania</param>
        public void SetParameters(LogTypes logType, ushort firstLogIndex)
        {
            _logIndex = firstLogIndex;
            _logType = logType;
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.LogsRead -= ElfController_LogsRead;
            ElfController.LogsRead += ElfController_LogsRead;
            ElfController.ReadLogs(_logType, _logIndex);
        }

        /// <summary>
        /// Odczyt logów
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_LogsRead(object sender, LogsReadEventArgs e)
        {
            ElfController.LogsRead -= ElfController_LogsRead;
            OnReadParameter(e);
        }
    }
}
