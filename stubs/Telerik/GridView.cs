// Stand-in for the Telerik WPF grid (outside code that cannot be had here): compile-only.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
  public partial class GridViewColumn : FrameworkContentElement
  {
    public static readonly DependencyProperty IsSortableProperty =
      DependencyProperty.Register(nameof(IsSortable), typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true));

    public bool IsSortable
    {
      get => (bool)GetValue(IsSortableProperty);
      set => SetValue(IsSortableProperty, value);
    }

    public SortingState SortingState { get; set; }
  }

  public partial class GridViewBoundColumnBase : GridViewColumn
  {
  }

  public partial class GridViewDataColumn : GridViewBoundColumnBase
  {
  }

  public partial class GridViewImageColumn : GridViewBoundColumnBase
  {
    protected virtual Func<object, object> FilteringDisplayFunc => null;
  }

  public partial class GridViewColumnCollection : ObservableCollection<GridViewColumn>
  {
  }

  public partial class SelectionChangeEventArgs : RoutedEventArgs
  {
    public SelectionChangeEventArgs(IList removedItems, IList addedItems)
    {
      RemovedItems = removedItems;
      AddedItems = addedItems;
    }

    public IList AddedItems { get; }

    public IList RemovedItems { get; }
  }

  public partial class GridViewSortingEventArgs : RoutedEventArgs
  {
    public GridViewColumn Column { get; set; }

    public GridViewDataControl DataControl { get; set; }

    public SortingState OldSortingState { get; set; }

    public SortingState NewSortingState { get; set; }

    public bool Cancel { get; set; }
  }

  public partial class RadGridView : GridViewDataControl
  {
  }
}

namespace Telerik.Windows.Controls.GridView
{
  public partial class GridViewDataControl : ItemsControl
  {
    public static readonly DependencyProperty IsReadOnlyProperty =
      DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(GridViewDataControl));

    /// <summary>
    /// Never raised in this stub, unlike Telerik's grid, which raises it when the selection
    /// changes.
    /// </summary>
    public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

    /// <summary>
    /// Never raised in this stub, unlike Telerik's grid, which raises it before a column is sorted.
    /// </summary>
    public event EventHandler<GridViewSortingEventArgs> Sorting;

    public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

    public bool IsReadOnly
    {
      get => (bool)GetValue(IsReadOnlyProperty);
      set => SetValue(IsReadOnlyProperty, value);
    }

    /// <summary>
    /// Does nothing in this stub, unlike Telerik's grid, which scrolls until the given item is
    /// visible.
    /// </summary>
    public void ScrollIntoView(object item)
    {
    }
  }

  public partial class GridViewRow : Control
  {
    public object Item { get; set; }
  }

  public partial class GridViewHeaderCell : ContentControl
  {
    public GridViewColumn Column { get; set; }
  }
}
