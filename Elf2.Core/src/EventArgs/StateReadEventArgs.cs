using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System;

namespace Elf2.Core.EventArgs
{
    /// <summary>
    /// Represent state read event arguments.
    /// </summary>
    public class StateReadEventArgs : ResponseEventArgs
    {
        /// <summary>
        /// Gets state of the device.
        /// </summary>
        public States State { get; }

        /// <summary>
        /// Gets low battery voltage timer.
        /// </summary>
        public ushort Timer { get; }

        internal StateReadEventArgs(States state, ushort timer, ErrorCodes errorCode, Exception exception)
            : base(errorCode, exception)
        {
            State = state;
            Timer = timer;
        }
    }
}
