using At.Application.Elf2Serwis.Panel.SerialOperations.Model;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components
{
    /// <summary>
    /// Provides view model for managing network numbers
    /// </summary>
    public class ChangeNetworkNumbersViewModel : ChangeItemsViewModel<NetworkChangeItemViewModel, NetworkChangeItem>
    {
        /// <summary>
        /// Gets view model network number change item
        /// </summary>
        protected override NetworkChangeItemViewModel GetItem(NetworkChangeItem item) => new NetworkChangeItemViewModel(item);
    }
}
