/*
 * Reads and writes a 16-byte identification reply holding a serial number, factory number, PID and
 * client number. The serial and client numbers are BCD and the other two are four-byte integers,
 * at offsets 0, 4, 8 and 12 in both directions. The value constructor encodes at once, so the BCD
 * range checks in OnEncode run during construction.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Enums;
using System;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class IdentifierRead : ResponseBase
    {
        public IdentifierRead()
            :base(CommandCodes.IdentifierRead)
        {
        }

        public IdentifierRead(byte[] data)
           : base(data, CommandCodes.IdentifierRead)
        {
           
        }

        public IdentifierRead(ErrorCodes errorCode)
            :base(errorCode, CommandCodes.IdentifierRead)
        {
        }

        public IdentifierRead(uint serialNumber, uint factoryNumber, uint pid, uint clientNumber)
            :base(CommandCodes.IdentifierRead)
        {
            this.SerialNumber = serialNumber;
            this.FactoryNumber = factoryNumber;
            this.Pid = pid;
            this.ClientNumber = clientNumber;
            this.EncodeContent();
        }

        public uint SerialNumber { get; private set; }

        public uint FactoryNumber { get; private set; }

        public uint Pid { get; private set; }

        public uint ClientNumber { get; private set; }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // A body under 16 bytes is accepted only when the base decode reports a non-success
            // status. With a success status it throws.
            if (encodedData.Length < 16)
            {
                base.OnDecode(encodedData);

                // Missing part of the data means that the Status Code could be no Success 
                if (this.StatusCode != StatusCodes.Success)
                {
                    return null;
                }
                
                // Status Code Success but still missing some information Not OK
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // The BCD fields hold two decimal digits per byte, so each yields a value from 0 to
            // 99999999.
            this.SerialNumber = AT.Utils.Conversions.Bcd.ToUInt32(encodedData, true, 0, 4);
            this.FactoryNumber = encodedData.ToUInt32(true, 4, 4);
            this.Pid = encodedData.ToUInt32(true, 8, 4);
            this.ClientNumber = AT.Utils.Conversions.Bcd.ToUInt32(encodedData, true, 12, 4);
            
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[16]; // SN:4 + FN:4 + PID:4 + Client Number:4  

            // The largest serial number that fits four BCD bytes is 99999999. A larger one throws
            // InvalidOperationException, and when this is reached from the value constructor,
            // construction fails.
            if (this.SerialNumber >= 100000000)
            {
                throw new InvalidOperationException("Serial number cannot be greater than 99999999.");
            }
            
            AT.Utils.Conversions.Bcd.GetBytes(this.SerialNumber, true, encodedData, 0, 4);
            // The factory number and PID need no range check, since every uint fits in four binary
            // bytes.
            AT.Utils.Conversions.BitConverterExtension.GetBytes(this.FactoryNumber, true, 4, encodedData, 4);
            AT.Utils.Conversions.BitConverterExtension.GetBytes(this.Pid, true, 4, encodedData, 8);
            
            // The client number gets the same eight-digit BCD limit as the serial number, for the
            // same reason.
            if (this.ClientNumber >= 100000000)
            {
                throw new InvalidOperationException("Client number cannot be greater than 99999999.");
            }
            
            AT.Utils.Conversions.Bcd.GetBytes(this.ClientNumber, true, encodedData, 12, 4);

            return encodedData;
        }

    }
}
