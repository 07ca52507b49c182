/*
 * A payload-less command known only by its code, created either empty or from encoded bytes passed
 * to the base class.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class DefaultFactoryNumberRestore : CommandBase
    {
        public DefaultFactoryNumberRestore()
            : base(CommandCodes.DefaultFactoryNumberRestore)
        { }

        public DefaultFactoryNumberRestore(byte[] encodedData) : base(encodedData, CommandCodes.DefaultFactoryNumberRestore)
        { }
    }
}
