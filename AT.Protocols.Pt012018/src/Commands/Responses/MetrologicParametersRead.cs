/*
 * Reply to the metrologic parameters read: the fields of MetrologicParametersWrite and then of MetrologicParametersJumperWrite, each after its client id.
 */
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class MetrologicParametersRead : ResponseBase
    {
        public MetrologicParametersRead() : base(CommandCodes.MetrologicParametersRead) { }

        public MetrologicParametersRead(byte[] data) : base(data, CommandCodes.MetrologicParametersRead) { }

        public MetrologicParametersRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.MetrologicParametersRead) { }

        /// <summary>
        /// Stores all twelve values and then calls EncodeContent, so OnEncode builds the 18-byte
        /// body during construction and must see every field already set.
        /// </summary>
        public MetrologicParametersRead(PulseOutputUnits unit, PulseOutputTypes pulseOutputType, DnValues dn, WorkModes workMode, Locations location, byte dtInsensitivityThreshold, ushort coolnessThreshold, ushort qp, ushort qs, ushort qStart, ushort minimumFlowThreshold, ushort trunkId) : base(CommandCodes.MetrologicParametersRead)
        {
            Unit = unit;
            PulseOutputType = pulseOutputType;
            Dn = dn;
            WorkMode = workMode;
            Location = location;
            DtInsensitivityThreshold = dtInsensitivityThreshold;
            CoolnessThreshold = coolnessThreshold;
            Qp = qp;
            Qs = qs;
            QStart = qStart;
            MinimumFlowThreshold = minimumFlowThreshold;
            TrunkId = trunkId;
            EncodeContent();
        }

        public PulseOutputUnits Unit { get; private set; }

        public PulseOutputTypes PulseOutputType { get; private set; }

        public DnValues Dn { get; private set; }

        public WorkModes WorkMode { get; private set; }

        public Locations Location { get; private set; }

        public byte DtInsensitivityThreshold { get; private set; }

        public ushort CoolnessThreshold { get; private set; }

        public ushort Qp { get; private set; }

        public ushort Qs { get; private set; }

        public ushort QStart { get; private set; }

        public ushort MinimumFlowThreshold { get; private set; }

        public ushort TrunkId { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // When IsErrorReply reports an error reply for the 18-byte layout, decoding stops here
            // and no property below is changed.
            if (IsErrorReply(encodedData, 18)) return null;
            // Bytes 0 to 4 are cast straight to their enums with no range check, so a byte with no
            // named member is kept as its raw number.
            Unit = (PulseOutputUnits)encodedData[0];
            PulseOutputType = (PulseOutputTypes)encodedData[1];
            Dn = (DnValues)encodedData[2];
            WorkMode = (WorkModes)encodedData[3];
            Location = (Locations)encodedData[4];
            // Byte 5 is the only single-byte field that stays a plain number.
            DtInsensitivityThreshold = encodedData[5];
            // The six ushort fields follow back to back, two bytes each, at offsets 6, 8, 10, 12,
            // 14 and 16, so TrunkId ends at byte 17, the last of the 18. For example, Qp comes
            // from bytes 8 and 9.
            CoolnessThreshold = encodedData.ToUInt16(true, 6);
            Qp = encodedData.ToUInt16(true, 8);
            Qs = encodedData.ToUInt16(true, 10);
            QStart = encodedData.ToUInt16(true, 12);
            MinimumFlowThreshold = encodedData.ToUInt16(true, 14);
            TrunkId = encodedData.ToUInt16(true, 16);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Any status other than NoError is encoded by the base class, and no parameter bytes
            // are written.
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            // The size matches the 18 bytes OnDecode reads, and the offsets below mirror it field
            // for field. A body encoded here therefore decodes back to the same twelve values.
            var data = new byte[18];
            data[0] = (byte)Unit;
            data[1] = (byte)PulseOutputType;
            data[2] = (byte)Dn;
            data[3] = (byte)WorkMode;
            data[4] = (byte)Location;
            data[5] = DtInsensitivityThreshold;
            // Each ushort is written with the same true flag OnDecode reads it with, so both sides
            // agree on byte order.
            CoolnessThreshold.GetBytes(true, data, 6);
            Qp.GetBytes(true, data, 8);
            Qs.GetBytes(true, data, 10);
            QStart.GetBytes(true, data, 12);
            MinimumFlowThreshold.GetBytes(true, data, 14);
            TrunkId.GetBytes(true, data, 16);
            return data;
        }
    }
}
