/*
 * Presents one entry-state change row for binding: a network number and four entry values, each
 * forwarded to the wrapped EntryImpulsChangeItem with a change notification raised only when the
 * value differs. Rows order by network number through IComparable, with text that is not an
 * unsigned number sorting first.
 */
using At.Application.Elf2Serwis.SerialOperations.Model;
using System;
using System.ComponentModel.DataAnnotations;

namespace At.Application.Elf2Serwis.SerialOperations.Views
{
    public class EntryImpulsChangeItemViewModel : SerialOperationItemBaseViewModel, IComparable
    {
        #region Properties

        /// <summary>
        /// Typed view of the base model; the cast holds because the constructor accepts only an
        /// EntryImpulsChangeItem.
        /// </summary>
        protected new EntryImpulsChangeItem SerialOperationItem
        {
            get { return (EntryImpulsChangeItem)base.SerialOperationItem; }
        }

        #endregion Properties

        #region Constructors

        public EntryImpulsChangeItemViewModel(EntryImpulsChangeItem entryImpulsChangeItem)
            : base(entryImpulsChangeItem)
        { }

        #endregion Constructors

        #region Properties

        [Range(1, 250)]
        public string NetworkNumber
        {
            get { return SerialOperationItem.NetworkNumber; }
            set
            {
                if (value == SerialOperationItem.NetworkNumber) return;

                SerialOperationItem.NetworkNumber = value;
                RaisePropertyChanged("NetworkNumber");
            }
        }

        /// <summary>
        /// EntryOne to EntryFour follow the same pattern: string values stored on the model, with
        /// notification raised only on change.
        /// </summary>
        public string EntryOne
        {
            get { return SerialOperationItem.EntryOne; }
            set
            {
                if (value == SerialOperationItem.EntryOne) return;

                SerialOperationItem.EntryOne = value;
                RaisePropertyChanged("EntryOne");
            }
        }

        public string EntryTwo
        {
            get { return SerialOperationItem.EntryTwo; }
            set
            {
                if (value == SerialOperationItem.EntryTwo) return;

                SerialOperationItem.EntryTwo = value;
                RaisePropertyChanged("EntryTwo");
            }
        }

        public string EntryThree
        {
            get { return SerialOperationItem.EntryThree; }
            set
            {
                if (value == SerialOperationItem.EntryThree) return;

                SerialOperationItem.EntryThree = value;
                RaisePropertyChanged("EntryThree");
            }
        }

        public string EntryFour
        {
            get { return SerialOperationItem.EntryFour; }
            set
            {
                if (value == SerialOperationItem.EntryFour) return;

                SerialOperationItem.EntryFour = value;
                RaisePropertyChanged("EntryFour");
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

            EntryImpulsChangeItemViewModel otherLine = obj as EntryImpulsChangeItemViewModel;
            // Compares network numbers as numbers rather than as text, so "9" sorts before "10".
            if (otherLine != null) return ParseNetworkNumber(this.NetworkNumber).CompareTo(ParseNetworkNumber(otherLine.NetworkNumber));
            else
                throw new ArgumentException("Object is not a EntryImpulsChangeItemViewModel");
        }

        /// <summary>
        /// Returns long so that -1 can mark null, empty or non-numeric text and still sort below
        /// every valid value: "abc" gives -1 and "0" gives 0, so "abc" comes first.
        /// </summary>
        private static long ParseNetworkNumber(string value)
        {
            uint number;
            return UInt32.TryParse(value, out number) ? number : -1L;
        }
    }
}
