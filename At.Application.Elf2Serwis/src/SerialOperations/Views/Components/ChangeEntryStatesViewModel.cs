/*
 * Specializes the shared CSV item loader for entry-state changes: each non-null row the repository
 * reads becomes an EntryImpulsChangeItemViewModel, which the main serial-operations view model
 * writes when the begin-state operation is chosen.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Properties;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.DataAccess;
using At.Application.Elf2Serwis.SerialOperations.Messages;
using At.Application.Elf2Serwis.SerialOperations.Model;
using At.Application.Elf2Serwis.SerialOperations.Model.Interfaces;
using At.Application.Elf2Serwis.SerialOperations.Views;
using At.Application.Elf2Serwis.Validation;

namespace At.Application.Elf2Serwis.SerialOperations.Views.Components
{
    public sealed class ChangeEntryStatesViewModel : ChangeItemsViewModel<EntryImpulsChangeItemViewModel, EntryImpulsChangeItem>
    {

        #region Methoedes

        /// <summary>
        /// Receives the row after the base loader has numbered it; the wrapper keeps and edits that
        /// same model instance.
        /// </summary>
        protected override EntryImpulsChangeItemViewModel GetItem(EntryImpulsChangeItem item)
        {
            return new EntryImpulsChangeItemViewModel(item);
        }
        #endregion Methoedes
    }
}
