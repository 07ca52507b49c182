/*
 * Reply to the threshold write command; it defines no payload fields, so beyond its command code
 * it carries only what the base class decodes or is given, such as a status code.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class AllThresholdEventWrite:ResponseBase {
        public AllThresholdEventWrite()
            : base(CommandCodes.AllThresholdEventWrite) {
        }

        public AllThresholdEventWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.AllThresholdEventWrite) {
        }

        public AllThresholdEventWrite(byte[] data)
            : base(data, CommandCodes.AllThresholdEventWrite) {
        }
    }
}
