/*
 * Mutable holder pairing a name with automation settings kept as a string.
 */
namespace Obbenix.Core.Domain.BankAccounts
{
    public class BankAccountSettings
    {
        public string Name { get; set; }

        public string AutomationSettings { get; set; }
    }
}
