/*
 * Counter configuration with a long id, a counter name, and interval, user-scope and data-scope
 * strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StatisticCounterConfigurationContract
	{
		public long Id;
		public string CounterName;
		public string CounterInterval;
		public string UserScope;
		public string DataScope;
	}
}
