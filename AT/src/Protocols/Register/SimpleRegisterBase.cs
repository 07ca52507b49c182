/*
 * Wraps a register around a single typed component that is created lazily from DefaultComponent.
 * Components and the protected Value property each create it on first use, then read or write that
 * same instance.
 */
namespace AT.Protocols.Register
{
    using System;
    using Components;

    public abstract class SimpleRegisterBase<T, TU> : RegisterBase<TU> 
        where T : struct, IComparable
        where TU : struct
    {
        protected abstract RegisterComponentBaseT<T> DefaultComponent { get; }

        protected SimpleRegisterBase(TU numberSpecific, RegisterType registerType)
            : base(numberSpecific, registerType)
        {
        }

        private RegisterComponentBaseT<T> _value;
        public sealed override RegisterComponentBase[] Components 
        {
            get
            {
                if (this._value == null)
                {
                    this._value = this.DefaultComponent;
                }
                // A new one-element array is built on every call, but it always wraps the same
                // component.
                return new RegisterComponentBase[] { _value };
            }
        }

        protected T Value
        {
            get
            {
                if (this._value == null)
                {
                    this._value = this.DefaultComponent;
                }
                // If the component holds null, the cast to the struct T throws
                // NullReferenceException.
                return (T) this._value.Value;
            }
            set
            {
                if (this._value == null)
                {
                    this._value = this.DefaultComponent;
                }
                this._value.Value = value;
            }
        }
    }
}
