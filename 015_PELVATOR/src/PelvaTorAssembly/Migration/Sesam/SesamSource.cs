using System;
using System.Collections.Generic;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Transactions;
using Obbenix.Core.Migration.Sesam.Parsers;
using Obbenix.Core.Migration.Sesam.Parsers.Coas;
using Obbenix.Core.Migration.Sesam.Parsers.Parties;
using Obbenix.Core.Migration.Sesam.Parsers.Transactions;
using Obbenix.Core.Migration.Sesam.Parsers.Vats;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam
{
    /// <summary>
    /// Quelle der Sage-Migration: ein Sesam-Mandant (Ordner mit Sfbini.dat bzw. mandant.xml). Der Mandant wird über den
    /// Sesam-COM-Server geöffnet (FibuNT.Mandant, ausserhalb des Prozesses über den Exchange-Host von 011) – für die
    /// Finanzbuchhaltung, die Debitoren und die Kreditoren je eine Anmeldung. Die Parser lesen ihn in das Modell der
    /// Migration.
    /// </summary>
    public class SesamSource : ISource
    {
        private readonly Func<IAlibabaMandant> _mandantFactory;
        private readonly string _path;
        private readonly ITemplateModelProvider _templateModelProvider;
        private readonly IParsingVatPeriodFactory _parsingVatPeriodFactory;
        private readonly IAccountConvertionDialog _accountConvertionDialog;
        private readonly List<IAlibabaMandant> _opened = new List<IAlibabaMandant>();

        public SesamSource(Func<IAlibabaMandant> mandantFactory, string path, ITemplateModelProvider templateModelProvider,
            IParsingVatPeriodFactory parsingVatPeriodFactory, IAccountConvertionDialog accountConvertionDialog)
        {
            _mandantFactory = mandantFactory;
            _path = path;
            _templateModelProvider = templateModelProvider;
            _parsingVatPeriodFactory = parsingVatPeriodFactory;
            _accountConvertionDialog = accountConvertionDialog;
        }

        public ModelData GetModelData(IView view, CancellationToken cancellationToken)
        {
            IAlibabaMandant mandant = Open(AccessType.Fibu);
            IAlibabaMandant debitMandant = Open(AccessType.Debi);
            IAlibabaMandant creditMandant = Open(AccessType.Kredi);
            string caption = TzLocalization.Localize("ID_SAGE_MIGRATION");

            var countryParser = new CountryParser(mandant);
            var languageParser = new LanguageParser(mandant);
            var currencyParser = new CurrencyParser(mandant);
            var clientParser = new ClientParser(mandant);
            var coaParser = new CoaParser(mandant, view, currencyParser, _accountConvertionDialog);
            var vatParser = new VatParser(mandant, view, coaParser, _parsingVatPeriodFactory);
            var bankParser = new BankParser(mandant, _templateModelProvider);
            var bankAccountParser = new BankAccountParser(mandant, bankParser, coaParser);
            var payTermParser = new PayTermParser(mandant, _templateModelProvider);
            var numRangeParser = new NumRangeParser(mandant);
            var partyParser = new PartyParser(mandant, debitMandant, creditMandant, view, countryParser, languageParser, coaParser,
                bankParser, bankAccountParser, payTermParser);
            var budgetParser = new BudgetParser(mandant, clientParser, coaParser, view);
            var transactionParser = new TransactionParser(mandant, debitMandant, creditMandant, view, clientParser, partyParser,
                payTermParser, vatParser, bankAccountParser, coaParser);

            // Reihenfolge der Abhängigkeiten: Währungen vor den Konten, Konten vor MWST, Banken und Parteien, zuletzt die
            // Buchungen (mit den offenen Posten der Debitoren und Kreditoren und den Zahlungen)
            foreach (ISesamDataParser parser in new ISesamDataParser[] { countryParser, languageParser, currencyParser, clientParser,
                coaParser, vatParser, bankParser, bankAccountParser, payTermParser, numRangeParser, partyParser, budgetParser,
                transactionParser })
            {
                cancellationToken.ThrowIfCancellationRequested();
                view.ShowInfo(caption, parser.GetType().Name);
                parser.Parse(cancellationToken);
            }

            var model = new ModelData();
            model.Client = clientParser.GetClientModel(countryParser, currencyParser, languageParser);
            model.FiscalYear = clientParser.GetFiscalYearModel(coaParser);
            // die Konten melden beim Verbinden ihre MWST-Codes: vor den MWST-Perioden
            model.Coas = coaParser.GetCoaModel(vatParser, cancellationToken);
            model.VatPeriods = vatParser.GetVatPeriods(cancellationToken);
            model.Currencies = currencyParser.GetModel(coaParser);
            model.Languages = languageParser.GetModel();
            model.Countries = countryParser.GetModel();
            model.NumRanges = numRangeParser.GetModel(clientParser);
            model.Banks = bankParser.GetModel(countryParser);
            model.PayTerms = payTermParser.GetModel();
            model.AccountAreas = coaParser.GetAccountAreaModel();
            model.CostCenters = coaParser.GetCostCenters();
            model.Budgets = budgetParser.GetModel(clientParser);
            model.BankAccounts = bankAccountParser.GetBankAccounts();
            model.Parties = partyParser.GetParties();
            model.Transactions = transactionParser.GetTransactions();
            model.Invoices = transactionParser.GetInvoices();
            model.Payments = transactionParser.GetPayment();
            model.PaymentRuns = transactionParser.GetPaymentRuns();
            return model;
        }

        /// <summary>Meldet einen Mandanten für die Zugriffsart an (Passwort aus dem Mandanten).</summary>
        private IAlibabaMandant Open(AccessType accessType)
        {
            IAlibabaMandant mandant = _mandantFactory();
            mandant.Login(_path, accessType, null);
            _opened.Add(mandant);
            return mandant;
        }

        public void Dispose()
        {
            foreach (IAlibabaMandant mandant in _opened)
            {
                try
                {
                    if (mandant.Opened)
                        mandant.Logout();
                }
                catch (Exception ex)
                {
                    TzTypesSettings.LogException("SesamSource.Dispose", ex);
                }
            }
            _opened.Clear();
        }
    }
}
