/*
 * Serializes the metrologic parameters jumper write command as a fixed 20-byte little-endian
 * payload and reads it back. Bytes 0 to 3 hold the client id, and bytes 4 to 6 hold one-byte codes
 * for Dn, WorkMode and Location. Byte 7 holds DtInsensitivityThreshold, and bytes 8 to 19 hold six
 * 16-bit values in the order CoolnessThreshold, Qp, Qs, QStart, MinimumFlowThreshold, TrunkId.
 * OnDecode and OnEncode use identical offsets, so a change to one must be mirrored in the other.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class MetrologicParametersJumperWrite : CommandBase
    {
        public MetrologicParametersJumperWrite() : base(CommandCodes.MetrologicParametersJumperWrite)
        { }


        public MetrologicParametersJumperWrite(byte[] data) : base(data, CommandCodes.MetrologicParametersJumperWrite)
        { }

        /// <summary>
        /// Takes every field in payload order and encodes only after all of them are assigned; no
        /// overload sets just some of them.
        /// </summary>
        public MetrologicParametersJumperWrite(uint clientId, DnValues dn, WorkModes workMode, Locations location, byte dtInsensitivityThreshold, ushort coolnessThreshold, ushort qp, ushort qs, ushort qStart, ushort minimumFlowThreshold, ushort trunkId)
            : base(CommandCodes.MetrologicParametersJumperWrite)
        {
            ClientId = clientId;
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


        public uint ClientId { get; private set; }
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
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Only the length is checked. The enum bytes are cast without validation, and bytes
            // past index 19 are ignored.
            if (encodedData.Length < 20) throw new ArgumentOutOfRangeException("encodedData");

            ClientId = encodedData.ToUInt32(isLittleEndian: true, length: 4, startIndex: 0);

            Dn = (DnValues)encodedData[4];

            WorkMode = (WorkModes)encodedData[5];
            Location = (Locations)encodedData[6];

            DtInsensitivityThreshold = encodedData[7];

            // Each 16-bit field starts two bytes after the previous one. For example, Qp at offset
            // 10 with bytes 0xE8, 0x03 decodes to 1000.
            CoolnessThreshold = encodedData.ToUInt16(isLittleEndian: true, startIndex: 8);
            Qp = encodedData.ToUInt16(isLittleEndian: true, startIndex: 10);
            Qs = encodedData.ToUInt16(isLittleEndian: true, startIndex: 12);
            QStart = encodedData.ToUInt16(isLittleEndian: true, startIndex: 14);
            MinimumFlowThreshold = encodedData.ToUInt16(isLittleEndian: true, startIndex: 16);
            TrunkId = encodedData.ToUInt16(isLittleEndian: true, startIndex: 18);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Create the encoded data.
            var encodedData = new byte[20];

            // The client id fills offsets 0 to 3, which is why the one-byte codes start at offset
            // 4.
            ClientId.GetBytes(isLittleEndian: true, length: 4,  bytes: encodedData, startIndex: 0);

            encodedData[4] = (byte)Dn;

            encodedData[5] = (byte)WorkMode;
            encodedData[6] = (byte)Location;

            encodedData[7] = DtInsensitivityThreshold;

            // Little-endian order puts the low byte first, so a CoolnessThreshold of 500 (0x01F4)
            // is written as 0xF4 at offset 8 and 0x01 at offset 9.
            CoolnessThreshold.GetBytes(isLittleEndian: true, bytes: encodedData, startIndex: 8);
            Qp.GetBytes(isLittleEndian: true, bytes: encodedData, startIndex: 10);
            Qs.GetBytes(isLittleEndian: true, bytes: encodedData, startIndex: 12);
            QStart.GetBytes(isLittleEndian: true, bytes: encodedData, startIndex: 14);
            MinimumFlowThreshold.GetBytes(isLittleEndian: true, bytes: encodedData, startIndex: 16);
            // TrunkId ends at offset 19, the last byte of the 20-byte array.
            TrunkId.GetBytes(isLittleEndian: true, bytes: encodedData, startIndex: 18);

            return encodedData;
        }
    }
}
