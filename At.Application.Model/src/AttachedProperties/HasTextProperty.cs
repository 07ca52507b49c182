/*
 * Sets a PasswordBox's attached Thickness. It is zero when the box holds any characters. Otherwise
 * it is a bottom margin of minus its FontSize, e.g. -14 for font size 14.
 */
namespace At.Application.Model.AttachedProperties
{
  using System.Windows;

  public class HasTextProperty : BaseAttachedPropertis<HasTextProperty, Thickness>
  {
    public static void SetValue(DependencyObject sender)
    {
      if ((sender as System.Windows.Controls.PasswordBox).SecurePassword.Length > 0)
      {
        HasTextProperty.SetValue(sender, new Thickness(0, 0, 0, 0));
      }
      else
      {
        HasTextProperty.SetValue(sender, new Thickness(0, 0, 0, -1 * (sender as System.Windows.Controls.PasswordBox).FontSize));
      }
    }
  }
}
