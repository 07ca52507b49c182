/*
 * Holds two indexed tables of values plus a set of numeric readings and coefficients for XML
 * serialization. The generic pair struct writes each table entry with its key as an Index
 * attribute inside Th or Tl elements. Validation does nothing: IsValid is always true, Error has
 * no setter and stays null, and the indexer and GetValidationError return null.
 */
using System;
using System.Xml.Serialization;


namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    /// <summary>
    /// Public get and set on Key and Value let XmlSerializer both write and read each pair. The key
    /// goes to the Index attribute and the value to a child element.
    /// </summary>
    [Serializable]
    public struct KeyValuePair<TK, TV>
    {
        [XmlAttribute("Index")] public TK Key { get; set; }
        public TV Value { get; set; }

        public KeyValuePair(TK Kvalue, TV Vvalue)
        {
            Key = Kvalue;
            Value = Vvalue;
        }
    }

    public class RegulationSegmentModel : FrameEditModelBase
    {
        [XmlArray]
        [XmlArrayItem("Th")]
        public KeyValuePair<int, uint>[] FlowTransducerHigherTemperature { get; set; } 

        [XmlArray]
        [XmlArrayItem("Tl")]
        public KeyValuePair<int, uint>[] FlowTransducerLowerTemperature { get; set; } 

        public uint TlAdcSupply { get; set; }

        public uint TlAdcReturn { get; set; }

        public uint ThSupply { get; set; }

        public uint ThReturn { get; set; }

        public uint TemperatureSupply { get; set; }

        public uint TemperatureReturn { get; set; }

        public uint Ref1 { get; set; }

        public uint Ref2 { get; set; }

        public uint R1Adc { get; set; }

        public uint R2Adc { get; set; }

        public uint Ca { get; set; }

        public int Cb { get; set; }

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        public override string Error { get; }

        /// <summary>
        /// Set once when the object is created and never changed, so every instance reports valid.
        /// </summary>
        public override bool IsValid { get; } = true;

        public override string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            return (RegulationSegmentModel)MemberwiseClone();
        }

        protected override string GetValidationError(string propertyName)
        {
            return null;
        }
    }
}
