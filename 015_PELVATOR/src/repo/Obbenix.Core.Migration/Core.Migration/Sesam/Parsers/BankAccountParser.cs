/*
 * Builds the migration's bank accounts from the Sesam mandant's bank rows and indexes them by bank
 * number and by ledger account. Parse reads each row, maps its numeric Sesam type, swaps in
 * QR-IBAN data when a QR participant id is present, resolves the ledger account through the
 * chart-of-accounts parser and the bank through the bank parser, then stores the result. The Get
 * methods and GetBankAccounts only see accounts added by an earlier Parse call.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using LORRADEX;

using IxtaVik;

using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class BankAccountParser : IBankAccountParser, ISesamDataParser
    {
        // Import step          : Mandant.GetBanks
        // Transform step       : BankAccountParser(IBankParser bankParser, ICoaParser coaParser)
        // Alibaba (Sesam) Link : Mandant.GetBanks()
        // Where it ends up     : BankAccount.Account, BankAccount.Bank

        private readonly IAlibabaMandant _mandant;

        private IBankParser _bankParser;

        private ICoaParser _coaParser;

        private IDictionary<string, BankAccount> _bankAccountsByName = new Dictionary<string, BankAccount>();

        private IDictionary<Model.Coas.Account, BankAccount> _bankAccountsByAccount = new Dictionary<Model.Coas.Account, BankAccount>();

        /// <summary>
        /// Keys are Sesam Bank.Typ values; types 0 and 3 both become BankAccount, and any other
        /// value makes Parse throw for that row.
        /// </summary>
        private readonly IDictionary<int, TzBankAccountType> _sesamToObbenixBankAccTypes = new Dictionary<int, TzBankAccountType>()
        {               // Vergleich Sesam und Obbenix:
            { 0, TzBankAccountType.BankAccount },       // Bank-Konto             = Finanzbuchhaltungs-Konto
            { 1, TzBankAccountType.Cash },              // Kasse                  = Kassa
            { 2, TzBankAccountType.CreditCard },        // Kreditkarte            = Kredit
            { 3, TzBankAccountType.BankAccount },       // Bank-Konto OP Inhalt 0
        };

        public BankAccountParser(IAlibabaMandant mandant, IBankParser bankParser, ICoaParser coaParser)
        {
            _mandant = mandant;

            _coaParser = coaParser;
            _bankParser = bankParser;
        }

        /// <summary>
        /// Returns null for a blank name or for a bank number that Parse did not add; the match is
        /// exact, since the dictionary uses the default string comparer.
        /// </summary>
        public BankAccount Get(string name) => string.IsNullOrWhiteSpace(name) ? null : _bankAccountsByName.TryGetValue(name, out BankAccount value) ? value : null;

        /// <summary>
        /// Returns null when no parsed bank account was linked to this ledger account.
        /// </summary>
        public BankAccount Get(Model.Coas.Account account)
        {
            _ = _bankAccountsByAccount.TryGetValue(account, out BankAccount bankAccount);
            return bankAccount;
        }

        public void Parse(CancellationToken cancellationToken)
        {
            foreach (IAlibabaBank alibabaBank in _mandant.GetBanks())
            {
                string bankAccNr = alibabaBank.BankNr;
                int sesamBankAccType = alibabaBank.Typ;

                if (!_sesamToObbenixBankAccTypes.TryGetValue(sesamBankAccType, out TzBankAccountType bankAccountType))
                {
                    throw new Exception($"Unknown Bank.Typ bankNr:{bankAccNr}, typ:{sesamBankAccType}");
                }

                string bankId = alibabaBank.BankId;
                string accountNr = alibabaBank.KontoNr;
                string banknr = alibabaBank.BankKonto;
                string iban = alibabaBank.iban;

                string qriAccountId;
                string bankAcc = alibabaBank.BankNr;
                // Qr IBAN/ ESR teilnehmer nummer
                string qriId = alibabaBank.QRIID;                 // Format xxxxx

                // IBAN der ESR-Konto / QR IBAN. Gleiche Länge/Struktur wie IBAN
                string qriIban = alibabaBank.QRIBAN;

                // With a QR participant id, the plain IBAN is kept as qriAccountId, the QR-IBAN
                // takes its place, and the bank is looked up by that id instead of BankId; for
                // example, a row with a non-blank QRIID ends up with iban set to QRIBAN and
                // qriAccountId set to the former iban.
                if (!string.IsNullOrWhiteSpace(qriId))
                {
                    qriAccountId = iban;

                    iban = qriIban;
                    bankId = qriId;
                }
                else
                {
                    qriAccountId = string.Empty;
                }

                decimal creditLimit = alibabaBank.KreditLimite;

                // The result may be null; such a bank account is still stored by name but left out
                // of the ledger-account index.
                Model.Coas.Account account = _coaParser.GetAccount(accountNr, false);
                 
                Bank bank = _bankParser.GetByCode(bankId);

                BankAccount bankAccount = new (bankAcc, (int)bankAccountType, banknr, iban, qriAccountId, creditLimit, account, bank);

                // Add throws on a second row with the same BankNr, which stops the whole parse.
                _bankAccountsByName.Add(bankAcc, bankAccount);

                if (account != null)
                {
                    // The indexer lets a later bank account that shares the same ledger account
                    // replace an earlier one.
                    _bankAccountsByAccount[account] = bankAccount;
                }
            }
        }

        /// <summary>
        /// Returns the live value view of the name index, so it reflects any later Parse call.
        /// </summary>
        public IEnumerable<BankAccount> GetBankAccounts() => _bankAccountsByName.Values;
    }
}
