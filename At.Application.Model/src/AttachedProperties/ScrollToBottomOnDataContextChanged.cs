namespace At.Application.Model.AttachedProperties
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Вертикальная прокрутка вниз при изменении свойства "DataContext".
  /// Реализована для корректного отображения контрола "Сообщения" на 
  /// панели состояний сценария.
  /// </summary>
  public class ScrollToBottomOnDataContextChanged: BaseAttachedPropertis<ScrollToBottomOnDataContextChanged, bool>
  {
    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as ScrollViewer;
      if (control == null)
      {
        return;
      }

      control.DataContextChanged -= Control_DataContextChanged;
      if (e.NewValue is bool && (bool)e.NewValue)
      {
        control.DataContextChanged += Control_DataContextChanged;
      }
    }

    private void Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as ScrollViewer).ScrollToBottom();
    }
  }
}
