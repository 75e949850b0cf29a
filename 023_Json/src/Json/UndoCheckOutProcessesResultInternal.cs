/*
 * Envelope whose one field holds the string array returned when process check-outs are undone.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UndoCheckOutProcessesResultInternal
	{
		public string[] UndoCheckOutProcessesResult;
	}
}
