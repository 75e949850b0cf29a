/*
 * Request outcomes; Valid is 0, so an unset field reads Valid.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum RequestResultEnum
	{
		Valid = 0,
		OnDispose = 1,
		License = 2,
		Invalid = 3,
		Error = 4,
	}
}
