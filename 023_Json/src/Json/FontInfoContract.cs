/*
 * Font description: a name, int pitch, size and weight, plus three style flags.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FontInfoContract
    {
        public string Name;
        public int Pitch;
        public int Size;
        public int Weight;
        public bool IsItalic;
        public bool IsStrikeOut;
        public bool IsUnderline;

    }
}
