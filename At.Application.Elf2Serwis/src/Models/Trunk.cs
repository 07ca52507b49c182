using System.Linq;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Models
{
    /// <summary>
    /// A water-meter body (trunk) from Files\WaterMetersBodies.dat with its standard flow-transducer
    /// characteristics. Two trunks are equal when their identity, flows and characteristics match, so a
    /// meter's calibration read back into a Trunk can be found among the standard ones.
    /// </summary>
    public class Trunk
    {
        public uint TrunkId { get; set; }
        public string TrunkName { get; set; }
        public byte Dn { get; set; }
        public ushort Qs { get; set; }
        public ushort Qstart { get; set; }
        public ushort Qp { get; set; }
        public ushort PulseConst { get; set; }
        public ushort MinimumFlowThreshold { get; set; }
        public ushort ReturnVolumeThreshold { get; set; }
        public float Kv { get; set; }
        public FlowTransducerCharacteristicElement FlowTransducerCharacteristicOne { get; set; }
        public FlowTransducerCharacteristicElement FlowTransducerCharacteristicTwo { get; set; }
        public FlowTransducerCharacteristicElement FlowTransducerCharacteristicThree { get; set; }
        public FlowTransducerCharacteristicElement FlowTransducerCharacteristicBack { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Trunk t && t.TrunkId == TrunkId && t.Dn == Dn && t.Qs == Qs && t.Qstart == Qstart && t.Qp == Qp
                   && Equals(t.FlowTransducerCharacteristicOne, FlowTransducerCharacteristicOne)
                   && Equals(t.FlowTransducerCharacteristicTwo, FlowTransducerCharacteristicTwo)
                   && Equals(t.FlowTransducerCharacteristicThree, FlowTransducerCharacteristicThree)
                   && Equals(t.FlowTransducerCharacteristicBack, FlowTransducerCharacteristicBack);
        }

        public override int GetHashCode() => (int)TrunkId ^ (Dn << 16) ^ Qp;

        public override string ToString() => TrunkName;
    }
}
