/*
 * Holds a name with its automation settings kept as one string.
 */
namespace Obbenix.Core.Application.Providers.BankAccounts.DTO
{
    public class BankAccountSettings
    {
        public string Name { get; set; }
        public string AutomationSettings { get; set; }
    }
}
