/*
 * Three attached BitmapImage properties that replace a Telerik RadButton's Content with an Image.
 * ActivImageProperty does so at once. HoverImageProperty does so while the mouse is over the
 * button and puts the earlier content back on leave. DisableImageProperty does so while the button
 * is disabled. Change callbacks run on the single shared Instance of each class, so per-button
 * data lives in ConditionalWeakTables keyed by button, which do not keep buttons alive.
 */
namespace At.Application.Model.AttachedProperties
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media.Imaging;

  using Telerik.Windows.Controls;

  public class ActivImageProperty : BaseAttachedPropertis<ActivImageProperty, BitmapImage>
  {
    /// <summary>
    /// Last image assigned to any button; this one field on the shared instance serves every
    /// button.
    /// </summary>
    private BitmapImage _image;

    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is RadButton))
      {
        return;
      }

      var button = (RadButton)d;
      // A null or non-bitmap new value leaves the button's content as it is.
      if (!(e.NewValue is BitmapImage))
      {
        return;
      }

      _image = (BitmapImage)e.NewValue;

      SetActivIcon(button);
    }

    private void SetActivIcon(RadButton button)
    {
      button.Content = new Image { Source = _image };
    }
  }

  public class HoverImageProperty : BaseAttachedPropertis<HoverImageProperty, BitmapImage>
  {
    private readonly ConditionalWeakTable<RadButton, Object> _oldContents = new ConditionalWeakTable<RadButton, Object>();
    private readonly ConditionalWeakTable<RadButton, BitmapImage> _images = new ConditionalWeakTable<RadButton, BitmapImage>();

    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is RadButton))
      {
        return;
      }

      var button = (RadButton)d;
      if (!(e.NewValue is BitmapImage))
      {
        return;
      }

      // ConditionalWeakTable.Add throws on an existing key, so the old entry is removed first.
      _images.Remove(button);
      _images.Add(button, (BitmapImage)e.NewValue);

      button.MouseEnter -= Button_MouseEnter;
      button.MouseEnter += Button_MouseEnter;
      button.MouseLeave -= Button_MouseLeave;
      button.MouseLeave += Button_MouseLeave;
    }

    private void Button_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
    {
      var button = (RadButton)sender;
      // Content is captured on every enter, so whatever the button shows at that moment is what
      // MouseLeave puts back.
      _oldContents.Remove(button);
      _oldContents.Add(button, button.Content);
      SetActivIcon(button);
    }

    private void Button_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
    {
      var button = (RadButton)sender;
      Object oldContent;
      // If no enter was recorded for this button, leaving changes nothing.
      if (_oldContents.TryGetValue(button, out oldContent))
      {
        button.Content = oldContent;
      }
    }

    private void SetActivIcon(RadButton button)
    {
      BitmapImage image;
      _images.TryGetValue(button, out image);
      button.Content = new Image { Source = image };
    }
  }

  public class DisableImageProperty : BaseAttachedPropertis<DisableImageProperty, BitmapImage>
  {
    private readonly ConditionalWeakTable<RadButton, Object> _oldContents = new ConditionalWeakTable<RadButton, Object>();
    private readonly ConditionalWeakTable<RadButton, BitmapImage> _images = new ConditionalWeakTable<RadButton, BitmapImage>();

    public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is RadButton))
      {
        return;
      }

      var button = (RadButton)d;
      if (!(e.NewValue is BitmapImage))
      {
        return;
      }

      // The content present when the image is assigned is what SetEnableIcon restores once the
      // button becomes enabled.
      _oldContents.Remove(button);
      _oldContents.Add(button, button.Content);
      _images.Remove(button);
      _images.Add(button, (BitmapImage)e.NewValue);

      // Detaching before the initial check avoids a duplicate subscription. A button that is
      // already disabled shows the image immediately instead of waiting for the next IsEnabled
      // change.
      button.IsEnabledChanged -= Button_IsEnabledChanged;

      if (!button.IsEnabled)
      {
        SetDisableIcon(button);
      }

      button.IsEnabledChanged += Button_IsEnabledChanged;
    }

    private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var buton = (RadButton)sender;

      if (!buton.IsEnabled)
      {
        SetDisableIcon(buton);
      }
      else
      {
        SetEnableIcon(buton);
      }
    }

    private void SetDisableIcon(RadButton button)
    {
      BitmapImage image;
      _images.TryGetValue(button, out image);
      button.Content = new Image { Source = image };
    }

    private void SetEnableIcon(RadButton button)
    {
      Object oldContent;
      _oldContents.TryGetValue(button, out oldContent);
      button.Content = oldContent;
    }
  }
}
