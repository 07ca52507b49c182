/*
 * Holds one flow transducer characteristic read from the device: the client id, the characteristic
 * number, a signed lower and a signed higher temperature and the array of Points, plus the
 * response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;

namespace Elf2.Core.EventArgs
{
    public class FlowTransducerCharacteristicsReadEventArgs: ResponseEventArgs
    {
        public uint ClientId { get; }

        public byte CharacteristicsNumber { get; }

        public sbyte LowerTemperature { get; }

        public sbyte HigherTemperature { get; }

        /// <summary>
        /// The Points array reference is stored as given, so its length is whatever the caller
        /// built.
        /// </summary>
        public Point[] Points { get; }

        internal FlowTransducerCharacteristicsReadEventArgs(uint clientId, byte characteristicsNumber, sbyte lowerTemperature, sbyte higherTemperature, Point[] points,
            ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            ClientId = clientId;
            CharacteristicsNumber = characteristicsNumber;
            LowerTemperature = lowerTemperature;
            HigherTemperature = higherTemperature;
            Points = points;
        }
    }
}
