/*
 * Decodes and encodes the EEPROM test reply as a single result byte cast to EepromTestResults.
 * Error replies are left to the base class.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class EepromTest : ResponseBase
    {
        #region Properties

        public EepromTestResults TestResult { get; private set; }

        #endregion

        #region Constructors

        public EepromTest()
            : base(CommandCodes.EepromTest)
        {
        }

        public EepromTest(Byte[] encodedData)
            : base(encodedData, CommandCodes.EepromTest)
        {
        }

        public EepromTest(EepromTestResults testResult)
            : base(CommandCodes.EepromTest)
        {
            TestResult = testResult;
            EncodeContent();
        }

        public EepromTest(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.EepromTest)
        {
        }

        #endregion

        /// <summary>
        /// An empty payload throws. Only a payload of exactly two bytes is checked as a possible
        /// status reply, and a non-Ok status stops there. Every other length, and an Ok two-byte
        /// payload, takes byte 0 as the result and ignores the rest.
        /// </summary>
        protected override Object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length == 0) throw new ArgumentOutOfRangeException("encodedData");
            if (encodedData.Length == 2)
            {
                base.OnDecode(encodedData);
                if (StatusCode != ReceiveStatusCodes.Ok) return null;
            }
            TestResult = (EepromTestResults)encodedData[0];
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            // An Ok reply is encoded as exactly one byte.
            return new Byte[] { (Byte)TestResult };
        }
    }
}
