/*
 * Filter that selects a counter by name and interval within from and to date strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StatisticCounterFilterContract
	{
		public string CounterName;
		public string CounterInterval;
		public string FromDate;
		public string ToDate;
	}
}
