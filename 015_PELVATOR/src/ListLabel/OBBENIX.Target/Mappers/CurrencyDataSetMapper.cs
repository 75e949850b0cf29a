/*
 * Turns each currency in the model into a Currency table row. The row gets its code, symbol, name,
 * rate and unit, plus references to a profit account and a loss account. The base class adds the
 * row and sets its ID.
 */
using System.Collections.Generic;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class CurrencyDataSetMapper : SingleTableDataSetMapper<Model.Currency>
    {
        public const string TABLE = "Currency";
        public const string ID = "currencyID";

        protected override TzTable TableEnum => TzTable.Currency;

        protected override IEnumerable<Model.Currency> GetModel(Model.ModelData model) => model.Currencies;

        protected override void MapItem(Model.Currency model, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzCurrencyFilter.Code].Value = model.Code;
            row[TzCurrencyFilter.Symbol].Value = model.Symbol;
            row[TzCurrencyFilter.Name].Value = model.Name;
            row[TzCurrencyFilter.Rate].Value = model.Rate;
            row[TzCurrencyFilter.Unit].Value = model.Unit;
            // Both accounts are stored as the identity manager's integer IDs for the account
            // objects.
            row[TzCurrencyFilter.ProfitAccountID].Value = identityManager.GetIntId(model.ProfitAccount);
            row[TzCurrencyFilter.LossAccountID].Value = identityManager.GetIntId(model.LossAccount);
        }
    }
}
