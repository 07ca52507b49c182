using System;
using System.Collections.Generic;
using System.Linq;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using Xunit;
using Requests = AT.Protocols.Pt012018.Commands.Commands;
using Replies = AT.Protocols.Pt012018.Commands.Responses;

namespace Pt012018.Tests
{
    // Frames worked out from the rules: start 'M' (0x4D) or 'S' (0x53); network number, command code,
    // data length (LE), CRC-N over those four; data and CRC-D; stop 0x16. Each byte between start
    // and stop is rotated right by 2 and inverted, e.g. 0x01 -> ~0x40 = 0xBF; an encrypted byte
    // that equals 0x10, 0x68, 0x16, 0x4D, 0x53 or 0x6E is sent as 0x6E followed by its inverse.
    public class FrameTests
    {
        // StateRead (0x3C) to network 1, no data: CRC-N(01 3C 00 00) = 0xEA.
        private static readonly byte[] StateReadRequest = { 0x4D, 0xBF, 0xF0, 0xFF, 0xFF, 0x45, 0x16 };

        [Fact]
        public void RequestWithoutDataHasNoCrcD()
        {
            Assert.Equal(StateReadRequest, new Frame(1, new Requests.StateRead()).RawBytes);

            var frame = new Frame(StateReadRequest);
            Assert.IsType<Requests.StateRead>(frame.Value);
            Assert.Equal(1, frame.Content.NetworkNumber);
        }

        [Fact]
        public void EscapedBytesAreMaskedAndTheFrameEndsAtTheStopByte()
        {
            // Network 0x24, LatestArchiveRecordRead (0xA1) with data [01 A7]: CRC-N = 0xB2 encrypts
            // to 0x53 -> 6E AC; data byte 0xA7 encrypts to 0x16 -> 6E E9; CRC-D 0xE8 -> 0xC5.
            var expected = new byte[] { 0x4D, 0xF6, 0x97, 0x7F, 0xFF, 0x6E, 0xAC, 0xBF, 0x6E, 0xE9, 0xC5, 0x16 };
            var request = new Requests.LatestArchiveRecordRead(ArchiveRecordTypes.HourArchive, 0xA7);

            Assert.Equal(expected, new Frame(0x24, request).RawBytes);

            var decoded = (Requests.LatestArchiveRecordRead)new Frame(expected).Value;
            Assert.Equal(ArchiveRecordTypes.HourArchive, decoded.Type);
            Assert.Equal(0xA7, decoded.RecordCount);

            // ProgramCrcRead (0x36) reply, network 1, CRC 0xB246 (data 46 B2, CRC-D 0xBF): all three
            // of 0x46 -> 0x6E, 0xB2 -> 0x53 and 0xBF -> 0x10 are escaped, and nothing follows the stop.
            var reply = new byte[] { 0x53, 0xBF, 0x72, 0x7F, 0xFF, 0xBB, 0x6E, 0x91, 0x6E, 0xAC, 0x6E, 0xEF, 0x16 };
            Assert.Equal(reply, new Frame(1, new Replies.ProgramCrcRead(0xB246)).RawBytes);
            Assert.Equal(0xB246, ((Replies.ProgramCrcRead)new Frame(reply).Value).Crc);
        }

        [Fact]
        public void ReplyFrameDecodesIntoItsReplyClass()
        {
            // 'S', network 5, ProgramVersionElf2Read (0xD2), data 01 02 03 04 (CRC-D 0xF4).
            var bytes = new byte[] { 0x53, 0xBE, 0x4B, 0xFE, 0xFF, 0xC4, 0xBF, 0x7F, 0x3F, 0xFE, 0xC2, 0x16 };

            var frame = new Frame(bytes);
            var reply = Assert.IsType<Replies.ProgramVersionElf2Read>(frame.Value);
            Assert.Equal(5, frame.Content.NetworkNumber);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { reply.Major, reply.Minor, reply.Release, reply.Build });
            Assert.Equal(bytes, new Frame(5, new Replies.ProgramVersionElf2Read(1, 2, 3, 4)).RawBytes);
        }

        [Fact]
        public void ErrorReplyCarriesItsCode()
        {
            // 'S', network 1, StateRead (0x3C), data EF 11 (CRC-D 0xAE).
            var bytes = new byte[] { 0x53, 0xBF, 0xF0, 0x7F, 0xFF, 0x21, 0x04, 0xBB, 0x54, 0x16 };

            var reply = Assert.IsType<Replies.StateRead>(new Frame(bytes).Value);
            Assert.Equal(ErrorCodes.InvalidPassword, reply.StatusCode);
            Assert.Null(reply.Exception);
            Assert.Equal(bytes, new Frame(1, new Replies.StateRead(ErrorCodes.InvalidPassword)).RawBytes);
        }

        [Fact]
        public void StatusOnlyReplyHasNoData()
        {
            var bytes = new Frame(1, new Replies.WorkModeChange()).RawBytes;
            Assert.Equal(7, bytes.Length);

            var reply = Assert.IsType<Replies.WorkModeChange>(new Frame(bytes).Value);
            Assert.Equal(ErrorCodes.NoError, reply.StatusCode);
        }

        [Fact]
        public void FramesSplitAcrossBlocksAreFound()
        {
            // The StateRead request and an error reply (see ErrorReplyCarriesItsCode) arrive in three
            // blocks: the reply starts in the block that ends the request and ends in the next one.
            var reply = new byte[] { 0x53, 0xBF, 0xF0, 0x7F, 0xFF, 0x21, 0x04, 0xBB, 0x54, 0x16 };
            var found = new List<byte[]>();
            using (var finder = new RawFrameFinder())
            {
                finder.FrameFound += (sender, data) => found.Add(data);
                finder.AddBlock(StateReadRequest.Take(3).ToArray());
                finder.AddBlock(StateReadRequest.Skip(3).Concat(reply.Take(3)).ToArray());
                finder.AddBlock(reply.Skip(3).ToArray());
            }

            Assert.Equal(new[] { StateReadRequest, reply }, found);
        }

        [Fact]
        public void CorruptFramesAreRejected()
        {
            var badCrc = (byte[])StateReadRequest.Clone();
            badCrc[5] ^= 0x01;
            Assert.IsType<FormatException>(new Frame(badCrc).Exception);

            var noStop = (byte[])StateReadRequest.Clone();
            noStop[6] = 0x00;
            Assert.IsType<FormatException>(new Frame(noStop).Exception);
        }
    }
}
