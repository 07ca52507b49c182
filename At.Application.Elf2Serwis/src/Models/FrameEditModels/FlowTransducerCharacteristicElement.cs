/*
 * Holds one flow-transducer characteristic as a cloneable object that can be serialized to XML:
 * its number, its temperature band and its rev/volume points. Clone copies the points deeply, so
 * an edited copy never shares point objects with its source. Equality compares every field except
 * the client id and compares the points one by one in order, so characteristics from different
 * clients can match.
 */
using System.Linq;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    /// <summary>
    /// One flow-transducer characteristic (the fields of FlowTransducerCharacteristicsReadEventArgs),
    /// saved to and loaded from the calibration XML.
    /// </summary>
    public class FlowTransducerCharacteristicElement : ParameterCloneable
    {
        public FlowTransducerCharacteristicElement()
        {
        }

        public FlowTransducerCharacteristicElement(uint clientId, byte characteristicsNumber, sbyte lowerTemperature, sbyte higherTemperature, CharacteristicPoint[] points)
        {
            ClientId = clientId;
            CharacteristicsNumber = characteristicsNumber;
            LowerTemperature = lowerTemperature;
            HigherTemperature = higherTemperature;
            Points = points;
        }

        public uint ClientId { get; set; }
        public byte CharacteristicsNumber { get; set; }
        public sbyte LowerTemperature { get; set; }
        public sbyte HigherTemperature { get; set; }
        public CharacteristicPoint[] Points { get; set; }

        public override ParameterCloneable Clone()
        {
            var clone = (FlowTransducerCharacteristicElement)MemberwiseClone();
            // MemberwiseClone copies only the array reference, so the points are rebuilt here. A
            // null Points stays null.
            clone.Points = Points?.Select(p => new CharacteristicPoint(p.Rev, p.Volume)).ToArray();
            return clone;
        }

        /// <summary>The client id is left out: a standard characteristic has none.</summary>
        public override bool Equals(object obj)
        {
            // A null point list counts as empty, so a null list and a list of zero points compare
            // equal. SequenceEqual calls CharacteristicPoint.Equals on each pair, so the order of
            // the points matters.
            return obj is FlowTransducerCharacteristicElement e && e.CharacteristicsNumber == CharacteristicsNumber
                   && e.LowerTemperature == LowerTemperature && e.HigherTemperature == HigherTemperature
                   && (e.Points ?? new CharacteristicPoint[0]).SequenceEqual(Points ?? new CharacteristicPoint[0]);
        }

        /// <summary>
        /// Uses only fields that Equals also compares, so equal elements get equal hash codes. The
        /// sbyte temperatures are widened to int before shifting, so a negative value keeps its
        /// sign.
        /// </summary>
        public override int GetHashCode() => CharacteristicsNumber ^ (LowerTemperature << 8) ^ (HigherTemperature << 16);
    }

    /// <summary>
    /// A point of a characteristic. 008's Point has private setters, so the XML serializer needs this one.
    /// </summary>
    public class CharacteristicPoint
    {
        public CharacteristicPoint()
        {
        }

        public CharacteristicPoint(float rev, float volume)
        {
            Rev = rev;
            Volume = volume;
        }

        public float Rev { get; set; }
        public float Volume { get; set; }

        /// <summary>
        /// Compares with exact float equality and no tolerance.
        /// </summary>
        public override bool Equals(object obj) => obj is CharacteristicPoint p && p.Rev == Rev && p.Volume == Volume;

        public override int GetHashCode() => Rev.GetHashCode() ^ Volume.GetHashCode();
    }
}
