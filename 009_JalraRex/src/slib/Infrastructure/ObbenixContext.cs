/*
 * Maps the accounting entities to SQL Server tables through EF Core and keeps one database
 * transaction per context instance. OnModelCreating sets the table names, keys, relationships and
 * datetime columns, and defines Bank as a read-only projection over bank accounts and their ledger
 * accounts. The transaction sits in a private field shared by the transaction methods. Callers
 * start it with BeginTransactionAsync or hand one in with SetTransaction, then end it with
 * CommitTransactionAsync (save, then commit) or RollbackTransaction. Both end paths dispose the
 * transaction and clear the field, so the next Begin opens a fresh one.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Infrastructure.Model;


namespace Obbenix.Core.Infrastructure
{
    public class ObbenixContext : DbContext
    {
        /// <summary>
        /// Holds the open transaction, or null when there is none; the commit and rollback methods
        /// own its disposal and reset it to null.
        /// </summary>
        private IDbContextTransaction _currentTransaction;


        public ObbenixContext(DbContextOptions<ObbenixContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// The null! initializer only silences nullable warnings; the DbContext base constructor
        /// assigns the DbSet properties.
        /// </summary>
        public DbSet<Client> Clients { get; set; } = null!;
        public DbSet<IsDefault> IsDefault { get; set; } = null!;
        public DbSet<DBInfo> DBInfo { get; set; } = null!;

        public DbSet<FiscalYear> FiscalYears { get; set; }
        public DbSet<File> Files { get; set; }
        public DbSet<CamtReport> CamtReports { get; set; } = null!;
        public DbSet<Account> Accounts { get; set; } = null!;
        public DbSet<Currency> Currencies { get; set; } = null!;
        public DbSet<CurrencyRate> CurrencyRates { get; set; } = null!;
        public DbSet<Balance> Balances { get; set; } = null!;
        public DbSet<BankAccount> BankAccounts { get; set; } = null!;
        public DbSet<BankConnectionSettings> BankConnectionSettings { get; set; } = null!;
        public DbSet<Bank> Banks { get; set; } = null!;
        public DbSet<Transaction> Transactions { get; set; } = null!;
        public DbSet<Posting> Postings { get; set; } = null!;
        public DbSet<Party> Parties { get; set; } = null!;
        public DbSet<Paymethod> Paymethods { get; set; } = null!;
        public DbSet<Invoice> Invoices { get; set; } = null!;
        public DbSet<InvoiceBalance> InvoiceBalances { get; set; } = null!;

        public DbSet<Payment> Payments { get; set; } = null!;
        public DbSet<PaymentOrder> PaymentOrders { get; set; } = null!;
        public DbSet<PaymentOrderDetail> PaymentOrderDetails { get; set; } = null!;
        public DbSet<PaymentOrderTransaction> PaymentOrderTransactions { get; set; } = null!;
        public DbSet<PaymentOrderInvoice> PaymentOrderInvoices { get; set; } = null!;

        public DbSet<CoaTreeView> CoaTreeViews { get; set; } = null!;
        public DbSet<Coa> Coas { get; set; } = null!;
        public DbSet<VatPeriod> VatPeriods { get; set; } = null!;
        public DbSet<VatRate> VatRates { get; set; } = null!;
        public DbSet<Vat> Vats { get; set; } = null!;
        public DbSet<PayTerm> PayTerms { get; set; } = null!;
        public DbSet<PayTermDetail> PayTermDetails { get; set; } = null!;

        public DbSet<Report> Reports { get; set; } = null!;
        public DbSet<ReportBody> ReportBody { get; set; } = null!;

        public DbSet<StandingOrder> StandingOrders { get; set; } = null!;

        public DbSet<StandingOrderInvoice> StandingOrderInvoices { get; set; } = null!;

        /// <summary>
        /// ToTable overrides EF's default of naming each table after its DbSet property, so for
        /// example Clients maps to table Client and FiscalYears to FiscalYear.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<FiscalYear>(e =>
            {
                e.ToTable("FiscalYear");
                // The datetime type accepts only dates from 1753 onwards, so DateTime.MinValue or
                // an unset date cannot be stored in these columns.
                e.Property(f => f.DateFrom).HasColumnType("datetime");
                e.Property(f => f.DateUntil).HasColumnType("datetime");
                e.Property(f => f.DocdateFrom).HasColumnType("datetime");
                e.Property(f => f.DocdateUntil).HasColumnType("datetime");
                e.Property(f => f.defValuationDate).HasColumnType("datetime");
                e.Property(f => f.ModifyDate).HasColumnType("datetime");              
            });

            modelBuilder.Entity<CamtReport>().ToTable("CamtReport");
            modelBuilder.Entity<File>().ToTable("Files");

            modelBuilder.Entity<IsDefault>(e =>
            {
                e.ToTable("IsDefault");
                // Both relationships are one-to-one with the foreign key on IsDefault, so EF
                // treats DefCurrencyFID and ClientFID as unique: each currency and each client can
                // appear in at most one IsDefault row.
                e.HasKey(d => d.DefaultID);
                e.HasOne(d => d.DefaultCurrency).WithOne().HasForeignKey<IsDefault>(d => d.DefCurrencyFID);
                e.HasOne(d => d.Client).WithOne().HasForeignKey<IsDefault>(d=>d.ClientFID);
            });
            modelBuilder.Entity<Client>(e => { e.ToTable("Client").HasKey(c => c.ClientID); });

            modelBuilder.Entity<Account>(e =>
            {
                e.ToTable("Account");
                e.HasOne(a => a.Currency).WithMany().HasForeignKey(a => a.CurrencyFID);
            });

            // Calls to Entity<Account> add up on the same builder, so this block extends the
            // currency relationship set above rather than replacing it.
            modelBuilder.Entity<Account>(e =>
            {
                 e.ToTable("Account");

                 e.HasOne(a => a.Vat)
                     .WithMany()
                     .HasForeignKey(a => a.VatFID);

                 // One-to-one with the foreign key on Account: each account points to at most one
                 // chart-of-accounts tree node, and that node's Account navigation leads back to
                 // it.
                 e.HasOne(a => a.CoaTreeView)
                     .WithOne(c => c.Account)
                     .HasForeignKey<Account>(a => a.CoaTreeViewFID);
            });

            modelBuilder.Entity<Currency>(e => { e.ToTable("Currency"); });

            modelBuilder.Entity<CurrencyRate>(e =>
            {
                e.ToTable("CurrencyRate");
                e.HasOne(cr => cr.Currency).WithMany().HasForeignKey(cr => cr.CurrencyFID);
            });

            modelBuilder.Entity<Coa>(e => { e.ToTable("Coa"); });

            modelBuilder.Entity<CoaTreeView>(e =>
            {
                // Many nodes in the tree can point to the same Coa entry through coaFID, and
                // Coa.CoaTreeViews collects them.
                e.ToTable("CoaTreeView").HasOne(c => c.Coa).WithMany(c => c.CoaTreeViews)
                    .HasForeignKey(c => c.coaFID);
            });
            
            modelBuilder.Entity<VatPeriod>(e =>
            {
                e.ToTable("VatPeriod");
            });
            modelBuilder.Entity<VatRate>(e => { e.ToTable("VatRate"); });
            modelBuilder.Entity<Vat>(e => { e.ToTable("Vat").HasKey(v => v.vatID); });

            modelBuilder.Entity<PayTerm>(e =>
            {
                // The PayTerm to PayTermDetails relationship is configured only here, from the
                // parent side, so the PayTermDetail block below sets just its table and key.
                e.ToTable("PayTerm").HasMany(p => p.PayTermDetails)
                    .WithOne(pd => pd.PayTerm)
                    .HasForeignKey(pd => pd.PayTermFID);
                e.HasKey(p => p.PayTermID);
            });

            modelBuilder.Entity<PayTermDetail>(e =>
            {
                e.ToTable("PayTermDetail");
                e.HasKey(p => p.PayTermDetailID);
            });

            modelBuilder.Entity<Balance>().ToTable("Balance");

            modelBuilder.Entity<BankAccount>(e => { e.ToTable("BankAccount"); });

            // Bankkonten mit Konto, Währung und Leitwährung des Mandanten (nur lesen)
            modelBuilder.Entity<Bank>(e =>
            {
                // Keyless entities are never change-tracked and cannot be inserted or updated, so
                // Banks is read-only.
                e.HasNoKey();
                // EF inlines this LINQ query as SQL whenever Banks is queried; the inner join
                // leaves out any bank account whose AccountFID matches no account.
                e.ToQuery(() =>
                    from ba in BankAccounts
                    join a in Accounts on ba.AccountFID equals a.AccountID
                    select new Bank
                    {
                        BankID = ba.BankAccountID,
                        ClientFID = ba.ClientFID,
                        Name = ba.Name,
                        LedgerNo = ba.AccountNum,
                        IBAN = ba.Iban,
                        AltIBAN = ba.AltIban,
                        CurCode = a.Currency.IsoCode,
                        AccountCode = a.CoaTreeView.code,
                        IsKeyCurrency = IsDefault.Any(d => d.ClientFID == ba.ClientFID && d.DefCurrencyFID == a.CurrencyFID)
                    });
            });
            
           

            modelBuilder.Entity<Transaction>(e =>
            {
                // When the property still holds the CLR default DateTime on insert, EF omits it
                // and SQL Server fills in getdate(); this also keeps the datetime range limit from
                // being hit by DateTime.MinValue.
                e.Property(t => t.DocDate).HasColumnType("datetime")
                    .HasDefaultValueSql("getdate()");
                e.Property(t => t.ModifyDate).HasColumnType("datetime")
                    .HasDefaultValueSql("getdate()");
                e.Property(t => t.CreationDate).HasColumnType("datetime")
                    .HasDefaultValueSql("getdate()");

                e.ToTable("Transaction").HasKey(t => t.TransactionID);
                // Each transaction belongs to one fiscal year, and FiscalYear.Transactions is the
                // inverse collection.
                e.HasOne(t => t.FiscalYear).WithMany(f => f.Transactions)
                    .HasForeignKey(t => t.FiscalYearFID);
            });

            modelBuilder.Entity<Posting>(e =>
            {
                e.ToTable("Posting");
                // Posting has several separate relationships, and each one is bound to its own
                // foreign key column, so EF does not have to infer which navigation goes with
                // which column.
                e.HasOne(p => p.Account).WithMany().HasForeignKey(p => p.AccountFID);
                e.HasOne(p => p.ContraAccount).WithMany().HasForeignKey(p => p.ContraAccountFID);
                e.HasOne(p => p.CostCenter).WithMany().HasForeignKey(p => p.CostCenterFID);
                e.HasOne(p => p.VatAccount).WithMany().HasForeignKey(p => p.VatAccountFID);
                e.HasOne(p => p.Vat).WithMany().HasForeignKey(p => p.VatFID);
                e.HasOne(p => p.Transaction).WithMany(t=>t.Postings).HasForeignKey(p => p.TransactionFID);
                // The invoice link is optional: deleting an invoice sets InvoiceFID to null on its
                // postings, and the postings themselves are kept.
                e.HasOne(p => p.Invoice).WithMany().HasForeignKey(p => p.InvoiceFID).IsRequired(false).OnDelete(DeleteBehavior.SetNull);
            });

            modelBuilder.Entity<Party>(e => { e.ToTable("Party").HasKey(p => p.PartyID); });

            modelBuilder.Entity<Paymethod>(e =>
            {
                e.ToTable("Paymethod").HasKey(p => p.PayMethodID);
                e.HasOne(p => p.Account).WithMany().HasForeignKey(p => p.AccountFID);
            });

            modelBuilder.Entity<Invoice>(e =>
            {
                e.Property(i => i.InvoiceDate).HasColumnType("datetime");
                e.Property(i => i.DueDate).HasColumnType("datetime");
                e.Property(i => i.ModifyDate).HasColumnType("datetime");
                e.ToTable("Invoice");
                e.HasOne(i => i.Party).WithMany().HasForeignKey(i => i.PartyFID);
                // Transaction is the dependent side here, and its own key TransactionID serves as
                // the foreign key to Invoice, so the two rows are paired by equal key values.
                e.HasOne(i => i.Transaction).WithOne().HasForeignKey<Transaction>(t=>t.TransactionID);
                e.HasOne(i => i.PayTerm).WithMany().HasForeignKey(i => i.PayTermFID);
                e.HasOne(i =>i.Paymethod).WithMany().HasForeignKey(i=>i.PayMethodFID);
            });

            modelBuilder.Entity<InvoiceBalance>(e => { e.ToTable("InvoiceBalance"); });

            modelBuilder.Entity<Payment>(e => { e.ToTable("Payment").HasKey(p => p.PaymentID); });

            modelBuilder.Entity<PaymentOrder>(e =>
            {
                e.ToTable("PaymentOrder");
                // Payment orders form a chain of single links. An order belongs to a fiscal year,
                // a detail to an order, an order transaction to a detail and an order invoice to
                // an order transaction. None of the links declares an inverse collection.
                e.HasOne(p => p.FiscalYear).WithMany().HasForeignKey(p => p.FiscalYearFID);
                e.Property(po => po.CreationDate).HasColumnType("datetime");
            });

            modelBuilder.Entity<PaymentOrderDetail>(e =>
                {
                    e.ToTable("PaymentOrderDetail");
                    e.HasOne(p => p.PaymentOrder).WithMany().HasForeignKey(p => p.PaymentOrderFID);
                });

            modelBuilder.Entity<PaymentOrderTransaction>(e =>
            {
                e.ToTable("PaymentOrderTransaction");
                e.HasOne(p => p.PaymentOrderDetail).WithMany().HasForeignKey(p => p.PaymentOrderDetailFID);
            });

            modelBuilder.Entity<PaymentOrderInvoice>(e =>
            {
                e.ToTable("PaymentOrderInvoice");
                e.HasOne(p => p.PaymentOrderTransaction).WithMany().HasForeignKey(p => p.PaymentOrderTransactionFID);
            });

            modelBuilder.Entity<Report>(e => { e.ToTable("Report"); });

            modelBuilder.Entity<ReportBody>(e => { e.ToTable("ReportBody"); });

            modelBuilder.Entity<StandingOrder>(e =>
            {
                e.ToTable("StandingOrder");
                e.HasOne(a => a.Currency).WithMany().HasForeignKey(a => a.CurrencyFID);
            });

            modelBuilder.Entity<StandingOrderInvoice>(e =>
            {
                e.ToTable("StandingOrderInvoice");
                e.HasOne(s => s.Invoice).WithMany().HasForeignKey(s => s.InvoiceFID);
                // StandingOrderInvoice links one invoice to one standing order;
                // StandingOrder.StandingOrderInvoices lists the links from the order side.
                e.HasOne(s => s.StandingOrder).WithMany(s => s.StandingOrderInvoices)
                    .HasForeignKey(s => s.StandingOrderFID);
            });
        }

        /// <summary>
        /// Replaces the field as is, without disposing any transaction held before. The later
        /// commit or rollback then commits and disposes the adopted transaction, so ownership
        /// passes to this context. While it is set, BeginTransactionAsync does nothing.
        /// </summary>
        public void SetTransaction(IDbContextTransaction transaction)
        {
            _currentTransaction = transaction;
        }

        public async Task BeginTransactionAsync()
        {
            // A nested Begin joins the transaction already open; there is no nesting count, so the
            // first Commit or Rollback ends it for every caller.
            if (_currentTransaction != null)
            {
                return;
            }

            // ConfigureAwait(false) resumes without the captured synchronization context.
            _currentTransaction = await Database.BeginTransactionAsync().ConfigureAwait(false);
        }

        public async Task CommitTransactionAsync()
        {
            try
            {
                // Saving first puts the pending changes inside the open transaction. With no
                // transaction open, SaveChangesAsync still writes the changes, and the
                // null-conditional commit below is skipped.
                await SaveChangesAsync().ConfigureAwait(false);

                _currentTransaction?.Commit();
            }
            catch
            {
                // The rollback disposes the transaction and clears the field before the exception
                // is rethrown with its original stack, so the finally block below then finds null.
                RollbackTransaction();
                throw;
            }
            finally
            {
                // After a successful commit this releases the transaction and clears the field, so
                // the next BeginTransactionAsync opens a new one.
                if (_currentTransaction != null)
                {
                    _currentTransaction.Dispose();
                    _currentTransaction = null;
                }
            }
        }

        /// <summary>
        /// Does nothing when no transaction is open; the finally block disposes and clears the
        /// transaction even if Rollback throws.
        /// </summary>
        public void RollbackTransaction()
        {   
            try
            {
                _currentTransaction?.Rollback();
            }
            finally
            {
                if (_currentTransaction != null)
                {
                    _currentTransaction.Dispose();
                    _currentTransaction = null;
                }
            }
        }
    }
}
