// Stand-in for the Telerik WPF controls (outside code that cannot be had here): compile-only controls
// deriving from the WPF ones, with just the members the project's code and XAML use.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]
[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]

namespace Telerik.Windows.Controls
{
  public partial class RadButton : Button
  {
  }

  public partial class RadNumericUpDown : Control
  {
  }

  public enum InputMode
  {
    DatePicker,
    TimePicker,
    DateTimePicker
  }

  public partial class RadClock : Control
  {
    public object SelectedItem { get; set; }

    public static readonly DependencyProperty SelectedTimeProperty =
      DependencyProperty.Register(nameof(SelectedTime), typeof(TimeSpan?), typeof(RadClock));

    public TimeSpan? SelectedTime
    {
      get => (TimeSpan?)GetValue(SelectedTimeProperty);
      set => SetValue(SelectedTimeProperty, value);
    }
  }

  public partial class RadDateTimePicker : Control
  {
    public static readonly DependencyProperty InputModeProperty =
      DependencyProperty.Register(nameof(InputMode), typeof(InputMode), typeof(RadDateTimePicker));
    public static readonly DependencyProperty SelectedTimeProperty =
      DependencyProperty.Register(nameof(SelectedTime), typeof(TimeSpan?), typeof(RadDateTimePicker));
    public static readonly DependencyProperty IsDropDownOpenProperty =
      DependencyProperty.Register(nameof(IsDropDownOpen), typeof(bool), typeof(RadDateTimePicker));

    public event SelectionChangedEventHandler SelectionChanged;

    public InputMode InputMode
    {
      get => (InputMode)GetValue(InputModeProperty);
      set => SetValue(InputModeProperty, value);
    }

    public TimeSpan? SelectedTime
    {
      get => (TimeSpan?)GetValue(SelectedTimeProperty);
      set => SetValue(SelectedTimeProperty, value);
    }

    public bool IsDropDownOpen
    {
      get => (bool)GetValue(IsDropDownOpenProperty);
      set => SetValue(IsDropDownOpenProperty, value);
    }
  }
}

namespace Telerik.Windows.Controls.GridView
{
  public partial class GridViewHeaderCell : ContentControl
  {
    public GridViewColumn Column { get; set; }
  }
}
