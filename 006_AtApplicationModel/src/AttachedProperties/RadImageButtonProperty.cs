namespace At.Application.Model.AttachedProperties
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media.Imaging;

  using Telerik.Windows.Controls;

  public class ActivImageProperty : BaseAttachedPropertis<ActivImageProperty, BitmapImage>
  {
    private BitmapImage _image;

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
    private BitmapImage _image;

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

      _image = (BitmapImage)e.NewValue;

      button.MouseEnter -= Button_MouseEnter;
      button.MouseEnter += Button_MouseEnter;
    }

    private void Button_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
    {
      SetActivIcon((RadButton)sender);
    }

    private void SetActivIcon(RadButton button)
    {
      button.Content = new Image { Source = _image };
    }
  }

  public class DisableImageProperty : BaseAttachedPropertis<DisableImageProperty, BitmapImage>
  {
    private BitmapImage _image;
    private Object _oldContent;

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

      _oldContent = button.Content;
      _image = (BitmapImage)e.NewValue;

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
      button.Content = new Image { Source = _image };
    }

    private void SetEnableIcon(RadButton button)
    {
      button.Content = _oldContent;
    }
  }
}
