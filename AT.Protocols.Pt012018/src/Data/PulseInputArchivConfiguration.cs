/*
 * Holds one archived pulse input and packs it into five bytes. The first byte is a flag byte with
 * the state in bit 7, the unit in bit 6 and a 6-bit signed power of ten in bits 0-5, followed by
 * the 32-bit count.
 */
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
             // The count times ten to the power, computed via double: 1234 with power -2 gives
             // 12.34. It is computed only here, so later setter changes do not update it. A result
             // beyond the decimal range throws OverflowException.
             Value = (decimal)((double)archivePulseInputValue * Math.Pow(10, powerOfTen));
        }
        
        public bool InputState { get; set; } 
        
        public PulseInputUnits Unit { get; set; }
        
        public sbyte PowerOfTen { get; set; }
        
        public uint ArchivePulseInputValue { get; set; }

        public static PulseInputArchivConfiguration OnDecode(byte[] encodedData, int index)
        {
            //first byte
            var inputState = (encodedData[index] & 0x80) > 0;
            var unit = (PulseInputUnits)((encodedData[index] >> 6) & 0x01);
            var powerOfTen = encodedData[index] & 0x3f;
            // Sign-extends from bit 5: 0x3E ORed with 0xC0 is 0xFE, which is -2 and always within
            // Int6's range.
            var powerOfTenValue = (Int6)unchecked((sbyte)((powerOfTen & 0x20) > 0 ? powerOfTen | 0xc0 : powerOfTen));
            //next 4 bytes
            var archivePulseInputValue = BitConverterExtension.ToUInt32(encodedData, true, index + 1);
            return new PulseInputArchivConfiguration(inputState, unit, powerOfTenValue, archivePulseInputValue);

        }
        
        public PulseInputArchivConfiguration onEncode(byte[] data, int index)
        {
            // Masking with 0x3F keeps six bits of the power, so -2 is written as 0x3E.
            data[index] = (byte)(
                (InputState ? 0x80 : 0) |
                (((byte)Unit & 0x01) << 6) |
                (PowerOfTen & 0x3f));
            BitConverterExtension.GetBytes(ArchivePulseInputValue, true, data, index + 1);
            return this;
        }       
        
        public decimal Value { get; set; }
    }
}
