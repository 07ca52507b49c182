/*
 * Obsolete request with no payload: one constructor builds it empty, and the other passes received
 * bytes to CommandBase with ReadBlockAConfiguration.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class BlockAConfigurationRead : CommandBase
    {
        public BlockAConfigurationRead() : base(CommandCodes.ReadBlockAConfiguration)
        {
        }

        public BlockAConfigurationRead(byte[] encodedData) : base(encodedData, CommandCodes.ReadBlockAConfiguration)
        {
        }
    }
}
