/*
 * Attached bool that disables every live control registered with ShuldByDisableProperty when set
 * true, and re-enables them when set false.
 */
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Model.AttachedProperties
{
  public class DisableUserControlProperty : BaseAttachedPropertis<DisableUserControlProperty, bool>
  {
    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ShuldByDisableProperty.ChangeState(!(bool)e.NewValue);
    }
  }
}
