using System;
using System.Collections.Generic;

namespace At.Application.Model.Interfaces
{
    /// <summary>
    /// Interfejs przekazuje informacje o postępowaniu w zadaniu.
    /// </summary>
    public interface IBusyAgregatorTaskMessage
    {
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// Komunikat.
        /// </value>
        string Message { get; }

        /// <summary>
        /// Bieżący stan zadań (klucz : procent ukończenia (zakres 0..1))
        /// </summary>
        /// <value>
        /// Status.
        /// </value>
        Dictionary<Enum, decimal> ProgressStatus { get; }
    }
}
