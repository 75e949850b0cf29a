/*
 * Turns chart-of-accounts codes from the Sesam mandant into migration Account objects and
 * remembers the source record behind each one. Parse loads the source account by code, maps its
 * type code, copies names, flags and balances, stores the budget in the parsing context and
 * resolves the currency. The source record is kept in a private map keyed by the created Account.
 * PostParse and GetKonto can therefore only find accounts that Parse built on this same instance.
 * PostParse then reads that record to link a cost centre and a VAT rate through the parsers passed
 * to it. CreateBy builds a bare account that has no source record at all.
 */
using System;
using System.Collections.Generic;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Sesam.Parsers;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class AccountParser : IAccountParser
    {
        /// <summary>
        /// Maps source type codes to target type ids, and only 0 to 3 are known. For example,
        /// source type 2 becomes 4 and 3 stays 3. Any other code makes Parse warn and skip the
        /// account.
        /// </summary>
        private IDictionary<int, int> _sesamToObbenixAccType = new Dictionary<int, int>
        {
            {0, 1},
            {1, 2},
            {2, 4},
            {3, 3},
        };

        /// <summary>
        /// Keyed by Account instance, so lookups depend on the Account type's equality. Only Parse
        /// fills it.
        /// </summary>
        private Dictionary<Model.Coas.Account, IAlibabaKonto> _dictKonto = new Dictionary<Model.Coas.Account, IAlibabaKonto>();

        public Model.Coas.Account Parse(string code, CoaParsingContext coaParsingContext)
        {
            var mgrFibuConto = coaParsingContext.Mandant.GetKonto(code);
            // A missing source account is fatal and aborts with an exception. An unmappable type
            // below only warns and yields null.
            if (mgrFibuConto == null)
                throw new Exception(string.Format(TzLocalization.Localize("ID_KONTO_0CODE_CANT_LOADED"), code));

            var typeSesam = mgrFibuConto.Typ;
            if(!_sesamToObbenixAccType.TryGetValue(typeSesam, out var typeObbenix))
            {
                coaParsingContext.View.ShowWarning("AccountParser", string.Format(TzLocalization.Localize("ID_KONTO_0CODE_IGNORED_CANT_MAPPED_1TYPE"), code, typeSesam));
                // Callers receive null here instead of an account and have to handle it.
                return null;
            }

            var coaName = CoaHelper.GetCoaName(mgrFibuConto.Bezeichnung, mgrFibuConto.Bezeichnung2);
            var costCenterExaminationNecessary = mgrFibuConto.IstKstZwingend;
            var disableEmptyPosting = mgrFibuConto.FlagKeineLeeren;
            bool noDirectPosting = false;
            var carriedForwardInDocCurrency = mgrFibuConto.Vortrag;
            var carriedForwardAmount = mgrFibuConto.VortragFW;
            var balance = mgrFibuConto.Saldo;
            var fcBalance = mgrFibuConto.SaldoFW;

            var account = new Model.Coas.Account(code, coaName.Name, coaName.Name2, coaName.NameIfNegativeBalance, typeObbenix, IsMoneyAccount(code), false, costCenterExaminationNecessary, disableEmptyPosting, noDirectPosting, carriedForwardInDocCurrency, carriedForwardAmount, balance, fcBalance, mgrFibuConto.IstGeheim);

            // Remembered so that PostParse can later read this record's cost centre and VAT code.
            _dictKonto[account] = mgrFibuConto;

            coaParsingContext.AccountBudget[account] = mgrFibuConto.Budget;

            account.Currency = coaParsingContext.CurrencyParser.GetByCode(mgrFibuConto.FwID);

            return account;
        }

        /// <summary>
        /// True only for numeric codes from 1000 to 1099. For example, "1050" gives true and "1100"
        /// gives false. A non-numeric code such as "10A" fails the parse and gives false.
        /// </summary>
        private bool IsMoneyAccount(string code)
        {
            if (!int.TryParse(code, out var number))
            {
                return false;
            }
            return number >= 1000 && number < 1100;
        }

        public void PostParse(Model.Coas.Account account, ICoaParser coaParser, IVatParser vatParser, DateTime date)
        {
            // Accounts not created by Parse, such as those from CreateBy, have no record here, so
            // nothing gets linked.
            var mgrFibuConto = GetKonto(account);
            if (mgrFibuConto != null)
            {
                //Create link to CostCenter if exists
                if (!string.IsNullOrEmpty(mgrFibuConto.KostenStelle))
                {
                    account.CostCenter = coaParser.GetCostCenter(mgrFibuConto.KostenStelle);
                }

                //Create link to VAT if exists
                var vatAccountLinkedItem = new Model.Coas.AccountVatLinkedItem(account, date);
                var vatCode = mgrFibuConto.SteuerID;

                if (!string.IsNullOrEmpty(vatCode))
                {
                    var vat = vatParser.GetVatRate(vatCode, vatAccountLinkedItem);
                    vatAccountLinkedItem.SetVatRate(vat);
                }
            }
        }

        public Model.Coas.Account CreateBy(string code, Model.Coas.CoaAccount account, AccountArea accArea)
        {
            // Without a template account, every flag is false and the type is 1 for a
            // balance-or-nominal area, otherwise 3. The code doubles as the name and all four
            // amounts are zero. The result is not stored in the record map.
            return new Model.Coas.Account(code, code, string.Empty, false,
                account?.Account.AccTypeFID ??
                (accArea.BalanceOrNominal ? 1 : 3),
                account?.Account.IsMoneyAcc ?? false, account?.Account.NoAccDetails ?? false,
                account?.Account.IsCcRequired ?? false, account?.Account.NoZeroPrint ?? false,
                account?.Account.NoDirectPosting ?? false, 0, 0, 0, 0, false);
        }


        public IAlibabaKonto GetKonto(Model.Coas.Account account)
        {
            // Unknown accounts yield null rather than an exception.
            if (!_dictKonto.ContainsKey(account))
            {
                return null;
            }
            return _dictKonto[account];
        }
    }
}
