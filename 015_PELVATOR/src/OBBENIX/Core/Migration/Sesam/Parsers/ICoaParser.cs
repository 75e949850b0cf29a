/*
 * Source of chart-of-accounts data: it builds the charts using a VAT parser under a cancellation
 * token, lists cost centers, account areas and per-account budget amounts, and finds single
 * accounts and cost centers by code.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;
    using System.Threading;
    using Model.Coas;

    public interface ICoaParser : ISesamDataParser
    {
        IEnumerable<Coa> GetCoaModel(IVatParser vatParser, CancellationToken cancellationToken);
        IEnumerable<Model.CostCenter> GetCostCenters();
        IEnumerable<AccountArea> GetAccountAreaModel();

        Account GetAccount(string code, bool autoCreate);
        Model.CostCenter GetCostCenter(string code);

        IDictionary<Account, decimal> GetAccountBudgets();
    }
}
