/*
 * Narrows ComparableComponent to types that are also generically comparable and equatable, which
 * is the constraint set CodedValue and NumericCalculatedComponent require. Both constructors
 * forward unchanged, and OnValidate only delegates to the comparable checks, so a subclass that
 * calls base.OnValidate keeps the range and available-value checks.
 */
using System;
using System.Collections.Generic;
using AT.Protocols.Register.Components.Ranges;

namespace AT.Protocols.Register.Components
{
    public class NumericComponent<T> : ComparableComponent<T>
        where T : struct, IComparable, IComparable<T>, IFormattable, IEquatable<T>
    {
        public NumericComponent(
            SiPrefix? siPrefix = null,
            Unit? unit = null,
            int? decimalPlaces = null,
            T? defaultUserValue = null,
            ThresholdT<T> minimum = null,
            ThresholdT<T> maximum = null,
            IEnumerable<T> availableValues = null)
            : base(siPrefix, unit, decimalPlaces, defaultUserValue, minimum, maximum, availableValues)
        {
        }

        public NumericComponent(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            Func<T> defaultUserValueGetter,
            ThresholdT<T> minimum,
            ThresholdT<T> maximum,
            Func<IEnumerable<T>> availableValuesGetter)
            : base(siPrefix, unit, decimalPlaces, defaultUserValueGetter, minimum, maximum, availableValuesGetter)
        {
        }

        protected override void OnValidate()
        {
            base.OnValidate();
        }
    }
}
