/*
 * Carries a reply with the meter's serial number, factory number, PID, client number and a Prefix
 * made of an OBIS byte, a three-character producer code, a month and a year. The value constructor
 * stores these and calls EncodeContent, while the byte constructor hands raw data to the base
 * class. OnDecode reads the 23-byte body and OnEncode builds it. The serial and client numbers
 * travel as BCD and the factory number and PID as plain 32-bit integers.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using System;
using System.Text;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class FullSnRead: ResponseBase
    {
        public FullSnRead()
            :base(CommandCodes.FullSnRead)
        {
        }

        public FullSnRead(ErrorCodes errorCode)
            :base(errorCode, CommandCodes.FullSnRead)
        {
        }

        public FullSnRead(byte[] data)
           : base(data, CommandCodes.FullSnRead)
        {
           
        }

        public FullSnRead(uint sn, uint fn, uint pid, uint clientNumber, Prefix prefix)
            :base(CommandCodes.FullSnRead)
        {
            this.Sn = sn;
            this.Fn = fn;
            this.Pid = pid;
            this.ClientNumber = clientNumber;
            this.Prefix = prefix;
            this.EncodeContent();
        }

        public uint Sn { get; private set; }

        public uint Fn { get; private set; }

        public uint Pid { get; private set; }

        public uint ClientNumber { get; private set; }

        public Prefix Prefix { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // A body under 23 bytes is accepted only as a status-only reply. The base decode sets
            // StatusCode, and a non-success status returns early. A success status with a short
            // body throws instead.
            if (encodedData.Length < 23)
            {
                base.OnDecode(encodedData);

                // Missing part of the data means that the Status Code could be no Success 
                if (this.StatusCode != StatusCodes.Success)
                {
                    // Prefix is set to a new empty instance before returning, so it holds a value
                    // even though no prefix bytes were read.
                    this.Prefix = new Prefix();
                    return null;
                }
                
                // Status Code Success but still missing some information Not OK
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Each BCD byte holds two decimal digits, so four bytes carry up to eight digits, for
            // example 12345678. Bytes 4 to 11 are read as ordinary integers and bytes 12 to 15 as
            // BCD again.
            this.Sn = Bcd.ToUInt32(encodedData, true, 0, 4);
            this.Fn = encodedData.ToUInt32(true, 4);
            this.Pid = encodedData.ToUInt32(true, 8);
            this.ClientNumber = Bcd.ToUInt32(encodedData, true, 12, 4);

            // Bytes 16 to 22 hold the prefix: one OBIS byte, three ASCII bytes of producer code, a
            // month byte and a two-byte BCD year.
            var obis = (Obis)encodedData[16];
            var producerCode = Encoding.ASCII.GetString(encodedData, 17, 3);
            var month = encodedData[20];
            var year = Bcd.ToUInt16(encodedData, true, 21, 2);
            this.Prefix = new Prefix(obis, producerCode, month, year);

            // The base decode runs only after every field above is filled, and its result is what
            // this method returns.
            var result = base.OnDecode(encodedData);
            return result;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[23];  // SN:4 + FN:4 + PID:4 + Client Number:4 + OBIS:1 + Producer Code:3 + Month:1 + Year:2  
            
            // Four BCD bytes fit at most eight digits, so 100000000 (nine digits) and above cannot
            // be written and throws before any byte is set.
            if (this.Sn >= 100000000)
            {
                throw new InvalidOperationException("SN cannot be greater than 99999999.");
            }

            Bcd.GetBytes(this.Sn, true, encodedData, 0, 4);
            BitConverterExtension.GetBytes(this.Fn, true, encodedData, 4);
            BitConverterExtension.GetBytes(this.Pid, true, encodedData, 8);
            
            if (this.ClientNumber >= 100000000)
            {
                throw new InvalidOperationException("Client number cannot be greater than 99999999.");
            }

            Bcd.GetBytes(this.ClientNumber, true, encodedData, 12, 4);
            encodedData[16] = (byte)this.Prefix.OBIS;

            // The producer code must give at least three ASCII bytes, because the loop always
            // copies exactly three of them to offsets 17 to 19.
            var producerCodeBytes = Encoding.ASCII.GetBytes(this.Prefix.ProducerCodeAscii);
            for (int i = 0; i < 3; i++)
            {
                encodedData[17 + i] = producerCodeBytes[i];
            }

            BitConverterExtension.GetBytes((short)this.Prefix.BlockProduction, true, encodedData, 20);
            Bcd.GetBytes(this.Prefix.ProducerCodeBinary, true, encodedData, 21, 2);   //  Year BCD

            return encodedData;
        }

    }
}
