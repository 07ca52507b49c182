/*
 * Exposes a numeric user value backed by a raw value, using CodedValue to translate between the
 * two with a formula and its inverse. The base GetValue and SetValue are redirected to the coded
 * value, so the base storage field is bypassed. Setting a user value quantizes it to what the raw
 * representation can hold. Raw values are rounded at zero decimal places, and the same formulas
 * and places are handed to the minimum and maximum thresholds.
 */
using System;
using System.Collections.Generic;
using AT.Protocols.Register.Components.Ranges;

namespace AT.Protocols.Register.Components
{
    public class NumericCalculatedComponent<TUserValue, TRawValue> : NumericComponent<TUserValue>
        where TUserValue : struct, IComparable, IComparable<TUserValue>, IFormattable, IEquatable<TUserValue>
        where TRawValue : struct, IComparable, IComparable<TRawValue>, IFormattable, IEquatable<TRawValue>
    {
        private readonly CodedValue<TUserValue, TRawValue> _codedValue;

        /// <summary>
        /// Pure conversions using the component's formulas and rounding; they neither read nor
        /// change the stored value.
        /// </summary>
        public TUserValue GetUserValue(TRawValue rawValue)
        {
            return _codedValue.GetUserValue(rawValue);
        }

        public TRawValue GetRawValue(TUserValue userValue)
        {
            return _codedValue.GetRawValue(userValue);
        }

        /// <summary>
        /// Setting the raw value recomputes the user value, but because it bypasses the base Value
        /// setter it does not trigger validation.
        /// </summary>
        public TRawValue? RawValue
        {
            get { return _codedValue.RawValue; }
            set { _codedValue.RawValue = value; }
        }

        protected override object GetValue()
        {
            return _codedValue.UserValue;
        }

        protected override void SetValue(object value)
        {
            // A boxed TUserValue unboxes to TUserValue? directly. A null object clears both the
            // raw and the user value.
            _codedValue.UserValue = (TUserValue?) value;
        }

        public NumericCalculatedComponent(
            Func<TRawValue, TUserValue> applyFormula,
            Func<TUserValue, TUserValue> applyInvertedFormula,
            SiPrefix? siPrefix = null,
            Unit? unit = null,
            int decimalPlaces = 0,
            TUserValue? defaultUserValue = null,
            CalculatedThresholdT<TUserValue, TRawValue> minimum = null,
            CalculatedThresholdT<TUserValue, TRawValue> maximum = null,
            IEnumerable<TUserValue> availableValues = null)
            : base(siPrefix, unit, decimalPlaces, defaultUserValue, minimum, maximum, availableValues)
        {
            // Zero raw decimal places means the inverted result is rounded to a whole number
            // before it is converted to TRawValue.
            _codedValue = new CodedValue<TUserValue, TRawValue>(decimalPlaces, 0, applyFormula, applyInvertedFormula);

            if (minimum != null) minimum.Initialize(decimalPlaces, 0, applyFormula, applyInvertedFormula);
            if (maximum != null) maximum.Initialize(decimalPlaces, 0, applyFormula, applyInvertedFormula);

        }

        public NumericCalculatedComponent(
            Func<TRawValue, TUserValue> applyFormula,
            Func<TUserValue, TUserValue> applyInvertedFormula,
            SiPrefix? siPrefix,
            Unit? unit,
            int decimalPlaces,
            Func<TUserValue> defaultUserValueGetter,
            CalculatedThresholdT<TUserValue, TRawValue> minimum,
            CalculatedThresholdT<TUserValue, TRawValue> maximum,
            Func<IEnumerable<TUserValue>> availableValuesGetter)
            : base(siPrefix, unit, decimalPlaces, defaultUserValueGetter, minimum, maximum, availableValuesGetter)
        {
            _codedValue = new CodedValue<TUserValue, TRawValue>(decimalPlaces, 0, applyFormula, applyInvertedFormula);

            if (minimum != null) minimum.Initialize(decimalPlaces, 0, applyFormula, applyInvertedFormula);
            if (maximum != null) maximum.Initialize(decimalPlaces, 0, applyFormula, applyInvertedFormula);
        }
    }
}
