/*
 * Update form of a translation in which table, column, id, language and text each have a
 * ...Specified boolean, plus an Update string.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TranslatedContentUpdateContract
	{
		public string Update;
		public string Table;
		public string Column;
		public string Id;
		public string Language;
		public string Text;
		public bool TableSpecified;
		public bool ColumnSpecified;
		public bool IdSpecified;
		public bool LanguageSpecified;
		public bool TextSpecified;
	}
}
