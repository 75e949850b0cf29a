namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Declares no members, so an instance carries no data of its own.
	/// </summary>
	public class FileResultContract
	{
	}
}
