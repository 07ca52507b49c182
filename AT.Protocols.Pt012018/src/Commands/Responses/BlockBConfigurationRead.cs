/*
 * Obsolete reply that carries exactly one of four configuration blocks, told apart only by payload
 * length: 52 bytes for BlockB1, 26 for BlockB2, 4 for BlockB3 and 24 for BlockB4. OnDecode fills
 * the matching block and clears the other three, so at most one block is set after decoding. Each
 * block constructor sets a single block and then calls EncodeContent, and OnEncode writes the
 * first block it finds set, in B1, B2, B3, B4 order. The byte order chosen in the constructor
 * applies to most multi-byte fields, and any other length is accepted only as an error reply.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters, " +
              "CalibrationWithTemperatures, NetworkParameters, AdditionalSensorParametersRead, " +
              "ModemParametersRead, MeasurementParametersRead and ArchiveParametersRead instead.")]
    public class BlockBConfigurationRead : ResponseBase
    {
        /// <summary>
        /// Byte order for most multi-byte fields; the last two BlockB4 fields ignore it, and the
        /// parameterless and error constructors leave it false.
        /// </summary>
        private readonly bool _isLittleEndian;

        /// <summary>
        /// After OnDecode at most one of these four properties is non-null; OnEncode relies on that
        /// to pick its layout.
        /// </summary>
        public BlockB1 BlockB1 { get; private set; }

        public BlockB2 BlockB2 { get; private set; }

        public BlockB3 BlockB3 { get; private set; }

        public BlockB4 BlockB4 { get; private set; }

        public BlockBConfigurationRead()
            : base(CommandCodes.ReadBlockBConfiguration)
        {}

        public BlockBConfigurationRead(byte[] encodedData, bool isLittleEndian)
            : base(CommandCodes.ReadBlockBConfiguration)
        {
            _isLittleEndian = isLittleEndian;
            // The byte order is stored before DecodeRawBytes, because OnDecode reads it for the
            // multi-byte fields.
            DecodeRawBytes(encodedData);
        }

        public BlockBConfigurationRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ReadBlockBConfiguration)
        {}

        public BlockBConfigurationRead(BlockB1 block, bool isLittleEndian)
            : base(CommandCodes.ReadBlockBConfiguration)
        {
            _isLittleEndian = isLittleEndian;
            BlockB1 = block;

            // Only BlockB1 is set, so OnEncode produces the 52-byte layout; the other block
            // constructors do the same for their own block.
            EncodeContent();
        }

        public BlockBConfigurationRead(BlockB2 block, bool isLittleEndian)
            : base(CommandCodes.ReadBlockBConfiguration)
        {
            _isLittleEndian = isLittleEndian;
            BlockB2 = block;

            EncodeContent();
        }

        public BlockBConfigurationRead(BlockB3 block, bool isLittleEndian)
            : base(CommandCodes.ReadBlockBConfiguration)
        {
            _isLittleEndian = isLittleEndian;
            BlockB3 = block;

            EncodeContent();
        }

        public BlockBConfigurationRead(BlockB4 block, bool isLittleEndian)
            : base(CommandCodes.ReadBlockBConfiguration)
        {
            _isLittleEndian = isLittleEndian;
            BlockB4 = block;

            EncodeContent();
        }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // The length is checked before the status, so a payload of 52, 26, 4 or 24 bytes is
            // always decoded as a block, never as an error reply.
            if (encodedData.Length == 52)
            {
                // Twelve uints at offsets 0 to 44, then four single bytes at 48 to 51, for 48 + 4
                // = 52 bytes.
                BlockB1 = new BlockB1(BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 0),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 4),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 8),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 12),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 16),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 20),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 24),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 28),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 32),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 36),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 40),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 44),
                                      encodedData[48],
                                      encodedData[49],
                                      encodedData[50],
                                      encodedData[51]);
                BlockB2 = null;
                BlockB3 = null;
                BlockB4 = null;
            }
            else if (encodedData.Length == 26)
            {
                // The third argument joins two 2-byte BCD fields: the one at offset 4 gives the
                // low four digits and the one at offset 24 the high part times 10000, so 1234 and
                // 56 give 561234. The ushorts at 19 and 21 start at odd offsets because they
                // follow the five single bytes at 14 to 18.
                BlockB2 = new BlockB2(BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 0),
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 2),
                                      Bcd.ToUInt16(encodedData, _isLittleEndian, 4, 2) +
                                      Bcd.ToUInt16(encodedData, _isLittleEndian, 24, 2) * 10000u,
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 6),
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 8),
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 10),
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 12),
                                      encodedData[14],
                                      encodedData[15],
                                      encodedData[16],
                                      encodedData[17],
                                      encodedData[18],
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 19),
                                      BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 21),
                                      encodedData[23]);
                BlockB1 = null;
                BlockB3 = null;
                BlockB4 = null;
            }
            else if (encodedData.Length == 4)
            {
                // Two single bytes at offsets 0 and 1, then one ushort at offset 2.
                BlockB3 = new BlockB3(encodedData[0], encodedData[1], BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 2));
                BlockB1 = null;
                BlockB2 = null;
                BlockB4 = null;
            }
            else if (encodedData.Length == 24)
            {
                // Four uints fill offsets 0 to 15 and four bytes fill 16 to 19. The ushorts at 20
                // and 22 are read with a fixed false flag instead of _isLittleEndian, and OnEncode
                // writes them with the same flag.
                BlockB4 = new BlockB4(BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 0),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 4),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 8),
                                      BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 12),
                                      encodedData[16],
                                      encodedData[17],
                                      encodedData[18],
                                      encodedData[19],
                                      BitConverterExtension.ToUInt16(encodedData, false, 20),
                                      BitConverterExtension.ToUInt16(encodedData, false, 22));
                BlockB1 = null;
                BlockB2 = null;
                BlockB3 = null;
            }
            else
            {
                // Any other length, for example a 2-byte error reply, goes to base.OnDecode; if
                // the status is still Ok, the length is unexpected and this throws.
                base.OnDecode(encodedData);
                if (StatusCode != StatusCodes.Ok)
                {
                    return null;
                }
                
                throw new ArgumentOutOfRangeException("encodedData");
            }

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Non-Ok replies are encoded by ResponseBase, whichever block properties are set.
            if (StatusCode != StatusCodes.Ok)
            {
                return base.OnEncode(value);
            }

            // The checks run in B1, B2, B3, B4 order, so if several blocks were set only the first
            // one found is encoded.
            if (BlockB1 != null)
            {
                var result = new byte[52];

                BitConverterExtension.GetBytes(BlockB1.PulseConstant1D, _isLittleEndian, result, 0);
                BitConverterExtension.GetBytes(BlockB1.PulseConstant2D, _isLittleEndian, result, 4);
                BitConverterExtension.GetBytes(BlockB1.PulseConstant3D, _isLittleEndian, result, 8);
                BitConverterExtension.GetBytes(BlockB1.PulseConstant4D, _isLittleEndian, result, 12);
                BitConverterExtension.GetBytes(BlockB1.PulseValue1D, _isLittleEndian, result, 16);
                BitConverterExtension.GetBytes(BlockB1.PulseValue2D, _isLittleEndian, result, 20);
                BitConverterExtension.GetBytes(BlockB1.PulseValue3D, _isLittleEndian, result, 24);
                BitConverterExtension.GetBytes(BlockB1.PulseValue4D, _isLittleEndian, result, 28);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue1D, _isLittleEndian, result, 32);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue2D, _isLittleEndian, result, 36);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue3D, _isLittleEndian, result, 40);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue4D, _isLittleEndian, result, 44);
                result[48] = BlockB1.PulseTypeVolume1D;
                result[49] = BlockB1.PulseTypeVolume2D;
                result[50] = BlockB1.PulseTypeVolume3D;
                result[51] = BlockB1.PulseTypeVolume4D;

                return result;
            }
            else if (BlockB2 != null)
            {
                var result = new byte[26];

                BitConverterExtension.GetBytes(BlockB2.Err42H10C, _isLittleEndian, result, 0);
                BitConverterExtension.GetBytes(BlockB2.Time42H, _isLittleEndian, result, 2);
                // The client number goes out as two BCD halves taken from ClientNumberLsw and
                // ClientNumberMsw, at offsets 4 and 24, the same places OnDecode combines them
                // from.
                Bcd.GetBytes(BlockB2.ClientNumberLsw, _isLittleEndian, result, 4, 2);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle1, _isLittleEndian, result, 6);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle2, _isLittleEndian, result, 8);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle3, _isLittleEndian, result, 10);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle4, _isLittleEndian, result, 12);
                result[14] = BlockB2.UartSpeed;
                result[15] = BlockB2.NetworkNumber1;
                result[16] = BlockB2.ReadingHourDayOfMonth;
                result[17] = BlockB2.ReadingDayMonth;
                result[18] = BlockB2.ReadingMonthYear;
                BitConverterExtension.GetBytes(BlockB2.CyclePeriod1, _isLittleEndian, result, 19);
                BitConverterExtension.GetBytes(BlockB2.CyclePeriod2, _isLittleEndian, result, 21);
                result[23] = BlockB2.PulseOutput;
                Bcd.GetBytes(BlockB2.ClientNumberMsw, _isLittleEndian, result, 24, 2);

                return result;
            }
            else if (BlockB3 != null)
            {
                var result = new byte[4];

                result[0] = BlockB3.TypeIi;
                result[1] = BlockB3.CoolnessRegisterConfiguration;
                BitConverterExtension.GetBytes(BlockB3.CoolnessMeasurementThreshold, _isLittleEndian, result, 2);

                return result;
            }
            else if (BlockB4 != null)
            {
                var result = new byte[24];

                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle1, _isLittleEndian, result, 0);
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle2, _isLittleEndian, result, 4);
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle3, _isLittleEndian, result, 8);
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle4, _isLittleEndian, result, 12);
                result[16] = BlockB4.SizeOfRecordCycle1;
                result[17] = BlockB4.SizeOfRecordCycle2;
                result[18] = BlockB4.SizeOfRecordCycle3;
                result[19] = BlockB4.SizeOfRecordCycle4;
                // The fixed false flag matches the way OnDecode reads these two ushorts, whatever
                // _isLittleEndian holds.
                BitConverterExtension.GetBytes(BlockB4.MemoryPageSize, false, result, 20);
                BitConverterExtension.GetBytes(BlockB4.AvailablePageCount, false, result, 22);

                return result;
            }

            // Reached when the status is Ok but no block is set, for example after the
            // parameterless constructor.
            throw new InvalidOperationException("No data to encode.");
        }
    }
}
