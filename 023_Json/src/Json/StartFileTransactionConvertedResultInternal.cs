/*
 * Envelope whose one field carries the string result for starting a converted transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionConvertedResultInternal
	{
		public string StartFileTransactionConvertedResult;
	}
}
