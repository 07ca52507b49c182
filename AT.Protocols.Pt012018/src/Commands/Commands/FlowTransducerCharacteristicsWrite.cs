/*
 * Builds a flow transducer characteristics table as an 8-byte header followed by 8 bytes per
 * point. The header holds the client id, the characteristics number, two signed temperatures and a
 * point count in byte 7, so the count is at most 255. The value constructor turns a null point
 * array into an empty one and cuts longer arrays to 255 points before encoding. OnDecode uses the
 * count byte to size the point array and read each point.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class FlowTransducerCharacteristicsWrite : CommandBase
    {
        #region constructors

        public FlowTransducerCharacteristicsWrite()
            : base(CommandCodes.FlowTransducerCharacteristicsWrite)
        {
        }

        public FlowTransducerCharacteristicsWrite(byte[] data)
            : base(data, CommandCodes.FlowTransducerCharacteristicsWrite)
        {
        }

        public FlowTransducerCharacteristicsWrite(UInt32 clientId, byte characteristicsNumber, sbyte lowerTemperature, sbyte higherTemperature, Point[] points) : base(CommandCodes.FlowTransducerCharacteristicsWrite)
        {
            ClientId = clientId;
            CharacteristicsNumber = characteristicsNumber;
            LowerTemperature = lowerTemperature;
            HigherTemperature = higherTemperature;
            if (points == null)
            {
                points = new Point[] { };
            }
            else if (points.Length > 255)
            {
                // Array.Resize makes a new array, so the caller's array is left unchanged and
                // points past index 254 are dropped.
                Array.Resize(ref points, 255);
            }
            Points = points;

            EncodeContent();
        }
        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public byte CharacteristicsNumber { get; private set; }
        public sbyte LowerTemperature { get; private set; }
        public sbyte HigherTemperature { get; private set; }
        public Point[] Points { get; private set; }

        #endregion

        #region methods

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // The count byte sets the required length: 3 points need 8 + 24 = 32 bytes.
            if (dataBytes.Length < 8 || dataBytes.Length < 8 + 8 * dataBytes[7])
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0, 4);
            CharacteristicsNumber = dataBytes[4];
            LowerTemperature = (sbyte)dataBytes[5];
            HigherTemperature = (sbyte)dataBytes[6];

            var points = new Point[dataBytes[7]];
            for (int i = 0; i < points.Length; i++)
            {
                // The float at 8 + 8*i is passed first and the one at 12 + 8*i second, matching
                // where OnEncode writes Rev and Volume.
                var point = new Point(dataBytes.ToSingle(true, 8 + i * 8), dataBytes.ToSingle(true, 12 + i * 8));
                points[i] = point;
            }
            Points = points;

            return base.OnDecode(dataBytes);
        }

        protected override byte[] OnEncode(object value)
        {
            // For example, 2 points give 8 + 16 = 24 bytes.
            var result = new byte[8 + Points.Length * 8];

            ClientId.GetBytes(true, 4, result, 0);
            result[4] = CharacteristicsNumber;
            result[5] = (byte)LowerTemperature;
            result[6] = (byte)HigherTemperature;

            if (Points != null)
            {
                // The count fits in one byte because the constructor caps Points at 255 and
                // OnDecode sizes it from a byte.
                result[7] = (byte)Points.Length;
                for (int i = 0; i < Points.Length; i++)
                {
                    var point = Points[i];
                    point.Rev.GetBytes(true, result, 8 + i * 8);
                    point.Volume.GetBytes(true, result, 12 + i * 8);
                }
            }

            return result;
        }

        #endregion
    }
}
