// Stand-in for Microsoft.Expression.Drawing (outside code that cannot be had here): the Arc shape
// with the members CircleBarControl.xaml uses; it draws a ring segment from StartAngle to EndAngle
// (degrees, clockwise from the top) whose thickness is in pixels or a percent of the radius.
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Expression.Media;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Media")]

namespace Microsoft.Expression.Media
{
    public enum UnitType
    {
        Pixel,
        Percent
    }
}

namespace Microsoft.Expression.Shapes
{
    public sealed class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = Register(nameof(StartAngle), typeof(double), 0d);
        public static readonly DependencyProperty EndAngleProperty = Register(nameof(EndAngle), typeof(double), 90d);
        public static readonly DependencyProperty ArcThicknessProperty = Register(nameof(ArcThickness), typeof(double), 0d);
        public static readonly DependencyProperty ArcThicknessUnitProperty = Register(nameof(ArcThicknessUnit), typeof(UnitType), UnitType.Pixel);

        public double StartAngle { get => (double)GetValue(StartAngleProperty); set => SetValue(StartAngleProperty, value); }
        public double EndAngle { get => (double)GetValue(EndAngleProperty); set => SetValue(EndAngleProperty, value); }
        public double ArcThickness { get => (double)GetValue(ArcThicknessProperty); set => SetValue(ArcThicknessProperty, value); }
        public UnitType ArcThicknessUnit { get => (UnitType)GetValue(ArcThicknessUnitProperty); set => SetValue(ArcThicknessUnitProperty, value); }

        private static DependencyProperty Register(string name, Type type, object defaultValue) =>
            DependencyProperty.Register(name, type, typeof(Arc), new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender));

        protected override Geometry DefiningGeometry
        {
            get
            {
                // The ring is fitted to a circle of the smaller side of RenderSize, so an Arc that
                // is wider than it is tall stays circular here, unlike the Expression Arc, which
                // spreads its arc over the ellipse that fills its bounds.
                double radius = Math.Min(RenderSize.Width, RenderSize.Height) / 2;
                if (radius <= 0 || EndAngle == StartAngle)
                    return Geometry.Empty;
                double thickness = ArcThicknessUnit == UnitType.Percent ? radius * Math.Min(1, ArcThickness) : Math.Min(radius, ArcThickness);
                var center = new Point(RenderSize.Width / 2, RenderSize.Height / 2);
                double sweep = Math.Min(359.999, Math.Abs(EndAngle - StartAngle));
                var from = Math.Min(StartAngle, EndAngle);
                var figure = new PathFigure { StartPoint = At(center, radius, from), IsClosed = true };
                figure.Segments.Add(new ArcSegment(At(center, radius, from + sweep), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true));
                figure.Segments.Add(new LineSegment(At(center, radius - thickness, from + sweep), true));
                figure.Segments.Add(new ArcSegment(At(center, radius - thickness, from), new Size(radius - thickness, radius - thickness), 0, sweep > 180, SweepDirection.Counterclockwise, true));
                return new PathGeometry(new[] { figure });
            }
        }

        private static Point At(Point center, double radius, double angle)
        {
            double rad = angle * Math.PI / 180;
            return new Point(center.X + radius * Math.Sin(rad), center.Y - radius * Math.Cos(rad));
        }
    }
}
