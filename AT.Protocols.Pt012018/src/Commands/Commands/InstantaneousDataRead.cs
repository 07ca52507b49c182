/*
 * Declares the instantaneous data read command, marked obsolete, which carries its command code
 * and defines no payload fields.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class InstantaneousDataRead : CommandBase
    {
        public InstantaneousDataRead()
            : base(CommandCodes.InstantaneousDataRead)
        {
        }

        public InstantaneousDataRead(byte[] encodedData)
            : base(encodedData, CommandCodes.InstantaneousDataRead)
        {
        }
    }
}
