/*
 * Checks the byte conversion helpers against hand-worked values. Bcd packs two decimal digits into
 * each byte. BitConverterExtension reads and writes integers, floats and strings. Both take a flag
 * for the byte order and optional offsets and lengths, and they throw when a size exceeds the type
 * or a range runs past the array.
 */
using System;
using AT.Utils.Conversions;
using Xunit;

namespace AT.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void BcdEncodesTwoDigitsPerByteInBothOrders()
        {
            // 12345678 splits into the digit pairs 12 34 56 78, one pair per nibble-packed byte,
            // most significant pair first when the flag is false.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, Bcd.GetBytes(12345678u, false, 4));
            // With the flag true the same four bytes come out least significant pair first.
            Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, Bcd.GetBytes(12345678u, true, 4));
            Assert.Equal(12345678u, Bcd.ToUInt32(new byte[] { 0x78, 0x56, 0x34, 0x12 }, true, 0, 4));
            // Offset 1 and length 2 read only 0x56 and 0x78, so the leading 0x00 is skipped and
            // the result is 5678.
            Assert.Equal(5678u, Bcd.ToUInt32(new byte[] { 0x00, 0x56, 0x78 }, false, 1, 2));
            Assert.Equal(0x59, Bcd.GetByte(59));
            Assert.Equal(59, Bcd.ToInt32(0x59));
        }

        [Fact]
        public void BcdRefusesTooManyBytesAndShortArrays()
        {
            // Six bytes hold twelve decimal digits, more than the ten a uint can carry, so the
            // length itself is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => Bcd.ToUInt32(new byte[6], true, 0, 6));
            // Offset 1 plus two bytes needs three, but the array has only two.
            Assert.Throws<ArgumentException>(() => Bcd.ToUInt32(new byte[2], true, 1, 2));
        }

        [Fact]
        public void BitConverterExtensionReadsAndWritesBothByteOrders()
        {
            var data = new byte[] { 0x01, 0x02, 0x03, 0x04 };
            // With true the first byte is least significant: 01 02 reads as 0x0201.
            Assert.Equal((ushort)0x0201, data.ToUInt16(true, 0));
            Assert.Equal((ushort)0x0304, data.ToUInt16(false, 2));
            Assert.Equal(0x04030201u, data.ToUInt32(true, 0));
            // A length of 2 at offset 1 reads only 02 03 into a uint, most significant first,
            // giving 0x0203.
            Assert.Equal(0x0203u, data.ToUInt32(false, 1, 2));
            Assert.Equal(new byte[] { 0x04, 0x03, 0x02, 0x01 }, 0x01020304u.GetBytes(true));
            // A size of 3 keeps the low three bytes of the int, most significant first, and drops
            // the 0x01.
            Assert.Equal(new byte[] { 0x02, 0x03, 0x04 }, 0x01020304.GetBytes(false, 3));
            Assert.Equal(1.5f, 1.5f.GetBytes(false).ToSingle(false, 0));
            Assert.Equal(0x0102030405060708ul, 0x0102030405060708ul.GetBytes(false).ToUInt64(false, 0));
            Assert.Equal(new byte[] { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 }, 0x0102030405060708L.GetBytes(true));
            // The first two bytes are decoded and then reversed by the final true, giving "ba".
            Assert.Equal("ba", BitConverterExtension.ToString(new byte[] { 0x61, 0x62, 0x63 }, 0, 2, true));
        }

        [Fact]
        public void BitConverterExtensionChecksSizeAndBounds()
        {
            // A uint has four bytes, so asking for five is out of range even though the array has
            // eight.
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[8].ToUInt32(true, 0, 5));
            // Four bytes do not fit into a three-byte target at offset 0.
            Assert.Throws<ArgumentException>(() => 7.GetBytes(true, 4, new byte[3], 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => 7.GetBytes(true, 5));
        }
    }
}
