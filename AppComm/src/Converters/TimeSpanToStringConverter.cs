/*
 * Shows a TimeSpan binding value as its total number of hours, in one direction only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Pelrimex.AppComm.Converters
{
	public class TimeSpanToStringConverter: IValueConverter
	{
		public TimeSpanToStringConverter ()
		{
		}

		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			TimeSpan? timeSpan = value as TimeSpan?;

			if (timeSpan.HasValue) {
				// TotalHours keeps fractions, so 90 minutes becomes 1.5, formatted with the
				// thread's current culture and not the culture argument.
				return string.Format ("{0}", timeSpan?.TotalHours);
			}

			// Anything else, null included, becomes a single space and not an empty string.
			return " ";
		}

		/// <summary>
		/// Shared static instance held in a public mutable field.
		/// </summary>
		public static TimeSpanToStringConverter Instance = new TimeSpanToStringConverter ();

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ("TimeSpanToTimeStringConverter.ConvertBack");
		}
	}
}
