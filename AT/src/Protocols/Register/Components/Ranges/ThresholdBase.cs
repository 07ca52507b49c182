/*
 * An abstract threshold whose kind is fixed at construction; each read of Value asks the subclass
 * afresh through GetValue.
 */
namespace AT.Protocols.Register.Components.Ranges
{
    public abstract class ThresholdBase
    {
        protected ThresholdBase(ThresholdType type)
        {
            Type = type;
        }

        public ThresholdType Type { get; private set; }
        public System.IComparable Value
        {
            get { return GetValue(); }
        }
        protected abstract System.IComparable GetValue();
    }
}
