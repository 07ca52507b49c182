/*
 * Holds the values returned by an autocalibration read: raw ADC counts, temperature readings, the
 * reference pair and the Ca and Cb values, with the error code and exception passed to the base
 * response type.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class AutocalibrationReadEventArgs : ResponseEventArgs
    {
        public uint ThAdc { get; }

        public uint TlAdc { get; }

        public uint Th { get; }

        public uint Tl { get; }

        public uint TemperatureSupply { get; }

        public uint TemperatureReturn { get; }

        public uint R1Adc { get; }

        public uint R2Adc { get; }

        public uint Ca { get; }

        /// <summary>
        /// Cb is the only signed value in this class, so it can come back negative, while every
        /// other reading is an unsigned 32-bit value.
        /// </summary>
        public int Cb { get; }

        public uint RefL { get; }

        public uint RefH { get; }

        internal AutocalibrationReadEventArgs(uint thAdc, uint tlAdc, uint th, uint tl, uint temperatureSupply, uint temperatureReturn, uint r1Adc, uint r2Adc, uint ca, int cb, uint refL, uint refH, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            ThAdc = thAdc;
            TlAdc = tlAdc;
            Th = th;
            Tl = tl;
            TemperatureSupply = temperatureSupply;
            TemperatureReturn = temperatureReturn;
            R1Adc = r1Adc;
            R2Adc = r2Adc;
            Ca = ca;
            Cb = cb;
            RefL = refL;
            RefH = refH;
        }
    }
}
