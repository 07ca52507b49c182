namespace AT.Utils.Checksum
{
    /// <summary>
    /// Uses the Crc16 computation and swaps the two result bytes, so the byte order is the reverse
    /// of Crc16's.
    /// </summary>
    public class Crc16Modbus : Crc16
    {
        public override byte[] CalculateCrc(byte[] data, int index, int length)
        {
            var crc = base.CalculateCrc(data, index, length);
            var swappedBytesCrc = new byte[] { crc[1], crc[0] };
            return swappedBytesCrc;
        }
    }
}
