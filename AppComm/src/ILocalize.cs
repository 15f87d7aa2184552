/*
 * Contract to read and set the culture used for localization.
 */
using System.Globalization;

namespace Pelrimex.AppComm
{
	public interface ILocalize
	{
		CultureInfo GetCurrentCultureInfo ();

		void SetLocale (CultureInfo culture);
	}
}
