/*
 * Holds one text value together with its culture, as two plain public fields.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StringGlobalEntry
	{
		public string Culture;
		public string Text;
	}
}
