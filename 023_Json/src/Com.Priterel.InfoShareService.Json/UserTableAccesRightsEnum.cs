/*
 * Table access rights as single values, not combinable bits; Create (0) is the default.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum UserTableAccesRightsEnum
	{
		Create = 0,
		Delete = 1,
		Read = 2,
		ChangeDefinition = 3,
		Edit = 4,
	}
}
