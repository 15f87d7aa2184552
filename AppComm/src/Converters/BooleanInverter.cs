/*
 * Negates a boolean binding value in both directions, so the same converter also serves two-way
 * bindings.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace Pelrimex.AppComm.Converters
{
	class BooleanInverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any value that is not a bool, null included, yields null rather than throwing.
			return (value as bool?).HasValue ? !(value as bool?).Value : (bool?)null;
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (value as bool?).HasValue ? !(value as bool?).Value : (bool?)null;
		}
	}
}
