/*
 * Wraps a network-number change item for binding. The serial and network numbers are passed
 * through to the model item, with notifications only on real changes, and items sort by their
 * serial number read as an unsigned integer.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views
{
    using System;
    using At.Application.Elf2Serwis.Panel.SerialOperations.Model;

    public class NetworkChangeItemViewModel : SerialOperationItemBaseViewModel, IComparable
    {
        /// <summary>
        /// The concrete-typed view of the base item. The cast is valid because the constructor
        /// supplies a NetworkChangeItem.
        /// </summary>
        protected new NetworkChangeItem SerialOperationItem
        {
            get { return (NetworkChangeItem)base.SerialOperationItem; }
        }

        public NetworkChangeItemViewModel(NetworkChangeItem networkChangeItem)
            : base(networkChangeItem)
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

        public string NetworkNumber
        {
            get { return SerialOperationItem.NetworkNumber; }
            set
            {
                if (value == SerialOperationItem.NetworkNumber)
                {
                    return;
                }

                SerialOperationItem.NetworkNumber = value;
                RaisePropertyChanged(() => NetworkNumber);
            }
        }

        /// <summary>
        /// Disposes the wrapped item before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            SerialOperationItem.Dispose();

            base.Cleanup();
        }

        /// <summary>
        /// Sorting uses SerialNumber, not NetworkNumber, parsed as UInt32, so "7" comes before
        /// "12". Null returns 1. Unparsable text makes Parse throw. Another type raises
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            var otherNetworkChangeItem = obj as NetworkChangeItemViewModel;

            if (otherNetworkChangeItem != null)
            {
                return UInt32.Parse(SerialNumber).CompareTo(UInt32.Parse(otherNetworkChangeItem.SerialNumber));
            }

            throw new ArgumentException("Object is not a NetworkChangeItemViewModel");
        }
    }
}
