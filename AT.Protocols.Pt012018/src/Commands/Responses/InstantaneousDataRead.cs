/*
 * Obsolete reply holding one set of instantaneous readings in a 14-byte body. It has four single
 * bytes (L1, L2, L1Max, L2Max), then Flow and the two temperatures as 16-bit values, then
 * MetrologicalTest as a 32-bit value. The value constructor stores all eight fields and calls
 * EncodeContent. OnDecode and OnEncode share the same offsets, so the two directions round-trip.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Enums;
using System;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete]
    public class InstantaneousDataRead : ResponseBase
    {
        public byte L1 { get; private set ; }

        public byte L2 { get; private set ; }

        public byte L1Max { get; private set ; }

        public byte L2Max { get; private set ; }

        public ushort Flow { get; private set; }

        public ushort EnergySourceTemperature { get; private set; }

        public ushort ReturnTemperature { get; private set; }

        public uint MetrologicalTest { get; private set; }

        public InstantaneousDataRead()
            :base(CommandCodes.InstantaneousDataRead)
        {
        }

        public InstantaneousDataRead(byte[] encodedData)
            : base(encodedData, CommandCodes.InstantaneousDataRead)
        {
           
        }

        public InstantaneousDataRead(ErrorCodes errorCode)
            :base(errorCode, CommandCodes.InstantaneousDataRead)
        {
           
        }

        public InstantaneousDataRead(byte l1, byte l2, byte l1Max, byte l2Max, ushort flow, ushort energySourceTemperature, ushort returnTemperature, uint metrologicalTest)
            :base(CommandCodes.InstantaneousDataRead)
        {
            this.L1 = l1;
            this.L2 = l2;
            this.L1Max = l1Max;
            this.L2Max = l2Max;
            this.Flow = flow;
            this.EnergySourceTemperature = energySourceTemperature;
            this.ReturnTemperature = returnTemperature;
            this.MetrologicalTest = metrologicalTest;

            this.EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // A body under 14 bytes is accepted only when the base decode reports a non-success
            // status. With a success status it throws.
            if (encodedData.Length < 14)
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

            // The first four bytes are taken as they are, with no scaling or conversion.
            this.L1 = encodedData[0];
            this.L2 = encodedData[1];
            this.L1Max = encodedData[2];
            this.L2Max = encodedData[3];

            // The offsets step by field size: 4, 6 and 8 for the 16-bit values, then 10 for the
            // 32-bit value, which ends at 10 + 4 = 14.
            this.Flow = encodedData.ToUInt16(true, 4);
            this.EnergySourceTemperature = encodedData.ToUInt16(true, 6);
            this.ReturnTemperature = encodedData.ToUInt16(true, 8);
            this.MetrologicalTest = encodedData.ToUInt32(true, 10);
            
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[14]; // 4 * Byte, 3 * Uint16, 1 * Uint32  

            // The write order mirrors OnDecode, so an encoded body decodes back to the same eight
            // fields.
            encodedData[0] = this.L1;
            encodedData[1] = this.L2;
            encodedData[2] = this.L1Max;
            encodedData[3] = this.L2Max;

            BitConverterExtension.GetBytes(this.Flow, true, encodedData, 4);
            BitConverterExtension.GetBytes(this.EnergySourceTemperature, true, encodedData, 6);
            BitConverterExtension.GetBytes(this.ReturnTemperature, true, encodedData, 8);
            // The 32-bit value at offset 10 fills bytes 10 to 13, the last four of the fourteen.
            BitConverterExtension.GetBytes(this.MetrologicalTest , true, encodedData, 10);  
        
            return encodedData;
        }

    }
}
