using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.AbsenceStudent
{
    /// <summary>
    /// One slice of the absence pie chart: its size and the status colour it is drawn in.
    /// </summary>
    public class PieChartDataPoint
    {
        public PieChartDataPoint(double value, Color color)
        {
            Value = value;
            Color = color;
        }

        public double Value { get; }

        public Color Color { get; }
    }
}
