/*
 * Maps the accounting model's entity types (fiscal years, accounts, postings, invoices, payment
 * orders, VAT and payment terms) to database tables through Entity Framework Core, and holds at
 * most one database transaction for the whole context. OnModelCreating runs when EF Core builds
 * the model and fixes table names, keys, column types and foreign keys. Callers open a transaction
 * with BeginTransactionAsync or hand one in with SetTransaction, then end it with
 * CommitTransactionAsync or RollbackTransaction. Both ending methods dispose the transaction and
 * clear the field, so the next BeginTransactionAsync starts a fresh one.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Data.Model;

namespace Obbenix.Core.Data
{
    public class ObbenixContext : DbContext
    {
        public ObbenixContext(DbContextOptions<ObbenixContext> options) : base(options)
        {

        }

        /// <summary>
        /// Starts signaled, so the first wait on it passes without blocking; it is shared by every
        /// SyncLocker this context hands out.
        /// </summary>
        private readonly AutoResetEvent _eventLocker = new AutoResetEvent(true);

        /// <summary>
        /// Each read builds a new SyncLocker, but all of them wrap the same event, so they
        /// coordinate through one shared handle.
        /// </summary>
        public SyncLocker SyncRoot => new SyncLocker(_eventLocker);


        /// <summary>
        /// The single open transaction, or null when none is open; the begin, commit and rollback
        /// methods all read and clear this one field.
        /// </summary>
        private IDbContextTransaction _currentTransaction;

        public DbSet<Client> Clients { get; set; }

        public DbSet<IsDefault> IsDefault { get; set; }

        public DbSet<DBInfo> DBInfo { get; set; }

        public DbSet<FiscalYear> FiscalYears { get; set; }
        
        public DbSet<File> Files { get; set; }

        public DbSet<CamtReport> CamtReports { get; set; }


        public DbSet<Account> Accounts { get; set; }

        public DbSet<Currency> Currencies { get; set; }

        public DbSet<Balance> Balances { get; set; }

        public DbSet<BankAccount> BankAccounts { get; set; }

        public DbSet<BankConnectionSettings> BankConnectionSettings { get; set; }

        public DbSet<Transaction> Transactions { get; set; }

        public DbSet<Posting> Postings { get; set; }

        public DbSet<Party> Parties { get; set; }

        public DbSet<Invoice> Invoices { get; set; }

        public DbSet<InvoiceBalance> InvoiceBalances { get; set; }


        public DbSet<Payment> Payments { get; set; }

        public DbSet<PaymentOrder> PaymentOrders { get; set; }

        public DbSet<PaymentOrderDetail> PaymentOrderDetails { get; set; }

        public DbSet<PaymentOrderTransaction> PaymentOrderTransactions { get; set; }

        public DbSet<PaymentOrderInvoice> PaymentOrderInvoices { get; set; }


        public DbSet<CoaTreeView> CoaTreeViews { get; set; }

        public DbSet<Coa> Coas { get; set; }

        public DbSet<VatPeriod> VatPeriods { get; set; }

        public DbSet<VatRate> VatRates { get; set; }

        public DbSet<Vat> Vats { get; set; }

        public DbSet<PayTerm> PayTerms { get; set; }

        public DbSet<PayTermDetail> PayTermDetails { get; set; }



        /// <summary>
        /// Entities left out here still get tables by EF Core convention; the calls below override
        /// names, keys, column types and relationships.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<FiscalYear>(
                e =>
                {
                    e.ToTable("FiscalYear");
                    // The SQL Server datetime type stores dates from the year 1753 onward and
                    // rounds times to about 3 ms, which is coarser than a .NET DateTime.
                    e.Property(f => f.DateFrom).HasColumnType("datetime");
                    e.Property(f => f.DateUntil).HasColumnType("datetime");
                    e.Property(f => f.DocdateFrom).HasColumnType("datetime");
                    e.Property(f => f.DocdateUntil).HasColumnType("datetime");
                    e.Property(f => f.defValuationDate).HasColumnType("datetime");
                    e.Property(f => f.ModifyDate).HasColumnType("datetime");
                });

            modelBuilder.Entity<CamtReport>().ToTable("CamtReport");


            modelBuilder.Entity<File>().ToTable("Files");
            
            //Additional DbSet<Entity> need to be mapped to table inside OnModelCreating here
            modelBuilder.Entity<IsDefault>()
                .ToTable("IsDefault")
                .HasKey(d => d.DefaultID); ;

            modelBuilder.Entity<Client>()
                .ToTable("Client")
                .HasKey(c => c.ClientID);

            modelBuilder.Entity<Account>(
                e =>
                {
                    e.ToTable("Account");
                    // WithMany() with no argument gives Currency no collection back to its
                    // accounts; the link exists only from the Account side.
                    e.HasOne(a => a.Currency)
                                       .WithMany()
                                       .HasForeignKey(a => a.CurrencyFID);

                    e.ToTable("Account");
                    e.HasOne(a => a.Vat)
                                       .WithMany()
                                       .HasForeignKey(a => a.VatFID);

                    // This is one-to-one, and the generic HasForeignKey<Account> puts the key
                    // column on Account, so each tree node is linked to at most one account.
                    e.HasOne(a => a.CoaTreeView)
                                       .WithOne(c => c.Account)
                                       .HasForeignKey<Account>(a => a.CoaTreeViewFID);



                });

            modelBuilder.Entity<Currency>()
                .ToTable("Currency");

            modelBuilder.Entity<Coa>(e =>
            {
                e.ToTable("Coa");
            });

            modelBuilder.Entity<CoaTreeView>(e =>
            {
                // Many tree-view rows may point to one Coa through coaFID, and Coa.CoaTreeViews
                // holds them as the inverse collection.
                e.ToTable("CoaTreeView")
                .HasOne(c => c.Coa)
                                   .WithMany(c => c.CoaTreeViews)
                                   .HasForeignKey(c => c.coaFID);
            });

            modelBuilder.Entity<VatPeriod>(e =>
            {
                e.ToTable("VatPeriod");
            });


            modelBuilder.Entity<VatRate>(e =>
            {
                e.ToTable("VatRate");
            });

            modelBuilder.Entity<Vat>(e =>
            {
                e.ToTable("Vat").HasKey(v => v.vatID);
            });

            modelBuilder.Entity<PayTerm>(e =>
            {
                // Configures the same relationship that the WithOne navigation exposes from the
                // detail side, so PayTermDetail needs no separate HasOne call below.
                e.ToTable("PayTerm")
                .HasMany(p => p.PayTermDetails)
                .WithOne(pd => pd.PayTerm)
                .HasForeignKey(pd => pd.PayTermFID);

                e.HasKey(p => p.PayTermID);
            });

            modelBuilder.Entity<PayTermDetail>(e =>
            {
                e.ToTable("PayTermDetail");

                e.HasKey(p => p.PayTermDetailID);
            });


              modelBuilder.Entity<Balance>()
                .ToTable("Balance");

            modelBuilder.Entity<BankAccount>(e =>
            {
                e.ToTable("BankAccount");
            });

            modelBuilder.Entity<Transaction>(
                e =>
                {
                    // With a SQL default, EF Core leaves the column out of the INSERT when the
                    // property still holds default(DateTime), so the database fills in the current
                    // server time instead.
                    e.Property(t => t.DocDate).HasColumnType("datetime").HasDefaultValueSql("getdate()");
                    e.Property(t => t.ModifyDate).HasColumnType("datetime").HasDefaultValueSql("getdate()");
                    e.Property(t => t.CreationDate).HasColumnType("datetime").HasDefaultValueSql("getdate()");
                    e.ToTable("Transaction")
                    .HasKey(t => t.TransactionID);

                    // FiscalYearFID links each transaction to one fiscal year, and
                    // FiscalYear.Transactions holds the inverse collection.
                    e.HasOne(t => t.FiscalYear)
                          .WithMany(f => f.Transactions)
                          .HasForeignKey(t => t.FiscalYearFID);

                });

            modelBuilder.Entity<Posting>(
                e =>
                {
                    e.ToTable("Posting");
                    // Account, ContraAccount and VatAccount each need their own relationship and
                    // foreign key, because all three point to the same Account table.
                    e.HasOne(p => p.Account)
                    .WithMany()
                    .HasForeignKey(p => p.AccountFID);

                    e.HasOne(p => p.ContraAccount)
                    .WithMany()
                    .HasForeignKey(p => p.ContraAccountFID);

                    e.HasOne(p => p.VatAccount)
                    .WithMany()
                    .HasForeignKey(p => p.VatAccountFID);

                    e.HasOne(p => p.Vat)
                    .WithMany()
                    .HasForeignKey(p => p.VatFID);

                    e.HasOne(p => p.Transaction)
                    .WithMany(t => t.Postings)
                    .HasForeignKey(p => p.TransactionFID);

                    // The invoice link is optional, so InvoiceFID may be null. With Restrict,
                    // deleting an invoice does not cascade to its postings; the delete fails while
                    // postings still reference it.
                    e.HasOne(p => p.Invoice)
                    .WithMany()
                    .HasForeignKey(p => p.InvoiceFID)
                    .IsRequired(false)
                    .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity<Party>(e =>
            {
                e.ToTable("Party").HasKey(p => p.PartyID);
            });


            modelBuilder.Entity<Invoice>(e =>
            {
                e.Property(i => i.InvoiceDate).HasColumnType("datetime");
                e.Property(i => i.DueDate).HasColumnType("datetime");
                e.Property(i => i.ModifyDate).HasColumnType("datetime");
                e.ToTable("Invoice");
                e.HasOne(i => i.Party)
                .WithMany()
                .HasForeignKey(i => i.PartyFID);
                e.HasOne(i => i.PayTerm)
                .WithMany()
                .HasForeignKey(i => i.PayTermFID);
            });

            modelBuilder.Entity<InvoiceBalance>(e =>
            {
                e.ToTable("InvoiceBalance");
            });


            modelBuilder.Entity<Payment>(e =>
            {
                e.ToTable("Payment").HasKey(p => p.PaymentID);
            });

            modelBuilder.Entity<PaymentOrder>(e =>
            {
                e.ToTable("PaymentOrder");

                // The PaymentOrder, PaymentOrderDetail, PaymentOrderTransaction and
                // PaymentOrderInvoice mappings form a chain in which each level points to its
                // parent by foreign key, with no collection on the parent side.
                e.HasOne(p => p.FiscalYear)
                .WithMany()
                .HasForeignKey(p => p.FiscalYearFID);

                e.Property(po => po.CreationDate).HasColumnType("datetime");
            });


            modelBuilder.Entity<PaymentOrderDetail>(e =>
            {
                e.ToTable("PaymentOrderDetail");

                e.HasOne(p => p.PaymentOrder)
                .WithMany()
                .HasForeignKey(p => p.PaymentOrderFID);
            });

            modelBuilder.Entity<PaymentOrderTransaction>(e =>
            {
                e.ToTable("PaymentOrderTransaction");

                e.HasOne(p => p.PaymentOrderDetail)
                .WithMany()
                .HasForeignKey(p => p.PaymentOrderDetailFID);
            });

            modelBuilder.Entity<PaymentOrderInvoice>(e =>
            {
                e.ToTable("PaymentOrderInvoice");

                e.HasOne(p => p.PaymentOrderTransaction)
                .WithMany()
                .HasForeignKey(p => p.PaymentOrderTransactionFID);
            });

           
        }

        /// <summary>
        /// Replaces the held transaction reference with the one given, so later commit or rollback
        /// calls act on it; a reference already held is not disposed here.
        /// </summary>
        public void SetTransaction(IDbContextTransaction transaction)
        {
            _currentTransaction = transaction;
        }

        /// <summary>
        /// Returns at once if a transaction is already open, so nested callers share the outer one
        /// instead of opening a second.
        /// </summary>
        public async Task BeginTransactionAsync()
        {
            if (_currentTransaction != null)
            {
                return;
            }

            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            var transaction = await Database.BeginTransactionAsync().ConfigureAwait(false);
            _currentTransaction = transaction;
        }

        /// <summary>
        /// Saves pending changes and commits them as one unit. If no transaction is open, the
        /// changes are still saved and only the commit is skipped.
        /// </summary>
        public async Task CommitTransactionAsync()
        {
            try
            {
                // Saving has to happen before Commit; otherwise changes still tracked in memory
                // would not be part of the committed transaction.
                await SaveChangesAsync().ConfigureAwait(false);

                _currentTransaction?.Commit();
            }
            catch
            {
                // A failure in either saving or committing rolls back and then rethrows the
                // original exception to the caller.
                RollbackTransaction();
                throw;
            }
            finally
            {
                // RollbackTransaction in the catch block has already disposed the transaction and
                // set the field to null, so this check stops a second dispose on the failure path.
                if (_currentTransaction != null)
                {
                    _currentTransaction.Dispose();
                    _currentTransaction = null;
                }
            }
        }

        /// <summary>
        /// Calling this with no open transaction does nothing, so error handlers can call it
        /// without checking state first.
        /// </summary>
        public void RollbackTransaction()
        {
            try
            {
                // The finally block below disposes and clears the field even when Rollback itself
                // throws, so the context is never left holding a broken transaction.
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
