/*
 * Envelope whose one field carries the plain string result for starting a file transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionResultInternal
	{
		public string StartFileTransactionResult;
	}
}
