/*
 * Immutable pair of an area name and a flag, passed to CoaItemInfo to classify chart-of-accounts
 * items.
 */
namespace Obbenix.Core.Migration.Model.Coas
{
    public class AccountArea
    {
        public AccountArea(string name, bool balanceOrNominal)
        {
            Name = name;
            BalanceOrNominal = balanceOrNominal;
        }

        public string Name { get; }
        public bool BalanceOrNominal { get; }
    }
}
