/*
 * Specializes the shared CSV item loader for customer-number changes by choosing which view model
 * wraps each row.
 */
using At.Application.Elf2Serwis.SerialOperations.Model;
using At.Application.Elf2Serwis.SerialOperations.Views;
using GalaSoft.MvvmLight;

namespace At.Application.Elf2Serwis.SerialOperations.Views.Components
{
    public class ChangeCustomerNumbersViewModel : ChangeItemsViewModel<CustomerChangeItemViewModel, CustomerChangeItem>
    {

        #region Methodes

        /// <summary>
        /// Called by the base loader for each non-null row after its ordinal number is set.
        /// </summary>
        protected override CustomerChangeItemViewModel GetItem(CustomerChangeItem item)
        {
            return new CustomerChangeItemViewModel(item);
        }

        #endregion Methodes
    }
}
