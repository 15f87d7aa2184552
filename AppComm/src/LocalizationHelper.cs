using Pelrimex.AppComm.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Pelrimex.AppComm
{
    /// <summary>
    /// Provides helper methods for converting localization strings into different formats
    /// and to resolve value placeholders with respective parameters.
    /// </summary>
    public static class LocalizationHelper
    {
        /// <summary>
        /// Converts a parameter value into a localization string.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="formatSpecifier"></param>
        /// <returns></returns>
        private static string ValueToString(object value, string formatSpecifier)
        {
            // Numbers and dates are formatted with the current culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (value is TimeSpan)
            {
                // TimeSpan is also IFormattable, so it must be caught here to reach DateTimeHelper
                // instead of the standard formatting.
                return DateTimeHelper.FormatTimeSpan(formatSpecifier, (TimeSpan)value);
            }

            IFormattable formattable = value as IFormattable;
            // Values that are not IFormattable ignore the format specifier.
            if (formattable == null)
                return value.ToString();

            return formattable.ToString(formatSpecifier, culture);
        }

        /// <summary>
        /// Substitutes variable parameter placeholders within localization strings by corresponding values.
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string SubstituteParameters(this String srcText, Dictionary<string, VariantParameter> parameters)
        {
            // Placeholders look like $(id) or $(id:format). For example, "Start $(t:HH:mm)" yields
            // id "t" and format "HH:mm", because only the first colon splits.
            var result = new StringBuilder(srcText.Length);
            int pos = 0;
            while (pos < srcText.Length)
            {
                // find placeholder start
                int startPos = srcText.IndexOf("$(", pos, StringComparison.Ordinal);
                if (startPos == -1)
                {
                    break;
                }
                result.Append(srcText.Substring(pos, startPos - pos));

                // find placeholder end
                int endPos = srcText.IndexOf(")", startPos + "$(".Length, StringComparison.Ordinal);
                if (endPos == -1)
                {
                    // An unclosed "$(" ends the scan, and everything from it onward is copied
                    // unchanged.
                    pos = startPos;
                    break;
                }

                // extract placeholder
                string placeholder = srcText.Substring(startPos + "$(".Length, endPos - startPos - "$(".Length);

                // extract parameter and format specifier
                int colonPos = placeholder.IndexOf(':');
                string id = (colonPos != -1) ? placeholder.Substring(0, colonPos) : placeholder;
                string formatSpecifier = (colonPos != -1) ? placeholder.Substring(colonPos + 1) : null;

                // substitute variable parameter placeholders
                if (!parameters.TryGetValue(id, out VariantParameter param))
                {
                    // An unknown id keeps its placeholder but loses the format, so "$(x:N2)"
                    // becomes "$(x)".
                    result.Append("$(" + id + ")");
                }
                else
                {
                    string value = ValueToString(param.Value, formatSpecifier);
                    result.Append(value);
                }

                pos = endPos + ")".Length;
            }
            // Appends the tail after the last placeholder, or the whole text if there was none.
            // Empty input returns an empty string.
            result.Append(srcText.Substring(pos));

            return result.ToString();
        }
    }
}
