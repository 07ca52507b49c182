/*
 * Validates a single nullable comparable value against optional inclusive or exclusive minimum and
 * maximum thresholds and an optional list of allowed values, and also supplies a default user
 * value. The typed Value property reads and writes through GetValue and SetValue, so subclasses
 * that override those redirect storage. It hides the base Value and, unlike it, does not run
 * validation on assignment. Validation runs only through the base Validate, which reports errors
 * rather than throwing them.
 */
using System;
using System.Collections.Generic;
using AT.Protocols.Register.Components.Ranges;

namespace AT.Protocols.Register.Components
{
    public class ComparableComponent<T> : RegisterComponentBaseT<T>
        where T : struct, IComparable, IFormattable
    {
        /// <summary>
        /// Non-null after either constructor, but it may return null when no default is configured.
        /// </summary>
        private readonly Func<T?> _defaultUserValueGetter;

        public T? Value
        {
            get { return (T?) GetValue(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Evaluated on each read, so a getter-based default can change over time.
        /// </summary>
        public T? DefaultUserValue => _defaultUserValueGetter();

        public ComparableComponent(
            SiPrefix? siPrefix = null,
            Unit? unit = null,
            int? decimalPlaces = null,
            T? defaultUserValue = null,
            ThresholdT<T> minimum = null,
            ThresholdT<T> maximum = null,
            IEnumerable<T> availableValues = null)
            : base(siPrefix, unit, decimalPlaces, minimum, maximum, availableValues)
        {
            // Captures the constructor argument, so this default is fixed at construction.
            _defaultUserValueGetter = () => defaultUserValue;
        }

        public ComparableComponent(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            Func<T> defaultUserValueGetter,
            ThresholdT<T> minimum,
            ThresholdT<T> maximum,
            Func<IEnumerable<T>> availableValuesGetter)
            : base(siPrefix, unit, decimalPlaces, minimum, maximum, availableValuesGetter)
        {
            // A null getter gives a default that is always null. Otherwise the non-nullable result
            // is lifted to T? on each call.
            _defaultUserValueGetter = defaultUserValueGetter == null ? new Func<T?>(() => null) : (() => defaultUserValueGetter());
        }

        /// <summary>
        /// A null value is treated as valid and skips every check.
        /// </summary>
        protected override void OnValidate()
        {
            var value = Value;

            if (value == null)
                return;

            var v = value.Value;

            if (Minimum != null)
            {
                var lowerLimit = Minimum.Value;
                // With Minimum 0 Inclusive, value 0 gives r = 0 and passes. With Exclusive, r >= 0
                // throws.
                var r = lowerLimit.CompareTo(v);

                switch (Minimum.Type)
                {
                    case ThresholdType.Inclusive:
                        if (r > 0)
                        {
                            throw new ArgumentOutOfRangeException("value", string.Format("{0} must be greater than or equal to {1}", "value", lowerLimit));
                        }
                        break;

                    case ThresholdType.Exclusive:
                        if (r >= 0)
                        {
                            throw new ArgumentOutOfRangeException("value", string.Format("{0} must be greater than {1}", "value", lowerLimit));
                        }
                        break;

                    default:
                        throw new Exception(string.Format("Minimum.Type = {0} is invalid", Minimum.Type));
                }
            }

            if (Maximum != null)
            {
                var upperLimit = Maximum.Value;
                // Positive r means the value is below the limit. With Maximum 100 Exclusive, value
                // 100 gives r = 0 and throws.
                var r = upperLimit.CompareTo(v);

                switch (Maximum.Type)
                {
                    case ThresholdType.Inclusive:
                        if (r < 0)
                        {
                            throw new ArgumentOutOfRangeException("value", string.Format("{0} must be less than or equal to {1}", "value", upperLimit));
                        }
                        break;

                    case ThresholdType.Exclusive:
                        if (r <= 0)
                        {
                            throw new ArgumentOutOfRangeException("value", string.Format("{0} must be less than {1}", "value", upperLimit));
                        }
                        break;

                    default:
                        throw new Exception(string.Format("Maximum.Type = {0} is invalid", Maximum.Type));
                }
            }

            var availableValues = AvailableValues;
            // Finishing the loop without a match throws, so an empty list rejects every non-null
            // value. A null list disables the check.
            if (availableValues != null)
            {
                foreach (var availableValue in availableValues)
                {
                    if (v.CompareTo(availableValue) == 0)
                    {
                        return;
                    }
                }

                throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
