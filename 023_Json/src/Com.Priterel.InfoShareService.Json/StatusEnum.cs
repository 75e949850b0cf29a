/*
 * Processing states; Open (0) is the default, PreparedToComplete is 3 and Error is 4.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum StatusEnum
	{
		Open = 0,
		InProcess = 1,
		Complete = 2,
		PreparedToComplete = 3,
		Error = 4,
	}
}
