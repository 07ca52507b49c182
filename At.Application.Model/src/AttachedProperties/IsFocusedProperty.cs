/*
 * Attached bool for TextBoxes. While it is true, each time the box's visibility changes and it
 * ends up Visible, the box takes keyboard focus and selects all its text.
 */
namespace At.Application.Model.AttachedProperties
{
  using System.Windows;

  /// <summary>
  /// Присоединённые свойства для доступа к свойству IsFocused для визуальных элементов.
  /// </summary>
  public class IsFocusedProperty : BaseAttachedPropertis<IsFocusedProperty, bool>
  {
    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as System.Windows.Controls.TextBox;
      if (control != null)
      {
        // Unsubscribing first keeps a single handler even when true is set repeatedly. Setting
        // false, or any non-bool value, leaves the box unsubscribed.
        control.IsVisibleChanged -= Control_IsVisibleChanged;
        if (e.NewValue is bool && (bool)e.NewValue)
          control.IsVisibleChanged += Control_IsVisibleChanged;
      }
    }

    private static void Control_IsVisibleChanged(object s, DependencyPropertyChangedEventArgs ee)
    {
      var control = s as System.Windows.Controls.TextBox;
      if ((control != null) && 
        (control.Visibility == Visibility.Visible))
      {
        control.Focus();
        control.SelectAll();
      }
    }
  }
}
