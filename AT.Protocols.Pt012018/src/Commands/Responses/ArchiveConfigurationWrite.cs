/*
 * Reply to the archive configuration write command; it adds no fields and no encoding of its own,
 * so the base class handles its data and status entirely.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class ArchiveConfigurationWrite:ResponseBase {
        public ArchiveConfigurationWrite() : base(CommandCodes.ArchiveConfigurationWrite) {}

        public ArchiveConfigurationWrite(byte[] data)
            : base(data, CommandCodes.ArchiveConfigurationWrite) {
        }

        public ArchiveConfigurationWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ArchiveConfigurationWrite) {
        }
    }
}
