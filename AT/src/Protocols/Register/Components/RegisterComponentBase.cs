/*
 * Common base for register components. It holds display metadata (SI prefix, unit, decimal
 * places), untyped minimum and maximum thresholds, a source of allowed values and the current
 * value. Assigning Value stores it through the overridable SetValue and then runs Validate.
 * Validate resets the reported exception, runs the subclass's OnValidate, and passes any exception
 * thrown to OnExceptionEvent instead of propagating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AT.Core;
using AT.Protocols.Register.Components.Ranges;

namespace AT.Protocols.Register.Components
{
    public abstract class RegisterComponentBase : ExceptionObjectBase
    {
        private readonly Func<IEnumerable> _availableValuesGetter;
        private object _value;

        /// <summary>
        /// The getter is stored, not invoked; AvailableValues calls it on every read.
        /// </summary>
        protected RegisterComponentBase(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            ThresholdBase minimum,
            ThresholdBase maximum,
            Func<IEnumerable> availableValuesGetter)
        {
            SiPrefix = siPrefix;
            Unit = unit;
            DecimalPlaces = decimalPlaces;
            Minimum = minimum;
            Maximum = maximum;
            _availableValuesGetter = availableValuesGetter;
        }

        /// <summary>
        /// Wraps a fixed collection in a closure so both constructors share the getter path. A null
        /// collection makes AvailableValues return null, which the subclasses treat as no
        /// restriction.
        /// </summary>
        protected RegisterComponentBase(
            SiPrefix? siPrefix,
            Unit? unit,
            int? decimalPlaces,
            ThresholdBase minimum,
            ThresholdBase maximum,
            IEnumerable availableValues)
            : this(siPrefix, unit, decimalPlaces, minimum, maximum, () => availableValues)
        {
        }

        protected abstract void OnValidate();

        public virtual SiPrefix? SiPrefix { get; }

        public virtual Unit? Unit { get; }

        public virtual int? DecimalPlaces { get; }

        public IEnumerable AvailableValues => _availableValuesGetter();

        public ThresholdBase Maximum { get; }

        public ThresholdBase Minimum { get; }

        protected virtual IEnumerable<IComparable> GetAvailableValues()
        {
            return null;
        }

        public object Value
        {
            get { return GetValue(); }
            set
            {
                // The value is stored first so that OnValidate, which reads it back, sees the new
                // value. An invalid value is still kept, with its error reported.
                SetValue(value);
                Validate();
            }
        }

        protected virtual object GetValue()
        {
            return _value;
        }

        protected virtual void SetValue(object value)
        {
            _value = value;
        }

        internal void Validate()
        {
            try
            {
                // Clearing first means an earlier error does not linger once the value becomes
                // valid.
                OnExceptionEvent(null);
                OnValidate();
            }
            catch (Exception ex)
            {
                OnExceptionEvent(ex);
            }
        }
    }
}
