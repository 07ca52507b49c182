/*
 * Validates a component whose value is a sequence of numbers. Each element must satisfy the
 * optional minimum and maximum thresholds and belong to the optional set of available values, and
 * the element count must fall within optional length bounds. The sequence is stored through the
 * base object-typed value, so assigning Value triggers base validation, which calls OnValidate and
 * reports any thrown exception instead of letting it escape. Checks run in a fixed order: minimum,
 * maximum, minimum length, maximum length, then available values. The first failure stops the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AT.Protocols.Register.Components.Ranges;
using AT.Utils;

namespace AT.Protocols.Register.Components
{
    public class CollectionComponent<TCollection, T> : RegisterComponentBaseT<T>
        where TCollection : IEnumerable<T>
        where T : struct, IComparable, IFormattable
    {
        /// <summary>
        /// The getter casts the stored object back to TCollection. The setter goes through the base
        /// property, so every assignment is followed by validation.
        /// </summary>
        public TCollection Value
        {
            get { return (TCollection) base.Value; }
            set { base.Value = value; }
        }

        public CollectionComponent(
            SiPrefix? siPrefix = null,
            Unit? unit = null,
            int? decimalPlaces = null,
            ThresholdT<T> minimum = null,
            ThresholdT<T> maximum = null,
            int? minLength = null,
            int? maxLength = null,
            IEnumerable<T> availableValues = null)
            : base(siPrefix, unit, decimalPlaces, minimum, maximum, availableValues)
        {
            MinLength = minLength;
            MaxLength = maxLength;
        }

        /// <summary>
        /// Same as the other constructor, except that available values are read from the getter
        /// each time validation runs, so the allowed set can change after construction.
        /// </summary>
        public CollectionComponent(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            ThresholdT<T> minimum,
            ThresholdT<T> maximum,
            int? minLength,
            int? maxLength,
            Func<IEnumerable<T>> availableValuesGetter)
            : base(siPrefix, unit, decimalPlaces, minimum, maximum, availableValuesGetter)
        {
            MinLength = minLength;
            MaxLength = maxLength;
        }

        public int? MinLength { get; }

        public int? MaxLength { get; }

        /// <summary>
        /// A null sequence is accepted without any check. The sequence is enumerated separately for
        /// each threshold, each length check and the available-value check, so a lazily produced
        /// sequence is re-evaluated each time.
        /// </summary>
        protected override void OnValidate()
        {
            var v = Value;

            if (v == null)
                return;

            if (Minimum != null)
            {
                var lowerLimit = Minimum.Value;

                foreach (var element in v)
                {
                    // CompareTo orders the limit against the element. With minimum 5, element 4
                    // gives r > 0 and fails an inclusive limit; element 5 gives r = 0 and fails
                    // only an exclusive one.
                    var r = lowerLimit.CompareTo(element);

                    switch (Minimum.Type)
                    {
                        case ThresholdType.Inclusive:
                            if (r > 0)
                            {
                                throw new ArgumentOutOfRangeException("element", string.Format("{0} must be greater than or equal to {1}", "element", lowerLimit));
                            }
                            break;

                        case ThresholdType.Exclusive:
                            if (r >= 0)
                            {
                                throw new ArgumentOutOfRangeException("element", string.Format("{0} must be greater than {1}", "element", lowerLimit));
                            }
                            break;

                        // Any ThresholdType other than the two handled values is treated as a
                        // configuration error.
                        default:
                            throw new Exception(string.Format("Minimum.Type = {0} is invalid", Minimum.Type));
                    }
                }
            }

            if (Maximum != null)
            {
                var upperLimit = Maximum.Value;

                foreach (var element in v)
                {
                    // Here r < 0 means the element exceeds the limit. With maximum 10, element 11
                    // fails both kinds of limit, and element 10 fails only Exclusive.
                    var r = upperLimit.CompareTo(element);

                    switch (Maximum.Type)
                    {
                        case ThresholdType.Inclusive:
                            if (r < 0)
                            {
                                throw new ArgumentOutOfRangeException("element", string.Format("{0} must be less than or equal to {1}", "element", upperLimit));
                            }
                            break;

                        case ThresholdType.Exclusive:
                            if (r <= 0)
                            {
                                throw new ArgumentOutOfRangeException("element", string.Format("{0} must be less than {1}", "element", upperLimit));
                            }
                            break;

                        default:
                            throw new Exception(string.Format("Maximum.Type = {0} is invalid", Maximum.Type));
                    }
                }
            }

            // Length bounds are inclusive: MinLength 2 accepts two elements and rejects one. An
            // empty sequence passes the element checks trivially and can only be caught here.
            if (MinLength != null)
            {
                if (v.Count() < MinLength.Value)
                {
                    throw new ArgumentOutOfRangeException("value", string.Format("{0} must have at least {1} elements", "value", MinLength.Value));
                }
            }

            if (MaxLength != null)
            {
                if (v.Count() > MaxLength.Value)
                {
                    throw new ArgumentOutOfRangeException("value", string.Format("{0} cannot have more than {1} elements", "value", MaxLength.Value));
                }
            }

            // The available set is read once and reused for every element. An empty set rejects
            // any non-empty sequence.
            var availableValues = AvailableValues;
            if (availableValues != null)
            {
                foreach (var element in v)
                {
                    if (!IsAvailable(element, availableValues))
                    {
                        throw new ArgumentOutOfRangeException("element");
                    }
                }
            }
        }

        /// <summary>
        /// A linear scan that matches when CompareTo returns zero, so equality means equal ordering
        /// rather than Equals.
        /// </summary>
        private static bool IsAvailable(T element, IEnumerable<T> availableValues)
        {
            foreach (var availableValue in availableValues)
            {
                if (element.CompareTo(availableValue) == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
