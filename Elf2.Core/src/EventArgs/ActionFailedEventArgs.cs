/*
 * Carries which command failed and the cause as event data; both values are fixed when the
 * arguments are created and cannot change afterward.
 */
using AT.Protocols.Pt012018;
using Elf2.Core.Models;

namespace Elf2.Core.EventArgs
{
    public class ActionFailedEventArgs : System.EventArgs
    {
        public CommandCodes FailedAction { get; }
        public FailureCauses FailureCause { get; }

        /// <summary>
        /// Internal, so only code within this assembly can create these arguments.
        /// </summary>
        internal ActionFailedEventArgs(CommandCodes failedAction, FailureCauses failureCause)
        {
            FailedAction = failedAction;
            FailureCause = failureCause;
        }
    }
}
