/*
 * Stamp template: name and text, colors as integers and as hex strings, an integer rotation, and
 * font name, size and style flags held as flat fields rather than in a FontInfoContract.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StampTemplateContract
	{
		public string TemplateName;
		public string TemplateText;
		public int ColorText;
		public int ColorBackground;
		public int Rotation;
		public string FontName;
		public int FontSize;
		public bool FontBold;
		public bool FontItalic;
		public bool FontUnderline;
		public string Id;
		public string ColorTextHex;
		public string ColorBackgroundHex;
	}
}
