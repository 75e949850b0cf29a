/*
 * Carries the inputs and lookup tables that the Coa item parsers share during parsing. These are
 * the key currency and account area; the code-to-item, code-to-account, code-to-cost-center and
 * counter-detail maps; the item factory; and the currency, account and Coa parsers.
 */
using System.Collections.Generic;

using LORRADEX;

using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaParsingContext
    {
        /// <summary>
        /// Every argument is stored as given, and the dictionaries are kept by reference. Entries
        /// one parser adds are therefore visible to every other holder of this context and to the
        /// caller that built it.
        /// </summary>
        public CoaParsingContext(Currency keyCurrency, AccountArea accountArea, IDictionary<CoaItem, string> coaCompareCodes, IDictionary<string, CoaItem> coaByCode, IView view, IAlibabaMandant mandant, IDictionary<string, Account> accountsByCode, IDictionary<string, CostCenter> costCenterByCode, IDictionary<string, IList<CoaCounter.CounterDetail>> counterCodeCounterDetails, CoaItemFactory coaItemFactory, ICurrencyParser currencyParser, IAccountParser accountParser, ICoaParser coaParser, IDictionary<Account, decimal> accountBudget)
        {
            KeyCurrency = keyCurrency;
            AccountArea = accountArea;
            CoaCompareCodes = coaCompareCodes;
            CoaByCode = coaByCode;
            View = view;
            Mandant = mandant;
            AccountsByCode = accountsByCode;
            CostCenterByCode = costCenterByCode;
            CounterCodeCounterDetails = counterCodeCounterDetails;
            CoaItemFactory = coaItemFactory;
            CurrencyParser = currencyParser;
            AccountParser = accountParser;
            CoaParser = coaParser;
            AccountBudget = accountBudget;
        }

        public Currency KeyCurrency { get; }

        public AccountArea AccountArea { get; }

        public IDictionary<CoaItem, string> CoaCompareCodes { get; }

        public IDictionary<string, CoaItem> CoaByCode { get; }

        public IView View { get; }
        public IAlibabaMandant Mandant { get; }
        public IDictionary<string, Account> AccountsByCode { get; }
        public IDictionary<string, CostCenter> CostCenterByCode { get; }
        public IDictionary<string, IList<CoaCounter.CounterDetail>> CounterCodeCounterDetails { get; }
        public CoaItemFactory CoaItemFactory { get; }
        public ICurrencyParser CurrencyParser { get; }
        public IAccountParser AccountParser { get; }
        public IVatParser VatParser { get; }
        public ICoaParser CoaParser { get; }
        /// <summary>
        /// Holds a decimal amount per account, keyed by the Account instance, so lookups depend on
        /// how Account defines equality.
        /// </summary>
        public IDictionary<Account, decimal> AccountBudget { get; }
    }
}
