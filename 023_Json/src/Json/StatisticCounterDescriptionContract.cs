/*
 * Describes a counter by its name, a localized description and display name, and whether user and
 * data scopes apply.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StatisticCounterDescriptionContract
	{
		public string CounterName;
		public StringGlobalContract Description;
		public StringGlobalContract DisplayName;
		public bool CanHandleUserScope;
		public bool CanHandleDataScope;
	}
}
