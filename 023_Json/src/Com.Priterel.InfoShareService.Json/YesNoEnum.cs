/*
 * Yes/no choice; No is 0, so an unset field reads No.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum YesNoEnum
	{
		No = 0,
		Yes = 1,
	}
}
