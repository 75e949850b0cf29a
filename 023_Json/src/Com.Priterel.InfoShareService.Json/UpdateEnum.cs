/*
 * Update kinds; Insert (0) is the default value of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum UpdateEnum
	{
		Insert = 0,
		Update = 1,
		Delete = 2,
	}
}
