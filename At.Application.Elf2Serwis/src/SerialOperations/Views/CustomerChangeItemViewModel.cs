/*
 * Presents one customer-number change row for binding, forwarding SerialNumber and CustomerNumber
 * to the wrapped CustomerChangeItem and raising change notifications only when a value differs.
 * Rows order numerically by serial number through IComparable.
 */
using At.Application.Elf2Serwis.SerialOperations.Model;
using System;

namespace At.Application.Elf2Serwis.SerialOperations.Views
{
    public class CustomerChangeItemViewModel : SerialOperationItemBaseViewModel, IComparable
    {
        #region Properties

        /// <summary>
        /// Hides the base property with a typed view; the cast holds because the constructor
        /// accepts only a CustomerChangeItem.
        /// </summary>
        protected new CustomerChangeItem SerialOperationItem
        {
            get { return (CustomerChangeItem)base.SerialOperationItem; }
        }

        #endregion Properties

        #region Constructors

        public CustomerChangeItemViewModel(CustomerChangeItem customerChangeItem)
            : base(customerChangeItem)
        { }

        #endregion Constructors

        #region Properties

        public string SerialNumber
        {
            get { return SerialOperationItem.SerialNumber; }
            set
            {
                if (value == SerialOperationItem.SerialNumber) return;

                SerialOperationItem.SerialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }

        public string CustomerNumber
        {
            get { return SerialOperationItem.CustomerNumber; }
            set
            {
                if (value == SerialOperationItem.CustomerNumber) return;

                SerialOperationItem.CustomerNumber = value;
                RaisePropertyChanged("CustomerNumber");
            }
        }

        #endregion Properties

        public override void Cleanup()
        {
            SerialOperationItem.Dispose();
            base.Cleanup();
        }

        public int CompareTo(object obj)
        {
            // A null argument sorts before this row; a non-null object of another type throws
            // ArgumentException.
            if (obj == null) return 1;

            CustomerChangeItemViewModel otherLine = obj as CustomerChangeItemViewModel;
            // Both serial numbers are parsed as unsigned 32-bit integers, so ordering is numeric:
            // "9" sorts before "10", unlike text order.
            if (otherLine != null) return UInt32.Parse(this.SerialNumber).CompareTo(UInt32.Parse(otherLine.SerialNumber));
            else
                throw new ArgumentException("Object is not a CustomerChangeItemViewModel");
        }
    }
}
