using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// Lays its children out left to right in rows, starting a new row when the next child would
    /// not fit in the width. Children in a row are ColumnSpacing apart; each row is as tall as its
    /// tallest child, and rows follow one another directly. Hidden children take no room.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(WrapLayout), 6d,
            propertyChanged: (bindable, oldValue, newValue) => ((WrapLayout)bindable).InvalidateLayout());

        public double ColumnSpacing
        {
            get => (double)GetValue(ColumnSpacingProperty);
            set => SetValue(ColumnSpacingProperty, value);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var size = Arrange(widthConstraint, null);
            return new SizeRequest(size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            Arrange(width, (child, bounds) => LayoutChildIntoBoundingRegion(child, new Rectangle(x + bounds.X, y + bounds.Y, bounds.Width, bounds.Height)));
        }

        /// <summary>
        /// Works out every visible child's place within the given width and hands each to place,
        /// when given; returns the size the rows need. Each child keeps its measured size, margins
        /// included; a child wider than the width gets a row of its own.
        /// </summary>
        private Size Arrange(double width, Action<View, Rectangle> place)
        {
            double rowX = 0;
            double rowY = 0;
            double rowHeight = 0;
            double usedWidth = 0;
            var rowEmpty = true;

            foreach (var child in Children)
            {
                if (!child.IsVisible)
                {
                    continue;
                }

                var childSize = child.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request;

                // Wraps when the child would run past the width, but never leaves a row empty.
                if (!rowEmpty && rowX + ColumnSpacing + childSize.Width > width)
                {
                    rowY += rowHeight;
                    rowX = 0;
                    rowHeight = 0;
                    rowEmpty = true;
                }

                if (!rowEmpty)
                {
                    rowX += ColumnSpacing;
                }

                place?.Invoke(child, new Rectangle(rowX, rowY, childSize.Width, childSize.Height));

                rowX += childSize.Width;
                rowHeight = Math.Max(rowHeight, childSize.Height);
                usedWidth = Math.Max(usedWidth, rowX);
                rowEmpty = false;
            }

            return new Size(usedWidth, rowY + rowHeight);
        }
    }
}
