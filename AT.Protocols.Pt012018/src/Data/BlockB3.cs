/*
 * Immutable container of three values: a TypeIi byte, a coolness register configuration byte and a
 * ushort coolness measurement threshold, all copied unchanged from the constructor.
 */
namespace AT.Protocols.Pt012018.Data
{
    public class BlockB3
    {
        public byte TypeIi { get; }
        public byte CoolnessRegisterConfiguration { get; }
        public ushort CoolnessMeasurementThreshold { get; }

        public BlockB3(byte typeIi, byte coolnessRegisterConfiguration, ushort coolnessMeasurementThreshold)
        {
            TypeIi = typeIi;
            CoolnessRegisterConfiguration = coolnessRegisterConfiguration;
            CoolnessMeasurementThreshold = coolnessMeasurementThreshold;
        }
    }
}
