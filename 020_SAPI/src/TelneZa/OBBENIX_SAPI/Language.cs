/*
 * Represents a language row exposed to COM, with a code and a name.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Language.
    /// </summary>
    [Guid("BD79ECF1-BEC2-4258-BF19-6213FD36285F"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Language : TzDataRow, ILanguage
    {
        public Language() : base(TzTable.Language) {}

        public override string ToString()
        {
            // For Code "en" and Name "English" this gives "en - English".
            return Code + " - " + Name;
        }

        public string Code
        {
            get { return this[TzLanguageFilter.Code].StringValue; }
            set { this[TzLanguageFilter.Code].Value = value; }
        }
        
        public string Name
        {
            get { return this[TzLanguageFilter.Name].StringValue; }
            set { this[TzLanguageFilter.Name].Value = value; }
        }

        /// <summary>
        /// The ID is reachable through the interface only and is passed straight to the base row.
        /// </summary>
        int ILanguage.ID { get { return base.ID; } set { base.ID = value; } }
    }
}
