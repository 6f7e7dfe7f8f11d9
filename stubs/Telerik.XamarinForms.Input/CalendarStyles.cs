// Stand-in for Telerik UI for Xamarin (commercial, not served here): the look of the calendar's
// cells and appointment marks, as the timetable's XAML sets it. Held for the record; nothing draws
// it here.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    public enum AppointmentDisplayMode
    {
        Text,
        ShowIndicatorsAndText
    }

    public enum AppointmentShapeType
    {
        Rectangle,
        Ellipse
    }

    public enum HorizontalLocation
    {
        Left
    }

    public enum VerticalLocation
    {
        Top,
        Center
    }

    public class CalendarCellStyle
    {
        public Color BackgroundColor { get; set; } = Color.Default;

        public Color TextColor { get; set; } = Color.Default;

        public Color BorderColor { get; set; } = Color.Default;

        public Thickness BorderThickness { get; set; }
    }

    public class CalendarAppointmentsStyle
    {
        public AppointmentDisplayMode DisplayMode { get; set; } = AppointmentDisplayMode.Text;

        public Color TextColor { get; set; } = Color.Default;

        public AppointmentShapeType ShapeType { get; set; } = AppointmentShapeType.Rectangle;

        public HorizontalLocation TextHorizontalLocation { get; set; } = HorizontalLocation.Left;

        public VerticalLocation TextVerticalLocation { get; set; } = VerticalLocation.Center;

        public double Spacing { get; set; }
    }
}
