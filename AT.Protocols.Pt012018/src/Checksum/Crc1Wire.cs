namespace AT.Protocols.Pt012018.Checksum
{
    using AT.Utils.Checksum;

    /// <summary>
    /// CRC-8 of 1-Wire (Dallas/Maxim): polynomial x^8 + x^5 + x^4 + 1, reflected, initial value 0.
    /// </summary>
    public class Crc1Wire : Crc8Base
    {
        public override byte CalculateCrc(byte[] data, int index, int length)
        {
            byte crc = 0;
            for (var i = index; i < (length + index); i++)
            {
                crc ^= data[i];
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (byte)((crc >> 1) ^ 0x8C) : (byte)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
