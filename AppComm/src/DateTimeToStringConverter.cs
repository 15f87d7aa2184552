using System;
using System.Globalization;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// Convert parses a string into a TimeSpan, and anything else gives null. ConvertBack turns a
    /// TimeSpan into text, and a null value gives "".
    /// </summary>
    public class DateTimeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimeSpan timeSpan;
            return TimeSpan.TryParse(value as string, out timeSpan) ? timeSpan : (TimeSpan?)null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as Nullable<TimeSpan>).ToString();
        }
    }
}
