/*
 * Lets a Telerik RadButton pick one of a fixed set of application styles through an attached enum
 * value. On each change, the matching Style is looked up by name in the application resources and
 * assigned to the button. None leaves the current style untouched.
 */
namespace At.Application.Model.AttachedProperties
{
  using System.Windows;
  using Telerik.Windows.Controls;

  public enum RadBatonStyles
  {
    /// <summary>
    /// First member, so it is the enum's default and the value an unset property reports.
    /// </summary>
    None,

    /// <summary>
    /// кнопка с оранжевой заливкой.
    /// </summary>
    OrangeButton,

    /// <summary>
    /// кнопка - ссылка, без рамочек.
    /// </summary>
    LinkButton,

    /// <summary>
    /// Кнопка с границей.
    /// </summary>
    OrangeBorderButton,

    /// <summary>
    /// Кнопка - ссылка оранжевого цвета.
    /// </summary>
    OrangeLinkButton,

    /// <summary>
    /// Кнопка - ссылка оранжевого цвета для редактирования фрейма кнопки меню в стене
    /// </summary>
    OrangeLinkButtonForFrameEdit
  }

  public class RadButtonStyleProperty : BaseAttachedPropertis<RadButtonStyleProperty, RadBatonStyles>
  {
    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is RadButton))
      {
        return;
      }

      var button = (RadButton)d;
      switch ((RadBatonStyles)e.NewValue)
      {
        case RadBatonStyles.OrangeButton:
          {
            // FindResource throws when no resource has the key, so each key used in this switch
            // must exist in the application resources.
            button.Style = (Style)Application.Current.FindResource("OrangeButton");
            break;
          }
        case RadBatonStyles.LinkButton:
          {
            button.Style = (Style)Application.Current.FindResource("LinkButton");
            break;
          }
        case RadBatonStyles.OrangeBorderButton:
          {
            button.Style = (Style)Application.Current.FindResource("OrangeBorderButton");
            break;
          }
        case RadBatonStyles.OrangeLinkButton:
          {
            button.Style = (Style)Application.Current.FindResource("OrangeLinkButton");
            break;
          }
        case RadBatonStyles.OrangeLinkButtonForFrameEdit:
          {
            button.Style = (Style)Application.Current.FindResource("OrangeLinkButtonForFrameEdit");
            break;
          }
        // Switching back to None keeps whatever style was applied last rather than restoring an
        // earlier one.
        case RadBatonStyles.None:
        default:
          break;
      }
    }
  }
}
