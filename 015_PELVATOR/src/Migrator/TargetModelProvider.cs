/*
 * Builds the migration target model from a client query manager. It first loads the
 * chart-of-accounts tree and maps the master chart's tree items into model Coa items, sharing one
 * model account-area object per source area. It then loads invoices and converts every invoice
 * that has a free invoice number. Cancellation is checked after each load. If there is no master
 * chart, an error is shown through the view and the model carries a single null Coa.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Transactions;
using Obbenix.Core.Migration.Validation;
using DradaVel;
using IxtaVik;
using Model = Obbenix.Core.Migration.Model;
using AccountArea = DradaVel.AccountArea;
using Invoice = Obbenix.Core.Migration.Model.Transactions.Invoice;
using Account = Obbenix.Core.Migration.Model.Coas.Account;

namespace PelvaTor.Features.Migration
{
    /// <summary>
    /// Keeps no state between calls beyond the two injected collaborators, so each GetModel call
    /// loads the chart and the invoices again.
    /// </summary>
    public class TargetModelProvider : ITargetModelProvider
    {
        /// <summary>
        /// Supplies both the COA tree and the invoice list; each Load call runs before the matching
        /// collection is read.
        /// </summary>
        private readonly IClientQueryManager _netClient;
        /// <summary>
        /// Used here only to report that no master chart was found.
        /// </summary>
        private readonly IView _view;

        public TargetModelProvider(IClientQueryManager netClient, IView view)
        {
            _netClient = netClient;
            _view = view;
        }

        /// <summary>
        /// The chart is built before the invoices. When GetCOA returns null, Coas is a one-element
        /// array holding null rather than an empty array, and the invoices are still loaded.
        /// </summary>
        public ModelData GetModel(CancellationToken cancellationToken)
        {
            Coa coa = GetCOA(cancellationToken);
            IEnumerable<Invoice> invoices = GetInvoices(cancellationToken);

            return new ModelData {
                Coas = new Coa[] { coa },
                Invoices = invoices
            };
        }

        private IEnumerable<Invoice> GetInvoices(CancellationToken cancellationToken)
        {
            // The load result is passed to ThrowExceptionIfError before the token is checked, so a
            // cancellation is only seen after the load has returned.
            IxtaVik.ErrorExtension.ThrowExceptionIfError(_netClient.LoadInvoices());
            cancellationToken.ThrowIfCancellationRequested();

            var netInvoices = new List<Invoice>();
            foreach (DradaVel.Invoice netInvoice in _netClient.Invoices)
            {
                // Entries with a null, empty or whitespace free number are dropped. For example,
                // of three loaded invoices with one blank number, two are returned.
                if(string.IsNullOrWhiteSpace(netInvoice.FreeInvoiceNum))
                {
                    continue;
                }

                Invoice invoice = new Invoice(netInvoice.FreeInvoiceNum, netInvoice.PayslipCode, netInvoice.Text,
                    netInvoice.PersonRoleFID, netInvoice.InvoiceDate, netInvoice.DueDate, netInvoice.TotalAmount,
                    netInvoice.TotalAmountFC, netInvoice.ExchangeRate, netInvoice.Balance, netInvoice.BalanceFC,
                    netInvoice.NoReminders, netInvoice.ReminderLevel, netInvoice.IsAuthorized);

                netInvoices.Add(invoice);
            }

            return netInvoices;
        }

        /// <summary>
        /// Only the first COA flagged IsMaster is converted; any other charts are ignored.
        /// </summary>
        private Coa GetCOA(CancellationToken cancellationToken)
        {
            IxtaVik.ErrorExtension.ThrowExceptionIfError(_netClient.LoadCOATree());
            cancellationToken.ThrowIfCancellationRequested();
            // Keyed by source area, so every tree item in the same area gets the same model
            // AccountArea instance; the cache lives only for this call.
            Dictionary<AccountArea, Model.Coas.AccountArea> areaCache = new Dictionary<AccountArea, Model.Coas.AccountArea>();
            var masterCoa = _netClient.COAs.FirstOrDefault((COA c) => c.IsMaster);
            if (masterCoa == null)
            {
                _view.ShowError(TzLocalization.Localize("ID_SAGE_VALIDATOR"), TzLocalization.Localize("ID_SAGE_VALIDATOR_TARGET_NO_MASTER_COA"), null);
                return null;
            }

            // The Select is deferred, so top-level items are mapped only when the Coa or its
            // caller enumerates them. The year comes from the chart's coaYear field as a DateTime.
            return new Coa(masterCoa.Name, masterCoa.IsMaster, masterCoa[TzCOAFilter.coaYear].DateTimeValue, masterCoa.TreeItems.Select(i => Map(i, GetAccountArea(i.accArea, areaCache))));
        }

        /// <summary>
        /// The first item seen in an area creates the model area from Name and BalanceOrNominal.
        /// Later items in the same area get that stored instance back.
        /// </summary>
        private static Model.Coas.AccountArea GetAccountArea(AccountArea accountArea, IDictionary<AccountArea, Model.Coas.AccountArea> areaCache)
        {
            if(!areaCache.TryGetValue(accountArea, out var area))
            {
                area = new Model.Coas.AccountArea(accountArea.Name, accountArea.BalanceOrNominal);
                areaCache.Add(accountArea, area);
            }

            return area;
        }

        private static CoaItem Map(COATreeView coaTreeView, Model.Coas.AccountArea accountArea)
        {
            var coaItemInfo = new CoaItemInfo(coaTreeView.Code, coaTreeView.Name, coaTreeView.Name2,
                coaTreeView.Name2Usage, coaTreeView.PageBefore, coaTreeView.LinesBefore, coaTreeView.IsInvisible,
                coaTreeView.NoAccBalance, coaTreeView.Remarks, coaTreeView.IsCredit, accountArea);

            // The raw Type value is cast to TzTreeItemType. Any value not listed below ends in the
            // default branch and throws.
            switch ((TzTreeItemType)coaTreeView.Type)
            {
                case TzTreeItemType.eAccountMirror:
                    // Mirror, copy and plain account items all build their Account through
                    // CreateAccount, so each needs a linked account record.
                    return new CoaAccountMirror(coaItemInfo, CreateAccount(coaTreeView));
                case TzTreeItemType.eAccountCopy:
                    return new CoaAccountCopy(coaItemInfo, CreateAccount(coaTreeView));
                case TzTreeItemType.eAccount:
                    return new CoaAccount(coaItemInfo, CreateAccount(coaTreeView));
                case TzTreeItemType.eGroup:
                    // Children are mapped recursively with the group's own area, not their own
                    // accArea. ToList makes the whole subtree mapped eagerly at this point.
                    return new CoaGroup(coaItemInfo, coaTreeView.Nodes.Select(c => Map(c, accountArea)).ToList());
                case TzTreeItemType.eComment:
                    return new CoaComment(coaItemInfo);
                case TzTreeItemType.eCounter:
                    // Counters are built with null as their second argument.
                    return new CoaCounter(coaItemInfo, null);
                case TzTreeItemType.eResult:
                    return new CoaResult(coaItemInfo);
                default:
                    throw new System.Exception($"Unknow COA Item type:{coaTreeView.Type}");
            }
        }

        /// <summary>
        /// Most values come from the linked account record, but Name2 and Name2Usage are taken from
        /// the tree item itself.
        /// </summary>
        private static Account CreateAccount(COATreeView coaTreeView)
        {
            return new Account(coaTreeView.account.Code, coaTreeView.account.Name, coaTreeView.Name2, coaTreeView.Name2Usage, coaTreeView.account.AccTypeFID, coaTreeView.account.IsMoneyAcc, coaTreeView.account.NoAccDetails, coaTreeView.account.IsCcRequired, coaTreeView.account.NoZeroPrint, coaTreeView.account.NoDirectPosting, coaTreeView.account.StartingBalance, coaTreeView.account.StartingBalanceFC, coaTreeView.account.Balance, coaTreeView.account.BalanceFC, coaTreeView.account.NoAccBalance);
        }
    }
}
