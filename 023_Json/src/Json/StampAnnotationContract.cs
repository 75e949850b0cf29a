/*
 * Stamp annotation on a page, with position, size, rotation, text and font. Colors are held both
 * as integers and as hex strings, and the creator, security level and date values are strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StampAnnotationContract
	{
		public string Id;
		public int PageNumber;
		public int X;
		public int Y;
		public bool Selectable;
		public string SecurityLevelEnum;
		public string CreatorId;
		public string CreatedDate;
		public int BackgroundColor;
		public int ForegroundColor;
		public int Height;
		public int Width;
		public double Rotation;
		public string Text;
		public FontInfoContract FontInfo;
		public bool Transparent;
		public string BackgroundColorHexCode;
		public string ForegroundColorHexCode;
		public string ModifiedDate;
	}
}
