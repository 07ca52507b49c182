/*
 * Reply to the battery type write command; it declares no data fields, so its constructors only
 * attach the command code to nothing, raw data or an error status.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class BatteryTypeWrite:ResponseBase {
        public BatteryTypeWrite()
            : base(CommandCodes.BatteryTypeWrite) {
        }

        public BatteryTypeWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.BatteryTypeWrite) {
        }

        public BatteryTypeWrite(byte[] data)
            : base(data, CommandCodes.BatteryTypeWrite) {
        }
    }
}
