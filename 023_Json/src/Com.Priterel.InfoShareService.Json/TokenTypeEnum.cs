/*
 * Token provider kinds; the first member (0) is what an unset field holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum TokenTypeEnum
	{
		Office365 = 0,
		AzureAD = 1,
		Okta = 2,
		GenericOpenIdProvider = 3,
	}
}
