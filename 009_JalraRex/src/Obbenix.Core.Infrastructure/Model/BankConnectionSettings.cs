/*
 * Named per-client entry keeping two settings values as free-form strings.
 */
namespace Obbenix.Core.Infrastructure.Model
{
    public class BankConnectionSettings
    {
        public int BankConnectionSettingsID { get; set; }
        public int ClientFID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Settings { get; set; }
        public string AutomationSettings { get; set; }
    }
}
