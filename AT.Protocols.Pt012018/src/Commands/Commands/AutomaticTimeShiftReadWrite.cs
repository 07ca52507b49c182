/*
 * This command is marked Obsolete and carries a three-state setting: null when no value is given,
 * otherwise true or false. A null value is encoded as a single 0 byte, and a set value as 1
 * followed by 0 or 1.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class AutomaticTimeShiftReadWrite : CommandBase
    {
        public bool? AutomaticTimeShiftOn { get; private set; }

        #region Constructors

        public AutomaticTimeShiftReadWrite() : base(CommandCodes.AutomaticTimeShiftReadWrite)
        {
        }

        public AutomaticTimeShiftReadWrite(byte[] encodedData) : base(encodedData, CommandCodes.AutomaticTimeShiftReadWrite)
        {
        }

        public AutomaticTimeShiftReadWrite(bool? automaticTimeShiftOn) : base(CommandCodes.AutomaticTimeShiftReadWrite)
        {
            AutomaticTimeShiftOn = automaticTimeShiftOn;

            EncodeContent();
        }

        #endregion

        
        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Input must be either 0 followed by anything, or 1, then 0 or 1, then anything. An
            // empty array, a first byte above 1, or a first byte of 1 without a valid second byte
            // throws. The length check keeps the read of encodedData[1] below in bounds.
            if ((encodedData.Length == 0 || encodedData[0] > 1) || (encodedData[0] == 1 && (encodedData.Length < 2 || encodedData[1] > 1))) throw new ArgumentOutOfRangeException("encodedData");

            // For example, [1, 1] gives true, [1, 0] gives false, and [0] gives null.
            AutomaticTimeShiftOn = encodedData[0] == 1 ? (bool?)(encodedData[1] == 1) : null;

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Encoding null yields one zero byte, and encoding true or false yields two bytes.
            // Both forms pass the check in OnDecode.
            return AutomaticTimeShiftOn == null ? new byte[1] : new[] { (byte)1, AutomaticTimeShiftOn.Value ? (byte)1 : (byte)0 };
        }
    }
}
