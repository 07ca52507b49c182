using At.Application.Elf2Serwis.Panel.SerialOperations.Model;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components
{
    /// <summary>
    /// Provides view model for managing entry states
    /// </summary>
    public sealed class ChangeEntryStatesViewModel : ChangeItemsViewModel<EntryImpulsChangeItemViewModel, EntryImpulsChangeItem>
    {
        /// <summary>
        /// Gets view model entry state change item
        /// </summary>
        protected override EntryImpulsChangeItemViewModel GetItem(EntryImpulsChangeItem item) => new EntryImpulsChangeItemViewModel(item);
    }
}
