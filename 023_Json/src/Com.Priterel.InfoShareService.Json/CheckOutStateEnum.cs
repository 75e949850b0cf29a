/*
 * Check-out states; the default is NotCheckedOut (0), while Null is an ordinary member valued 3.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum CheckOutStateEnum
	{
		NotCheckedOut = 0,
		CheckedOut = 1,
		CheckedOutExclusive = 2,
		Null = 3,
	}
}
