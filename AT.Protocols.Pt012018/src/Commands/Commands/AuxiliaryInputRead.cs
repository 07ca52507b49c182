/*
 * Request to read the auxiliary inputs; it carries no payload and leaves all handling of received
 * data to CommandBase.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class AuxiliaryInputRead : CommandBase
    {
        public AuxiliaryInputRead()
            : base(CommandCodes.AuxiliaryInputRead)
        { }

        public AuxiliaryInputRead(byte[] encodedData)
            : base(encodedData, CommandCodes.AuxiliaryInputRead)
        { }
    }
}
