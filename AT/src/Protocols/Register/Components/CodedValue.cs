/*
 * Holds a nullable raw value and a nullable user value, and keeps the two consistent by converting
 * between them with a caller-supplied formula and its inverse. Setting either side recomputes the
 * other. A raw value is passed through the formula and rounded to the user decimal places. A user
 * value is rounded, inverted to a raw value, and then decoded back, so the stored user value is
 * always one the raw value can represent. Assigning null to either side clears both, and all
 * conversion goes through decimal and Convert.ChangeType, which is why only numeric primitive
 * types are accepted.
 */
using System;
using AT.Utils;

namespace AT.Protocols.Register.Components
{
    public class CodedValue<TUserValue, TRawValue>
        where TUserValue : struct, IComparable, IComparable<TUserValue>, IFormattable, IEquatable<TUserValue>
        where TRawValue : struct, IComparable, IComparable<TRawValue>, IFormattable, IEquatable<TRawValue>
    {
        private static readonly Type TypeOfUserValue = typeof(TUserValue);
        private static readonly Type TypeOfRawValue = typeof(TRawValue);

        private readonly int? _rawValueDecimalPlaces;
        private readonly int _userValueDecimalPlaces;
        private readonly Func<TRawValue, TUserValue> _applyFormula;
        private readonly Func<TUserValue, TUserValue> _applyInvertedFormula;
        private TRawValue? _rawValue;
        private TUserValue? _userValue;

        /// <summary>
        /// Runs once per closed generic type. If either type argument is not a numeric primitive,
        /// the exception surfaces as a TypeInitializationException on first use of that type,
        /// before any instance can exist.
        /// </summary>
        static CodedValue()
        {
            if (!IsValueType(TypeOfUserValue))
            {
                throw new Exception(string.Format("Invalid type of {0}", "TUserValue"));
            }
            if (!IsValueType(TypeOfRawValue))
            {
                throw new Exception(string.Format("Invalid type of {0}", "TRawValue"));
            }
        }

        /// <summary>
        /// Accepts only the integral, floating-point and decimal type codes. A type such as
        /// DateTime, which meets every generic constraint, is still rejected here.
        /// </summary>
        private static bool IsValueType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A null rawValueDecimalPlaces means the inverted result is converted to TRawValue without
        /// prior rounding. Both formulas are required because each direction of assignment uses one
        /// of them.
        /// </summary>
        public CodedValue(int userValueDecimalPlaces, int? rawValueDecimalPlaces, Func<TRawValue, TUserValue> applyFormula, Func<TUserValue, TUserValue> applyInvertedFormula)
        {
            if (applyFormula == null)
            {
                throw new ArgumentNullException("applyFormula");
            }
            if (applyInvertedFormula == null)
            {
                throw new ArgumentNullException("applyInvertedFormula");
            }

            _userValueDecimalPlaces = userValueDecimalPlaces;
            _rawValueDecimalPlaces = rawValueDecimalPlaces;
            _applyFormula = applyFormula;
            _applyInvertedFormula = applyInvertedFormula;
        }

        public TRawValue? RawValue
        {
            get { return _rawValue; }
            set
            {
                // Null on either side clears both, so the pair never holds one value without the
                // other.
                if (value == null)
                {
                    _rawValue = null;
                    _userValue = null;
                }
                else
                {
                    Decode(value.Value);
                }
            }
        }

        public TUserValue? UserValue
        {
            get { return _userValue; }
            set
            {
                if (value == null)
                {
                    _rawValue = null;
                    _userValue = null;
                }
                else
                {
                    Encode(value.Value);
                }
            }
        }

        private void Decode(TRawValue value)
        {
            _rawValue = value;
            _userValue = GetUserValue(value);
        }

        private void Encode(TUserValue value)
        {
            TUserValue userValue;
            TRawValue rawValue;

            Encode(value, out userValue, out rawValue);
            _userValue = userValue;
            _rawValue = rawValue;
        }

        /// <summary>
        /// Runs the full encode round trip without touching the stored pair, returning the user
        /// value that a given input would end up as.
        /// </summary>
        internal TUserValue EncodeAndQuantizeUserValue(TUserValue value)
        {
            TUserValue userValue;
            TRawValue rawValue;

            Encode(value, out userValue, out rawValue);
            return userValue;
        }

        /// <summary>
        /// Example with formula r =&gt; r / 10, inverse u =&gt; u * 10, one user place and zero raw
        /// places: 2.3 stays 2.3 after rounding, inverts to 23, rounds and converts to raw 23, then
        /// decodes back to 2.3. The decoded value is returned rather than the rounded input, so any
        /// precision the raw type loses shows in the user value.
        /// </summary>
        private void Encode(TUserValue value, out TUserValue userValue, out TRawValue rawValue)
        {
            var v = RoundUserValue(value);
            rawValue = GetRawValue(v);
            userValue = GetUserValue(rawValue);
        }

        private TUserValue ApplyInvertedFormula(TUserValue value)
        {
            return _applyInvertedFormula(value);
        }

        private TUserValue ApplyFormula(TRawValue value)
        {
            return _applyFormula(value);
        }

        private TUserValue RoundUserValue(TUserValue value)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values outside
            // decimal range. ChangeType throws when the rounded result does not fit TUserValue.
            return (TUserValue) Convert.ChangeType(MathExtensions.Round(Convert.ToDecimal(value), _userValueDecimalPlaces), TypeOfUserValue);
        }

        private TRawValue RoundRawValue(TUserValue value)
        {
            var v = Convert.ToDecimal(value);
            // The input is typed TUserValue but holds the inverted formula result, a raw quantity.
            // When no raw places are set and TRawValue is integral, ChangeType itself rounds the
            // decimal to a whole number, with ties to even.
            return (TRawValue) Convert.ChangeType(_rawValueDecimalPlaces == null ? v : MathExtensions.Round(v, _rawValueDecimalPlaces.Value), TypeOfRawValue);
        }

        /// <summary>
        /// Used both when decoding a raw value and as the last encoding step, so the user value is
        /// always formula(raw) rounded the same way.
        /// </summary>
        internal TUserValue GetUserValue(TRawValue value)
        {
            var uValue = ApplyFormula(value);
            uValue = RoundUserValue(uValue);
            return uValue;
        }

        internal TRawValue GetRawValue(TUserValue value)
        {
            var r = ApplyInvertedFormula(value);
            return RoundRawValue(r);
        }
    }
}
