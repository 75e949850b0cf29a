/*
 * Envelope whose single StartProcessResult field holds a StartProcessResultContract.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartProcessResultInternal
	{
		public StartProcessResultContract StartProcessResult;
	}
}
