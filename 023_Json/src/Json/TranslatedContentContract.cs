/*
 * One translation located by table, column and id, with its language, text and last change time as
 * strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TranslatedContentContract
	{
		public int SequentialId;
		public bool IsEdited;
		public string Table;
		public string Column;
		public string Id;
		public string Language;
		public string Text;
		public string LastChangeTime;
	}
}
