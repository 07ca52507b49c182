using At.Application.Elf2Serwis.Panel.SerialOperations.Model;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components
{
    /// <summary>
    /// Provides view model for managing customer numbers
    /// </summary>
    public class ChangeCustomerNumbersViewModel : ChangeItemsViewModel<CustomerChangeItemViewModel, CustomerChangeItem>
    {

        /// <summary>
        /// Gets view model customer change item
        /// </summary>
        protected override CustomerChangeItemViewModel GetItem(CustomerChangeItem item) => new CustomerChangeItemViewModel(item);

    }
}
