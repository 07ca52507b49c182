/*
 * Builds reply bodies byte by byte, decodes them with the reply classes and re-encodes them,
 * checking field offsets, byte order, record lengths and error prefixes. Archive records are told
 * apart by length (58 short, 106 long), and each ends in a 1-Wire CRC over the bytes before it. A
 * two-byte body starting 0xEF decodes as a status code with no record and no exception, while a
 * body of the wrong length leaves an exception on the reply. One test sends a reply through Frame
 * to check the full round trip.
 */
using System;
using System.Linq;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Checksum;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using Xunit;
using Replies = AT.Protocols.Pt012018.Commands.Responses;

namespace Pt012018.Tests
{
    // Reply data laid out by hand (multi-byte values little-endian unless said otherwise); each
    // decodes into the properties ElfController reads and encodes back to the same bytes.
    public class ReplyTests
    {
        /// <summary>
        /// Builds a 58-byte short archive record whose last byte is the 1-Wire CRC of bytes 0..56.
        /// Heat is stored low byte first, so heatLow 0x04 gives 0x01020304. The temperature bytes
        /// 2C 01 read 0x012C = 300.
        /// </summary>
        private static byte[] ShortRecord(uint seconds, byte heatLow)
        {
            var record = new byte[58];
            BitConverter.GetBytes(seconds).CopyTo(record, 0);               // seconds since 2000-01-01 UTC
            record[4] = (byte)ArchiveRecordTypes.HourArchive;
            new byte[] { heatLow, 0x03, 0x02, 0x01 }.CopyTo(record, 5);     // heat
            record[29] = 0xFD;                                              // input 1: on, kWh, 10^-3
            new byte[] { 0x2C, 0x01 }.CopyTo(record, 55);                   // average return temperature 300
            record[57] = new Crc1Wire().CalculateCrc(record, 0, 57);
            return record;
        }

        [Fact]
        public void ArchiveRecordsFollowEachOtherWithTheirCrc()
        {
            // Two records in a row: the first, at 60 s (00:01:00), becomes LatestRecord and the
            // second goes to OptionalRecords.
            var data = ShortRecord(60, 0x04).Concat(ShortRecord(3600, 0x05)).ToArray();

            var reply = new Replies.LatestArchiveRecordRead(data);
            Assert.Null(reply.Exception);
            Assert.IsType<ShortArchiveRecord>(reply.LatestRecord);
            Assert.Equal(new DateTime(2000, 1, 1, 0, 1, 0, DateTimeKind.Utc), reply.LatestRecord.DateTime);
            Assert.Equal(ArchiveRecordTypes.HourArchive, reply.LatestRecord.Type);
            Assert.Equal(0x01020304u, reply.LatestRecord.Heat);
            Assert.True(reply.LatestRecord.AuxiliaryPulseInput1State);
            Assert.Equal(PulseInputUnits.Kwh, reply.LatestRecord.AuxiliaryPulseInput1Unit);
            Assert.Equal(-3, reply.LatestRecord.AuxiliaryPulseInput1PowerOfTen);
            Assert.Equal(300, reply.LatestRecord.AverageReturnTemperature);
            Assert.Equal(0x01020305u, Assert.Single(reply.OptionalRecords).Heat);
            Assert.Equal(data, reply.EncodeContent());

            // Built from the latest record with no optional records, the reply encodes to just the
            // first 58 bytes.
            var selected = new Replies.SelectedArchiveRecordRead((ShortArchiveRecord)reply.LatestRecord, new ShortArchiveRecord[0]);
            Assert.Equal(data.Take(58), selected.RawBytes);
        }

        [Fact]
        public void LongRecordsAreToldByTheirLengthAndAnErrorByItsPrefix()
        {
            // A 106-byte body is a long record, with its CRC in byte 105 rather than 57.
            var data = new byte[106];
            data[4] = (byte)ArchiveRecordTypes.DayArchive;
            data[57] = 0x10;                                                // maximum power 16
            data[105] = new Crc1Wire().CalculateCrc(data, 0, 105);

            var reply = new Replies.SelectedArchiveRecordRead(data);
            Assert.Equal(16, Assert.IsType<LongArchiveRecord>(reply.LatestRecord).MaximumPower);
            Assert.Empty(reply.OptionalRecords);
            Assert.Equal(data, reply.EncodeContent());

            // EF 15 decodes to a status code and no record.
            var error = new Replies.SelectedArchiveRecordRead(new byte[] { 0xEF, 0x15 });
            Assert.Equal(ErrorCodes.NoArchiveData, error.StatusCode);
            Assert.Null(error.LatestRecord);
            // 57 bytes is one short of a short record; the error is kept on Exception rather than
            // thrown.
            Assert.IsType<ArgumentOutOfRangeException>(new Replies.SelectedArchiveRecordRead(new byte[57]).Exception);
        }

        [Fact]
        public void Elf1ArchiveRecordKeepsItsFortyEightBitHeat()
        {
            var record = new Elf1HourDayArchiveRecord(7, 24, 0x0102, 3, 4, 0x123456789ABC, 5, 6, 7,
                new byte[10], new byte[10], new byte[10], new byte[10], 8, 9, 10, 11);

            var data = new Replies.ArchiveRecordReadElf1(record).RawBytes;
            Assert.Equal(75, data.Length);
            // Bytes 9..14 carry the 48-bit heat low byte first, all six bytes kept.
            Assert.Equal(new byte[] { 0xBC, 0x9A, 0x78, 0x56, 0x34, 0x12 }, data.Skip(9).Take(6));

            var decoded = Assert.IsType<Elf1HourDayArchiveRecord>(new Replies.ArchiveRecordReadElf1(data).ArchiveRecord);
            Assert.Equal(0x123456789ABCul, decoded.Heat);
            Assert.Equal(7u, decoded.RecordId);
            Assert.Equal(11, decoded.AverageReturnTemperature);
            // The two-number constructor gives a six-byte body with 5 at offset 0 and 9 at offset
            // 2, the rest zero.
            Assert.Equal(new byte[] { 5, 0, 9, 0, 0, 0 }, new Replies.ArchiveRecordReadElf1(5, 9).RawBytes);
        }

        [Fact]
        public void FactoryParametersReadPidLittleEndianAndTheAesKeyAsItIs()
        {
            // PID in bytes 0..3 little-endian, the AES key in bytes 17..32, and the display byte
            // at 40.
            var data = new byte[41];
            new byte[] { 0x44, 0x33, 0x22, 0x11 }.CopyTo(data, 0);
            for (var i = 0; i < 16; i++) data[17 + i] = (byte)(0xA0 + i);
            data[40] = 0x85;                                                // group 6 on, contrast 5

            var reply = new Replies.FactoryParameterRead(data);
            Assert.Null(reply.Exception);
            Assert.Equal(0x11223344u, reply.Pid);
            // The key comes back in wire order, not reversed as multi-byte numbers are.
            Assert.Equal(data.Skip(17).Take(16), reply.AES);
            Assert.True(reply.Display.Group6);
            Assert.Equal(5, reply.Display.Contrast);
            Assert.Equal(data, reply.EncodeContent());

            var error = new Replies.FactoryParameterRead(new byte[] { 0xEF, 0x13 });
            // An error status is not an exception: Exception stays null.
            Assert.Null(error.Exception);
            Assert.Equal(ErrorCodes.OperationNotAllowed, error.StatusCode);
        }

        [Fact]
        public void AutocalibrationIsLittleEndian()
        {
            var data = new byte[48];
            data[0] = 0x01;                                                 // ThAdc 1
            // FE FF FF FF read as a signed little-endian 32-bit value is -2.
            new byte[] { 0xFE, 0xFF, 0xFF, 0xFF }.CopyTo(data, 36);         // Cb -2

            var reply = new Replies.AutocalibrationRead(data);
            Assert.Equal(1u, reply.ThAdc);
            Assert.Equal(-2, reply.Cb);
            Assert.Equal(data, reply.EncodeContent());
        }

        [Fact]
        public void ReadRepliesUnpackTheirFields()
        {
            // The state byte 01 is On; the timer bytes 10 0E read little-endian give 0x0E10 =
            // 3600.
            var state = new Replies.StateRead(new byte[] { 0x01, 0x10, 0x0E });
            Assert.Equal(States.On, state.State);
            Assert.Equal(3600, state.Timer);

            var inputs = new byte[20];
            new byte[] { 0xFD, 0x10, 0x00, 0x64, 0x00 }.CopyTo(inputs, 0);  // on, kWh, 10^-3, divisor 16, weight 100
            var pulse = new Replies.PulseInputConfigurationRead(inputs);
            Assert.True(pulse.PulseInput1.InputState);
            Assert.Equal(PulseInputUnits.Kwh, pulse.PulseInput1.Unit);
            Assert.Equal(-3, pulse.PulseInput1.PowerOfTen);
            // Divisor 16 comes from 0x10 and weight 100 from 64 00 read little-endian; the zeroed
            // second input reads as off.
            Assert.Equal(16, pulse.PulseInput1.PulseDivisor);
            Assert.Equal(100, pulse.PulseInput1.PulseWeight);
            Assert.False(pulse.PulseInput2.InputState);
            Assert.Equal(inputs, pulse.EncodeContent());

            // Sn and ClientNumber are packed BCD with the last byte first: 12 34 56 78 gives
            // 12345678, and 87 65 43 21 gives 87654321.
            var network = new Replies.NetworkNumberRead(new byte[] { 0x78, 0x56, 0x34, 0x12, 2, 0, 0, 0, 3, 0, 0, 0, 0x21, 0x43, 0x65, 0x87 });
            Assert.Equal(12345678u, network.Sn);
            Assert.Equal(2u, network.Fn);
            Assert.Equal(87654321u, network.ClientNumber);
        }

        [Fact]
        public void LastDeviceConfigurationKeepsEachPulseInput()
        {
            var sent = new Replies.LastDeviceConfigurationArchivRead(ArchivType.DayArchive, DateTime.UtcNow, 1, 2, 3, 4,
                new PulseInputArchivConfiguration(true, PulseInputUnits.Kwh, (sbyte)-3, 16),
                new PulseInputArchivConfiguration(false, PulseInputUnits.M3, (sbyte)2, 7));
            // Pulse inputs start at offset 21, five bytes each, with the divisor in the second
            // byte.
            Assert.Equal(new byte[] { 0xFD, 0x10, 0, 0, 0, 0x02, 0x07, 0, 0, 0 }, sent.RawBytes.Skip(21));
            // Value is divisor times the power of ten: 16 × 10^-3 = 0.016, and for input 2, 7 ×
            // 10^2 = 700.
            Assert.Equal(0.016m, sent.PulseInput1.Value);

            var reply = new Replies.LastDeviceConfigurationArchivRead(sent.RawBytes);
            Assert.Equal(PulseInputUnits.Kwh, reply.PulseInput1.Unit);
            Assert.Equal(700m, reply.PulseInput2.Value);
        }

        [Fact]
        public void AutotestKeepsItsCircuitResultCount()
        {
            var sent = new Replies.AutotestResultRead(new AutotestStatusConfiguration(), new[] { new CircuitTestResult(0, 2, 3) },
                new AdcTestResult(), new FlashTestResult(), null, 40, 1, 2, 3, 4, null, 5, 6, 7, 8, 9);

            var reply = new Replies.AutotestResultRead(sent.RawBytes);
            // One circuit result goes in and exactly one comes out, with its third value intact.
            Assert.Equal(3, Assert.Single(reply.CircuitTestResult).LineTestC);
        }

        [Fact]
        public void ModulesDataSplitsEnergyIntoHundredMillions()
        {
            var sent = new Replies.ModulesDataRead(1, 2, 1200000345m, 3, 0m, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16);
            // Energy 1200000345 is sent as 12 hundred-millions (0C 00 00 00) and the remainder 345
            // = 0x0159 (59 01 00 00) at offsets 6..13.
            Assert.Equal(new byte[] { 12, 0, 0, 0, 0x59, 0x01, 0, 0 }, sent.RawBytes.Skip(6).Take(8));

            // The reply goes through a full Frame encode and decode before the energy is put back
            // together as 12 × 100000000 + 345.
            var reply = Assert.IsType<Replies.ModulesDataRead>(new Frame(new Frame(1, sent).RawBytes).Value);
            Assert.Equal(1200000345m, reply.Energy);
            Assert.Equal(16, reply.StatusMbus);
        }
    }
}
