/*
 * Measures every child with unbounded space and records the widest child per column and the
 * tallest per row in two arrays. The arrange pass then places the children from those arrays, so
 * it depends on the measure pass that ran before it. Children fill the rows left to right: index i
 * goes to column i % columns and row i / columns.
 */
using System;
using System.Linq;
using System.Windows;

namespace At.Application.Elf2Serwis.Controls
{
    /// <summary>
    /// Lays its children out row by row in Columns columns; unlike UniformGrid each column is as wide
    /// as its widest child and each row as tall as its tallest one.
    /// </summary>
    public class NotUniformGrid : System.Windows.Controls.Panel
    {
        /// <summary>
        /// Defaults to 2. AffectsMeasure reruns the measure pass on every change, which rebuilds
        /// the arrays that the arrange pass reads.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(nameof(Columns), typeof(int), typeof(NotUniformGrid),
            new FrameworkPropertyMetadata(2, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public int Columns
        {
            get => (int)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        private double[] _widths = new double[0];
        private double[] _heights = new double[0];

        protected override Size MeasureOverride(Size availableSize)
        {
            // Values of zero or below count as one column, so the modulo and division below never
            // divide by zero.
            var columns = Math.Max(1, Columns);
            var children = InternalChildren.Cast<UIElement>().ToList();
            _widths = new double[columns];
            // Ceiling division: 5 children in 2 columns gives (5 + 1) / 2 = 3 rows. With no
            // children there are zero rows and the desired height is 0.
            _heights = new double[(children.Count + columns - 1) / columns];
            for (int i = 0; i < children.Count; i++)
            {
                // The available size is ignored, so each child reports its natural size.
                children[i].Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                _widths[i % columns] = Math.Max(_widths[i % columns], children[i].DesiredSize.Width);
                _heights[i / columns] = Math.Max(_heights[i / columns], children[i].DesiredSize.Height);
            }
            return new Size(_widths.Sum(), _heights.Sum());
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The column count comes from the last measure, not from Columns, so both passes
            // agree. The guard below covers an arrange pass before any measure, when the array is
            // still empty.
            var columns = _widths.Length;
            var children = InternalChildren.Cast<UIElement>().ToList();
            for (int i = 0; i < children.Count && columns > 0; i++)
            {
                // x is the sum of the widths of the columns to the left. Example: child 3 of a
                // 2-column grid gets x = _widths[0] and y = _heights[0].
                var x = _widths.Take(i % columns).Sum();
                var y = _heights.Take(i / columns).Sum();
                children[i].Arrange(new Rect(x, y, _widths[i % columns], _heights[i / columns]));
            }
            // Cells keep their measured sizes, and any extra final space is left unused.
            return finalSize;
        }
    }
}
