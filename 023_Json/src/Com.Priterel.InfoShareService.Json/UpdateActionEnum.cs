/*
 * Update actions; Create (0) is what an unset field holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum UpdateActionEnum
	{
		Create = 0,
		Update = 1,
		Delete = 2,
	}
}
