/*
 * Extends the metrology parameters with a flow-transducer characteristic array and with proxy
 * properties for XML. Each proxy converts a base property into the form written to XML: the
 * thresholds kept in tenths become floats and the enums become plain bytes. The Order values fix
 * the sequence of the elements. The proxies are hidden from property grids and IntelliSense, and
 * validation never reports an error.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class FlowTransducerCharacteristicsModel : MetrologyParametersModel
    {
        #region Properties
        /// <summary>
        /// XmlArray with Order 13 places the array after the proxy elements. Changing the array or
        /// item names changes which elements are written and expected when deserializing.
        /// </summary>
        [XmlArray("FlowTransducerCharacteristicArrey", Order = 13), XmlArrayItem("FlowTransducerCharacteristic")]
        public FlowTransducerCharacteristicElement[] FlowTransducerCharacteristicArray { get; set; }

        [XmlElement("DtInsensitivityThreshold", Order = 6), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public float Dt
        {
            // The stored value is in tenths: a stored 25 reads as 2.5. Setting 2.47 rounds to 2.5,
            // multiplies by 10 and stores 25 as a byte.
            get { return float.Parse(DtInsensitivityThreshold.ToString()) / 10f; }
            set { DtInsensitivityThreshold = (byte)(Math.Round(value, 1) * 10); }
        }

        [XmlElement("CoolnessThreshold", Order = 7), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public float Coolness
        {
            // Uses the same tenths scaling as Dt, but the value is stored as a ushort: a stored
            // 123 reads as 12.3.
            get { return float.Parse(CoolnessThreshold.ToString()) / 10; }
            set { CoolnessThreshold = (ushort)(Math.Round(value, 1) * 10); }
        }

        [XmlElement("Unit", Order = 8), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte UnitByte
        {
            // Casts between the enum and its number. A byte with no named member is still stored,
            // as that raw enum value; the same holds for the other byte proxies.
            get { return (byte)Unit; }
            set { Unit = (PulseOutputUnits)value; }
        }

        [XmlElement("PulseOutputType", Order = 9), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte PulseOutputTypeByte
        {
            get { return (byte)PulseOutputType; }
            set { PulseOutputType = (PulseOutputTypes)value; }
        }

        [XmlElement("Dn", Order = 10), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte DnByte
        {
            // Only 15 and 20 survive a round trip. Fifteen writes 15, Twenty writes 20 and any
            // other Dn writes 0. Reading 20 gives Twenty, and every other byte, 0 included, gives
            // Fifteen.
            get { return Dn == DnValues.Fifteen ? (byte)15 : (Dn == DnValues.Twenty ? (byte)20 : (byte)0); }
            set { Dn = value == 20 ? DnValues.Twenty : DnValues.Fifteen; }
        }

        [XmlElement("WorkMode", Order = 11), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte WorkModeByte
        {
            get { return (byte)WorkMode; }
            set { WorkMode = (WorkModes)value; }
        }

        [XmlElement("Location", Order = 12), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte LocationByte
        {
            get { return (byte)Location; }
            set { Location = (Locations)value; }
        }
        #endregion Properties

        #region IDataErrorInfo

        /// <summary>
        /// This property is never assigned, so it is always null; together with IsValid being true
        /// and GetValidationError returning null, no property ever reports an error.
        /// </summary>
        public override string Error { get; }

        public override bool IsValid => true;

        public override string this[string columnName] => GetValidationError(columnName);

        #endregion IDataErrorInfo

        #region Cloneable

        public override ParameterCloneable Clone()
        {
            return (FlowTransducerCharacteristicsModel)this.MemberwiseClone();
        }

        #endregion Cloneable

        protected override string GetValidationError(string propertyName)
        {
            return null;
        }

    }
}
