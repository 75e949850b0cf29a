/*
 * Looks up localized text for a language ID, finding the language anew through
 * LocLanguage.FindById on each access. If no language is found, the indexer returns null, Strings
 * returns an empty array and LocalizeBy falls back to the default text.
 */
using System.Linq.Expressions;

namespace IxtaVik
{
    public class ObbenixLocalizer
    {

        #region Public properties

        /// <summary>
        /// Starts from the product language setting; because the language is not cached, changing
        /// this redirects every later lookup.
        /// </summary>
        public int LocLanguageID { get; set; } = TzTypesSettings.ProductLanguageFID;

        public LocString this[string index]
        {
            get
            {
                var language = this.LocLanguage;
                if (language == null)
                    return null;
                return language[index];
            }
        }

        public LocLanguage LocLanguage
        {
            get
            {
                return LocLanguage.FindById(this.LocLanguageID);
            }
        }

        public LocString[] Strings
        {
            get
            {
                var language = this.LocLanguage;
                if (language == null)
                    return new LocString[] { };
                return language.GetStrings();
            }
        }
        #endregion

        #region Public methods

        public string Localize(string id, string defaultText = null)
        {
            // Only the text member of the result is returned.
            return LocalizeBy(this.LocLanguageID, id, defaultText).text;
        }

        public LocalizationString LocalizeWithTooltip(string id, string defaultText)
        {
            return LocalizeBy(this.LocLanguageID, id, defaultText);
        }

        public LocalizationString LocalizeBy(int locLanguageID, string id, string defaultText)
        {
            // A null default falls back to the id, so Localize("Save") yields "Save" when no
            // language is found.
            if (defaultText == null)
                defaultText = id;
            // An ID of -1 means use this instance's current LocLanguageID.
            LocLanguage language = locLanguageID == -1 ? LocLanguage.FindById(this.LocLanguageID): LocLanguage.FindById(locLanguageID);

            // Without a language, the default text fills both constructor arguments.
            if (language == null)
                return new LocalizationString(defaultText, defaultText); // null is not allowed!
            else
                return language.Localize(id, defaultText);
        }

        #endregion
    }
}
