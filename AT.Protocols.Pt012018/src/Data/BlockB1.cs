/*
 * Immutable container of sixteen values arranged as four parallel sets, one for each suffix 1D to
 * 4D: a pulse constant, a pulse value, an R pulse value and a pulse type byte. It does no parsing,
 * scaling or range checking, and the constructor stores each argument unchanged.
 */
namespace AT.Protocols.Pt012018.Data
{
    public class BlockB1
    {
        public uint PulseConstant1D { get; }
        public uint PulseConstant2D { get; }
        public uint PulseConstant3D { get; }
        public uint PulseConstant4D { get; }
        public uint PulseValue1D { get; }
        public uint PulseValue2D { get; }
        public uint PulseValue3D { get; }
        public uint PulseValue4D { get; }
        public uint RPulseValue1D { get; }
        public uint RPulseValue2D { get; }
        public uint RPulseValue3D { get; }
        public uint RPulseValue4D { get; }
        public byte PulseTypeVolume1D { get; }
        public byte PulseTypeVolume2D { get; }
        public byte PulseTypeVolume3D { get; }
        public byte PulseTypeVolume4D { get; }

        /// <summary>
        /// Arguments are grouped by kind rather than by set: first all four constants, then all
        /// four values, then the four R values, and last the four type bytes. Swapping two uint
        /// arguments between neighbouring groups still compiles without warning, so callers must
        /// keep this order.
        /// </summary>
        public BlockB1(
            uint pulseConstant1D,
            uint pulseConstant2D,
            uint pulseConstant3D,
            uint pulseConstant4D,
            uint pulseValue1D,
            uint pulseValue2D,
            uint pulseValue3D,
            uint pulseValue4D,
            uint rPulseValue1D,
            uint rPulseValue2D,
            uint rPulseValue3D,
            uint rPulseValue4D,
            byte pulseTypeVolume1D,
            byte pulseTypeVolume2D,
            byte pulseTypeVolume3D,
            byte pulseTypeVolume4D)
        {
            PulseConstant1D = pulseConstant1D;
            PulseConstant2D = pulseConstant2D;
            PulseConstant3D = pulseConstant3D;
            PulseConstant4D = pulseConstant4D;
            PulseValue1D = pulseValue1D;
            PulseValue2D = pulseValue2D;
            PulseValue3D = pulseValue3D;
            PulseValue4D = pulseValue4D;
            RPulseValue1D = rPulseValue1D;
            RPulseValue2D = rPulseValue2D;
            RPulseValue3D = rPulseValue3D;
            RPulseValue4D = rPulseValue4D;
            PulseTypeVolume1D = pulseTypeVolume1D;
            PulseTypeVolume2D = pulseTypeVolume2D;
            PulseTypeVolume3D = pulseTypeVolume3D;
            PulseTypeVolume4D = pulseTypeVolume4D;
        }
    }
}
