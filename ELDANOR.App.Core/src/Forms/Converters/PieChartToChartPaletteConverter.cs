using System;
using System.Collections.Generic;
using System.Globalization;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Gives the pie chart one palette entry per data point, in the same order, so every slice is
    /// drawn in its own status colour.
    /// </summary>
    public class PieChartToChartPaletteConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IEnumerable<PieChartDataPoint> points))
            {
                return null;
            }

            var palette = new ChartPalette();
            foreach (var point in points)
            {
                palette.Entries.Add(new PaletteEntry { FillColor = point.Color, StrokeColor = point.Color });
            }

            return palette;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
