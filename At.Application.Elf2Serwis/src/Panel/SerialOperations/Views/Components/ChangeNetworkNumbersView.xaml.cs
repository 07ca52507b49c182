/*
 * Code-behind for a Telerik RadGridView of NetworkChangeItemViewModel rows. On selection change it
 * clears IsSelected on the item leaving the selection and scrolls the first newly selected row
 * into view. On FactoryNumberColumn it replaces built-in sorting: it cycles the header state,
 * orders the items with LINQ, and assigns the ordered list as the new ItemsSource.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components
{
	public partial class ChangeNetworkNumbersView : UserControl
	{
		public ChangeNetworkNumbersView()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Clears IsSelected only on the first removed item, and only when that item is a
		/// SerialOperationItemBaseViewModel. The first added item is scrolled to only when its
		/// GridViewRow already exists.
		/// </summary>
		private void DataControl_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			var radDataControl = sender as RadGridView;

			if (radDataControl != null && e.RemovedItems != null && e.RemovedItems.Count > 0 && e.RemovedItems[0] is SerialOperationItemBaseViewModel)
			{
				var removedItem = e.RemovedItems[0] as SerialOperationItemBaseViewModel;

				removedItem.IsSelected = false;
			}

			if (radDataControl != null && e.AddedItems != null && e.AddedItems.Count > 0)
			{
				var rgr = radDataControl.ItemContainerGenerator.ContainerFromItem(e.AddedItems[0]) as GridViewRow;

				if (rgr != null && rgr.Item != null)
				{
					radDataControl.ScrollIntoView(rgr.Item);
				}
			}
		}

		private void GridViewDataControl_OnSorting(object sender, GridViewSortingEventArgs e)
		{
			// Clicks on other columns fall through to the grid's normal sorting.
			if (e.Column.Name == FactoryNumberColumn.Name)
			{
				var grid = sender as RadGridView;

				// Descriptors stay only while the first column shows Descending; otherwise they
				// are removed so they do not act on the list set below.
				if (grid != null && grid.Columns[0].SortingState != SortingState.Descending)
				{
					grid.Items.SortDescriptions.Clear(); // Czyścimy opis sortowania
				}

				var collection = e.DataControl.ItemsSource as IEnumerable<NetworkChangeItemViewModel>;

				// When ItemsSource is not a NetworkChangeItemViewModel sequence, the sort is
				// cancelled and nothing moves.
				if (collection == null)
				{
					e.Cancel = true;
					return;
				}

				if (e.OldSortingState == SortingState.Descending) // Ostatni stan sortowania był odwrotny do kolejności
				{
					e.NewSortingState = SortingState.None; // Czyścimy opis sortowania
					collection = collection.OrderBy(item => item); // Sortujemy do kolejności oryginalnej
				}

				// Each click matches one branch, giving the cycle None, Ascending, Descending,
				// None. For example, Ascending leads to Descending with items ordered by
				// OrdinalNumber.
				if (e.OldSortingState == SortingState.None) // Ostatni stan zwykły
				{
					e.NewSortingState = SortingState.Ascending; // Sortujemy w odwrotnej kolejności
					collection = collection.OrderByDescending(item => item); // Odwracamy stan
				}

				if (e.OldSortingState == SortingState.Ascending)
				{
					e.NewSortingState = SortingState.Descending; // Sortujemy do kolejności oryginalnej
					collection = collection.OrderBy(item => item.OrdinalNumber);
				}

				// ToList snapshots the order into a list that later clicks can cast again. Setting
				// Cancel prevents the grid's own sort.
				e.DataControl.ItemsSource = collection.ToList();
				e.Cancel = true;
			}
		}
	}
}
