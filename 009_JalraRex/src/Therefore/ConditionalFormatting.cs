/*
 * Holds text and background colours in both BGR and RGB order for one field number.
 */
using Newtonsoft.Json;
namespace Therefore
{
    public class ConditionalFormatting
    {
        public int TextColorBGR { get; set; }
        public int TextColorRGB { get; set; }
        public int FieldNo { get; set; }
        public int BackgroundColorBGR { get; set; }
        public int BackgroundColorRGB { get; set; }
    }
}
