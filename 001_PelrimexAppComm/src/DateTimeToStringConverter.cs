using System;
using System.Globalization;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// Convert parses a string into a TimeSpan. ConvertBack turns a TimeSpan into text, and a null
    /// value gives "".
    /// </summary>
    public class DateTimeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return TimeSpan.Parse(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as Nullable<TimeSpan>).ToString();
        }
    }
}
