using System;
using System.Globalization;
using ELDANOR.App.Core.Models.Timetable;
using MaterialDesign;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// The icon at the end of an absence row: a pencil while a reason can still be entered or
    /// changed, otherwise the sick mark that the timetable shows for a lesson with a reason.
    /// Anything else gets no icon.
    /// </summary>
    public class AbsenceToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IAbsenceTimetable absence))
            {
                return null;
            }

            if (absence.CanEditAbsence)
            {
                return new FontImageSource { FontFamily = "Material", Glyph = MaterialDesignIcons.Edit };
            }

            if (absence.HasAbsenceReason)
            {
                return new FontImageSource { FontFamily = "Material", Glyph = MaterialDesignIcons.Sick };
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
