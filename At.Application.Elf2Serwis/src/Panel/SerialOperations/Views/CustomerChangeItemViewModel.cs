/*
 * Wraps a customer-number change item for binding. Each setter writes straight into the wrapped
 * model item and raises a change notification only when the value differs. Items sort numerically
 * by serial number.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views
{
    using System;
    using At.Application.Elf2Serwis.Panel.SerialOperations.Model;

    public class CustomerChangeItemViewModel : SerialOperationItemBaseViewModel, IComparable
    {
        /// <summary>
        /// Hides the base property with the concrete type. The constructor hands a
        /// CustomerChangeItem to the base, so the cast matches that item.
        /// </summary>
        protected new CustomerChangeItem SerialOperationItem
        {
            get { return (CustomerChangeItem)base.SerialOperationItem; }
        }

        public CustomerChangeItemViewModel(CustomerChangeItem customerChangeItem)
            : base(customerChangeItem)
        {
        }

        public string SerialNumber
        {
            get { return SerialOperationItem.SerialNumber; }
            set
            {
                if (value == SerialOperationItem.SerialNumber)
                {
                    return;
                }

                SerialOperationItem.SerialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }

        public string CustomerNumber
        {
            get { return SerialOperationItem.CustomerNumber; }
            set
            {
                if (value == SerialOperationItem.CustomerNumber)
                {
                    return;
                }

                SerialOperationItem.CustomerNumber = value;
                RaisePropertyChanged(() => CustomerNumber);
            }
        }

        /// <summary>
        /// Disposes the wrapped model item before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            SerialOperationItem.Dispose();

            base.Cleanup();
        }

        /// <summary>
        /// A null argument returns 1, so null sorts first. Serial numbers are compared as UInt32
        /// values, so "9" sorts before "10", unlike plain string order. Text that is empty or not
        /// numeric, or that exceeds 4294967295, makes Parse throw. Any other argument type throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            var otherCustomerChangeItem = obj as CustomerChangeItemViewModel;

            if (otherCustomerChangeItem != null)
            {
                return UInt32.Parse(SerialNumber).CompareTo(UInt32.Parse(otherCustomerChangeItem.SerialNumber));
            }

            throw new ArgumentException("Object is not a CustomerChangeItemViewModel");
        }
    }
}
