/*
 * Stateless converter between a raw value and a user value, built from a formula, its inverse and
 * an injected rounding function. Decoding applies the formula and rounds to the configured decimal
 * places. Encoding rounds the user value first, applies the inverse, and rounds the result to zero
 * places before converting it to the raw type. Unlike CodedValue, it lists the raw type first,
 * keeps no current value, and has no startup type check, so a non-numeric type fails only at
 * conversion time.
 */
using System;
using AT.Utils;

namespace AT.Protocols.Register.Components
{
    public class ValueCoder<TRawValue, TUserValue>
        where TRawValue : struct, IComparable, IComparable<TRawValue>, IFormattable, IEquatable<TRawValue>
        where TUserValue : struct, IComparable, IComparable<TUserValue>, IFormattable, IEquatable<TUserValue>
    {
        private static readonly Type TypeOfUserValue = typeof(TUserValue);
        private static readonly Type TypeOfRawValue = typeof(TRawValue);

        private readonly int _decimalPlaces;
        private readonly Func<decimal, int, decimal> _round;
        private readonly Func<TRawValue, TUserValue> _applyFormula;
        private readonly Func<TUserValue, TUserValue> _applyInvertedFormula;

        /// <summary>
        /// The rounding function receives the decimal value and a number of places, so the rounding
        /// mode is chosen by the caller.
        /// </summary>
        public ValueCoder(int decimalPlaces, Func<decimal, int, decimal> round, Func<TRawValue, TUserValue> applyFormula, Func<TUserValue, TUserValue> applyInvertedFormula)
        {
            if (round == null)
            {
                throw new ArgumentNullException("round");
            }
            if (applyFormula == null)
            {
                throw new ArgumentNullException("applyFormula");
            }
            if (applyInvertedFormula == null)
            {
                throw new ArgumentNullException("applyInvertedFormula");
            }

            _decimalPlaces = decimalPlaces;
            _round = round;
            _applyFormula = applyFormula;
            _applyInvertedFormula = applyInvertedFormula;
        }

        private TUserValue ApplyInvertedFormula(TUserValue value)
        {
            return _applyInvertedFormula(value);
        }

        private TUserValue ApplyFormula(TRawValue value)
        {
            return _applyFormula(value);
        }

        private void ValidateUserValue(TUserValue value)
        {
        }

        private TUserValue RoundUserValue(TUserValue value, int decimalPlaces)
        {
            var d = Convert.ToDecimal(value);
            return (TUserValue)Convert.ChangeType(Round(d, decimalPlaces), TypeOfUserValue);
        }

        /// <summary>
        /// The input is the inverted formula result. ChangeType throws OverflowException if the
        /// rounded value does not fit TRawValue.
        /// </summary>
        private TRawValue RoundRawValue(TUserValue value, int decimalPlaces)
        {
            var d = Convert.ToDecimal(value);
            return (TRawValue)Convert.ChangeType(Round(d, decimalPlaces), TypeOfRawValue);
        }

        private decimal Round(decimal value, int decimalPlaces)
        {
            return _round(value, decimalPlaces);
        }

        public TUserValue GetUserValue(TRawValue value)
        {
            var uValue = ApplyFormula(value);
            uValue = RoundUserValue(uValue, _decimalPlaces);
            return uValue;
        }

        /// <summary>
        /// Raw places are fixed at zero. With inverse u =&gt; u * 100, user value 1.234 becomes
        /// 123.4, then 123 if the supplied function rounds to nearest.
        /// </summary>
        public TRawValue GetRawValue(TUserValue value)
        {
            var r = ApplyInvertedFormula(value);
            return RoundRawValue(r, 0);
        }

        public TUserValue DecodeRawValue(TRawValue value)
        {
            var uValue = GetUserValue(value);
            ValidateUserValue(uValue);
            return uValue;
        }

        /// <summary>
        /// Unlike GetRawValue, the input is rounded to the user decimal places first, so two inputs
        /// that differ only beyond those places encode to the same raw value.
        /// </summary>
        public TRawValue EncodeUserValue(TUserValue value)
        {
            var v = RoundUserValue(value, _decimalPlaces);
            ValidateUserValue(v);
            return GetRawValue(v);
        }
    }
}
