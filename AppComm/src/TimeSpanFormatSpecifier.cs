/*
 * Ways to express a TimeSpan, as totals or short and long times.
 */
namespace Pelrimex.AppComm
{
	public enum TimeSpanFormatSpecifier
	{
		TotalDays = 0,
		TotalHours,
		TotalMinutes,
		TotalSeconds,
		ShortTime,
		LongTime
	}
}
