/*
 * Envelope whose one field carries the string result for starting a copy transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionCopyResultInternal
	{
		public string StartFileTransactionCopyResult;
	}
}
