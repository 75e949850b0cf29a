/*
 * Object kinds; None (0) is the default value of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum ObjectTypeEnum
	{
		None = 0,
		Document = 1,
		Process = 2,
		Folder = 3,
		Query = 4,
		ProtectionDomain = 5,
	}
}
