/*
 * Holds the factory parameters read from the device, from the Pid and quartz value to the AES byte
 * array, the Lesense settings, the coil temperature and a display record, with the error code and
 * exception passed to the base response type. Unlike most of the response classes here, its
 * constructor is public.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;

namespace Elf2.Core.EventArgs
{
    public class FactoryParameterReadEventArgs : ResponseEventArgs
    {
        public uint Pid { get; }

        public int Quartz { get; }

        public sbyte TempOffset { get; }

        public uint CRC { get; }

        public uint JumperPassword { get; }

        /// <summary>
        /// The array is stored by reference as received, not copied.
        /// </summary>
        public byte[] AES { get; }

        public sbyte LesenseExtime { get; }

        public ushort LesenseThres { get; }

        public float CoilTemperature { get; }

        public FactoryParameterDisplayRecord Display { get; }

        public FactoryParameterReadEventArgs(uint pid, int quartz, sbyte tempOffset, uint crc, uint jumperPassword, byte[] aes, sbyte lesenseExtime, ushort lesenseThres, float coilTemperature, FactoryParameterDisplayRecord display, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            Pid = pid;
            Quartz = quartz;
            TempOffset = tempOffset;
            CRC = crc;
            JumperPassword = jumperPassword;
            AES = aes;
            LesenseExtime = lesenseExtime;
            LesenseThres = lesenseThres;
            CoilTemperature = coilTemperature;
            Display = display;
        }
    }
}
