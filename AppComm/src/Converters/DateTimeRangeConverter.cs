/*
 * Turns a DateTimeRange into display text, using an optional format string passed as the converter
 * parameter.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace Pelrimex.AppComm.Converters
{
	class DateTimeRangeConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			DateTimeRange r = (value as DateTimeRange);

			// A null value, or one that is not a DateTimeRange, shows as the literal text (null),
			// whatever the target type.
			if (null == r) {
				return "(null)";
			}

			// Targets other than string get the range back unchanged.
			if (typeof (string) != targetType) {
				return value;
			}

			string format = parameter as string;

			if (null == format) {
				// Without a string parameter, Start and End print in the current culture's short
				// date pattern, joined by a dash.
				format = "{0:d} - {1:d}";
			}

			return string.Format (format, r.Start, r.End);
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
