/*
 * Localized text held as an array of StringGlobalEntry values, with no lookup logic here.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StringGlobalContract
	{
		public StringGlobalEntry[] Values;
	}
}
