/*
 * Enumerates access-logging levels; No (0) is the value of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum AccessLogEnum
	{
		No = 0,
		AllExceptPreview = 1,
		All = 2,
	}
}
