using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using LORRADEX;

using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    /// <summary>
    /// Liest die Kontenpläne des Sage-Mandanten: je Kontenplan die Wurzeln der Struktur (1 Bilanz, 2 Erfolgsrechnung,
    /// 3 Investitionsrechnung: je ein Kontobereich; 4 Kostenstellen) und darunter die Elemente (CoaItemFactory), dazu die
    /// Konten, Kostenstellen, Zähler und Budgets. Konten, deren Sage-Kontotyp Obbenix nicht kennt, schlägt der Parser
    /// dem Benutzer zur Umwandlung vor (IAccountConvertionDialog); nicht umgewandelte fallen aus dem Kontenplan.
    /// </summary>
    public class CoaParser : ICoaParser
    {
        private const short WurzelBilanz = 1;
        private const short WurzelErfolgsrechnung = 2;
        private const short WurzelInvestitionsrechnung = 3;
        private const short WurzelKostenstellen = 4;

        private readonly IAlibabaMandant _mandant;
        private readonly IView _view;
        private readonly ICurrencyParser _currencyParser;
        private readonly IAccountConvertionDialog _accountConvertionDialog;
        private readonly ConvertingAccountParser _accountParser = new ConvertingAccountParser(new AccountParser());

        private readonly List<Coa> _coas = new List<Coa>();
        private readonly IDictionary<string, AccountArea> _accountAreas = new Dictionary<string, AccountArea>();
        private readonly IDictionary<string, Account> _accountsByCode = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly IDictionary<string, CostCenter> _costCenterByCode = new Dictionary<string, CostCenter>(StringComparer.OrdinalIgnoreCase);
        private readonly List<CostCenter> _costCenters = new List<CostCenter>();
        private readonly IDictionary<Account, decimal> _accountBudget = new Dictionary<Account, decimal>();
        private Currency _keyCurrency;

        public CoaParser(IAlibabaMandant mandant, IView view, ICurrencyParser currencyParser, IAccountConvertionDialog accountConvertionDialog)
        {
            _mandant = mandant;
            _view = view;
            _currencyParser = currencyParser;
            _accountConvertionDialog = accountConvertionDialog;
        }

        #region ISesamDataParser

        public void Parse(CancellationToken cancellationToken)
        {
            _keyCurrency = _currencyParser.GetByCode(_mandant.Currency);
            var coaItemFactory = new CoaItemFactory(_view);

            foreach (IAlibabaCoa alibabaCoa in _mandant.GetCoas().ToList())
            {
                cancellationToken.ThrowIfCancellationRequested();

                // die Wurzeln merken (die Aufzählung bewegt ein einziges Struktur-Objekt)
                var roots = new List<int>();
                try
                {
                    foreach (IAlibabaStruktur root in _mandant.GetStrukturs(alibabaCoa.Id))
                        roots.Add(root.KeyNr);
                }
                catch (Exception ex)
                {
                    _view.ShowWarning(nameof(CoaParser), string.Format("{0}: {1}", alibabaCoa.Name, ex.Message));
                    continue;
                }

                var coaItems = new List<CoaItem>();
                var coaByCode = new Dictionary<string, CoaItem>(StringComparer.OrdinalIgnoreCase);
                var coaCompareCodes = new Dictionary<CoaItem, string>();
                var counterDetails = new Dictionary<string, IList<CoaCounter.CounterDetail>>(StringComparer.OrdinalIgnoreCase);

                foreach (int keyNr in roots)
                {
                    IAlibabaStruktur struktur = _mandant.GetStruktur();
                    struktur.SelectCoa(alibabaCoa.Id);
                    if (struktur.LoadByKeyNr(keyNr) != 0)
                        continue;

                    short wurzelTyp = struktur.WurzelTyp;
                    int firstChild = struktur.KeySohn;
                    string rootName = (struktur.Bezeichnung ?? string.Empty).Trim();
                    if (firstChild == 0)
                        continue;

                    AccountArea area;
                    switch (wurzelTyp)
                    {
                        case WurzelBilanz:
                            area = GetAccountArea(rootName, true);
                            break;
                        case WurzelErfolgsrechnung:
                            area = GetAccountArea(rootName, false);
                            break;
                        case WurzelInvestitionsrechnung:
                            area = GetAccountArea("Investitionsrechnung", false);
                            break;
                        case WurzelKostenstellen:
                            area = null;
                            break;
                        default:
                            _view.ShowWarning(nameof(CoaParser), string.Format(TzLocalization.Localize("ID_COA_ITEM_KEYID_SKIPPED_UNSUPPORTED_1TYPE"), struktur.KeyId, wurzelTyp));
                            continue;
                    }

                    var context = new CoaParsingContext(_keyCurrency, area, coaCompareCodes, coaByCode, _view, _mandant, _accountsByCode,
                        _costCenterByCode, counterDetails, coaItemFactory, _currencyParser, _accountParser, this, _accountBudget);

                    struktur.LoadByKeyNr(firstChild);
                    if (wurzelTyp == WurzelKostenstellen)
                    {
                        // die Kostenstellen sind in allen Kontenplänen dieselben: einmal lesen
                        if (_costCenters.Count == 0)
                            _costCenters.AddRange(new CostCenterParser().Parse(struktur, context));
                        continue;
                    }

                    CoaItemParser parser = coaItemFactory.GetStrukturParser(struktur);
                    if (parser != null)
                        coaItems.AddRange(parser.Parse(struktur, context));
                }

                // Vergleichselemente und Zähler verbinden
                foreach (var compare in coaCompareCodes)
                {
                    if (coaByCode.TryGetValue(compare.Value, out CoaItem compareItem))
                        compare.Key.ItemInfo.CompareItem = compareItem;
                }
                foreach (var counter in counterDetails)
                {
                    if (coaByCode.TryGetValue(counter.Key, out CoaItem item) && item is CoaCounter coaCounter)
                        coaCounter.CounterDetails.AddRange(counter.Value);
                }

                _coas.Add(new Coa(alibabaCoa.Name, alibabaCoa.IsMaster, alibabaCoa.CreationDate, coaItems));
            }

            ConvertAccounts();
        }

        #endregion

        #region ICoaParser

        public IEnumerable<Coa> GetCoaModel(IVatParser vatParser, CancellationToken cancellationToken)
        {
            // Kostenstellen und MWST der Konten (die MWST-Codes der Konten zählen als verwendete Sätze)
            DateTime date = _mandant.DatumAnfang;
            foreach (Account account in _accountsByCode.Values.ToList())
            {
                cancellationToken.ThrowIfCancellationRequested();
                _accountParser.PostParse(account, this, vatParser, date);
            }
            return _coas;
        }

        public IEnumerable<CostCenter> GetCostCenters() => _costCenters;

        public IEnumerable<AccountArea> GetAccountAreaModel() => _accountAreas.Values;

        /// <summary>Das Konto zur Nummer; mit autoCreate wird ein Konto ausserhalb der Kontenpläne angelegt.</summary>
        public Account GetAccount(string code, bool autoCreate)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;
            if (_accountsByCode.TryGetValue(code, out Account account))
                return account;
            if (!autoCreate)
                return null;

            AccountArea area = _accountAreas.Values.FirstOrDefault(a => a.BalanceOrNominal) ?? GetAccountArea("Bilanz", true);
            var context = new CoaParsingContext(_keyCurrency, area, new Dictionary<CoaItem, string>(), new Dictionary<string, CoaItem>(), _view,
                _mandant, _accountsByCode, _costCenterByCode, new Dictionary<string, IList<CoaCounter.CounterDetail>>(), new CoaItemFactory(_view),
                _currencyParser, _accountParser, this, _accountBudget);
            account = _mandant.GetKonto(code) != null
                ? _accountParser.Parse(code, context)
                : _accountParser.CreateBy(code, null, area);
            _accountsByCode[code] = account;
            return account;
        }

        public CostCenter GetCostCenter(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;
            _costCenterByCode.TryGetValue(code, out CostCenter costCenter);
            return costCenter;
        }

        public IDictionary<Account, decimal> GetAccountBudgets() => _accountBudget;

        #endregion

        #region Hilfen

        private AccountArea GetAccountArea(string name, bool balanceOrNominal)
        {
            if (string.IsNullOrEmpty(name))
                name = balanceOrNominal ? "Bilanz" : "Erfolgsrechnung";
            if (!_accountAreas.TryGetValue(name, out AccountArea area))
                _accountAreas[name] = area = new AccountArea(name, balanceOrNominal);
            return area;
        }

        /// <summary>
        /// Konten mit einem Sage-Kontotyp ohne Gegenstück: der Benutzer wählt, welche als Konto ihres Kontobereichs
        /// übernommen werden; die übrigen fallen aus den Kontenplänen.
        /// </summary>
        private void ConvertAccounts()
        {
            List<Account> candidates = _accountParser.UnmappedAccounts.ToList();
            if (candidates.Count == 0)
                return;
            IEnumerable<Account> converted = _accountConvertionDialog.GetConvertingAccounts(candidates);
            if (converted == null)
                throw new OperationCanceledException();

            var keep = new HashSet<Account>(converted);
            var dropped = new HashSet<Account>(candidates.Where(a => !keep.Contains(a)));
            if (dropped.Count == 0)
                return;
            foreach (Account account in dropped)
            {
                _accountsByCode.Remove(account.Code);
                _accountBudget.Remove(account);
            }
            foreach (Coa coa in _coas)
                RemoveAccounts(coa.CoaItems, dropped);
        }

        private static void RemoveAccounts(List<CoaItem> items, HashSet<Account> dropped)
        {
            items.RemoveAll(i => i is CoaAccount coaAccount && dropped.Contains(coaAccount.Account));
            foreach (CoaItem item in items)
            {
                if (item is CoaGroup group)
                    RemoveAccounts(group.CoaItems, dropped);
                else if (item is CoaCounter counter)
                    counter.CounterDetails.RemoveAll(d => d.CoaItem is CoaAccount a && dropped.Contains(a.Account));
            }
        }

        /// <summary>
        /// AccountParser, der für ein Konto mit unbekanntem Sage-Kontotyp (Parse liefert null) ein Konto des
        /// Kontobereichs anlegt und es als Kandidat der Umwandlung merkt.
        /// </summary>
        private class ConvertingAccountParser : IAccountParser
        {
            private readonly IAccountParser _inner;
            private readonly List<Account> _unmapped = new List<Account>();

            public ConvertingAccountParser(IAccountParser inner)
            {
                _inner = inner;
            }

            public IEnumerable<Account> UnmappedAccounts => _unmapped;

            public Account Parse(string code, CoaParsingContext coaParsingContext)
            {
                Account account = _inner.Parse(code, coaParsingContext);
                if (account != null)
                    return account;

                IAlibabaKonto konto = coaParsingContext.Mandant.GetKonto(code);
                var coaName = CoaHelper.GetCoaName(konto.Bezeichnung, konto.Bezeichnung2);
                bool balance = coaParsingContext.AccountArea?.BalanceOrNominal ?? true;
                account = new Account(code, coaName.Name, coaName.Name2, coaName.NameIfNegativeBalance, balance ? 1 : 3, false, false,
                    konto.IstKstZwingend, konto.FlagKeineLeeren, false, konto.Vortrag, konto.VortragFW, konto.Saldo, konto.SaldoFW, konto.IstGeheim);
                _unmapped.Add(account);
                return account;
            }

            public Account CreateBy(string code, CoaAccount account, AccountArea accArea) => _inner.CreateBy(code, account, accArea);

            public void PostParse(Account account, ICoaParser coaParser, IVatParser vatParser, DateTime date) => _inner.PostParse(account, coaParser, vatParser, date);
        }

        #endregion
    }
}
