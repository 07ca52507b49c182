using System.Text;
using AT.Utils.Checksum;
using Xunit;

namespace AT.Tests
{
    public class ChecksumTests
    {
        private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void Crc16IsModbusCrcMostSignificantByteFirst()
        {
            Assert.Equal(new byte[] { 0x4B, 0x37 }, new Crc16().CalculateCrc(Check, 0, Check.Length));
        }

        [Fact]
        public void Crc16ModbusPutsTheLowByteFirstAndChecksItsOwnFrame()
        {
            var crc = new Crc16Modbus();
            var frame = crc.AppendCrc(Check);
            Assert.Equal(new byte[] { 0x37, 0x4B }, new[] { frame[9], frame[10] });
            Assert.True(crc.CheckCrc(frame));
            frame[3] ^= 1;
            Assert.False(crc.CheckCrc(frame));
        }

        [Fact]
        public void Crc16WmbusIsEn13757()
        {
            Assert.Equal(new byte[] { 0xC2, 0xB7 }, new Crc16Wmbus().CalculateCrc(Check, 0, Check.Length));
        }

        [Fact]
        public void CrcMbusIsTheByteSumAndChecksFromAnIndex()
        {
            var crc = new CrcMbus();
            Assert.Equal(0xDD, crc.CalculateCrc(Check, 0, Check.Length));
            var framed = new byte[] { 0x68, 0x01, 0x02, 0x03 };
            Assert.True(crc.CheckCrc(framed, 1));
            Assert.False(crc.CheckCrc(framed, 0));
        }

        [Fact]
        public void Crc32IsTheByteSumMostSignificantByteFirst()
        {
            var crc = new Crc32();
            Assert.Equal(new byte[] { 0, 0, 0x01, 0xDD }, crc.CalculateCrc(Check, 0, Check.Length));
            Assert.True(crc.CheckCrc(crc.AppendCrc(Check)));
        }
    }
}
