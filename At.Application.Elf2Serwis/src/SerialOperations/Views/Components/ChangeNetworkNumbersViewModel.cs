/*
 * Specializes the shared CSV item loader for network-number changes, wrapping each non-null row
 * read from the file in a NetworkChangeItemViewModel.
 */
using At.Application.Elf2Serwis.SerialOperations.Model;
using At.Application.Elf2Serwis.SerialOperations.Views;
using GalaSoft.MvvmLight;

namespace At.Application.Elf2Serwis.SerialOperations.Views.Components
{
    public class ChangeNetworkNumbersViewModel : ChangeItemsViewModel<NetworkChangeItemViewModel, NetworkChangeItem>
    {
        protected override NetworkChangeItemViewModel GetItem(NetworkChangeItem item)
        {
            return new NetworkChangeItemViewModel(item);
        }
    }
}
