/*
 * Attached properties for Telerik grid header cells. Setting Value on a GridViewHeaderCell hooks
 * its Loaded event, and once loaded, a cell whose column is not sortable gets its attached
 * Visibility set to Collapsed. The Visibility property is only stored here; its change callback
 * does nothing.
 */
namespace At.Application.Model.AttachedProperties
{
  using System.Windows;

  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.GridView;

  public class RadGridProperty
  {
    public static readonly DependencyProperty ValueProperty =
  DependencyProperty.RegisterAttached("Value", typeof(bool), typeof(RadGridProperty), new PropertyMetadata(OnValuePropertyChanged));

    public static bool GetValue(DependencyObject obj)
    {
      return (bool)obj.GetValue(ValueProperty);
    }

    public static void SetValue(DependencyObject obj, bool value)
    {
      obj.SetValue(ValueProperty, value);
    }

    private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d == null)
      {
        return;
      }

      if (!(d is GridViewHeaderCell))
      {
        return;
      }

      var cell = (GridViewHeaderCell)d;
      // Detach then attach so repeated changes leave one Loaded handler. The handler is attached
      // for both true and false values.
      cell.Loaded -= Cell_Loaded;
      cell.Loaded += Cell_Loaded;
    }

    private static void Cell_Loaded(object sender, RoutedEventArgs e)
    {
      var cell = (GridViewHeaderCell)sender;

      if (cell?.Column == null)
      {
        return;
      }

      if (!cell.Column.IsSortable)
      {
        // This sets the attached Visibility value, not the cell's own UIElement.Visibility.
        SetVisibility(cell, Visibility.Collapsed);
      }
    }

    public static readonly DependencyProperty VisibilityProperty =
      DependencyProperty.RegisterAttached("Visibility", typeof(Visibility), typeof(RadGridProperty), new PropertyMetadata(OnDataPropertyChanged));

    /// <summary>
    /// Returns true only for Visible; Hidden and Collapsed both give false.
    /// </summary>
    public static bool GetVisibility(DependencyObject obj)
    {
      return (Visibility)obj.GetValue(VisibilityProperty) == Visibility.Visible;
    }

    public static void SetVisibility(DependencyObject obj, Visibility value)
    {
      obj.SetValue(VisibilityProperty, value);
    }

    private static void OnDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }
  }
}
