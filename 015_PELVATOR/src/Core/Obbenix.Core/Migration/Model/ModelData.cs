/*
 * Mutable container for one whole migration data set. No property is initialised, so each starts
 * null and readers must allow for that. ModelValidator reads only Coas and Invoices: it requires
 * the source Coas to be non-empty and accepts null on the target side.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model.Budgets;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Model.Transactions;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Model
{
    public class ModelData
    {
        public Client Client { get; set; }
        public FiscalYear FiscalYear { get; set; }
        public IEnumerable<VatPeriod> VatPeriods { get; set; }
        public IEnumerable<Currency> Currencies { get; set; }
        public IEnumerable<Language> Languages { get; set; }
        public IEnumerable<Country> Countries { get; set; }
        public IEnumerable<NumRange> NumRanges { get; set; }
        public IEnumerable<Bank> Banks { get; set; }
        public IEnumerable<PayTerm> PayTerms { get; set; }
        public IEnumerable<Coa> Coas { get; set; }
        public IEnumerable<AccountArea> AccountAreas { get; set; }
        public IEnumerable<CostCenter> CostCenters { get; set; }
        public IEnumerable<Budget> Budgets { get; set; }
        public IEnumerable<BankAccount> BankAccounts { get; set; }
        public IEnumerable<Party> Parties { get; set; }

        /// <summary>
        /// During validation, invoices with PersonRole 2 and 3 are checked as separate groups;
        /// invoices with any other PersonRole are not compared.
        /// </summary>
        public IEnumerable<Transaction> Transactions { get; set; }
        public IEnumerable<Invoice> Invoices { get; set; }
        public IEnumerable<Payment> Payments { get; set; }
        public IEnumerable<PaymentRun> PaymentRuns { get; set; }
    }
}
