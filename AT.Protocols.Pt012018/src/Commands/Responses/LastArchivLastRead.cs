/*
 * Reply whose body is a single LastArchivType byte, set by the value constructor or read from the
 * first byte of raw data.
 */
using AT.Protocols.Pt012018.Enums;
using System;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LastArchivLastRead : ResponseBase
    {
        public LastArchivLastRead()
            : base(CommandCodes.LastArchivLastRead)
        { }

        public LastArchivLastRead(byte[] data)
            : base(data, CommandCodes.LastArchivLastRead)
        { }

        public LastArchivLastRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.LastArchivLastRead)
        { }

        public LastArchivLastRead(LastArchivType type)
            : base(CommandCodes.LastArchivLastRead)
        {
            this.Type = type;
            this.EncodeContent();
        }

        public LastArchivType Type { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // An empty body always throws here, whatever the status, because the base decode is
            // never consulted.
            if (encodedData.Length < 1)
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // The byte is cast to LastArchivType without checking that the value is defined.
            this.Type = (LastArchivType)encodedData[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Encoding writes the type byte regardless of StatusCode.
            return new byte[] { (byte)this.Type };
        }
    }
}
