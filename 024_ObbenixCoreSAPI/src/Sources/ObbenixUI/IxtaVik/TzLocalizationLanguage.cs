/*
 * Describes a localization language by numeric ID, name and version. Two languages are equal when
 * their IDs match, and a language shown as text shows its name.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Localization Language 
    /// </summary>
    public class TzLocalizationLanguage
    {
        public int languageID;
        public String name;
        public String version;

        /// <summary>
        /// Localization Language 
        /// </summary>
        public TzLocalizationLanguage(int languageID, String name, String version)
        {
            this.languageID = languageID;
            this.name       = name;
            this.version    = version;
        }

        public static Boolean operator ==(TzLocalizationLanguage language1, TzLocalizationLanguage language2)
        {
            // Casting to Object makes these null checks compare references instead of calling this
            // overloaded operator again.
            if ((Object)language1 == null && (Object)language2 == null) { return true; }
            if ((Object)language1 == null || (Object)language2 == null) { return false; }
            return language1.Equals(language2);
        }

        public static Boolean operator !=(TzLocalizationLanguage language1, TzLocalizationLanguage language2)
        {
            return !(language1 == language2);
        }

        public override Boolean Equals(object obj)
        {
            if (obj == null) { return false; }
            // Only the ID is compared, so two languages with the same ID but different names or
            // versions count as equal.
            return ((TzLocalizationLanguage)obj).languageID == this.languageID;
        }

        public override int GetHashCode()
        {
            return this.name.GetHashCode();
        }

        public override String ToString()
        {
            // List controls and string formatting display the language by its name.
            return name;
        }
    }
}
