// Stand-in for the Telerik WPF controls (outside code that cannot be had here): compile-only controls
// deriving from the WPF ones, with just the members the project's code and XAML use.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Calendar")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]
[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]

namespace Telerik.Windows.Controls
{
  public partial class RadButton : Button
  {
  }

  public partial class RadComboBox : ComboBox
  {
  }

  public partial class RadMenu : Menu
  {
  }

  public partial class RadMenuItem : MenuItem
  {
  }

  public partial class RadProgressBar : ProgressBar
  {
  }

  public partial class RadWatermarkTextBox : TextBox
  {
  }

  public partial class RadNumericUpDown : Control
  {
    /// <summary>
    /// Unlike the Telerik control, which keeps Value within Minimum and Maximum, this stub
    /// registers no coercion and stores any value set, including one out of range.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadNumericUpDown),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty MinimumProperty =
      DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RadNumericUpDown), new PropertyMetadata(double.MinValue));
    public static readonly DependencyProperty MaximumProperty =
      DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RadNumericUpDown), new PropertyMetadata(double.MaxValue));
    public static readonly DependencyProperty IsIntegerProperty =
      DependencyProperty.Register(nameof(IsInteger), typeof(bool), typeof(RadNumericUpDown));
    public static readonly DependencyProperty NumberDecimalDigitsProperty =
      DependencyProperty.Register(nameof(NumberDecimalDigits), typeof(int), typeof(RadNumericUpDown), new PropertyMetadata(2));

    public double? Value
    {
      get => (double?)GetValue(ValueProperty);
      set => SetValue(ValueProperty, value);
    }

    public double Minimum
    {
      get => (double)GetValue(MinimumProperty);
      set => SetValue(MinimumProperty, value);
    }

    public double Maximum
    {
      get => (double)GetValue(MaximumProperty);
      set => SetValue(MaximumProperty, value);
    }

    public bool IsInteger
    {
      get => (bool)GetValue(IsIntegerProperty);
      set => SetValue(IsIntegerProperty, value);
    }

    public int NumberDecimalDigits
    {
      get => (int)GetValue(NumberDecimalDigitsProperty);
      set => SetValue(NumberDecimalDigitsProperty, value);
    }
  }

  public partial class RadMaskedNumericInput : Control
  {
    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadMaskedNumericInput),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public double? Value
    {
      get => (double?)GetValue(ValueProperty);
      set => SetValue(ValueProperty, value);
    }
  }

  public enum SortingState
  {
    None,
    Ascending,
    Descending
  }

  public enum InputMode
  {
    DatePicker,
    TimePicker,
    DateTimePicker
  }

  public partial class RadClock : Control
  {
    public static readonly DependencyProperty SelectedTimeProperty =
      DependencyProperty.Register(nameof(SelectedTime), typeof(TimeSpan?), typeof(RadClock));

    public object SelectedItem { get; set; }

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
    public static readonly DependencyProperty SelectedValueProperty =
      DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDateTimePicker),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty SelectedTimeProperty =
      DependencyProperty.Register(nameof(SelectedTime), typeof(TimeSpan?), typeof(RadDateTimePicker));
    public static readonly DependencyProperty IsDropDownOpenProperty =
      DependencyProperty.Register(nameof(IsDropDownOpen), typeof(bool), typeof(RadDateTimePicker));

    /// <summary>
    /// Declared but never raised in this stub; the Telerik picker raises it when the selection
    /// changes.
    /// </summary>
    public event SelectionChangedEventHandler SelectionChanged;

    public InputMode InputMode
    {
      get => (InputMode)GetValue(InputModeProperty);
      set => SetValue(InputModeProperty, value);
    }

    public DateTime? SelectedValue
    {
      get => (DateTime?)GetValue(SelectedValueProperty);
      set => SetValue(SelectedValueProperty, value);
    }

    public TimeSpan? SelectedTime
    {
      get => (TimeSpan?)GetValue(SelectedTimeProperty);
      set => SetValue(SelectedTimeProperty, value);
    }

    /// <summary>
    /// Only stored in this stub, so no drop-down opens, whereas the Telerik picker shows its popup
    /// when this is true.
    /// </summary>
    public bool IsDropDownOpen
    {
      get => (bool)GetValue(IsDropDownOpenProperty);
      set => SetValue(IsDropDownOpenProperty, value);
    }
  }

  /// <summary>Hands the controls' own texts (e.g. the grid's filter captions) to an application that overrides them.</summary>
  public partial class LocalizationManager
  {
    public static LocalizationManager Manager { get; set; } = new LocalizationManager();

    public static string GetString(string key) => Manager?.GetStringOverride(key);

    /// <summary>
    /// Gives null for every key here, so GetString gives null unless a subclass supplies the text;
    /// the Telerik base returns the controls' built-in texts.
    /// </summary>
    public virtual string GetStringOverride(string key) => null;
  }
}

namespace Telerik.Windows.Controls.Calendar
{
  public partial class CalendarButtonContent
  {
    public DateTime Date { get; set; }
  }
}

namespace Telerik.Windows.DragDrop
{
  /// <summary>Present so that the code's <c>using Telerik.Windows.DragDrop;</c> compiles; nothing uses its members.</summary>
  public static partial class DragDropManager
  {
  }
}

namespace Telerik.Windows.Data
{
  /// <summary>Present so that the code's <c>using Telerik.Windows.Data;</c> compiles; nothing uses its members.</summary>
  public partial class SortDescriptor
  {
  }
}
