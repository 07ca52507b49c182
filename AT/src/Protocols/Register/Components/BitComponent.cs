/*
 * A boolean register component that accepts any value and exposes a default user value through an
 * overridable getter.
 */
namespace AT.Protocols.Register.Components
{
    using System;
    using System.Collections.Generic;

    public class BitComponent : RegisterComponentBaseT<bool>
    {
        readonly Func<bool?> _defaultUserValueGetter;

        public BitComponent(bool? defaultUserValue = false)
            : base(null, null, null, null, null, (IEnumerable<bool>)null)
        {
            // The constructor argument is captured in a closure, so DefaultUserValue returns it
            // unless a subclass overrides the property.
            this._defaultUserValueGetter = () => defaultUserValue;
        }

        public virtual bool? DefaultUserValue
        {
            get { return this._defaultUserValueGetter(); }
        }

        public new bool? Value 
        {
            get { return (bool?)base.Value; }
            set { base.Value = value; }
        }
        
        protected override void OnValidate()
        {
        }
    }
}
