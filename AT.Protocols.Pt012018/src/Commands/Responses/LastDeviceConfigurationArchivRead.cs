/*
 * Reply holding one device configuration archive entry in a 31-byte body. The body has an archive
 * type byte, a 32-bit timestamp, four 32-bit counters (Heat, Coolness, Volume, CoolnessVolume) and
 * two five-byte pulse input configurations. Timestamps go through Timestamp2000 in both
 * directions, and the pulse input parts are read and written by PulseInputArchivConfiguration at
 * offsets 21 and 26. Every constructor uses the command code
 * LastDeviceConfigurationInformationArchivRead.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using System;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LastDeviceConfigurationArchivRead : ResponseBase
    {
        public ArchivType ArchivType { get; private set; }
        
        public DateTime TimeStamp { get; private set; }

        public uint Heat { get; private set; }

        public uint Coolness { get; private set; }

        public uint Volume { get; private set; }

        public uint CoolnessVolume { get; private set; }


        public PulseInputArchivConfiguration PulseInput1 { get; private set; }

        public PulseInputArchivConfiguration PulseInput2 { get; private set; }



        public LastDeviceConfigurationArchivRead()
            : base(CommandCodes.LastDeviceConfigurationInformationArchivRead)
        {
        }

        public LastDeviceConfigurationArchivRead(byte[] encodedData)
            : base(encodedData, CommandCodes.LastDeviceConfigurationInformationArchivRead)
        {
        }

        public LastDeviceConfigurationArchivRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.LastDeviceConfigurationInformationArchivRead)
        {
        }

        public LastDeviceConfigurationArchivRead(ArchivType archivType, DateTime timeStamp, uint heat, uint coolness, uint volume, uint coolnessVolume, PulseInputArchivConfiguration pulseInput1, PulseInputArchivConfiguration pulseInput2)
            : base(CommandCodes.LastDeviceConfigurationInformationArchivRead)
        {
            this.ArchivType = archivType;
            // The timestamp is converted to UTC before encoding, so a local DateTime passed in is
            // shifted by the machine's offset.
            this.TimeStamp = timeStamp.ToUniversalTime();
            this.Heat = heat;
            this.Coolness = coolness;
            this.Volume = volume;
            this.CoolnessVolume = coolnessVolume;
            this.PulseInput1 = pulseInput1;
            this.PulseInput2 = pulseInput2;

            this.EncodeContent();
        }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // A body under 31 bytes is accepted only with a non-success status from the base
            // decode. With a success status it throws.
            if (encodedData.Length < 31)
            {
                base.OnDecode(encodedData);

                // Missing part of the data means that the Status Code could be no Success 
                if (this.StatusCode != StatusCodes.Success)
                {
                    return null;
                }

                // Status Code Success but still missing some information Not OK
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Byte 0 is cast to ArchivType without checking that the value is defined.
            this.ArchivType = (ArchivType)encodedData[0];

            // Bytes 1 to 4 form the 32-bit value that Timestamp2000 turns into a DateTime.
            this.TimeStamp = Timestamp2000.DecodeTimestamp(encodedData.ToUInt32(true, 1));

            // The four counters sit back to back at 5, 9, 13 and 17, ending at byte 20.
            this.Heat = encodedData.ToUInt32(true, 5);
            this.Coolness = encodedData.ToUInt32(true, 9);
            this.Volume = encodedData.ToUInt32(true, 13);
            this.CoolnessVolume = encodedData.ToUInt32(true, 17);

            // Each pulse input takes five bytes, 21 to 25 and 26 to 30, so 26 + 5 = 31 matches the
            // length checked above.
            this.PulseInput1 = PulseInputArchivConfiguration.OnDecode(encodedData, 21);

            this.PulseInput2 = PulseInputArchivConfiguration.OnDecode(encodedData, 26);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (this.StatusCode != StatusCodes.Success)
            {
                return base.OnEncode(value);
            }

            var encodedData = new byte[31];  // 1(ArchivType) + 4(Timestamp) + 4(Heat) + 4(Coolness) + 4(Volume) + 4(CoolnessVolume) + 5(PulseInput1) + 5(PulseInput2)

            encodedData[0] = (byte)this.ArchivType;

            // GetTimestamp is the counterpart of the DecodeTimestamp call in OnDecode, so the four
            // bytes at offset 1 round-trip.
            BitConverterExtension.GetBytes(Timestamp2000.GetTimestamp(this.TimeStamp), true, encodedData, 1);

            BitConverterExtension.GetBytes(this.Heat, true, encodedData, 5);
            BitConverterExtension.GetBytes(this.Coolness, true, encodedData, 9);
            BitConverterExtension.GetBytes(this.Volume, true, encodedData, 13);
            BitConverterExtension.GetBytes(this.CoolnessVolume, true, encodedData, 17);

            this.PulseInput1.onEncode(encodedData, 21);

            this.PulseInput2.onEncode(encodedData, 26);
            return encodedData;
        }
    }
}
