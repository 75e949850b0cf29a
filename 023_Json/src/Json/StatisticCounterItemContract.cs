/*
 * One counter reading: name, interval, date, user scope and data scope strings, and a long value.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StatisticCounterItemContract
	{
		public string CounterName;
		public string CounterInterval;
		public string CounterDate;
		public string UserScope;
		public string DataScope;
		public long Value;
	}
}
