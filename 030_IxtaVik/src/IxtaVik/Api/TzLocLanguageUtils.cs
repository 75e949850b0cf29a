/*
 * Translates between internal language keys and their displayed names, maps displayed names to
 * two-letter codes, and picks a language from a numeric id. The static constructor fills three
 * tables before any method runs, and GetName and GetLocName are inverse lookups over the first
 * two.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
//////////////////////////////////////////////////////////////////////////
namespace IxtaVik {
	public static class TzLocLanguageUtils {
		/// <summary>
		/// Maps internal key to displayed name. A Hashtable indexer returns null for an unknown
		/// key, so GetLocName gives null rather than throwing.
		/// </summary>
		private static readonly Hashtable hashStrLoc 	= new Hashtable();
		private static readonly Hashtable hashLocStr 	= new Hashtable();
		private static readonly Dictionary<string, string> hashLocCode  = new Dictionary<string, string>();


		//--------------------------------------------------------------
		public const string English  = "English";
		public const string FrenchCH = "FrançaisCH";
		public const string GermanCH = "DeutschCH";
		public const string Italian  = "Italian";
		public const string Russian  = "Русский";

		//--------------------------------------------------------------
		static TzLocLanguageUtils()	{
			hashStrLoc.Add(English, English);
			hashStrLoc.Add("FrenchCH" , FrenchCH);
			hashStrLoc.Add("GermanCH" , GermanCH);
			hashStrLoc.Add(Italian , Italian);
			hashStrLoc.Add("Russian", Russian);

			hashLocStr.Add(English , English);
			hashLocStr.Add(FrenchCH, "FrenchCH");
			hashLocStr.Add(GermanCH, "GermanCH");
			hashLocStr.Add(Italian , Italian);
			hashLocStr.Add(Russian, "Russian");

			hashLocCode.Add(English, "en");
			hashLocCode.Add(FrenchCH, "fr");
			hashLocCode.Add(GermanCH, "de");
			hashLocCode.Add(Italian, "it");
		}
	
	  //--------------------------------------------------------------------
		public static string GetName(string locName) {
			return (string)TzLocLanguageUtils.hashLocStr[locName];
		}

    //--------------------------------------------------------------------
		public static string GetCode(string locName) {
			string code;
      // Any displayed name without an entry, Russian included, falls back to "de", and a null name
      // throws from TryGetValue.
      if (hashLocCode.TryGetValue(locName, out code))
				return code;
			return "de";
		}

		//--------------------------------------------------------------------
		public static string GetLocName(string name) {
			return (string)TzLocLanguageUtils.hashStrLoc[name];
		}

		//--------------------------------------------------------------------
		public static string GetLanguageByID(int id) {
			switch (id) {
				// Ids outside 1 to 4, such as 0 or 5, return English.
				default:
				case 1: return English;
				case 2: return FrenchCH;
				case 3: return GermanCH;
				case 4: return Italian;
			}
		}
	}
}
