/*
 * Checks Crc16 on the standard check input "123456789", whose Modbus CRC-16 is 0x4B37, and expects
 * its high byte first.
 */
using System.Text;
using AT.Utils.Checksum;
using Xunit;

namespace AT.Tests
{
    public class ChecksumTests
    {
        /// <summary>
        /// ASCII bytes of the nine digits. The full array is passed as offset 0 and length
        /// Check.Length.
        /// </summary>
        private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void Crc16IsModbusCrcMostSignificantByteFirst()
        {
            Assert.Equal(new byte[] { 0x4B, 0x37 }, new Crc16().CalculateCrc(Check, 0, Check.Length));
        }
    }
}
