/*
 * Translates between ASCII language keys (such as "FrenchCH"), the display-name constants and
 * two-letter culture codes, using three lookup tables filled once in the static constructor.
 * English is its own key and its own display name, so both name maps return it unchanged. The two
 * name lookups return null for an unknown entry, while the code lookup and the numeric-ID lookup
 * fall back to fixed defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
    public static class TzLocLanguageUtils
    {
        public const string English = "English";
        public const string FrenchCH = "FrançaisCH";
        public const string GermanCH = "DeutschCH";
        public const string Russian = "Русский";

        private static Hashtable hashStrLoc = new Hashtable();
        private static Hashtable hashLocStr = new Hashtable();
        private static Dictionary<string, string> hashLocCode = new Dictionary<string, string>();

        static TzLocLanguageUtils()
        {
            hashStrLoc.Add(English, English);
            hashStrLoc.Add("FrenchCH", FrenchCH);
            hashStrLoc.Add("GermanCH", GermanCH);
            hashStrLoc.Add("Russian", Russian);
            hashLocStr.Add(English, English);
            hashLocStr.Add(FrenchCH, "FrenchCH");
            hashLocStr.Add(GermanCH, "GermanCH");
            hashLocStr.Add(Russian, "Russian");
            hashLocCode.Add(English, "en");
            hashLocCode.Add(FrenchCH, "fr");
            hashLocCode.Add(GermanCH, "de");
            hashLocCode.Add(Russian, "ru");
        }

        public static string GetName(string locName)
        {
            // Hashtable's indexer gives null for a missing key, so an unknown display name returns
            // null instead of throwing; a null argument still throws.
            return hashLocStr[locName] as String;
        }
        public static string GetCode(string locName)
        {
            string locCode;
            if(hashLocCode.TryGetValue(locName,out locCode))
            {
                return locCode;
            }
            else
            {
                // Only the display constants are keys here, so anything else falls back to "de",
                // including an ASCII key like "GermanCH". A null name throws from TryGetValue
                // before this point.
                return "de";
            }
        }
        public static string GetLocName(string name)
        {
            return hashStrLoc[name] as String;
        }
        public static string GetLanguageByID(int id)
        {
            switch (id)
            {
                case 1:
                    {
                        return English;
                    }
                case 2:
                    {
                        return FrenchCH;
                    }
                case 3:
                    {
                        return GermanCH;
                    }
                case 4:
                    {
                        return Russian;
                    }
            }
            // IDs outside 1 to 4, for example 0 or 5, fall through to English.
            return English;
        }
    }
}
