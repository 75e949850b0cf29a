/*
 * Two-way authentication kinds; None (0) is the default value.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum TwoWayAuthenticationTypeEnum
	{
		None = 0,
		Mail = 1,
		SMS = 2,
	}
}
