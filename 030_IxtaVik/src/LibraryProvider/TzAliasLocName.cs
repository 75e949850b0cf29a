/*
 * Holds a localization key, either a nonzero numeric string ID or a default name with an optional
 * prefix, and resolves it through TzLocalization, with DefaultName as the fallback text. Name
 * gives the text for the current language. GetLocNames collects the default plus each LocLanguage
 * variant without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik
{
    public class TzAliasLocNameAttribute : Attribute
    {
        public readonly int StringID;
        public readonly string DefaultName;
        public readonly string Prefix;

        public TzAliasLocNameAttribute(int stringID, string defaultName)
        {
            this.StringID = stringID;
            this.DefaultName = defaultName;
            this.Prefix = string.Empty;
        }

        public TzAliasLocNameAttribute(string defaultName, string prefix = null)
        {
            this.StringID = 0;
            this.DefaultName = defaultName;
            // A non-empty prefix gets an underscore appended, so prefix "Map" with name "Town"
            // makes the lookup key "Map_Town"; a null or empty prefix leaves the key as "Town".
            this.Prefix = string.IsNullOrEmpty(prefix) ? string.Empty : prefix + "_";
        }

        public string Name
        {
            get
            {
                // StringID 0 selects the prefix-plus-name key; any other ID becomes its decimal
                // text as the key, for example 42 becomes "42".
                return StringID == 0 
                    ? TzLocalization.LocalizeDef(Prefix + DefaultName, DefaultName)
                    : TzLocalization.LocalizeDef(string.Format("{0}", StringID), DefaultName);                    
            }
        }

        public string[] GetLocNames()
        {
            HashSet<string> list = new HashSet<string>();
            list.Add(this.DefaultName);

            foreach (var lang in LocLanguage.Languages)
            {
                string locName;
                if(StringID != 0)
                    locName = TzLocalization.LocalizeDefBy(string.Format("{0}", StringID), DefaultName, lang.id);
                else
                    locName = TzLocalization.LocalizeDefBy(Prefix + DefaultName, DefaultName, lang.id);
                
                if (!list.Contains(locName))
                    list.Add(locName);                
            }
            
            // The array follows HashSet enumeration order, which is not guaranteed to match the
            // order names were added.
            return list.ToArray();
        }

    }
}
