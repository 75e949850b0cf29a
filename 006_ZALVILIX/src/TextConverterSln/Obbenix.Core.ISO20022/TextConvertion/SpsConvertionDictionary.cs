/*
 * Maps one code point, written as "U+XXXX", to the code points that should replace it. Points in
 * the accepted set map to themselves. Any other point is delegated to a SepaConvertionDictionary.
 * Membership is tested by parsing the hex after the "U+" prefix and comparing integers.
 */
using System.Globalization;
using System.Linq;

namespace Obbenix.Core.ISO20022.TextConvertion
{
    class SpsConvertionDictionary : IUnicodeConvertionDictionary
    {
        SepaConvertionDictionary _sepaConverter = new SepaConvertionDictionary();

        public string[] GetConvertionUnicodes(string unicode)
        {
            if (IsSupportedUnicode(unicode))
            {
                return new string[] { unicode };
            }

            return _sepaConverter.GetConvertionUnicodes(unicode);
        }

        /// <summary>
        /// Accepts U+0020–U+007E, U+00A0–U+017F and five single points. For example, "U+00E9"
        /// parses to 233, which lies in U+00A0–U+00FF, so it comes back unchanged.
        /// </summary>
        private bool IsSupportedUnicode(string unicode)
        {
            return (IsInRange(unicode, "U+0020", "U+007E")
                || IsInRange(unicode, "U+00A0", "U+00FF")
                || IsInRange(unicode, "U+0100", "U+017F")
                || unicode == "U+0218"
                || unicode == "U+0219"
                || unicode == "U+021A"
                || unicode == "U+021B"
                || unicode == "U+20AC");
        }

        private bool IsInRange(string input, string from, string until)
        {
            var unicode = UnicodeToHex(input);
            var fromRange = UnicodeToHex(from);
            var untilRange = UnicodeToHex(until);

            return (unicode >= fromRange && unicode <= untilRange);
        }

        /// <summary>
        /// The input must have a two-character prefix followed by hex digits, or Substring or
        /// int.Parse throws.
        /// </summary>
        private int UnicodeToHex(string unicode)
        {
            return HexToInt(unicode.Substring(2));
        }

        private int HexToInt(string hex)
        {
            return int.Parse(hex, NumberStyles.HexNumber);
        }
    }
}
