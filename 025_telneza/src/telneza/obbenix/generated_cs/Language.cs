/*
 * Language is a record row keyed by an Int32 ID, holding a code and a name.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("C04C627C-7606-441E-A0A9-7BE7C1EAAD3F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("Language")]
    public class Language : TzDataRow<Int32>, ILanguage
    {
        [Map("languageID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        
        [Map("code")]
        public String Code { get; set; }

        [Map("name")]
        public String Name { get; set; }

        #region METHODS 

        public override string ToString()
        {
            // The text shows the code and name, for example "EN - English".
            return Code + " - " + Name;
        }

        #endregion
    }
}
