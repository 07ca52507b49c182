/*
 * Attached bool for a Telerik RadNumericUpDown. While it is true, pressing Enter or Escape moves
 * keyboard focus to the element above it in focus navigation.
 */
namespace At.Application.Model.AttachedProperties
{
  using System.Windows;
  using System.Windows.Input;

  using Telerik.Windows.Controls;

  public class RadNumericUpDownProperties : BaseAttachedPropertis<RadNumericUpDownProperties, bool>
  {
    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as RadNumericUpDown;
      if (control != null)
      {
        // The handler is removed first so setting true again does not add a second one. False
        // leaves it detached.
        control.KeyDown -= Control_KeyDown;
        if ((bool)e.NewValue)
          control.KeyDown += Control_KeyDown;
      }
    }

    private void Control_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        ((RadNumericUpDown)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
      }
      if (e.Key == Key.Escape)
      {
        ((RadNumericUpDown)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
      }
    }
  }
}
