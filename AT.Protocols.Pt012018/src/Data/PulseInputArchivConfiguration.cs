using System;
using System.Text;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data
{
    public struct PulseInputArchivConfiguration
    {
        public PulseInputArchivConfiguration (bool inputState, PulseInputUnits unit, Int6 powerOfTen, uint archivePulseInputValue) : this ()
        {
             InputState = inputState;
             Unit = unit;
             PowerOfTen = powerOfTen;
             ArchivePulseInputValue = archivePulseInputValue;
             Value = (decimal)((double)archivePulseInputValue * Math.Pow(10, powerOfTen));
        }
        
        public static bool InputState { get; set; } 
        
        public static PulseInputUnits Unit { get; set; }
        
        public static sbyte PowerOfTen { get; set; }
        
        public static uint ArchivePulseInputValue { get; set; }

        public static PulseInputArchivConfiguration OnDecode(byte[] encodedData, int index)
        {
            //first byte
            InputState = (encodedData[index] & 0x80) > 0;
            Unit = (PulseInputUnits)(encodedData[index] & 0x40);
            var powerOfTen = encodedData[index] & 0x3f;
            PowerOfTen = (Int6)unchecked((sbyte)((powerOfTen & 0x20) > 0 ? powerOfTen | 0xc0 : powerOfTen));
            //next 4 bytes
            ArchivePulseInputValue = BitConverterExtension.ToUInt32(encodedData, true, index + 1);
            return new PulseInputArchivConfiguration(InputState, Unit, (Int6)PowerOfTen, ArchivePulseInputValue);

        }
        
        public static PulseInputArchivConfiguration onEncode(byte[] data, int index)
        {
            data[index] = (byte)(
                (InputState ? 0x80 : 0) |
                ((byte)Unit & 0x40) |
                (PowerOfTen & 0x3f));
            BitConverterExtension.GetBytes(ArchivePulseInputValue, true, data, index + 1);
            return new PulseInputArchivConfiguration();
        }       
        
        public decimal Value { get; set; }
    }
}
