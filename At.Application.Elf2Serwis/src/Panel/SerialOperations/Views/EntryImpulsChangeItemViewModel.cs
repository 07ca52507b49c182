/*
 * Wraps an entry-impulse change item for binding. It exposes a network number and four entry
 * values, each passed straight through to the model item, with a change notification raised only
 * when a value actually changes. Instances sort numerically by network number.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using At.Application.Elf2Serwis.Panel.SerialOperations.Model;

    public class EntryImpulsChangeItemViewModel : SerialOperationItemBaseViewModel, IComparable
    {
        /// <summary>
        /// Replaces the base property with the concrete item type. The cast holds because the
        /// constructor passes an EntryImpulsChangeItem to the base.
        /// </summary>
        protected new EntryImpulsChangeItem SerialOperationItem
        {
            get { return (EntryImpulsChangeItem)base.SerialOperationItem; }
        }

        public EntryImpulsChangeItemViewModel(EntryImpulsChangeItem entryImpulsChangeItem)
            : base(entryImpulsChangeItem)
        {
        }

        /// <summary>
        /// The annotation declares 1 through 250 as the allowed range for annotation-based
        /// validation. The setter itself accepts any string.
        /// </summary>
        [Range(1, 250)]
        public string NetworkNumber
        {
            get { return SerialOperationItem.NetworkNumber; }
            // String equality compares by value, so setting the same text again neither touches
            // the model nor notifies.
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
        /// EntryOne through EntryFour follow the same pattern and differ only in which model field
        /// they use.
        /// </summary>
        public string EntryOne
        {
            get { return SerialOperationItem.EntryOne; }
            set
            {
                if (value == SerialOperationItem.EntryOne)
                {
                    return;
                }

                SerialOperationItem.EntryOne = value;
                RaisePropertyChanged(() => EntryOne);
            }
        }

        public string EntryTwo
        {
            get { return SerialOperationItem.EntryTwo; }
            set
            {
                if (value == SerialOperationItem.EntryTwo)
                {
                    return;
                }

                SerialOperationItem.EntryTwo = value;
                RaisePropertyChanged(() => EntryTwo);
            }
        }

        public string EntryThree
        {
            get { return SerialOperationItem.EntryThree; }
            set
            {
                if (value == SerialOperationItem.EntryThree)
                {
                    return;
                }

                SerialOperationItem.EntryThree = value;
                RaisePropertyChanged(() => EntryThree);
            }
        }

        public string EntryFour
        {
            get { return SerialOperationItem.EntryFour; }
            set
            {
                if (value == SerialOperationItem.EntryFour)
                {
                    return;
                }

                SerialOperationItem.EntryFour = value;
                RaisePropertyChanged(() => EntryFour);
            }
        }

        /// <summary>
        /// Disposes the model item, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            SerialOperationItem.Dispose();

            base.Cleanup();
        }

        /// <summary>
        /// Ordering uses NetworkNumber parsed as UInt32. For example, "20" and "100" compare as 20
        /// &lt; 100, whereas string order would place "100" first. Non-numeric or empty numbers
        /// throw from Parse. Null sorts below this item. Other types throw ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            var otherNetworkChangeItem = obj as EntryImpulsChangeItemViewModel;

            if (otherNetworkChangeItem != null)
            {
                return UInt32.Parse(NetworkNumber).CompareTo(UInt32.Parse(otherNetworkChangeItem.NetworkNumber));
            }

            throw new ArgumentException("Object is not a EntryImpulsChangeItemViewModel");
        }
    }
}
