/*
 * Translates between plain language identifiers such as "FrenchCH", display constants such as
 * "FrançaisCH", and two-letter codes, using three lookup tables filled once in the static
 * constructor. English and Italian map to themselves in both directions.
 */
using System.Collections;
using System.Collections.Generic;


namespace TelneZa
{
    public static class TzLocLanguageUtils
    {
        public const string English = "English";
        public const string FrenchCH = "FrançaisCH";
        public const string GermanCH = "DeutschCH";
        public const string Italian = "Italian";

        static Hashtable hashStrLoc;
        static Hashtable hashLocStr;
        static Dictionary<string, string> hashLocCode;

        static TzLocLanguageUtils()
        {
            hashStrLoc = new Hashtable();
            hashLocStr = new Hashtable();
            hashLocCode = new Dictionary<string, string>();

            hashStrLoc.Add(English, English);
            hashStrLoc.Add("FrenchCH", FrenchCH);
            hashStrLoc.Add("GermanCH", GermanCH);
            hashStrLoc.Add(Italian, Italian);

            hashLocStr.Add(English, English);
            hashLocStr.Add(FrenchCH, "FrenchCH");
            hashLocStr.Add(GermanCH, "GermanCH");
            hashLocStr.Add(Italian, Italian);

            hashLocCode.Add(English, "en");
            hashLocCode.Add(FrenchCH, "fr");
            hashLocCode.Add(GermanCH, "de");
            hashLocCode.Add(Italian, "it");
        }

        public static string GetName(string locName)
        {
            // Hashtable returns null for an unknown name instead of throwing.
            return (string)hashLocStr[locName];
        }

        public static string GetCode(string locName)
        {
            string locCode;
            if (hashLocCode.TryGetValue(locName, out locCode)) return locCode;
            // Keys are the display constants, so GetCode("DeutschCH") gives "de", while
            // GetCode("GermanCH") or any other unknown name falls through to "DE".
            return "DE";
        }

        public static string GetLocName(string name)
        {
            return (string)hashStrLoc[name];
        }
    }
}
