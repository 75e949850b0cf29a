/*
 * Priorities; High is 0, so an unset field reads High, not Normal.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum PriorityEnum
	{
		High = 0,
		Normal = 1,
		Low = 2,
	}
}
