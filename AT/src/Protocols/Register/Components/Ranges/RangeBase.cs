/*
 * Checks a value against an optional minimum and maximum threshold and then an optional list of
 * allowed values, throwing ArgumentOutOfRangeException at the first failed check. Threshold values
 * are read on each Validate call, so thresholds backed by getters apply their current value.
 * AvailableValues calls its getter on every access, and a null list skips the list check.
 */
using System;
using System.Collections;

namespace AT.Protocols.Register.Components.Ranges
{

    public abstract class RangeBase
    {
        private readonly Func<IEnumerable> _availableValuesGetter;

        public IEnumerable AvailableValues => _availableValuesGetter();

        public ThresholdBase MaximumValue { get; private set; }

        public ThresholdBase MinimumValue { get; private set; }

        protected RangeBase(ThresholdBase minimumValue, ThresholdBase maximumValue,
            Func<IEnumerable> availableValues)
        {
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
            _availableValuesGetter = availableValues;
        }

        protected RangeBase(ThresholdBase minValue, ThresholdBase maxValue, IEnumerable availableValues)
            : this(minValue, maxValue, () => availableValues)
        {
        }

        /// <summary>
        /// Example: with min 0 Exclusive and max 10 Inclusive, value 0 fails because rlt is 0,
        /// value 10 passes and 11 fails. The threshold's own CompareTo does the comparing, so value
        /// must be of a type it can compare with.
        /// </summary>
        public void Validate(IComparable value)
        {
            if (MinimumValue != null)
            {
                var minimumValue = MinimumValue.Value;
                var rlt = minimumValue.CompareTo(value);
                if (MinimumValue.Type == ThresholdType.Exclusive)
                {
                    if (rlt >= 0) //minimumValue >= value
                        throw new ArgumentOutOfRangeException(nameof(value), $"{nameof(value)} must be greater than {minimumValue}");

                }
                else if (MinimumValue.Type == ThresholdType.Inclusive)
                {
                    if (rlt > 0) //minimumValue > value
                        throw new ArgumentOutOfRangeException(nameof(value), $"{nameof(value)} must be greater than or equal to {minimumValue}");
                }
                else
                {
                    // Any type other than Exclusive or Inclusive is rejected with a general
                    // Exception; the maximum check does the same.
                    throw new Exception($"MinimumValue.Type = {MinimumValue.Type} is invalid");
                }         
            }
            if (MaximumValue != null)
            {
                var maximumValue = MaximumValue.Value;
                var rlt = maximumValue.CompareTo(value);
                if (MaximumValue.Type == ThresholdType.Exclusive)
                {
                    if (rlt <= 0) //maximumValue <= value
                        throw new ArgumentOutOfRangeException(nameof(value), $"{nameof(value)} must be less than {maximumValue}");
                }
                else if (MaximumValue.Type == ThresholdType.Inclusive)
                {
                    if (rlt < 0) //maximumValue < value
                        throw new ArgumentOutOfRangeException(nameof(value), $"{nameof(value)} must be less than or equal to {maximumValue}");
                }
                else
                {
                    throw new Exception($"MaximumValue.Type = {MaximumValue.Type} is invalid");
                }
            }

            // A null list accepts any value inside the bounds; an empty list rejects every value.
            // A match needs value.CompareTo(x) to return 0.
            var list = AvailableValues;
            if (list == null)
                return;
            foreach (var x in list)
            {
                if (value.CompareTo(x) == 0)
                    return;
            }

            throw new ArgumentOutOfRangeException(nameof(value));
        }
    }

}
