// Stand-in for Telerik UI for Xamarin (commercial, not served here): one entry of
// RadCalendar.AppointmentsSource.
using System;

namespace Telerik.XamarinForms.Input
{
    public class Appointment
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Title { get; set; }
    }
}
