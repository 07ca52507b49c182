// Stand-in for the Telerik WPF grid (outside code that cannot be had here): compile-only.
using System.Windows;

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
  }
}
