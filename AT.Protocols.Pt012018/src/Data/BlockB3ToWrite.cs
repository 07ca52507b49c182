/*
 * Carries the same two coolness fields as BlockB3 but not TypeIi. Both are stored unchanged from
 * the constructor and cannot change afterwards.
 */
namespace AT.Protocols.Pt012018.Data
{
    public class BlockB3ToWrite
    {
        public BlockB3ToWrite(byte coolnessRegisterConfiguration, ushort coolnessMeasurementThreshold)
        {
            CoolnessRegisterConfiguration = coolnessRegisterConfiguration;
            CoolnessMeasurementThreshold = coolnessMeasurementThreshold;
        }

        public byte CoolnessRegisterConfiguration { get; }
        public ushort CoolnessMeasurementThreshold { get; }
    }
}
