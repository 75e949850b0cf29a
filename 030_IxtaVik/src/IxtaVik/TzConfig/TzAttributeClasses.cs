/*
 * Three plain settings holders, each marked with TzConfigClass, expose only public fields whose
 * initializers supply the values a new instance starts with; they have no methods or logic of
 * their own.
 */
using System;

namespace IxtaVik
{
    [TzConfigClass]
    public class TzCOATreeViewSettingsConfig
    {

        public Boolean debitCreditDefault;
        public Boolean isMoneyAccDefault;
        public Int32 keyCurrency = -1;
        public Boolean isModifiable = true;
        public Int32 accTypeDefault = -1;
        public Int32 vatFIDDefault = -1;
        public Int32 compareFIDDefault = -1;

    }

    [TzConfigClass]
    public class TzLocalizationGetStringsConfig
    {
        public Boolean dateFilter;
        public Boolean localizeFilter;
        /// <summary>
        /// Set to the local clock when each instance is constructed, not when the class is loaded.
        /// </summary>
        public DateTime dateCreation = DateTime.Now;
    }


    [TzConfigClass]
    public class TzLocalizationTreeItemWizardConfig
    {
        public int id = -1;
        public int parentFID = -1;
        public int prevFID = -1;
        public int stringFID;
        public int startNum;
        public int stopNum;
        public int sizeGroup;
        public Boolean isGroup;

    }
    

}
