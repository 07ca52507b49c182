/*
 * Obsolete request without payload fields of its own; both constructors only pass the
 * DateTimeReadElf1 code, plus received bytes when given, to CommandBase.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;
using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class DateTimeReadElf1 : CommandBase
    {
        public DateTimeReadElf1()
            : base(CommandCodes.DateTimeReadElf1)
        {
        }

        public DateTimeReadElf1(byte[] encodedData) : base(encodedData, CommandCodes.DateTimeReadElf1)
        {
        }
    }
}
