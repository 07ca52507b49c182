using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Data
{
    public class InformationSegment
    {
        /// <summary>
        /// Length of the encoded segment, its CRC included.
        /// </summary>
        public const int DataLength = 29;

        /// <summary>
        /// Initializes new instance of InformationSegment class
        /// </summary>
        public InformationSegment(DateTime dateWz, bool resultWz, short eqiWz, short eq01QiWz, short eqpWz,
                                  DateTime dateWc, bool resultWc, short eqiWc, short e01QiWc, short eqpWc,
                                  DateTime datePp, bool resultPp)
        {
            DateWz = dateWz.ToUniversalTime();
            ResultWz = resultWz;
            EqiWz = eqiWz;
            E01QiWz = eq01QiWz;
            EqpWz = eqpWz;
            DateWc = dateWc.ToUniversalTime();
            ResultWc = resultWc;
            EqiWc = eqiWc;
            E01QiWc = e01QiWc;
            EqpWc = eqpWc;
            DatePp = datePp.ToUniversalTime();
            ResultPp = resultPp;
            ushort crcValue;
            EncodedData = OnEncode(out crcValue);
            Crc = crcValue;
        }

        /// <summary>
        /// Initializes new instance of InformationSegment class
        /// </summary>
        public InformationSegment(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            if (encodedData.Length < 29)
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            if (!new Utils.Checksum.Crc16().CheckCrc(encodedData, 0, 29))
            {
                throw new FormatException("Invalid Crc.");
            }

            EncodedData = encodedData.GetSubArray(0, DataLength);
            OnDecode(encodedData);
        }

        /// <summary>
        /// Gets encoded data
        /// </summary>
        public byte[] EncodedData { get; }
        /// <summary>
        /// Gets date for check water measurement meter
        /// </summary>
        public DateTime DateWz { get; private set; }
        /// <summary>
        /// Returns true if check water measurement meter is in range +- 0.04m3 or +-0.004MT
        /// </summary>
        public bool ResultWz { get; private set; }
        /// <summary>
        /// Error value change in % for check water measurement meter in flow (Qi)
        /// </summary>
        public short EqiWz { get; private set; }
        /// <summary>
        /// Error value change in % for check water measurement meter in small flow (Q0,1)
        /// </summary>
        public short E01QiWz { get; private set; }
        /// <summary>
        /// Error value change in % for check water measurement meter in power
        /// </summary>
        public short EqpWz { get; private set; }
        /// <summary>
        /// Gets date for check water measurement computer
        /// </summary>
        public DateTime DateWc { get; private set; }
        /// <summary>
        /// Returns true if check water measurement computer is in range +- 0.04m3 or +-0.004MT
        /// </summary>
        public bool ResultWc { get; private set; }
        /// <summary>
        /// Error value change in % for check water measurement computer in flow (Qi)
        /// </summary>
        public short EqiWc { get; private set; }
        /// <summary>
        /// Error value change in % for check water measurement computer in small flow (Q0,1)
        /// </summary>
        public short E01QiWc { get; private set; }
        /// <summary>
        /// Error value change in % for check water measurement computer in power
        /// </summary>
        public short EqpWc { get; private set; }
        /// <summary>
        /// Gets date of last power supply
        /// </summary>
        public DateTime DatePp { get; private set; }
        /// <summary>
        /// Returns true if first power supply data were correct
        /// </summary>
        public bool ResultPp { get; private set; }
        /// <summary>
        /// Gets and internal data crc
        /// </summary>
        public ushort Crc { get; private set; }
        /// <summary>
        /// Encodes a Information Segment into byte array
        /// </summary>
        private byte[] OnEncode(out ushort crc)
        {
            var data = new byte[29];
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(DateWz), true, data, 0);
            data[4] = ResultWz ? (byte)1 : (byte)0;
            BitConverterExtension.GetBytes(EqiWz, true, data, 5);
            BitConverterExtension.GetBytes(E01QiWz, true, data, 7);
            BitConverterExtension.GetBytes(EqpWz, true, data, 9);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(DateWc), true, data, 11);
            data[15] = ResultWc ? (byte)1 : (byte)0;
            BitConverterExtension.GetBytes(EqiWc, true, data, 16);
            BitConverterExtension.GetBytes(E01QiWc, true, data, 18);
            BitConverterExtension.GetBytes(EqpWc, true, data, 20);
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(DatePp), true, data, 22);
            data[26] = ResultPp ? (byte)1 : (byte)0;
            crc = BitConverterExtension.ToUInt16(new Utils.Checksum.Crc16().CalculateCrc(data, 0, 27), true);
            BitConverterExtension.GetBytes(crc, true, data, 27);
            return data;
        }

        /// <summary>
        /// Decodes a Information Segment from byte array
        /// </summary>
        private void OnDecode(byte[] encodedData)
        {
            DateWz = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(encodedData, true, 0));
            ResultWz = encodedData[4] == 1;
            EqiWz = BitConverterExtension.ToInt16(encodedData, true, 5);
            E01QiWz = BitConverterExtension.ToInt16(encodedData, true, 7);
            EqpWz = BitConverterExtension.ToInt16(encodedData, true, 9);

            DateWc = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(encodedData, true, 11));
            ResultWc = encodedData[15] == 1;
            EqiWc = BitConverterExtension.ToInt16(encodedData, true, 16);
            E01QiWc = BitConverterExtension.ToInt16(encodedData, true, 18);
            EqpWc = BitConverterExtension.ToInt16(encodedData, true, 20);

            DatePp = Timestamp2000.DecodeTimestamp(BitConverterExtension.ToUInt32(encodedData, true, 22));
            ResultPp = encodedData[26] == 1;

            Crc = BitConverterExtension.ToUInt16(encodedData, true, 27);
        }
    }
}
