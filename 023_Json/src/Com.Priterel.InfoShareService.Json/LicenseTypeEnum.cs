/*
 * License kinds; an unset field reads Trial (0), not Full.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum LicenseTypeEnum
	{
		Trial = 0,
		Full = 1,
	}
}
