//////////////////////////////////////////////////////////////////////////
namespace IxtaVik {
	/// <summary>
	/// LocalizeBy's fallback fills both fields with the same default text.
	/// </summary>
	public struct LocalizationString {
	  public string text;
	  public string tooltip;
	  
	  public LocalizationString(string text, string tooltip) {
 	    this.text = text;
 	    this.tooltip = tooltip;
 	  }
	}

	//--------------------------------------------------------------------
	public class ObbenixLocalizer {
		//--------------------------------------------------------------------
		public int LocLanguageID { get; set; } = TzTypesSettings.ProductLanguageFID;

		//--------------------------------------------------------------------
		public LocString this[string index] {
			get {
				// The language is resolved on every access, so a change to LocLanguageID takes
				// effect on the next lookup.
				LocLanguage language = this.LocLanguage;
				if (language == null)
					return null;
				return language[index];
			}
		}

		//--------------------------------------------------------------------
		public LocLanguage LocLanguage {
			get { return IxtaVik.LocLanguage.FindById(LocLanguageID); }
		}

		//--------------------------------------------------------------------
		public LocString[] Strings {
			get {
				LocLanguage language = this.LocLanguage;
				if (language == null)
					return new LocString[0];
				return language.GetStrings(false);
			}
		}

		//--------------------------------------------------------------------
		public string Localize(string id, string defaultText = null) {
			// Keeps only the text and drops the tooltip.
			return LocalizeBy(LocLanguageID, id, defaultText).text;
		}

		//--------------------------------------------------------------------
		public LocalizationString LocalizeWithTooltip(string id, string defaultText) {
			return LocalizeBy(LocLanguageID, id, defaultText);
		}

		//--------------------------------------------------------------------
		public LocalizationString LocalizeBy(int locLanguageID, string id, string defaultText) {
			// With no default, the id itself is the fallback: Localize("Save") with no matching
			// language returns "Save".
			if (defaultText == null)
				defaultText = id;

			// -1 means use this instance's LocLanguageID.
			LocLanguage language = locLanguageID == -1
				? IxtaVik.LocLanguage.FindById(LocLanguageID)
				: IxtaVik.LocLanguage.FindById(locLanguageID);
			if (language == null)
				return new LocalizationString(defaultText, defaultText);
			return language.Localize(id, defaultText);
		}
	}
}
