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
        control.IsVisibleChanged += (s, ee) =>
        {
          if ((s is System.Windows.Controls.TextBox) && 
            ((s as System.Windows.Controls.TextBox).Visibility == Visibility.Visible))
          {
            control.Focus();
            control.SelectAll();
          }
        };
      }
    }
  }
}
