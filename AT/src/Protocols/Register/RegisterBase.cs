/*
 * Base for registers identified by a struct number and typed by RegisterType, with their bytes
 * handled through EncodedSimpleDataBase.
 */
namespace AT.Protocols.Register
{
    using Components;
    using System;

    public abstract class RegisterBase<TU> : EncodedSimpleDataBase, IDisposable, IRegister 
        where TU : struct
    {
        public abstract RegisterComponentBase[] Components { get; }

        public TU NumberSpecific { get; protected set; }

        /// <summary>
        /// Boxing and then unboxing to byte works only when TU is byte or an enum backed by byte;
        /// any other TU throws InvalidCastException.
        /// </summary>
        public byte Number { get { return (byte)(object)this.NumberSpecific; } }

        public RegisterType RegisterType { get; protected set; }

        public virtual PermissionTypes Permissions 
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        protected virtual int? ConstantLength { get { return null; } }

        public int Length 
        { 
            get 
            {
                // Prefers a fixed length from a subclass, then the length of RawBytes, and returns
                // 0 when neither exists.
                return this.ConstantLength ?? this.RawBytes?.Length ?? 0;
            }            
        }

        internal RegisterBase(TU numberSpecific, RegisterType registerType)
        {
            this.NumberSpecific = numberSpecific;
            this.RegisterType = registerType;
        }
    }
}
