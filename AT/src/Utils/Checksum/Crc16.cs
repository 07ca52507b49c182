/*
 * Computes a two-byte CRC bit by bit with a right-shifting loop that XORs in 0xA001 whenever the
 * low bit is set, starting from the NonZero1 initial value. The loop uses neither Polynomial nor
 * the lookup table that the base constructor builds from it.
 */
namespace AT.Utils.Checksum
{
    using AT.Utils.Conversions;

    public class Crc16 : Crc16Base
    {
        public override InitialValue InitialValueType 
        {
            get 
            {
                return global::AT.Utils.Checksum.InitialValue.NonZero1;
            }
        }

        public override ushort Polynomial
        {
            get 
            {
                return ushort.Parse("3d65",System.Globalization.NumberStyles.AllowHexSpecifier);
            }
        }

        public override byte[] CalculateCrc(byte[] data, int index, int length)
        {
            var remainder = this.InitialValue;

            for (var i = index; i < (length + index); i++)
            {
                remainder = (ushort)(remainder ^ data[i]);
                for (var bit = 0; bit < 8; bit++)
                {
                    if ((remainder & 1) == 1)
                    {
                        remainder = (ushort)((remainder >> 1) ^ 0xA001);
                    }
                    else
                    {
                        remainder = (ushort)(remainder >> 1);
                    }
                }
            }

            var crc = new byte[2];
            // The final remainder is split into the two result bytes by
            // BitConverterExtension.GetBytes.
            BitConverterExtension.GetBytes(remainder, false, crc, 0);
            return crc;
        }
    }
}
