/*
 * Attached bool that, while true, keeps a PasswordBox's HasTextProperty value in step with its
 * content. It recomputes the value when switched on and again on every password change.
 */
namespace At.Application.Model.AttachedProperties
{
  using System.Windows;
  using System.Windows.Controls;

  public class PasswordBoxMonitior : BaseAttachedPropertis<PasswordBoxMonitior, bool>
  {
    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var passwodBox = d as PasswordBox;
      if (passwodBox == null)
      {
        return;
      }

      // Removing before adding prevents a duplicate handler when true is set twice. Setting false
      // stops the updates.
      passwodBox.PasswordChanged -= PasswordBox_PasswordChanged;
      if ((bool)e.NewValue)
      {
        HasTextProperty.SetValue(passwodBox);
        passwodBox.PasswordChanged += PasswordBox_PasswordChanged;
      }
    }

    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
      HasTextProperty.SetValue((sender as PasswordBox));
    }
  }
}
