/*
 * Wraps a UiBottomElement's content control in a new UserControl and passes on the element's
 * VisibilityChanged event and ShowAtStart flag. A host can then place the bottom control and react
 * to visibility without holding the element itself.
 */
namespace At.Application.Model.Controls
{
  using System;
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Провайдер для отображения внутреннего контрола.
  /// </summary>
  public abstract class UiBottomElementProvider
  {
    private UiBottomElement _uiElement;
    private UserControl control;

    public UiBottomElementProvider(UiBottomElement uiElement)
    {
      _uiElement = uiElement ?? throw new ArgumentNullException("uiElement");

      control = new UserControl()
      {
        Content = _uiElement.GetContentControl(),
      };

      // The subscription is not removed anywhere in this class, so the element keeps this provider
      // reachable for as long as the element lives.
      _uiElement.VisibilityChanged += _uiElement_VisibilityChanged;
    }

    /// <summary>
    /// Событие - Видимость контрола изменилась.
    /// </summary>
    public event Action<bool> VisibilityChanged;

    public UIElement GetBootomControl()
    {
      return control;
    }

    /// <summary>
    /// Признак - Показывать при старте системы.
    /// </summary>
    public bool ShowAtStart
    {
      get { return _uiElement.ShowAtStart; }
    }

    private void _uiElement_VisibilityChanged(bool obj)
    {
      VisibilityChanged?.Invoke(obj);
    }
  }
}
