/*
 * Account-assignment characteristic choices; an unset field of this type reads No (0).
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum AccountAssignmentCharacteristicEnum
	{
		No = 0,
		Mandatory = 1,
		Optional = 2,
		Fix = 3,
	}
}
