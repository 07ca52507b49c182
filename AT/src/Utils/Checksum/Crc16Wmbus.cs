/*
 * Computes a two-byte CRC from a zero initial value with the shared lookup table, one byte per
 * step from the high end, and then complements both result bytes.
 */
namespace AT.Utils.Checksum
{
    using AT.Utils.Conversions;

    public class Crc16Wmbus : Crc16Base
    {
        public override InitialValue InitialValueType 
        {
            get 
            {
                return global::AT.Utils.Checksum.InitialValue.Zeros;
            }
        }

        public override ushort Polynomial
        {
            get 
            {
                return ushort.Parse("3d65", System.Globalization.NumberStyles.AllowHexSpecifier);
            }
        }

        public override byte[] CalculateCrc(byte[] data, int index, int length)
        {
            var reminder = this.InitialValue;
            for (var i = index; i < index + length; i++)
            {
                // reminder >> 8 is at most 255, so the table index stays within 0 to 255, and the
                // left shift drops the high byte when cast back to ushort.
                reminder = (ushort)((reminder << 8) ^ this.PolynomialTable[(reminder >> 8) ^ (0xff & (data[i]))]);
            }

            var crc = new byte[2];
            BitConverterExtension.GetBytes(reminder, false, crc, 0);
            crc[0] = (byte)~crc[0];
            crc[1] = (byte)~crc[1];
            return crc;
        }
    }
}
