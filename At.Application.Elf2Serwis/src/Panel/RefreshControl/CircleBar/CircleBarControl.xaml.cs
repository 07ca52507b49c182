/*
 * Draws a round progress indicator from three layers: an ellipse filled with the background brush,
 * an arc whose end angle is Value, and a circular outline on top. The four dependency properties
 * are bound by name from the XAML through ElementName, so the CLR wrappers only forward to
 * GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace At.Application.Elf2Serwis.Panel.RefreshControl.CircleBar;
/// <summary>
/// Interaction logic for CircleBarControl.xaml
/// </summary>
public partial class CircleBarControl : UserControl
{
    #region Fields

    /// <summary>
    /// Registered as "BackgroundBrusk", and the XAML binds that exact name, so renaming one side
    /// without the other leaves the background unfilled.
    /// </summary>
    public static readonly DependencyProperty BackgroundBruskProperty =
        DependencyProperty.Register("BackgroundBrusk", typeof(Brush), typeof(CircleBarControl));

    public static readonly DependencyProperty IndicatorBrushProperty =
        DependencyProperty.Register("IndicatorBrush", typeof(Brush), typeof(CircleBarControl));

    public static readonly DependencyProperty ProgressBorderBrushProperty =
        DependencyProperty.Register("ProgressBorderBrush", typeof(Brush), typeof(CircleBarControl));

    /// <summary>
    /// Value is used directly as the arc's end angle, starting from 0, so 90 draws a quarter
    /// circle; a null Value draws as 0 through TargetNullValue.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(double?), typeof(CircleBarControl));

    #endregion Fields

    #region Properties

    public Brush BackgroundBrusk
    {
        set => SetValue(BackgroundBruskProperty, value);
        get => (Brush)GetValue(BackgroundBruskProperty);
    }

    public Brush IndicatorBrush
    {
        set => SetValue(IndicatorBrushProperty, value);
        get => (Brush)GetValue(IndicatorBrushProperty);
    }

    public Brush ProgressBorderBrush
    {
        set => SetValue(ProgressBorderBrushProperty, value);
        get => (Brush)GetValue(ProgressBorderBrushProperty);
    }

    public double? Value
    {
        set => SetValue(ValueProperty, value);
        get => (double?)GetValue(ValueProperty);
    }

    #endregion Properties

    #region Constructors

    public CircleBarControl()
    {
        InitializeComponent();
    }

    #endregion Constructors
}
