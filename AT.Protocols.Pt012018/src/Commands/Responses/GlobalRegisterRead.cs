/*
 * Carries four 32-bit register values (energy, coolness energy, volume and coolness volume) in a
 * 16-byte reply body. The value constructor stores them and calls EncodeContent. OnDecode and
 * OnEncode use the same offsets, 0, 4, 8 and 12.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Enums;
using System;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class GlobalRegisterRead : ResponseBase
    {
        public uint EnergyLcd { get; private set; }

        public uint CoolnessEnergyLcd { get; private set; }

        public uint VolumeLcd { get; private set; }

        public uint CoolnessVolumeLcd { get; private set; }


        public GlobalRegisterRead()
            : base(CommandCodes.GlobalRegisterRead)
        {
        }

        public GlobalRegisterRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.GlobalRegisterRead)
        {
        }

        public GlobalRegisterRead(byte[] data)
           : base(data, CommandCodes.GlobalRegisterRead)
        {
           
        }

        public GlobalRegisterRead(uint energyLcd, uint coolnessEnergyLcd, uint volumeLcd, uint coolnessVolumeLcd)
            : base(CommandCodes.GlobalRegisterRead)
        {
            this.EnergyLcd = energyLcd;
            this.CoolnessEnergyLcd = coolnessEnergyLcd;
            this.VolumeLcd = volumeLcd;
            this.CoolnessVolumeLcd = coolnessVolumeLcd;
            this.EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // Fewer than 16 bytes is accepted only when the base decode reports a non-success
            // status. With a success status, a short body throws ArgumentOutOfRangeException.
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

            // Registers are read back to back in declaration order, four bytes each, ending at
            // byte 15.
            this.EnergyLcd = encodedData.ToUInt32(true, 0);
            this.CoolnessEnergyLcd = encodedData.ToUInt32(true, 4);
            this.VolumeLcd = encodedData.ToUInt32(true, 8);
            this.CoolnessVolumeLcd = encodedData.ToUInt32(true, 12);


            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // For a non-success status the base class encodes the reply, so no register bytes are
            // written.
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[16]; // 4 * Uint32  

            // The write order and offsets mirror OnDecode, so an encoded body decodes back to the
            // same four values.
            BitConverterExtension.GetBytes(this.EnergyLcd, true, encodedData, 0);
            BitConverterExtension.GetBytes(this.CoolnessEnergyLcd, true, encodedData, 4);
            BitConverterExtension.GetBytes(this.VolumeLcd, true, encodedData, 8);
            BitConverterExtension.GetBytes(this.CoolnessVolumeLcd, true, encodedData, 12);

            return encodedData;
        }
    }
}
