using System;

namespace AT.Protocols.Pt012018.Data
{
    /// <summary>
    ///     Represents a 24-bit unsigned integer.
    /// </summary>
    public struct UInt24
    {
        private readonly uint _value;

        private UInt24(uint value)
        {
            if (value > 0xFFFFFF)
            {
                throw new OverflowException("Value is too big for a 24-bit unsigned integer.");
            }
            _value = value;
        }

        /// <summary>
        ///     Defines an implicit conversion of 32-bit unsigned integer into <see cref="UInt24" />.
        /// </summary>
        /// <param name="value">
        ///     The value to convert.
        /// </param>
        /// <returns>
        ///     A new instance of the <see cref="UInt24" /> struct.
        /// </returns>
        public static implicit operator UInt24(uint value)
        {
            return new UInt24(value);
        }

        /// <summary>
        ///     Defines an implicit conversion of <see cref="UInt24" /> into 32-bit unsigned integer.
        /// </summary>
        /// <param name="value">
        ///     The value to convert.
        /// </param>
        /// <returns>
        ///     A 32-bit unsigned integer.
        /// </returns>
        public static implicit operator uint(UInt24 value)
        {
            return value._value;
        }
    }
}
