/*
 * Holds one archive entry read from the device: its ArchivType, a timestamp, four unsigned totals
 * for heat, coolness, volume and coolness volume, and the configuration of two pulse inputs, plus
 * the response's error code and exception. The constructor is public, so code outside this
 * assembly can build one too.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;

namespace Elf2.Core.EventArgs
{
    public class LastDeviceConfigurationArchivReadEventArgs: ResponseEventArgs
    {
        public ArchivType ArchivType { get; }

        public DateTime TimeStamp { get; }

        public uint Heat { get; }

        public uint Coolness { get; }

        public uint Volume { get; }

        public uint CoolnessVolume { get; }

        /// <summary>
        /// Both pulse inputs share one type, so swapping them in a constructor call still compiles.
        /// </summary>
        public PulseInputArchivConfiguration PulseInput1 { get; }

        public PulseInputArchivConfiguration PulseInput2 { get; }

        public LastDeviceConfigurationArchivReadEventArgs(ArchivType archivType, DateTime timeStamp, uint heat, uint coolness, uint volume, uint coolnessVolume, PulseInputArchivConfiguration pulseInput1, PulseInputArchivConfiguration pulseInput2, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            ArchivType = archivType;
            TimeStamp = timeStamp;
            Heat = heat;
            Coolness = coolness;
            Volume = volume;
            CoolnessVolume = coolnessVolume;
            PulseInput1 = pulseInput1;
            PulseInput2 = pulseInput2;
        }
    }
}
