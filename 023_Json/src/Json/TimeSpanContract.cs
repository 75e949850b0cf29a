/*
 * Duration given as long ticks plus double totals in years, days and minutes.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TimeSpanContract
	{
		public long Ticks;
		public double TimeInYears;
		public double TimeInDays;
		public double TimeInMinutes;
	}
}
