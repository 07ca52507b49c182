/*
 * Threshold with a typed value, given as a constant or a getter; the constant is wrapped in a
 * lambda so both go through GetValue, which the base Value calls on each read. The protected
 * constructor without a getter is for subclasses such as CalculatedThresholdT that override
 * GetValue. The implicit conversion makes an Inclusive threshold, so a minimum of 0 accepts 0.
 */
using System;

namespace AT.Protocols.Register.Components.Ranges
{
    public class ThresholdT<T> : ThresholdBase where T : IComparable
    {
        private readonly Func<T> _valueGetter;
        public new T Value => (T)base.Value;
        protected override IComparable GetValue()
        {
            return (IComparable)_valueGetter();
        }

        protected ThresholdT(ThresholdType type) : base(type)
        {

        }
        public ThresholdT(T value, ThresholdType type) : this(() => value, type)
        {
            
        }

        public ThresholdT(Func<T> valueGetter, ThresholdType type) : this(type)
        {
            if (valueGetter == null)
                throw new ArgumentNullException(nameof(valueGetter));
            _valueGetter = valueGetter;
        }

        public static implicit operator ThresholdT<T> (T value)
        {
            return new ThresholdT<T>(value, ThresholdType.Inclusive);
        }
    }
}
