/*
 * Keeps a static registry of the UserControls and RadButtons whose attached value is true, held
 * through weak references. ChangeState can then enable or disable every live registered control at
 * once.
 */
namespace At.Application.Model.AttachedProperties
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;

  using Telerik.Windows.Controls;

  public class ShuldByDisableProperty: BaseAttachedPropertis<ShuldByDisableProperty, bool>, IDisposable
  {
    private static List<WeakReference<Control>> _userControls = new List<WeakReference<Control>>();

    /// <summary>
    /// Изменить состояние
    /// </summary>
    /// <param name="state"></param>
    public static void ChangeState(bool state)
    {
      foreach (var item in _userControls)
      {
        Control control;
        if (item.TryGetTarget(out control))
        {
          control.IsEnabled = state;
        }
      }
    }

    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is UserControl || d is RadButton)
      {
        // Drops dead references and any earlier entry for this control, so each control appears at
        // most once and setting false unregisters it.
        _userControls.RemoveAll(w => { Control c; return !w.TryGetTarget(out c) || c == d; });
        if (Equals(e.NewValue, true))
        {
          _userControls.Add(new WeakReference<Control>((Control)d));
        }
      }
    }

    public void Dispose()
    {
      // Only prunes collected references; live registrations stay.
      _userControls.RemoveAll(w => { Control c; return !w.TryGetTarget(out c); });
    }
  }
}
