using System;
using System.Globalization;
using Pelrimex.AppComm.Core.BalanceWebClient;
using Xamarin.Forms;

namespace Pelrimex.AppComm.Converters
{
	/// <summary>
	/// Shows the value of a balance, or of one of its bookings, with its account's unit, e.g.
	/// "1.75 h" in the given culture. Any other value gives an empty text.
	/// </summary>
	class BalanceAmountConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			var balance = value as Balance;
			var item = value as BalanceDetailsItem;

			if (balance == null && item == null) {
				return "";
			}

			var amount = balance != null ? balance.Value : item.Value;
			var account = balance != null ? balance.Account : item.Account;

			return string.Format (culture, "{0:0.00} {1}", amount, account?.Unit).TrimEnd ();
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
