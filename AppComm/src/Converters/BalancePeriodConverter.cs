using System;
using System.Globalization;
using Pelrimex.AppComm.Core.BalanceWebClient;
using Xamarin.Forms;

namespace Pelrimex.AppComm.Converters
{
	/// <summary>
	/// Shows the period of a balance as "{0:d} - {1:d}" of its Start and End, like
	/// DateTimeRangeConverter. A null or non-balance value gives "(null)".
	/// </summary>
	class BalancePeriodConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			var balance = value as Balance;

			if (null == balance) {
				return "(null)";
			}

			return string.Format ("{0:d} - {1:d}", balance.Start, balance.End);
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
