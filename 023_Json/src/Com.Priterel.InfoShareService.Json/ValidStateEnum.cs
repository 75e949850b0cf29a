/*
 * Validation states; Valid (0) is the default, and Error is the highest at 3.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum ValidStateEnum
	{
		Valid = 0,
		Info = 1,
		Warning = 2,
		Error = 3,
	}
}
