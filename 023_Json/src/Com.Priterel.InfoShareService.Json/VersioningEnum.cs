/*
 * Versioning modes; All (0) is the default, while No is 2.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum VersioningEnum
	{
		All = 0,
		OnlyBlobChanges = 1,
		No = 2,
	}
}
