/*
 * How a range bound compares: Inclusive is 0 and Exclusive is 1.
 */
namespace AT.Protocols.Register.Components.Ranges
{
    public enum ThresholdType
    {
        Inclusive = 0x00,
        Exclusive = 0x01
    }
}
