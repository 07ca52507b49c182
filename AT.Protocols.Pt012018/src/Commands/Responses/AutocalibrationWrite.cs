/*
 * Reply to the autocalibration write command; it has no payload fields, so its three constructors
 * only pair the command code with nothing, raw data or an error status.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class AutocalibrationWrite:ResponseBase {

        public AutocalibrationWrite()
            : base (CommandCodes.AutocalibrationWrite) {
        }

        public AutocalibrationWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.AutocalibrationWrite) {
        }

        public AutocalibrationWrite(byte[] data)
            : base(data, CommandCodes.AutocalibrationWrite) {
        }
    }
}
