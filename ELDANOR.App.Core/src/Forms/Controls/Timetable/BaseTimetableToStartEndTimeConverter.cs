/*
 * Formats a timetable entry for one-way binding display: all-day entries get a translated label,
 * and others get the start–end text from DateTimeHelper.
 */
using System;
using System.Globalization;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Services;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls.Timetable
{
	public class BaseTimetableToStartEndTimeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is IBaseTimetable baseTimetable)
			{
				if (baseTimetable.IsAllDayEvent)
				{
					return Translator.Instance.GetText("TimetableCellAllDayEvent");
				}
				else
				{
					return DateTimeHelper.GetStartEndTime(baseTimetable);
				}
			}

			// Null or non-timetable values yield null instead of throwing.
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Converting back always throws.
			throw new InvalidOperationException();
		}
	}
}
