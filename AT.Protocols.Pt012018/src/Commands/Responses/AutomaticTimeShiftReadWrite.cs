/*
 * Carries one optional flag, encoded as a single byte 0 or 1, or as no bytes when the flag is
 * unknown. OnDecode runs the base decoder first, then reads the byte only for a non-empty OK
 * reply. OnEncode is its inverse for OK replies and defers to the base otherwise.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    [Obsolete]
    public class AutomaticTimeShiftReadWrite:ResponseBase {
        /// <summary>
        /// Stays null when the reply had no payload or was an error reply.
        /// </summary>
        public Boolean? AutomaticTimeShiftOn { get; private set; }

        public AutomaticTimeShiftReadWrite() : base(CommandCodes.AutomaticTimeShiftReadWrite) { }

        public AutomaticTimeShiftReadWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.AutomaticTimeShiftReadWrite) {
        }

        public AutomaticTimeShiftReadWrite(Boolean? automaticTimeShiftOn)
            : base(CommandCodes.AutomaticTimeShiftReadWrite) {
            AutomaticTimeShiftOn = automaticTimeShiftOn;
            EncodeContent();
        }

        public AutomaticTimeShiftReadWrite(ErrorCodes statusCode)
            : base(statusCode, CommandCodes.AutomaticTimeShiftReadWrite) {
        }

        protected override object OnDecode(byte[] encodedData) {
            if (encodedData == null) throw new ArgumentNullException("encodedData");

            base.OnDecode(encodedData);
            // An empty payload leaves AutomaticTimeShiftOn null, which OnEncode writes back as an
            // empty array.
            if (encodedData.Length == 0) {
                return null;
            }

            if (StatusCode != ErrorCodes.OK) return null;

            // Only 0x00 and 0x01 are accepted; 0x02 or higher throws, and any bytes after the
            // first are ignored.
            if (encodedData[0] > 0x01) throw new ArgumentOutOfRangeException("encodedData");

            AutomaticTimeShiftOn = (encodedData[0] == 0x01);

            return null;
        }

        protected override byte[] OnEncode(object value) {
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);
            if (!this.AutomaticTimeShiftOn.HasValue) {
                return ArrayExtensions.Empty;
            }
            return new[] { this.AutomaticTimeShiftOn.Value ? (byte)1 : (byte)0 };
        }
    }
}
