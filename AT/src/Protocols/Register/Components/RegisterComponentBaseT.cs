/*
 * Typed layer over RegisterComponentBase that restricts thresholds and available values to T, and
 * re-exposes them in typed form by casting the stored untyped objects. The casts hold because
 * these constructors accept only ThresholdT<T> and sequences of T. A Func<IEnumerable<T>> is
 * passed on as Func<IEnumerable> through delegate covariance.
 */
using System;
using System.Collections.Generic;
using AT.Protocols.Register.Components.Ranges;

namespace AT.Protocols.Register.Components
{
    public abstract class RegisterComponentBaseT<T> : RegisterComponentBase
        where T : struct, IComparable
    {
        /// <summary>
        /// This hides the base member, so callers holding the base type still get the untyped
        /// sequence.
        /// </summary>
        public new IEnumerable<T> AvailableValues => (IEnumerable<T>) base.AvailableValues;

        public new ThresholdT<T> Maximum => (ThresholdT<T>) base.Maximum;

        public new ThresholdT<T> Minimum => (ThresholdT<T>) base.Minimum;

        protected RegisterComponentBaseT(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            ThresholdT<T> minimum,
            ThresholdT<T> maximum,
            IEnumerable<T> availableValues)
            : base(siPrefix, unit, decimalPlaces, minimum, maximum, availableValues)
        {
        }

        protected RegisterComponentBaseT(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            ThresholdT<T> minimum,
            ThresholdT<T> maximum,
            Func<IEnumerable<T>> availableValuesGetter)
            : base(siPrefix, unit, decimalPlaces, minimum, maximum, availableValuesGetter)
        {
        }
    }
}
