/*
 * A threshold whose value is given either as a user value or as a raw value, each as a constant or
 * as a getter, and converted between the two forms by a CodedValue built in Initialize. Until
 * Initialize runs, _refresh points to RefreshNotInitialized, so reading the threshold's value or
 * RawValue throws. Initialize picks the refresh strategy: a constant is written once into the
 * coded value, while a getter is read again on every access. GetValue, which the base Value uses,
 * returns the user form, and RawValue returns the raw form.
 */
using System;

namespace AT.Protocols.Register.Components.Ranges
{
    public sealed class CalculatedThresholdT<TUserValue, TRawValue> : ThresholdT<TUserValue>
        where TUserValue : struct, IComparable, IComparable<TUserValue>, IFormattable, IEquatable<TUserValue>
        where TRawValue : struct, IComparable, IComparable<TRawValue>, IFormattable, IEquatable<TRawValue>
    {
        private TUserValue? _userValue;
        private TRawValue? _rawValue;
        private readonly Func<TUserValue> _userValueGetter;
        private readonly Func<TRawValue> _rawValueGetter;

        private Action _refresh;
        private CodedValue<TUserValue, TRawValue> _codedValue;
        public TRawValue? RawValue
        {
            get
            {
                _refresh();
                return _codedValue.RawValue;
            }
        }

        /// <summary>
        /// Each constructor sets exactly one source, so one of the first four branches applies;
        /// they are checked in this order: user constant, raw constant, user getter, raw getter.
        /// </summary>
        internal void Initialize(int userValueDecimalPlaces, int? rawValueDecimalPlaces, Func<TRawValue, TUserValue> applyFormula, Func<TUserValue, TUserValue> applyInvertedFormula)
        {
            // The decimal places and both formulas go to CodedValue, which converts whichever form
            // is assigned into the other.
            _codedValue = new CodedValue<TUserValue, TRawValue>(userValueDecimalPlaces, rawValueDecimalPlaces, applyFormula, applyInvertedFormula);
            if (_userValue != null)
            {
                _codedValue.UserValue = _userValue.Value;
                // A constant never changes, so later reads skip the refresh.
                _refresh = RefreshValueIsConstantDoNothing;
            }
            else if (_rawValue != null)
            {
                _codedValue.RawValue = _rawValue.Value;
                _refresh = RefreshValueIsConstantDoNothing;
            }
            else if (_userValueGetter != null)
                _refresh = RefreshValueFromUserValueGetter;
            else if (_rawValueGetter != null)
                _refresh = RefreshValueFromRawValueGetter;
            else
                throw new Exception("Unexpected error");
        }

        protected override IComparable GetValue()
        {
            _refresh();
            return _codedValue.UserValue;
        }

        public CalculatedThresholdT(TRawValue rawValue, ThresholdType type) : base(type)
        {
            _rawValue = rawValue;
            _refresh = RefreshNotInitialized;
        }

        public CalculatedThresholdT(Func<TRawValue> rawValueGetter, ThresholdType type) : base(type)
        {
            if (rawValueGetter == null)
                throw new ArgumentNullException(nameof(rawValueGetter));
            _rawValueGetter = rawValueGetter;
            _refresh = RefreshNotInitialized;
        }

        public CalculatedThresholdT(TUserValue userValue, ThresholdType type) : base(type)
        {
            _userValue = userValue;
            _refresh = RefreshNotInitialized;
        }

        public CalculatedThresholdT(Func<TUserValue> userValueGetter, ThresholdType type) : base(type)
        {
            if (userValueGetter == null)
                throw new ArgumentNullException(nameof(userValueGetter));
            _userValueGetter = userValueGetter;
            _refresh = RefreshNotInitialized;
        }

        /// <summary>
        /// The implicit conversions all produce Inclusive thresholds; like the constructors, the
        /// result still needs Initialize before use.
        /// </summary>
        public static implicit operator CalculatedThresholdT<TUserValue, TRawValue> (TUserValue value)
        {
            return new CalculatedThresholdT<TUserValue, TRawValue>(value, ThresholdType.Inclusive);
        }

        public static implicit operator CalculatedThresholdT<TUserValue, TRawValue> (TRawValue value)
        {
            return new CalculatedThresholdT<TUserValue, TRawValue>(value, ThresholdType.Inclusive);
        }

        public static implicit operator CalculatedThresholdT<TUserValue, TRawValue> (Func<TUserValue> value)
        {
            return new CalculatedThresholdT<TUserValue, TRawValue>(value, ThresholdType.Inclusive);
        }

        public static implicit operator CalculatedThresholdT<TUserValue, TRawValue> (Func<TRawValue> value)
        {
            return new CalculatedThresholdT<TUserValue, TRawValue>(value, ThresholdType.Inclusive);
        }

        private void RefreshNotInitialized()
        {
            throw new Exception($"{nameof(CalculatedThresholdT<TUserValue, TRawValue>)} is not initialized");
        }
        private void RefreshValueIsConstantDoNothing()
        {
        }
        /// <summary>
        /// Getters are read again on each access, so the threshold follows a changing source value.
        /// </summary>
        private void RefreshValueFromUserValueGetter()
        {
            _codedValue.UserValue = _userValueGetter();
        }

        private void RefreshValueFromRawValueGetter()
        {
            _codedValue.RawValue = _rawValueGetter();
        }
    }
}
