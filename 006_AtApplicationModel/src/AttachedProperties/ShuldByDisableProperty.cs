namespace At.Application.Model.AttachedProperties
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;

  using Telerik.Windows.Controls;

  public class ShuldByDisableProperty: BaseAttachedPropertis<ShuldByDisableProperty, bool>, IDisposable
  {
    private static List<Control> _userControls = new List<Control>();

    /// <summary>
    /// Изменить состояние
    /// </summary>
    /// <param name="state"></param>
    public static void ChangeState(bool state)
    {
      foreach (var item in _userControls)
      {
        item.IsEnabled = state;
      }
    }

    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is UserControl || d is RadButton)
      {
        _userControls.Add((Control)d);
      }
    }

    public void Dispose()
    {
      _userControls = null;
    }
  }
}
