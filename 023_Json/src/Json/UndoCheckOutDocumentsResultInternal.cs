/*
 * Envelope whose one field holds the string array returned when document check-outs are undone.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UndoCheckOutDocumentsResultInternal
	{
		public string[] UndoCheckOutDocumentsResult;
	}
}
