/*
 * Security levels; PubliclyAvailable (0) is what an unset field holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum SecurityLevelEnum
	{
		PubliclyAvailable = 0,
		Personal = 1,
		PersonalProtected = 2,
		OnlyEditors = 3,
	}
}
