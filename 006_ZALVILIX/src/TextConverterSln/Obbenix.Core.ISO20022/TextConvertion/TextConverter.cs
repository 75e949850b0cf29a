/*
 * Rewrites a string one char at a time through an IUnicodeConvertionDictionary. Each char is
 * turned into a "U+XXXX" string, its replacement code points are looked up, and they are appended
 * back as chars. Two shared instances are preset, one per dictionary type.
 */
using System.Globalization;
using System.Linq;
using System.Text;

namespace Obbenix.Core.ISO20022.TextConvertion
{
    public class TextConverter : ITextConverter
    {
        public static ITextConverter SepaConverter { get; } = new TextConverter(new SepaConvertionDictionary());
        public static ITextConverter SpsConverter { get; } = new TextConverter(new SpsConvertionDictionary());

        IUnicodeConvertionDictionary _converter;
        public TextConverter(IUnicodeConvertionDictionary converter)
        {
            _converter = converter;
        }

        public string Convert(string text)
        {
            // Null passes through as null, and an empty string yields an empty string.
            if(text == null)
            {
                return null;
            }

            var builder = new StringBuilder();
            foreach(var c in text)
            {
                // Control characters such as tab or newline become a single space and never reach
                // the dictionary.
                if (char.IsControl(c))
                {
                    builder.Append(' ');
                }
                else
                {
                    // A lookup may return several code points, so one input char can expand, or
                    // vanish if the array is empty.
                    var convertedUnicodes = _converter.GetConvertionUnicodes(CharToUnicode(c));
                    var convertedChar = convertedUnicodes.Select(o => UnicodeToChar(o));
                    builder.Append(convertedChar.ToArray());
                }
            }

            return builder.ToString();
        }

        static string CharToUnicode(char ch)
        {
            // Writes four uppercase hex digits, so 'é' gives "U+00E9". Each half of a surrogate
            // pair is formatted on its own.
            return string.Format("U+{0:X4}", (int)ch);
        }

        static char UnicodeToChar(string unicode)
        {
            // Parses the hex after "U+" and keeps only the first UTF-16 unit of the resulting
            // string.
            return char.ConvertFromUtf32(int.Parse(unicode.Substring(2, unicode.Length - 2), NumberStyles.HexNumber))[0];
        }
    }
}
