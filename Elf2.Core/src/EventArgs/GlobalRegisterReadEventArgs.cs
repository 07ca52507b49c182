/*
 * Holds four unsigned 32-bit LCD register values read from the device, for energy, coolness
 * energy, volume and coolness volume, together with the response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;

namespace Elf2.Core.EventArgs
{
    public class GlobalRegisterReadEventArgs : ResponseEventArgs
    {
        public uint EnergyLcd { get; }

        public uint CoolnessEnergyLcd { get; }

        public uint VolumeLcd { get; }

        public uint CoolnessVolumeLcd { get; }

        internal GlobalRegisterReadEventArgs(
            uint energyLcd, uint coolnessEnergyLcd, uint volumeLcd, uint coolnessVolumeLcd,
            ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            EnergyLcd = energyLcd;
            CoolnessEnergyLcd = coolnessEnergyLcd;
            VolumeLcd = volumeLcd;
            CoolnessVolumeLcd = coolnessVolumeLcd;
        }
    }
}
