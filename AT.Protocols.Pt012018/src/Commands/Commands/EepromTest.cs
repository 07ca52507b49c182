/*
 * Obsolete request with no payload fields; both constructors just pass the EepromTest code, and
 * the received bytes when given, to CommandBase.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;
#endregion


namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class EepromTest : CommandBase
    {
        public EepromTest() : base(CommandCodes.EepromTest) { }

        public EepromTest(byte[] encodedData) : base(encodedData, CommandCodes.EepromTest) { }
    }
}
