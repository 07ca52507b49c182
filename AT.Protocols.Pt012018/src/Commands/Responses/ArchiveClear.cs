/*
 * Reply to the archive clear command, with no payload fields of its own: its three constructors
 * only bind the command code, optionally with raw data or an error status.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class ArchiveClear:ResponseBase {
        public ArchiveClear()
            : base(CommandCodes.ArchiveClear) {
        }
        
        public ArchiveClear(byte[] data)
            : base(data, CommandCodes.ArchiveClear) {
        }
        
        public ArchiveClear(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ArchiveClear) {
        }
    }
}
