/*
 * Imports payment orders with their nested details, transactions and invoice links from the
 * incoming data set into the database, and exports the same four tables for a client into the
 * outgoing data set. Import walks each order row, remaps its creator, chooses between inserting a
 * new order or overwriting a matching one, then inserts the details, transactions and invoice
 * links under fresh keys inside one savepoint per order. Foreign keys to payment runs and invoices
 * are translated either by local lookups or through mapping tables that PreImport takes from the
 * transaction manager, so PreImport has to run before Import.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

namespace JalraRex
{
    /// <summary>
    /// Manager for the payment order group of tables. It keeps one error protocol per table, the
    /// running counts ProgressManager compares, and the map from incoming order keys to local ones.
    /// </summary>
    internal class TzPaymentOrderManager : TzBaseManager
    {
        /// <summary>
        /// Error protocols for the four tables, created fresh in Init. AddError logs failed orders
        /// in the first one, and ProgressManager reports all four.
        /// </summary>
        private IxtaVik.TzErrorProtocol paymentOrderErrors;
        private IxtaVik.TzErrorProtocol paymentOrderDetailErrors;
        private IxtaVik.TzErrorProtocol paymentOrderTransactionErrors;
        private IxtaVik.TzErrorProtocol paymentOrderInvoiceErrors;

        /// <summary>
        /// Local key of the last order whose savepoint was committed. Init resets it to Guid.Empty,
        /// and a rolled-back order leaves it unchanged.
        /// </summary>
        internal Guid lastpaymentOrderID;

        /// <summary>
        /// Maps each imported order's incoming key to the local key it was stored under. Import
        /// skips rows whose key is already here, and AddElement fills it after each successful
        /// order.
        /// </summary>
        private Hashtable hashPaymentOrders;

        /// <summary>
        /// Mappings taken from the transaction manager in PreImport. When the import is not local
        /// they translate incoming invoice keys and payment run keys into local ones.
        /// </summary>
        private Hashtable hashInvoices;
        private Hashtable hashPaymentRuns;

        /// <summary>
        /// Count and counter of each protocol as last reported by ProgressManager. A new report is
        /// sent only when one of these values differs from the live protocol.
        /// </summary>
        private int paymentOrderErrorsCount;
        private int paymentOrderRowsCount;
        private int paymentOrderDetailErrorsCount;
        private int paymentOrderDetailRowsCount;
        private int paymentOrderTransactionErrorsCount;
        private int paymentOrderTransactionRowsCount;
        private int paymentOrderInvoiceErrorsCount;
        private int paymentOrderInvoiceRowsCount;

        /// <summary>
        /// Identifies PAYMENTORDERS as the table this manager is registered under.
        /// </summary>
        internal override IxtaVik.TzTable TableEnum
        {
            get { return IxtaVik.TzTable.PAYMENTORDERS; }
        }

        /// <summary>
        /// Each incoming table is looked up in DS_IN by name on every access. The result is null
        /// when DS_IN is null or when DataTableCollection has no table of that name. Import and the
        /// GetOrder helpers treat null as an empty table.
        /// </summary>
        internal DataTable dt_PaymentOrder
        {
            get
            {
                if (DS_IN != null)
                {
                    return DS_IN.Tables[IxtaVik.TzTableProvider.Instance.GetTableName(IxtaVik.TzTable.PAYMENTORDERS)];
                }
                else
                    return null;
            }
        }
        internal DataTable dt_PaymentOrderDetail
        {
            get
            {
                if (DS_IN != null)
                {
                    return DS_IN.Tables[IxtaVik.TzTableProvider.Instance.GetTableName(IxtaVik.TzTable.PAYMENTORDERDETAILS)];
                }
                else
                    return null;
            }
        }
        internal DataTable dt_PaymentOrderTransaction
        {
            get
            {
                if (DS_IN != null)
                {
                    return DS_IN.Tables[IxtaVik.TzTableProvider.Instance.GetTableName(IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS)];
                }
                else
                    return null;
            }
        }
        internal DataTable dt_PaymentOrderInvoice
        {
            get
            {
                if (DS_IN != null)
                {
                    return DS_IN.Tables[IxtaVik.TzTableProvider.Instance.GetTableName(IxtaVik.TzTable.PAYMENTORDERINVOICES)];
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Adds this manager's four tables to whatever list the base class returns, with the order
        /// table first.
        /// </summary>
        internal override List<IxtaVik.TzTable> GetTables()
        {
            List<IxtaVik.TzTable> list = base.GetTables();
            list.Add(IxtaVik.TzTable.PAYMENTORDERS);
            list.Add(IxtaVik.TzTable.PAYMENTORDERDETAILS);
            list.Add(IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS);
            list.Add(IxtaVik.TzTable.PAYMENTORDERINVOICES);
            return list;
        }

        /// <summary>
        /// Opens a protocol for each table, giving it the matching incoming table, and only then
        /// runs the base start.
        /// </summary>
        internal override void StartManager()
        {
            StartManagerProtocol(IxtaVik.TzTable.PAYMENTORDERS, dt_PaymentOrder);
            StartManagerProtocol(IxtaVik.TzTable.PAYMENTORDERDETAILS, dt_PaymentOrderDetail);
            StartManagerProtocol(IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS, dt_PaymentOrderTransaction);
            StartManagerProtocol(IxtaVik.TzTable.PAYMENTORDERINVOICES, dt_PaymentOrderInvoice);
            base.StartManager();
        }

        internal override void ProgressManager()
        {
            // Validation errors are moved into the protocol before the comparison, so the count
            // checked next already includes them.
            if (parent.validator != null)
                parent.validator.MoveValidationErrors(paymentOrderErrors);

           // Example: the last report saw Count 2 and counter 5, and now counter is 6. The cached
           // values become 2 and 6 and one report is sent. If neither value changed, no call is
           // made.
           if (paymentOrderErrors.Count != paymentOrderErrorsCount || paymentOrderErrors.counter != paymentOrderRowsCount)
            {
                paymentOrderErrorsCount = paymentOrderErrors.Count;
                paymentOrderRowsCount = paymentOrderErrors.counter;
                ProgressManagerProtocol(paymentOrderErrors);
            }

            if (parent.validator != null)
                parent.validator.MoveValidationErrors(paymentOrderDetailErrors);

            if (paymentOrderDetailErrors.Count != paymentOrderDetailErrorsCount || paymentOrderDetailErrors.counter != paymentOrderDetailRowsCount)
            {
                paymentOrderDetailErrorsCount = paymentOrderDetailErrors.Count;
                paymentOrderDetailRowsCount = paymentOrderDetailErrors.counter;
                ProgressManagerProtocol(paymentOrderDetailErrors);
            }

            if (parent.validator != null)
                parent.validator.MoveValidationErrors(paymentOrderTransactionErrors);

            if (paymentOrderTransactionErrors.Count != paymentOrderTransactionErrorsCount || paymentOrderTransactionErrors.counter != paymentOrderTransactionRowsCount)
            {
                paymentOrderTransactionErrorsCount = paymentOrderTransactionErrors.Count;
                paymentOrderTransactionRowsCount = paymentOrderTransactionErrors.counter;
                ProgressManagerProtocol(paymentOrderTransactionErrors);
            }

            if (parent.validator != null)
                parent.validator.MoveValidationErrors(paymentOrderInvoiceErrors);

            if (paymentOrderInvoiceErrors.Count != paymentOrderInvoiceErrorsCount || paymentOrderInvoiceErrors.counter != paymentOrderInvoiceRowsCount)
            {
                paymentOrderInvoiceErrorsCount = paymentOrderInvoiceErrors.Count;
                paymentOrderInvoiceRowsCount = paymentOrderInvoiceErrors.counter;
                ProgressManagerProtocol(paymentOrderInvoiceErrors);
            }
            // The base progress runs after this manager's four tables have been handled.
            base.ProgressManager();
        }

        internal override void StopManager(IxtaVik.TzCommandError err)
        {
            // The base stop runs first, and then the four table protocols are closed with the same
            // error code.
            base.StopManager(err);
            StopManagerProtocol(IxtaVik.TzTable.PAYMENTORDERS, err);
            StopManagerProtocol(IxtaVik.TzTable.PAYMENTORDERDETAILS, err);
            StopManagerProtocol(IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS, err);
            StopManagerProtocol(IxtaVik.TzTable.PAYMENTORDERINVOICES, err);
        }

        internal override void Init()
        {
            // The base state is initialised before this manager's own fields are reset.
            base.Init();

            lastpaymentOrderID = Guid.Empty;

            period = 10000;

            // New protocols mean the counts from any earlier run are dropped. The cached Count and
            // counter fields are not reset here.
            paymentOrderErrors = new IxtaVik.TzErrorProtocol(IxtaVik.TzTable.PAYMENTORDERS);
            paymentOrderDetailErrors = new IxtaVik.TzErrorProtocol(IxtaVik.TzTable.PAYMENTORDERDETAILS);
            paymentOrderTransactionErrors = new IxtaVik.TzErrorProtocol(IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS);
            paymentOrderInvoiceErrors = new IxtaVik.TzErrorProtocol(IxtaVik.TzTable.PAYMENTORDERINVOICES);

            // Only the order map is recreated. hashInvoices and hashPaymentRuns are replaced later
            // by PreImport.
            hashPaymentOrders = new Hashtable();
        }

        internal override IxtaVik.TzCommandError PreImport()
        {
            // Obtener la hashtable de facturas
            TzBaseManager baseManager = parent.GetManager(IxtaVik.TzTable.TRANSACTIONS);
            // When no transaction manager is registered, both mappings keep their previous values.
            // A null hashInvoices then leads to C_INTRNL below.
            if (baseManager != null)
            {
                // Get the hashtables of the imported invoices and payment runs
                TzTransactionManager transactionManager = (TzTransactionManager)baseManager;
                hashInvoices = transactionManager.hashInvoices;
                hashPaymentRuns = transactionManager.hashPaymentRuns;
            }
            // Only hashInvoices is tested. When it is null, incoming invoice keys cannot be
            // mapped, so the base pre-import is not run and an internal error is returned.
            if (hashInvoices == null)
                return IxtaVik.TzCommandError.C_INTRNL;
            else
                return base.PreImport();
        }

        internal override IxtaVik.TzCommandError Import()
        {
            IxtaVik.TzCommandError err = IxtaVik.TzCommandError.C_NOERR;
            // A missing incoming order table leaves err at C_NOERR, so Import succeeds without
            // doing anything.
            if (dt_PaymentOrder != null)
            {
                foreach (DataRow paymentOrderRow in dt_PaymentOrder.Rows)
                {
                    IxtaVik.TzDataRow row_PaymentOrder = new IxtaVik.TzDataRow(paymentOrderRow);
                    // Orders already in hashPaymentOrders are skipped, so calling Import again
                    // does not insert them twice.
                    if (!hashPaymentOrders.ContainsKey(row_PaymentOrder.Guid))
                    {
                        // Importar las PaymentOrders que NO han sido importadas
                        err = ImportPaymentOrder(row_PaymentOrder);
                        if (err != IxtaVik.TzCommandError.C_NOERR)
                        {
                            // A failed order is logged against its row and the loop goes on with
                            // the next order. Import stops only when AddError itself fails. As a
                            // result it returns C_NOERR unless logging fails.
                            err = AddError(paymentOrderErrors, new IxtaVik.TzErrorItem(err, row_PaymentOrder));
                            if (err != IxtaVik.TzCommandError.C_NOERR) return err;
                        }
                    }
                }
            }

            return err;
        }

        internal override IxtaVik.TzCommandError PostImport()
        {
            // Adds nothing to the base post-import.
            return base.PostImport();
        }

        internal override IxtaVik.TzCommandError Export()
        {
            IxtaVik.TzCommandError err = IxtaVik.TzCommandError.C_NOERR;
            IxtaVik.TzCriteria criteria = null;
            DataTable dataTable = null;

            // Nothing is exported when clientID is -1 or when the table filter does not include
            // PAYMENTORDERS. In that case err stays C_NOERR.
            if (parent.clientID != -1 && parent.TableFilter.Contains(IxtaVik.TzTable.PAYMENTORDERS))
            {
                criteria = new IxtaVik.TzCriteria();
                // eDays limits rows to the current fiscal year. eMandalink compares the date with
                // mandalinkDocDate using the SE operator. Any other export kind leaves the
                // criteria empty, so only the client filter applies.
                switch (parent.ExportKind)
                {
                    case IxtaVik.TzExportKind.eDays:

                        criteria.Add(IxtaVik.TzPaymentOrderFilter.FiscalYearID, IxtaVik.TzSQLOperator.S, parent.fiscalYearID);
                        break;
                    case IxtaVik.TzExportKind.eMandalink:
                        criteria.Add(IxtaVik.TzPaymentOrderFilter.DATE, IxtaVik.TzSQLOperator.SE, parent.mandalinkDocDate);
                        break;
                }

                dataTable = null;
                // dataTable is set back to null before each call so that FindData fills a new
                // table. On the first error Export returns at once, and tables added before that
                // stay in DS_OUT.
                err = parent.FindData(ref dataTable, IxtaVik.TzTable.PAYMENTORDERS, IxtaVik.TzPaymentOrderFrnFilter.F_CLIENT, criteria, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;
                else
                    DS_OUT.Tables.Add(AnonymizeData(dataTable));

                // The same steps repeat for details, transactions and invoice links. Each uses its
                // own filter enum for the fiscal year and date, and its own foreign key filter.
                // Every result goes through AnonymizeData before it is added.
                criteria = new IxtaVik.TzCriteria();
                switch (parent.ExportKind)
                {
                    case IxtaVik.TzExportKind.eDays:

                        criteria.Add(IxtaVik.TzPaymentOrderDetailFrnFilter.FISCALYEAR_CODE, IxtaVik.TzSQLOperator.S, parent.fiscalYearID);
                        break;
                    case IxtaVik.TzExportKind.eMandalink:
                        criteria.Add(IxtaVik.TzPaymentOrderDetailFrnFilter.DATE, IxtaVik.TzSQLOperator.SE, parent.mandalinkDocDate);
                        break;
                }
                dataTable = null;
                err = parent.FindData(ref dataTable, IxtaVik.TzTable.PAYMENTORDERDETAILS, IxtaVik.TzPaymentOrderDetailFrnFilter.ClientFID, criteria, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;
                else
                    DS_OUT.Tables.Add(AnonymizeData(dataTable));

                criteria = new IxtaVik.TzCriteria();
                switch (parent.ExportKind)
                {
                    case IxtaVik.TzExportKind.eDays:

                        criteria.Add(IxtaVik.TzPaymentOrderTransactionFrnFilter.FISCALYEAR_CODE, IxtaVik.TzSQLOperator.S, parent.fiscalYearID);
                        break;
                    case IxtaVik.TzExportKind.eMandalink:
                        criteria.Add(IxtaVik.TzPaymentOrderTransactionFrnFilter.DATE, IxtaVik.TzSQLOperator.SE, parent.mandalinkDocDate);
                        break;
                }
                dataTable = null;
                err = parent.FindData(ref dataTable, IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS, IxtaVik.TzPaymentOrderTransactionFrnFilter.F_PAYMENTORDER, criteria, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;
                else
                    DS_OUT.Tables.Add(AnonymizeData(dataTable));

                criteria = new IxtaVik.TzCriteria();
                switch (parent.ExportKind)
                {
                    case IxtaVik.TzExportKind.eDays:

                        criteria.Add(IxtaVik.TzPaymentOrderInvoiceFrnFilter.FISCALYEAR_CODE, IxtaVik.TzSQLOperator.S, parent.fiscalYearID);
                        break;
                    case IxtaVik.TzExportKind.eMandalink:
                        criteria.Add(IxtaVik.TzPaymentOrderInvoiceFrnFilter.DATE, IxtaVik.TzSQLOperator.SE, parent.mandalinkDocDate);
                        break;
                }
                dataTable = null;
                err = parent.FindData(ref dataTable, IxtaVik.TzTable.PAYMENTORDERINVOICES, IxtaVik.TzPaymentOrderInvoiceFrnFilter.ClientFID, criteria, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;
                else
                    DS_OUT.Tables.Add(AnonymizeData(dataTable));
            }
            return err;
        }

        #region Private Methods

        /// <summary>
        /// Import a payment order from the previous select payment order and all the transactions and invoices assocciate with it
        /// </summary>
        /// <param name="row_PaymentOrder">Data row to insert/update</param>
        private IxtaVik.TzCommandError ImportPaymentOrder(IxtaVik.TzDataRow row_PaymentOrder)
        {
            IxtaVik.TzCommandError err = IxtaVik.TzCommandError.C_NOERR;
            // Savepoint name that groups the order with all its children, so they are committed or
            // rolled back together in finally.
            string point = "paymentOrderPoint";

            // The incoming key is kept for finding child rows in DS_IN and for the order map. A
            // fresh key is prepared in case the order turns out to be new.
            Guid paymentOrderID_Old = row_PaymentOrder.Guid;
            Guid paymentOrderID_New = Guid.NewGuid();

            {
                // For local imports the creator is always set to the current user, with no lookup.
                if (parent.IsLocal)
                {
                    // Since its local the creator is the same
                    row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.F_CREATOR].Value = parent.userID;
                }
                else
                {
                    // Example: a creator of -1, or one that FindID cannot map (thisOwner_CI stays
                    // -1), becomes parent.userID. A creator that FindID can map becomes the local
                    // user key it returns.
                    int owner_CI = row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.F_CREATOR].IntValue;
                    int thisOwner_CI = -1;
                    //Find the creatorID
                    if (owner_CI == -1)
                    {
                        thisOwner_CI = parent.userID;
                    }
                    else
                    {
                        parent.FindID(IxtaVik.TzTable.USERS, owner_CI, ref thisOwner_CI);

                        if (thisOwner_CI == -1)
                        {
                            //Unknown creator set user as admin
                            thisOwner_CI = parent.userID;
                        }
                    }
                    row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.F_CREATOR].Value = thisOwner_CI;
                }
            }

            // Im Schema der Installation hat der Auftrag selbst keinen Zahlungslauf (PaymentOrder ohne paymentRunFID):
            // jede Position (PaymentOrderDetail.paymentRunFID) nennt ihren Lauf, ImportPaymentOrderDetail ordnet ihn zu.
//            // Search paymentRun FID

//            int paymentRunID_Old = row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.PAYMENTRUN_FID].IntValue;
//            int paymentRunID_New = -1;
//            if (parent.FindID(IxtaVik.TzTable.PAYMENTRUNTRANSACTIONS, paymentRunID_Old, ref paymentRunID_New) == true)
//            {
//                row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.PAYMENTRUN_FID].Value = paymentRunID_New;
//            }
//            else
//            {
//                if (parent.IsLocal)
//                {
//                    // The paymentRun should always exist
//                    return IxtaVik.TzCommandError.E_PAYMENTORDER_BAD_PAYMENTRUN;
//                }
//                else
//                {
//                    // In this case is the only way to find the paymentRun
//                    TzTransactionManager transManager = parent.GetManager(IxtaVik.TzTable.TRANSACTIONS) as TzTransactionManager;
//                    if (transManager == null)
//                    {
//                        // Write sql error in Protocol
//                        return IxtaVik.TzCommandError.E_PAYMENTORDER_BAD_PAYMENTRUN;
//                    }

//                    // Findout the paymentRun row in the order
//                    DataRow[] drPaymentOrderDetails = GetOrderDetails(paymentOrderID_Old);
//                    if (drPaymentOrderDetails.Length == 0)
//                    {
//                        // Write sql error in Protocol
//                        return IxtaVik.TzCommandError.E_PAYMENTORDER_BAD_PAYMENTRUN;
//                    }

//                    // Findout the paymentRun FID
//                    object paymentRunFID = drPaymentOrderDetails[0]["paymentRunFID"];

//                    if (!transManager.hashTransactions.ContainsKey(paymentRunFID))
//                    {
//                        // Write sql error in Protocol (means that there are no transactions assocciated with the paymentRun)
//                        return IxtaVik.TzCommandError.E_PAYMENTORDER_BAD_PAYMENTRUN;
//                    }

//                    dbm.Table = IxtaVik.TzTable.TRANSACTIONS;
//                    dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzTransactionFilter.AID;
//                    dbm.Criteria.Add(IxtaVik.TzTransactionFilter.ID, IxtaVik.TzSQLOperator.S, transManager.hashTransactions[paymentRunFID]);

//                    IxtaVik.TzDataTable localPaymentRun;
//                    err = dbm.dbSelect(out localPaymentRun);
//                    if (err != IxtaVik.TzCommandError.C_NOERR)
//                    {
//                        return err;
//                    }
//                    // This case local paymentRun doesn't exist
//                    if (localPaymentRun.Rows.Count == 0)
//                    {
//                        return IxtaVik.TzCommandError.E_PAYMENTORDER_BAD_PAYMENTRUN;
//                    }
//                    row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.PAYMENTRUN_FID].Value = localPaymentRun.Rows[0][IxtaVik.TzTransactionFilter.AID].Value;
//                }
//            }

            // Find the orders
            IxtaVik.TzDataTable dt_CurrOrderDetails = new IxtaVik.TzDataTable(IxtaVik.TzTable.PAYMENTORDERDETAILS);
            // Details are collected by the incoming order key before any key is replaced, because
            // the rows in DS_IN still point to the old keys.
            DataRow[] drRows = GetOrderDetails(paymentOrderID_Old);
            dt_CurrOrderDetails.Clear();
            foreach (DataRow orderdetail in drRows)
            {
                IxtaVik.TzDataRow detailRow = new IxtaVik.TzDataRow(orderdetail);
                dt_CurrOrderDetails.Rows.Add(detailRow);
            }
            // Get the person Role associtated with the paymentOrder to do the security check
            IxtaVik.TzPersonRole personRole;
            // The role decides whether creditor or debitor rights apply to the access check. An
            // order type without a role ends this order's import before any database change.
            err = GetPersonRole(row_PaymentOrder, out personRole);
            if (err != IxtaVik.TzCommandError.C_NOERR) return err;

            // Defaults to inserting a new row. In local mode it switches to Update only when the
            // database already holds an order with the same key for this client.
            IxtaVik.TzCoincidenceAction action = IxtaVik.TzCoincidenceAction.New;
            IxtaVik.TzDataRow _paymentOrder = null;
            if (parent.IsLocal)
            {
                DataTable localOrder = null;
                // The local lookup uses the incoming key itself as the ID criterion. When a row is
                // found, its key becomes paymentOrderID_New.
                err = parent.FindData(ref localOrder, IxtaVik.TzTable.PAYMENTORDERS, IxtaVik.TzPaymentOrderFrnFilter.F_CLIENT,
                    new IxtaVik.TzCriteria(IxtaVik.TzPaymentOrderFilter.ID, IxtaVik.TzSQLOperator.S, paymentOrderID_Old));
                if (localOrder.Rows.Count > 0)
                {
                    _paymentOrder = new IxtaVik.TzDataRow(localOrder.Rows[0]);
                    paymentOrderID_New = _paymentOrder.Guid;
                    action = IxtaVik.TzCoincidenceAction.Update;
                }
            }
            else
            {
                // For non-local imports the action starts as Update, so the block below is always
                // entered. It falls back to New when no matching order is found.
                action = IxtaVik.TzCoincidenceAction.Update;
                if (action == IxtaVik.TzCoincidenceAction.Update || action == IxtaVik.TzCoincidenceAction.Append)
                {
                    // Check if the paymentOrder is already on a local and in a new client
                    if (!parent.IsNewClient)
                    {
                        // A copy of the incoming row goes to FindPaymentOrder, which swaps it for
                        // the matching stored row or for null.
                        _paymentOrder = new IxtaVik.TzDataRow(row_PaymentOrder, false);
                        err = FindPaymentOrder(parent.clientID, ref _paymentOrder);
                        if (err != IxtaVik.TzCommandError.C_NOERR)
                            return err;

                    }
                    // For a new client no lookup runs and _paymentOrder stays null, so the order
                    // is always inserted as new.
                    if (_paymentOrder == null)
                    {
                        action = IxtaVik.TzCoincidenceAction.New;
                    }
                    else
                    {
                        paymentOrderID_New = _paymentOrder.Guid;
                    }
                }
            }

            try
            {
                // All database work below happens inside this savepoint. finally commits it or
                // rolls it back depending on err.
                parent.SavePoint(point);

                switch (action)
                {
                    case IxtaVik.TzCoincidenceAction.New:
                        // To check the security it is detected the table of the paymentOrder
                        if (parent.IsLocal)
                        {
                            // Local imports require INSERT rights in the creditor or debitor
                            // payment area chosen by personRole.
                            if (!TZ_CI.Access(personRole == IxtaVik.TzPersonRole.eCreditor ? IxtaVik.TzAccessArea.CREDITOR_PAYMINT : IxtaVik.TzAccessArea.DEBITOR_PAYMINT, IxtaVik.TzAccessMethod.INSERT))
                                return IxtaVik.TzCommandError.E_ACCESS_DENIED;
                        }
                        // The new key is written into the row before the insert so that the
                        // details can be linked to it.
                        row_PaymentOrder.Guid = paymentOrderID_New;
                        dbm.DataRow = row_PaymentOrder;

                        // Details are imported only after the order insert succeeds. Otherwise err
                        // carries the insert error into finally.
                        err = dbm.dbInsertWithID();
                        if (err == IxtaVik.TzCommandError.C_NOERR)
                        {
                            err = ImportPaymentOrderDetail(paymentOrderID_New, dt_CurrOrderDetails);
                            if (err != IxtaVik.TzCommandError.C_NOERR)
                                return err;
                        }
                        break;
                    case IxtaVik.TzCoincidenceAction.Update:
                        // To check the security it is detected the table of the paymentOrder
                        if (parent.IsLocal)
                        {
                            if (!TZ_CI.Access(personRole == IxtaVik.TzPersonRole.eCreditor ? IxtaVik.TzAccessArea.CREDITOR_PAYMINT : IxtaVik.TzAccessArea.DEBITOR_PAYMINT, IxtaVik.TzAccessMethod.UPDATE))
                                return IxtaVik.TzCommandError.E_ACCESS_DENIED;
                        }

                        // Update replaces the children rather than merging them. Existing invoice
                        // links, transactions and details under the local key are deleted, the
                        // order row is overwritten, and the incoming children are inserted again.
                        err = DeletePaymentOrder(paymentOrderID_New);
                        if (err == IxtaVik.TzCommandError.C_NOERR)
                        {
                            dbm.DataRow = row_PaymentOrder;

                            // All columns except ID are updated. The stored key therefore stays,
                            // and the row is matched by paymentOrderID_New.
                            dbm.UpdFlt = dbm.UpdFlt.All ^ IxtaVik.TzPaymentOrderFilter.ID;

                            dbm.Criteria.Add(IxtaVik.TzPaymentOrderFilter.ID, IxtaVik.TzSQLOperator.S, paymentOrderID_New);
                            err = dbm.dbUpdate();
                            if (err == IxtaVik.TzCommandError.C_NOERR)
                            {
                                //Add nex details & transaction 
                                err = ImportPaymentOrderDetail(paymentOrderID_New, dt_CurrOrderDetails);
                            }
                        }
                        break;
                }
            }
            catch
            {
                // Any exception from the database calls becomes E_DB, which makes finally roll
                // back.
                err = IxtaVik.TzCommandError.E_DB;
            }
            finally
            {
                // The old-to-new mapping is recorded only when everything succeeded. A duplicate
                // old key makes AddElement return E_SYSTEM, which also triggers the rollback.
                if (err == IxtaVik.TzCommandError.C_NOERR)
                    err = AddElement(paymentOrderErrors, hashPaymentOrders, paymentOrderID_Old, paymentOrderID_New);
                if (err != IxtaVik.TzCommandError.C_NOERR)
                    parent.RollbackPoint(point);
                else
                {
                    parent.CommitPoint(point);
                    // Set only after a successful commit, so it always names an order that was
                    // actually stored.
                    lastpaymentOrderID = paymentOrderID_New;
                }
            }
            return err;
        }

        /// <summary>
        /// Import the paymentOrder Detail with al the transactions and invoices
        /// </summary>
        /// <param name="paymentOrderID">PaymentOrder ID to assign it to all paymentorderDetail imported</param>
        /// <param name="dt_CurrOrderDetails">Table with all the payment order details</param>
        private IxtaVik.TzCommandError ImportPaymentOrderDetail(Guid paymentOrderID, IxtaVik.TzDataTable dt_CurrOrderDetails)
        {
            IxtaVik.TzCommandError err;
            // Each detail is inserted under a fresh key, followed by its transactions. The first
            // failure returns at once and leaves the rollback to the caller's savepoint.
            foreach (IxtaVik.TzDataRow row_PaymentOrderDetail in dt_CurrOrderDetails.Rows)
            {
                // Insert new paymentOrder ID
                row_PaymentOrderDetail[IxtaVik.TzPaymentOrderDetailFilter.F_ORDER].Value = paymentOrderID;

                // Search paymentRun AID in the origin database
                Guid paymentRun = row_PaymentOrderDetail[IxtaVik.TzPaymentOrderDetailFilter.F_PAYMENTRUN].GuidValue;
                // In local mode the run is mapped through FindID. Otherwise hashPaymentRuns from
                // PreImport holds the mapping. A run found by neither gives
                // E_PAYMENTORDERDETAIL_BAD_PAYMENTRUN.
                Guid localPaymentRun = Guid.Empty;

                // Search the local paymentRun (if if exist)
                if (parent.IsLocal)
                {
                    if (parent.FindID(IxtaVik.TzTable.PAYMENTRUNS, paymentRun, ref localPaymentRun))
                    {
                        row_PaymentOrderDetail[IxtaVik.TzPaymentOrderDetailFilter.F_PAYMENTRUN].Value = localPaymentRun;
                    }
                    else
                    {
                        return IxtaVik.TzCommandError.E_PAYMENTORDERDETAIL_BAD_PAYMENTRUN;
                    }
                }
                else if (hashPaymentRuns.ContainsKey(paymentRun))
                    row_PaymentOrderDetail[IxtaVik.TzPaymentOrderDetailFilter.F_PAYMENTRUN].Value = hashPaymentRuns[paymentRun];
                else
                    return IxtaVik.TzCommandError.E_PAYMENTORDERDETAIL_BAD_PAYMENTRUN;

                // Find the transactions
                DataRow[] dtOrderTransactions = GetOrderTransactions(row_PaymentOrderDetail.Guid);

                // Set PaymentOrder FISF in the row
                row_PaymentOrderDetail[IxtaVik.TzPaymentOrderDetailFilter.F_ORDER].Value = paymentOrderID;

                // Transactions were fetched above using the detail's old key. Only after that is
                // the key replaced, since the incoming transaction rows refer to the old one.
                Guid paymentOrderDetailID = Guid.NewGuid();
                row_PaymentOrderDetail.Guid = paymentOrderDetailID;
                dbm.DataRow = row_PaymentOrderDetail;

                // The row is inserted with the key set just above, so transactions can reference
                // it right away.
                err = dbm.dbInsertWithID();
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;

                // Import invoices from the particular PaymentOrder with aforesaid FID
                err = ImportPaymentOrderTransactions(paymentOrderDetailID, dtOrderTransactions);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;

                // AddElement with a null map does nothing and returns C_NOERR, so this call leaves
                // the detail protocol unchanged.
                err = AddElement(paymentOrderDetailErrors, null, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;

            }
            return IxtaVik.TzCommandError.C_NOERR;
        }

        /// <summary>
        /// Import the order transactions of the current paymentOrderDetail and import all the invoices
        /// </summary>
        /// <param name="paymentOrderDetailID">PaymentOrderDetail ID to assign it to all paymentOrderTransaction imported</param>
        /// <param name="drPaymentOrderTransactions">Array rows of the transactions of the paymentOrderDetail ID</param>
        private IxtaVik.TzCommandError ImportPaymentOrderTransactions(Guid paymentOrderDetailID, DataRow[] drPaymentOrderTransactions)
        {
            IxtaVik.TzCommandError err;
            // An empty array, for a detail without transactions, simply inserts nothing and
            // returns C_NOERR.
            foreach (DataRow row_PaymentOrderTransaction in drPaymentOrderTransactions)
            {
                IxtaVik.TzDataRow _row_PaymentOrderTransaction = new IxtaVik.TzDataRow(row_PaymentOrderTransaction);
                // Find the invoice information
                DataRow[] dtOrderInvoices = GetOrderInvoices(_row_PaymentOrderTransaction.Guid);

                // Insert the new paymentOrderDetailID
                _row_PaymentOrderTransaction[IxtaVik.TzPaymentOrderTransactionFilter.F_ORDER_DETAIL].Value = paymentOrderDetailID;

                // The invoice links were looked up using the old transaction key before that key
                // is replaced here.
                Guid paymentOrderTransactionID = Guid.NewGuid();
                _row_PaymentOrderTransaction.Guid = paymentOrderTransactionID;
                dbm.DataRow = _row_PaymentOrderTransaction;

                err = dbm.dbInsertWithID();
                if (err != IxtaVik.TzCommandError.C_NOERR)
                    return err;

                // Import each invoice from the transaction with UID As Old Key
                err = ImportPaymentOrderInvoices(paymentOrderTransactionID, dtOrderInvoices);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;

                // With a null map this returns C_NOERR without touching the transaction protocol.
                err = AddElement(paymentOrderTransactionErrors, null, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR) return err;
            }
            return IxtaVik.TzCommandError.C_NOERR;
        }

        /// <summary>
        /// Import all the order transactions invoices
        /// </summary>
        /// <param name="paymentOrderTransactionID">PaymentOrderTransaction ID to assign it to all paymentOrderTransactionInvoice imported</param>
        /// <param name="drPaymentOrderInvoices">Array rows of the invoices of the paymentOrderTransaction ID</param>
        private IxtaVik.TzCommandError ImportPaymentOrderInvoices(Guid paymentOrderTransactionID, DataRow[] drPaymentOrderInvoices)
        {
            IxtaVik.TzCommandError err;
            // Each invoice link is remapped to a local invoice, attached to the new transaction
            // and inserted. The first failure returns immediately.
            foreach (DataRow row_PaymentOrderInvoice in drPaymentOrderInvoices)
            {
                IxtaVik.TzDataRow _row_PaymentOrderInvoice = new IxtaVik.TzDataRow(row_PaymentOrderInvoice);
                // Search the local ID of the invoice
                Guid invoice = _row_PaymentOrderInvoice[IxtaVik.TzPaymentOrderInvoiceFilter.F_INVOICE].GuidValue;
                Guid localInvoice = Guid.Empty;
                // In local mode the invoice is mapped through FindID. Otherwise hashInvoices from
                // PreImport is used. An invoice found by neither gives
                // E_PAYMENTORDERINVOICE_BAD_INVOICE before anything is inserted for this link.
                if (parent.IsLocal)
                {
                    if (parent.FindID(IxtaVik.TzTable.INVOICES, invoice, ref localInvoice))
                    {
                        _row_PaymentOrderInvoice[IxtaVik.TzPaymentOrderInvoiceFilter.F_INVOICE].Value = localInvoice;
                    }
                    else
                    {
                        return IxtaVik.TzCommandError.E_PAYMENTORDERINVOICE_BAD_INVOICE;
                    }
                }
                else if (hashInvoices.ContainsKey(invoice))
                    _row_PaymentOrderInvoice[IxtaVik.TzPaymentOrderInvoiceFilter.F_INVOICE].Value = hashInvoices[invoice];
                else
                    return IxtaVik.TzCommandError.E_PAYMENTORDERINVOICE_BAD_INVOICE;

                // Links the row to the transaction key created by the caller in place of the
                // incoming one.
                _row_PaymentOrderInvoice[IxtaVik.TzPaymentOrderInvoiceFilter.F_ORDER_TRANSACTION].Value = paymentOrderTransactionID;
                dbm.DataRow = _row_PaymentOrderInvoice;

                // Invoice links are inserted with dbInsert rather than dbInsertWithID, and no new
                // key is assigned to them.
                err = dbm.dbInsert();
                if (err != IxtaVik.TzCommandError.C_NOERR)
                    return err;

                err = AddElement(paymentOrderInvoiceErrors, null, null, null);
                if (err != IxtaVik.TzCommandError.C_NOERR)
                    return err;

            }
            return IxtaVik.TzCommandError.C_NOERR;
        }

        /// <summary>
        /// Delete the FID payment order in the database with the assocciated payment orderDetail, transaction
        /// and invoices to proceed with the updating of the PaymentOrder
        /// </summary>
        /// <param name="paymentOrderID_New">FID of the payment order to delete</param>
        private IxtaVik.TzCommandError DeletePaymentOrder(Guid paymentOrderID_New)
        {
            // Deletes from the leaves upward: invoice links, then transactions, then details, each
            // filtered by the order key. The order row itself is kept for the update that follows.
            // The first failed delete is returned and the remaining ones are skipped.
            IxtaVik.TzCommandError err = IxtaVik.TzCommandError.C_NOERR;

            // Delete all the invoices of the currentOrder
            dbm.Table = IxtaVik.TzTable.PAYMENTORDERINVOICES;
            dbm.Criteria.Add(IxtaVik.TzPaymentOrderInvoiceFrnFilter.F_ORDER, IxtaVik.TzSQLOperator.S, paymentOrderID_New);
            err = dbm.dbDelete();
            if (err != IxtaVik.TzCommandError.C_NOERR)
                return err;

            // Delete all the order transactions
            dbm.Table = IxtaVik.TzTable.PAYMENTORDERTRANSACTIONS;
            // Transactions are matched through the F_ORDER_DETAILS filter using the order key, not
            // a detail key.
            dbm.Criteria.Add(IxtaVik.TzPaymentOrderTransactionFrnFilter.F_ORDER_DETAILS, IxtaVik.TzSQLOperator.S, paymentOrderID_New);
            err = dbm.dbDelete();
            if (err != IxtaVik.TzCommandError.C_NOERR)
                return err;

            // Delete all the orderDetail from the currentOrder
            dbm.Table = IxtaVik.TzTable.PAYMENTORDERDETAILS;
            dbm.Criteria.Add(IxtaVik.TzPaymentOrderDetailFilter.F_ORDER, IxtaVik.TzSQLOperator.S, paymentOrderID_New);
            err = dbm.dbDelete();
            if (err != IxtaVik.TzCommandError.C_NOERR)
                return err;

            return IxtaVik.TzCommandError.C_NOERR;
        }

        /// <summary>
        /// Find the security roles associated to a particular paymentOrderType
        /// </summary>
        /// <param name="row_PaymentOrder">Current PaymentOrder</param>
        /// <param name="personRole">Variable assocciated of the recipient personRole of a paymentOrder (creditor, debitor)</param>
        private IxtaVik.TzCommandError GetPersonRole(IxtaVik.TzDataRow row_PaymentOrder, out IxtaVik.TzPersonRole personRole)
        {
            // eDebitor is the out value whenever the order type has no role attribute.
            personRole = IxtaVik.TzPersonRole.eDebitor;

            // The integer TYPE column is cast to TzPaymentOrderType, and the role is read from
            // that value's TzPersonRoleAttribute.
            IxtaVik.TzPersonRoleAttribute roleAttr = IxtaVik.TzAttributProvider.GetAttribute<IxtaVik.TzPersonRoleAttribute>((IxtaVik.TzPaymentOrderType)row_PaymentOrder[IxtaVik.TzPaymentOrderFilter.TYPE].IntValue);
            if (roleAttr == null)
            {
                return IxtaVik.TzCommandError.E_PAYMENTORDER_TYPE_ROLE;
            }

            personRole = roleAttr.PersonRole;

            return IxtaVik.TzCommandError.C_NOERR;
        }

        /// <summary>
        /// Find an existing payment order of the client matching the given payment order
        /// </summary>
        /// <param name="clientFID">Client FID</param>
        /// <param name="paymentOrder">datarow to search; set to the found row or null</param>
        private IxtaVik.TzCommandError FindPaymentOrder(int clientFID, ref IxtaVik.TzDataRow paymentOrder)
        {
            IxtaVik.TzCommandError err = IxtaVik.TzCommandError.C_NOERR;

            // Matches on date, code, type and client, all with the S operator. The incoming key
            // plays no part in the match.
            dbm.Table = IxtaVik.TzTable.PAYMENTORDERS;
            dbm.SelFlt = dbm.SelFlt.All;

            // Used to identify the official ID in the newClient
            dbm.Criteria.Add(IxtaVik.TzPaymentOrderFilter.DATE, IxtaVik.TzSQLOperator.S, paymentOrder[IxtaVik.TzPaymentOrderFilter.DATE].Value);
            dbm.Criteria.Add(IxtaVik.TzPaymentOrderFilter.CODE, IxtaVik.TzSQLOperator.S, paymentOrder[IxtaVik.TzPaymentOrderFilter.CODE].Value);
            dbm.Criteria.Add(IxtaVik.TzPaymentOrderFilter.TYPE, IxtaVik.TzSQLOperator.S, paymentOrder[IxtaVik.TzPaymentOrderFilter.TYPE].Value);

            dbm.Criteria.Add(IxtaVik.TzPaymentOrderFrnFilter.F_CLIENT, IxtaVik.TzSQLOperator.S, clientFID);
            IxtaVik.TzDataTable dt = null;
            err = dbm.dbSelect(out dt);
            if (err != IxtaVik.TzCommandError.C_NOERR)
                return err;

            paymentOrder = null;
            // When several rows match, the first one returned is used. No match sets paymentOrder
            // to null, which the caller treats as a new order.
            if (dt.Rows.Count > 0)
                paymentOrder = dt.Rows[0];
            else
                paymentOrder = null;
            return err;
        }

        /// <summary>
        /// Find all the order detail of a Payment order 
        /// </summary>
        /// <param name="paymentOrderFID">Payment order fID</param>
        private DataRow[] GetOrderDetails(Guid paymentOrderFID)
        {
            // Builds a DataTable.Select filter of the form shortname = 'guid', using the column's
            // short name and the Guid's default string form. A missing table gives an empty array,
            // so callers loop zero times.
            if (dt_PaymentOrderDetail != null)
                return dt_PaymentOrderDetail.Select(IxtaVik.TzAttributProvider.GetShortName(IxtaVik.TzPaymentOrderDetailFilter.F_ORDER) + " = '" + paymentOrderFID + "'");
            else
                return new DataRow[0];
        }

        /// <summary>
        /// Same filter pattern, selecting incoming transactions by the detail key they reference.
        /// </summary>
        private DataRow[] GetOrderTransactions(Guid paymentOrderDetailFID)
        {
            if (dt_PaymentOrderTransaction != null)
                return dt_PaymentOrderTransaction.Select(IxtaVik.TzAttributProvider.GetShortName(IxtaVik.TzPaymentOrderTransactionFilter.F_ORDER_DETAIL) + " = '" + paymentOrderDetailFID + "'");
            else
                return new DataRow[0];
        }

        /// <summary>
        /// Same filter pattern, selecting incoming invoice links by the transaction key they
        /// reference.
        /// </summary>
        private DataRow[] GetOrderInvoices(Guid paymentOrderTransactionFID)
        {
            if (dt_PaymentOrderInvoice != null)
                return dt_PaymentOrderInvoice.Select(IxtaVik.TzAttributProvider.GetShortName(IxtaVik.TzPaymentOrderInvoiceFilter.F_ORDER_TRANSACTION) + " = '" + paymentOrderTransactionFID + "'");
            else
                return new DataRow[0];
        }

        #endregion
        /// <summary>
        /// Records oldID to newID in hash and increments the protocol counter. Hashtable.Add throws
        /// on a duplicate or null key; that becomes E_SYSTEM and the counter stays unchanged. With
        /// a null hash nothing happens and C_NOERR is returned.
        /// </summary>
        private IxtaVik.TzCommandError AddElement(IxtaVik.TzErrorProtocol errProtocol, Hashtable hash, object oldID, object newID)
        {
            IxtaVik.TzCommandError err = IxtaVik.TzCommandError.C_NOERR;
            if (hash != null)
            {
                try
                {
                    hash.Add(oldID, newID);
                    errProtocol.counter++;
                }
                catch (System.Exception)
                {
                    return IxtaVik.TzCommandError.E_SYSTEM;
                }
            }
            return err;
        }
    }
}
