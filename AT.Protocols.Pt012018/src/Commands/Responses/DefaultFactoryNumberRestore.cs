/*
 * Acknowledgement of the default factory number restore command. It carries no values, so the base
 * class alone decodes the status and encodes error replies.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class DefaultFactoryNumberRestore : ResponseBase
    {
        #region Constructors

        public DefaultFactoryNumberRestore()
            : base(CommandCodes.DefaultFactoryNumberRestore)
        {
        }

        public DefaultFactoryNumberRestore(Byte[] encodedData)
            : base(encodedData, CommandCodes.DefaultFactoryNumberRestore)
        {
        }

        public DefaultFactoryNumberRestore(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DefaultFactoryNumberRestore)
        {
        }

        #endregion
    }
}
