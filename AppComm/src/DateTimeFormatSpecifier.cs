/*
 * Names seven date and time pattern kinds, numbered from zero.
 */
namespace Pelrimex.AppComm
{
	public enum DateTimeFormatSpecifier
	{
		FullDateTimePattern = 0,

		LongDatePattern = 1,

		LongTimePattern = 2,

		MonthDayPattern = 3,

		ShortDatePattern = 4,

		ShortTimePattern = 5,

		YearMonthPattern = 6
	}
}
