/*
 * Envelope whose one field holds the CustomButtonContract returned by a custom button update.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class UpdateCustomButtonResultInternal
	{
		public CustomButtonContract UpdateCustomButtonResult;
	}
}
