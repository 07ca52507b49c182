/*
 * Typed view of RangeBase: the new properties cast the base members to T forms, so callers using
 * RangeT see typed values while RangeBase references see untyped ones. A Func<IEnumerable<T>> is
 * accepted as a Func<IEnumerable> through covariance.
 */
using System;
using System.Collections.Generic;

namespace AT.Protocols.Register.Components.Ranges
{
    public class RangeT<T> : RangeBase where T : IComparable
    {
        /// <summary>
        /// A null list stays null after the cast.
        /// </summary>
        public new IEnumerable<T> AvailableValues => (IEnumerable<T>)base.AvailableValues;
        public new ThresholdT<T> MaximumValue => (ThresholdT<T>)base.MaximumValue;
        public new ThresholdT<T> MinimumValue => (ThresholdT<T>)base.MinimumValue;
        public RangeT(ThresholdT<T> minimumValue, ThresholdT<T> maximumValue, IEnumerable<T> availableValues) : 
            base(minimumValue, maximumValue, availableValues)
        {

        }

        public RangeT(ThresholdT<T> minimumValue, ThresholdT<T> maximumValue, Func<IEnumerable<T>> availableValues) : 
            base(minimumValue, maximumValue, availableValues)
        {
            
        }
    }
}
