using System;
using System.Globalization;
using Xamarin.Forms;

namespace Pelrimex.AppComm.Converters
{
    /// <summary>
    /// Converter class to define number of charatcers allowed at the needed place.
    /// handels the case if the string is smaller than the allowed length.
    /// </summary>
    internal class StringLengthConverter : IValueConverter
    {
        /// <summary>
        /// Property to define the allowed length of a string
        /// </summary>
        /// <value>
        /// <c>int</c> default is 100; if the device is not a phone the length allowed for a string is changed to 200.
        /// </value>
        public int Length { get; set; }

        /// <summary>
        /// <para>Sets the allowed length for a string</para>
        /// <para>and cuts the string to the allowed length</para>
        /// </summary>
        /// <param name='value'>
        /// The string as <c>object</c> which is to be converted.
        /// </param>
        /// <remarks>
        /// <para>
        /// Performs following actions:
        /// </para>
        /// <para>
        /// 	    &#8226; checks the device type
        /// </para>
        /// <para>
        /// 	    &#8226; sets the length
        /// </para>
        /// <para>
        /// 	    &#8226; cuts the string to the set length
        /// </para>
        /// </remarks>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Length is set again on every call, so any value assigned from outside is
            // overwritten: 100 characters on phones and 200 on tablets, desktops and other idioms.
            Length = 100;
            if (Device.Idiom != TargetIdiom.Phone)
            {
                Length = 200;
            }
            // A non-null value that is not a string makes this cast throw.
            var text = (string)value;
            // Null and empty input both give an empty string, never null.
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // Strings shorter than Length are returned unchanged. Longer ones keep only the first
            // Length characters, so a 250-character string on a tablet becomes its first 200. A
            // string of exactly Length characters goes through Substring and comes back unchanged.
            return text.Length < this.Length ? text : text.Substring(0, this.Length);
        }

        /// <summary>
        /// Method needed for the IValueConverter interface needs to be overriden for this class
        /// </summary>
        /// <exception cref="NotImplementedException">
        /// Thrown because it is not implemented, but needed for the IValueConverter interface needs to be overriden
        /// </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
