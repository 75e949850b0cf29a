/*
 * Holds named connection settings as text; unlike BankAccount, all four string properties start as
 * null on a new instance.
 */
namespace Obbenix.Core.Data.Model
{
    public class BankConnectionSettings
    {
        #region Properties

        public int BankConnectionSettingsID { get; set; }
        public int ClientFID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Settings { get; set; }
        public string AutomationSettings { get; set; }

        #endregion Properties
    }
}
