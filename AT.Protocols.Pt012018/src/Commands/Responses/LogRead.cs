/*
 * Reply carrying one block of a device log: a log type byte, a 16-bit LogIndex, a 16-bit TotalSize
 * and exactly 1024 data bytes, 1029 bytes in all. Every constructor leaves Data as a 1024-byte
 * array, so OnEncode can copy it to offset 5 without size checks.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Enums;
using System;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LogRead : ResponseBase
    {
        public LogRead()
            : base(CommandCodes.LogRead)
        {
            this.Data = new byte[1024];
        }

        public LogRead(byte[] data)
            : base(data, CommandCodes.LogRead)
        {
            // If Data is still null after the base constructor, for example for a status-only
            // reply, it becomes 1024 zero bytes.
            if (this.Data == null)
            {
                this.Data = new byte[1024];
            }
        }

        public LogRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.LogRead)
        {
            this.Data = new byte[1024];
        }

        public LogRead(LogTypes logType, ushort logIndex, ushort totalSize, byte[] data)
            :base(CommandCodes.LogRead)
        {
            this.LogType = logType;
            this.LogIndex = logIndex;
            this.TotalSize = totalSize;
            // Array.Resize turns null into a new 1024-byte zero array, pads a shorter array with
            // zeros and cuts a longer one to 1024 bytes.
            if (data == null || data.Length != 1024)
            {
                Array.Resize(ref data, 1024);
            }

            this.Data = data;
            this.EncodeContent();
        }

        public LogTypes LogType { get; private set; }

        public ushort LogIndex { get; private set; }

        public ushort TotalSize { get; private set; }

        public byte[] Data { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // A short body with a non-success status returns here. With a success status,
            // a short body is rejected with a range error.
            if (encodedData.Length < 1029)
            {
                base.OnDecode(encodedData);

                // Missing part of the data means that the Status Code could be no Success 
                if (this.StatusCode != StatusCodes.Success)
                {
                    return null;
                }

                throw new ArgumentOutOfRangeException("encodedData", "LogRead data must be 1029 bytes long.");
            }

            this.LogType = (LogTypes)encodedData[0];
            this.LogIndex = encodedData.ToUInt16(true, 1);
            this.TotalSize = encodedData.ToUInt16(true, 3);
            // The 1024 data bytes follow the five header bytes (1 + 2 + 2).
            this.Data = encodedData.GetSubArray(5, 1024);


            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[1029];  // LogType:1 + LogIndex:2 + TotalSize:2 + 1024(Data)

            encodedData[0] = (byte)this.LogType;
            BitConverterExtension.GetBytes(this.LogIndex, true, encodedData, 1);
            BitConverterExtension.GetBytes(this.TotalSize, true, encodedData, 3);
            // The constructors keep Data at 1024 bytes, so the copy fills bytes 5 to 1028 exactly.
            Array.Copy(this.Data, 0, encodedData, 5, this.Data.Length);
        
            return encodedData;
        }
    }
}
