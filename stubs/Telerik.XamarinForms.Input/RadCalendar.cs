// Stand-in for Telerik UI for Xamarin's RadCalendar (commercial, not served here): a calendar that
// holds its appointments, the selected date (two-way) and its view mode. The console device shows
// SelectedDate and the appointments of that day, and taps a day by setting SelectedDate.
using System;
using System.Collections;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    /// <summary>
    /// Month comes first: it is the calendar's default, and a view model's unset field reads it.
    /// </summary>
    public enum CalendarViewMode
    {
        Month,
        Week,
        Year,
        Day,
        Agenda
    }

    public class RadCalendar : View
    {
        public static readonly BindableProperty AppointmentsSourceProperty =
            BindableProperty.Create(nameof(AppointmentsSource), typeof(IEnumerable), typeof(RadCalendar));

        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(RadCalendar), null, BindingMode.TwoWay);

        /// <summary>
        /// Appointment objects (or any items with StartDate, EndDate and Title).
        /// </summary>
        public IEnumerable AppointmentsSource
        {
            get => (IEnumerable)GetValue(AppointmentsSourceProperty);
            set => SetValue(AppointmentsSourceProperty, value);
        }

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public CalendarViewMode ViewMode { get; private set; } = CalendarViewMode.Month;

        public DisplayMode WeekNumbersDisplayMode { get; set; } = DisplayMode.Never;

        public CalendarAppointmentsStyle AppointmentsStyle { get; set; } = new CalendarAppointmentsStyle();

        public CalendarCellStyle DayCellStyle { get; set; }

        public CalendarCellStyle DisabledCellStyle { get; set; }

        public CalendarCellStyle SelectedCellStyle { get; set; }

        public CalendarCellStyle TodayCellStyle { get; set; }

        /// <summary>
        /// Switches the view mode (nothing is animated here); true when the calendar is in that
        /// mode afterwards.
        /// </summary>
        public bool TrySetViewMode(CalendarViewMode viewMode, bool isAnimated)
        {
            if (ViewMode != viewMode)
            {
                ViewMode = viewMode;
                OnPropertyChanged(nameof(ViewMode));
            }

            return true;
        }
    }
}
