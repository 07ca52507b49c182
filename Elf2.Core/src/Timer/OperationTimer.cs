/*
 * Extends the threading library's timer with the command code it was created for, held read-only
 * in Operation.
 */
using AT.Protocols.Pt012018;
using AT.Threading;

namespace Elf2.Core.Timer
{
    internal class OperationTimer : AT.Threading.Timer
    {
        internal CommandCodes Operation { get; }

        internal OperationTimer(CommandCodes operation)
        {
            Operation = operation;
        }
    }
}
