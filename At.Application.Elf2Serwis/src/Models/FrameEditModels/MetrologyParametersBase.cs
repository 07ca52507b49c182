/*
 * Declares the measurement parameters shared by metrology models. In XML, TrunkId, Qp, Qs, QStart
 * and MinimumFlowThreshold are written in the order given by their Order values.
 * DtInsensitivityThreshold and CoolnessThreshold are left out of XML.
 */
using System.Xml.Serialization;


namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public abstract class MetrologyParametersBase : FrameEditModelBase
    {
        [XmlElement(Order = 1)]
        public ushort TrunkId { get; set; }

        [XmlIgnore]
        public byte DtInsensitivityThreshold { get; set; }

        [XmlIgnore]
        public ushort? CoolnessThreshold { get; set; }

        [XmlElement(Order = 2)]
        public ushort? Qp { get; set; }

        [XmlElement(Order = 3)]
        public ushort? Qs { get; set; }

        [XmlElement(Order = 4)]
        public ushort? QStart { get; set; }

        [XmlElement(Order = 5)]
        public ushort?  MinimumFlowThreshold { get;  set; }
    }
}
