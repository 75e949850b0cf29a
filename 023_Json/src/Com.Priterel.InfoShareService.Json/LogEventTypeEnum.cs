/*
 * Log event severities; None (0) is the default of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum LogEventTypeEnum
	{
		None = 0,
		Error = 1,
		Warning = 2,
		Info = 3,
	}
}
