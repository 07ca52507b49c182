/*
 * Wraps an sbyte limited to the 6-bit signed range -32 to 31; converting an sbyte outside it
 * throws OverflowException, and converting back returns the stored value.
 */
using System;

namespace AT.Protocols.Pt012018.Data
{
    public struct Int6
    {
        private readonly sbyte _value;

        private Int6(sbyte value)
        {
            if (value >= 32 || value <= -33)
            {
                throw new OverflowException("Value is too big for a 6-bit signed integer.");
            }
            _value = value;
        }

        public static implicit operator Int6(sbyte value)
        {
            return new Int6(value);
        }

        public static implicit operator sbyte(Int6 value)
        {
            return value._value;
        }
    }
}
