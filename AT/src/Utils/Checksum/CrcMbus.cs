/*
 * Computes a one-byte checksum as the sum of the region's bytes, wrapping modulo 256, so 0xF0 plus
 * 0x20 gives 0x10.
 */
namespace AT.Utils.Checksum
{
    public class CrcMbus : Crc8Base
    {
        public override byte CalculateCrc(byte[] data, int index, int length)
        {
            byte crc = 0;
            for (var i = index; i < (length + index); i++)
            {
                crc += data[i];
            }
            return crc;
        }
    }
}
