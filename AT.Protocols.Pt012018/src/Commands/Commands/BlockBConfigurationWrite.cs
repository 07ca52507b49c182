/*
 * Encodes and decodes the setting-configuration payload, which carries one of four configuration
 * blocks chosen by a leading option byte. Each constructor stores a byte-order flag and then
 * either a raw payload to decode or one block to encode. OnDecode parses the payload into the
 * matching block property and clears the other three. OnEncode writes whichever block property is
 * non-null, checking B1, B2, B3 and B4 in that order. Multi-byte fields use the stored byte order,
 * so the flag has to be set before any decoding or encoding runs.
 */
using System;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class BlockBConfigurationWrite: CommandBase
    {
        /// <summary>
        /// Byte order for every multi-byte field, read by both OnDecode and OnEncode; it stays
        /// false when the parameterless constructor is used.
        /// </summary>
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Leaves all four blocks null, so OnEncode throws if asked to encode from this state.
        /// </summary>
        public BlockBConfigurationWrite(): base(CommandCodes.SettingConfiguration)
        {
        }

        public BlockBConfigurationWrite(byte[] encodedData, bool isLittleEndian): base(CommandCodes.SettingConfiguration)
        {
            // Assigned before DecodeRawBytes because OnDecode reads it to pick the byte order of
            // the UInt32 and UInt16 fields.
            _isLittleEndian = isLittleEndian;

            DecodeRawBytes(encodedData);
        }

        public BlockBConfigurationWrite(BlockB1 block, bool isLittleEndian): base(CommandCodes.SettingConfiguration)
        {
            _isLittleEndian = isLittleEndian;

            // Each constructor sets only one block property, so OnEncode's first-non-null check
            // selects this block.
            BlockB1 = block;

            EncodeContent();
        }

        public BlockBConfigurationWrite(BlockB2 block, bool isLittleEndian): base(CommandCodes.SettingConfiguration)
        {
            _isLittleEndian = isLittleEndian;

            BlockB2 = block;

            EncodeContent();
        }

        public BlockBConfigurationWrite(BlockB3ToWrite block, bool isLittleEndian): base(CommandCodes.SettingConfiguration)
        {
            _isLittleEndian = isLittleEndian;

            BlockB3 = block;

            EncodeContent();
        }

        public BlockBConfigurationWrite(BlockB4ToWrite block, bool isLittleEndian): base(CommandCodes.SettingConfiguration)
        {
            _isLittleEndian = isLittleEndian;

            BlockB4 = block;

            EncodeContent();
        }

        /// <summary>
        /// Set when the option byte is Block1, and null whenever another block was decoded or
        /// supplied.
        /// </summary>
        public BlockB1 BlockB1 { get; private set; }

        public BlockB2 BlockB2 { get; private set; }

        public BlockB3ToWrite BlockB3 { get; private set; }

        public BlockB4ToWrite BlockB4 { get; private set; }

        /// <summary>
        /// Returns null because the decoded block is exposed through the block properties instead.
        /// </summary>
        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            if (encodedData.Length == 0)
                throw new ArgumentOutOfRangeException("encodedData");


            // The first byte selects the block layout, so every field offset below counts from 1.
            switch ((BlockBConfigurationReadOptions)encodedData[0])
            {
                case BlockBConfigurationReadOptions.Block1:
                    // 1 option byte plus 12 UInt32 values (48 bytes, offsets 1 to 45) plus 4
                    // single bytes at 49 to 52 gives 53 bytes.
                    if (encodedData.Length < 53)
                        throw new ArgumentOutOfRangeException("encodedData");

                    BlockB1 = new BlockB1(BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 1),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 5),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 9),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 13),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 17),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 21),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 25),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 29),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 33),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 37),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 41),
                                          BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 45),
                                          encodedData[49], encodedData[50], encodedData[51], encodedData[52]);

                    // Clearing the other blocks leaves exactly one non-null, so a later OnEncode
                    // writes the block just decoded and not an older one with higher priority.
                    BlockB2 = null;
                    BlockB3 = null;
                    BlockB4 = null;
                    break;

                case BlockBConfigurationReadOptions.Block2:
                    // 1 option byte plus 26 bytes of fields, the last of which are the two BCD
                    // bytes at 25 and 26.
                    if (encodedData.Length < 27)
                        throw new ArgumentOutOfRangeException("encodedData");

                    // The client number is split into two BCD halves: the low four digits sit at
                    // bytes 5 and 6 and the high digits at 25 and 26. They are combined as low +
                    // high * 10000, so halves reading 1234 and 56 give 561234.
                    BlockB2 = new BlockB2(BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 1),
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 3),
                                          Bcd.ToUInt16(encodedData, _isLittleEndian, 5, 2) + Bcd.ToUInt16(encodedData, _isLittleEndian, 25, 2) * 10000u,
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 7),
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 9),
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 11),
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 13),
                                          encodedData[15], encodedData[16], encodedData[17], encodedData[18], encodedData[19],
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 20),
                                          BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 22), encodedData[24]);

                    BlockB1 = null;
                    BlockB3 = null;
                    BlockB4 = null;
                    break;

                case BlockBConfigurationReadOptions.Block3:
                    // 1 option byte, one configuration byte at offset 1 and a UInt16 threshold at
                    // offsets 2 and 3.
                    if (encodedData.Length < 4)
                        throw new ArgumentOutOfRangeException("encodedData");

                    BlockB3 = new BlockB3ToWrite(encodedData[1], BitConverterExtension.ToUInt16(encodedData, _isLittleEndian, 2));

                    BlockB1 = null;
                    BlockB2 = null;
                    BlockB4 = null;
                    break;

                case BlockBConfigurationReadOptions.Block4:
                    // 1 option byte plus four UInt32 values at offsets 1, 5, 9 and 13 gives 17
                    // bytes.
                    if (encodedData.Length < 17)
                        throw new ArgumentOutOfRangeException("encodedData");

                    BlockB4 = new BlockB4ToWrite(BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 1),
                                                 BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 5),
                                                 BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 9),
                                                 BitConverterExtension.ToUInt32(encodedData, _isLittleEndian, 13));

                    BlockB1 = null;
                    BlockB2 = null;
                    BlockB3 = null;
                    break;

                default:
                    // An unknown option byte throws instead of leaving the block properties
                    // unchanged.
                    throw new ArgumentOutOfRangeException("encodedData");
            }

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            byte[] request;

            // Blocks are checked in the order B1, B2, B3, B4, and only the first non-null one is
            // written. The constructors and OnDecode leave at most one set.
            if (BlockB1 != null)
            {
                // Uses the same 53-byte layout OnDecode reads for Block1, so the bytes round-trip
                // when the same byte-order flag is used.
                request = new byte[1 + 52];

                request[0] = (byte)BlockBConfigurationReadOptions.Block1;
                BitConverterExtension.GetBytes(BlockB1.PulseConstant1D, _isLittleEndian, request, 1);
                BitConverterExtension.GetBytes(BlockB1.PulseConstant2D, _isLittleEndian, request, 5);
                BitConverterExtension.GetBytes(BlockB1.PulseConstant3D, _isLittleEndian, request, 9);
                BitConverterExtension.GetBytes(BlockB1.PulseConstant4D, _isLittleEndian, request, 13);
                BitConverterExtension.GetBytes(BlockB1.PulseValue1D, _isLittleEndian, request, 17);
                BitConverterExtension.GetBytes(BlockB1.PulseValue2D, _isLittleEndian, request, 21);
                BitConverterExtension.GetBytes(BlockB1.PulseValue3D, _isLittleEndian, request, 25);
                BitConverterExtension.GetBytes(BlockB1.PulseValue4D, _isLittleEndian, request, 29);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue1D, _isLittleEndian, request, 33);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue2D, _isLittleEndian, request, 37);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue3D, _isLittleEndian, request, 41);
                BitConverterExtension.GetBytes(BlockB1.RPulseValue4D, _isLittleEndian, request, 45);
                request[49] = BlockB1.PulseTypeVolume1D;
                request[50] = BlockB1.PulseTypeVolume2D;
                request[51] = BlockB1.PulseTypeVolume3D;
                request[52] = BlockB1.PulseTypeVolume4D;
            }
            else if (BlockB2 != null)
            {
                request = new byte[1 + 26];

                request[0] = (byte)BlockBConfigurationReadOptions.Block2;
                BitConverterExtension.GetBytes(BlockB2.Err42H10C, _isLittleEndian, request, 1);
                BitConverterExtension.GetBytes(BlockB2.Time42H, _isLittleEndian, request, 3);
                // The two client number halves are written as separate BCD fields, low at offset 5
                // and high at offset 25, mirroring the split OnDecode joins.
                Bcd.GetBytes(BlockB2.ClientNumberLsw, _isLittleEndian, request, 5, 2);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle1, _isLittleEndian, request, 7);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle2, _isLittleEndian, request, 9);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle3, _isLittleEndian, request, 11);
                BitConverterExtension.GetBytes(BlockB2.AddressCycle4, _isLittleEndian, request, 13);
                request[15] = BlockB2.UartSpeed;
                request[16] = BlockB2.NetworkNumber1;
                request[17] = BlockB2.ReadingHourDayOfMonth;
                request[18] = BlockB2.ReadingDayMonth;
                request[19] = BlockB2.ReadingMonthYear;
                BitConverterExtension.GetBytes(BlockB2.CyclePeriod1, _isLittleEndian, request, 20);
                BitConverterExtension.GetBytes(BlockB2.CyclePeriod2, _isLittleEndian, request, 22);
                request[24] = BlockB2.PulseOutput;
                Bcd.GetBytes(BlockB2.ClientNumberMsw, _isLittleEndian, request, 25, 2);
            }
            else if (BlockB3 != null)
            {
                // 4 bytes: the option, the configuration byte and the UInt16 threshold.
                request = new byte[1 + 3];

                request[0] = (byte)BlockBConfigurationReadOptions.Block3;
                request[1] = BlockB3.CoolnessRegisterConfiguration;
                BitConverterExtension.GetBytes(BlockB3.CoolnessMeasurementThreshold, _isLittleEndian, request, 2);
            }
            else if (BlockB4 != null)
            {
                request = new byte[1 + 16];

                request[0] = (byte)BlockBConfigurationReadOptions.Block4;
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle1, _isLittleEndian, request, 1);
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle2, _isLittleEndian, request, 5);
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle3, _isLittleEndian, request, 9);
                BitConverterExtension.GetBytes(BlockB4.ArchiveEndAddressCycle4, _isLittleEndian, request, 13);
            }
            else
            {
                // Reached when no block was supplied, for example after the parameterless
                // constructor.
                throw new InvalidOperationException("No data to encode.");
            }

            return request;
        }
    }
}
