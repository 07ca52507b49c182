/*
 * Gives a register made of several components an array that is built once from DefaultComponents
 * on first access and then kept.
 */
namespace AT.Protocols.Register
{
    using Components;

    public abstract class ComplexRegisterBase<TU> : RegisterBase<TU> where TU : struct
    {
        protected abstract RegisterComponentBase[] DefaultComponents { get; }

        protected ComplexRegisterBase(TU numberSpecific, RegisterType registerType)
            : base(numberSpecific, registerType)
        {
        }

        private RegisterComponentBase[] _value;
        public sealed override RegisterComponentBase[] Components 
        {
            get
            {
                // Later calls return the same array instance, so changes to its components persist
                // across reads.
                if (this._value == null)
                {
                    this._value = this.DefaultComponents;
                }
                return this._value;
            }
        }
        
    }
}
