/*
 * Serves payment-order requests: it lists the orders of the current fiscal year for a data view,
 * loads one order with its related tables, or loads the payments that can be added to an order.
 * Each public handler checks read access, queries through a TzDBManager and appends its results to
 * the client's output tables, so callers receive the tables in the order they are added. The
 * private GetPaymentOrderPayments is shared by GetPaymentOrder and the public
 * GetPaymentOrderPayments. It finds stored payments that fit the order type and then merges in
 * payments already linked to the order. Each handler stops at the first non-OK error code and
 * returns it; tables already added to the output stay there.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;
using IxtaVik.PaymentOrder;
using IxtaVik.OnClient;

namespace JalraRex
{
    internal partial class OnPayment : SQLTransaction
    {
        /// <summary>
        /// Lists the payment orders of the client's fiscal year, restricted to the order types
        /// whose person role matches the current data view, and adds one result table to the
        /// output.
        /// </summary>
        internal static TzCommandError GetPaymentOrderList(TzNetClient TZ_CI)
        {
            TzCommandError commandError = TzCommandError.OK;
            TzDBDataViewManager dbDecViewMan = null;
            // GetInstance fills dbDecViewMan through ref, and the method returns before touching
            // it when the lookup fails.
            commandError = TzDBDataViewManager.GetInstance(TZ_CI, ref dbDecViewMan);

            if (commandError != TzCommandError.OK) return commandError;

            List<int> orderTypes = new List<int>();

            // Only the two views below check access here, BankTransferPayments against
            // PAYMENTORDER and OtherPayments against BOOKINGORDER; any other view passes this
            // switch without a check.
            switch (dbDecViewMan.DataViewEnum)
            {
                case TzDataViewEnum.BankTransferPayments:
                    if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    break;
                case TzDataViewEnum.OtherPayments:
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    break;

            }

            // Collects the enum values whose TzPersonRoleAttribute fits the view: Debitor types
            // for OtherPayments and Creditor types for BankTransferPayments. Values without the
            // attribute are never added, and for any other view the list stays empty.
            foreach (TzPaymentOrderType orderType in Enum.GetValues(typeof(TzPaymentOrderType)))
            {
                TzPersonRoleAttribute attr = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType);
                if (attr != null)
                {
                    if (dbDecViewMan.DataViewEnum == TzDataViewEnum.OtherPayments
                        && attr.PersonRole == TzPersonRole.Debitor)
                    {
                        orderTypes.Add((int)orderType);
                    }

                    if (dbDecViewMan.DataViewEnum == TzDataViewEnum.BankTransferPayments
                        && attr.PersonRole == TzPersonRole.Creditor)
                    {
                        orderTypes.Add((int)orderType);
                    }
                }
            }

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.PAYMENTORDER);
            dbm.SetParam(TzFieldParam.FISCALYEARID, TZ_CI.FiscalYearID);
            dbm.Criteria.Add(TzPaymentOrderFilter.FiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID, true);
            // The InList criterion limits rows to the order types collected above.
            dbm.Criteria.Add(TzPaymentOrderFilter.OrderTyp, TzSQLOperator.InList, orderTypes, true);

            DataTable dtUserConfigData = null;
            // The view manager applies its own settings to dbm first; FillDBTable then runs the
            // query and returns the table by ref.
            dbDecViewMan.FillDBManager(dbm, true);

            commandError = dbDecViewMan.FillDBTable(dbm, ref dtUserConfigData);

            if (commandError != TzCommandError.OK) return commandError;
            TZ_CI.AddOutTable(dtUserConfigData);

            return TzCommandError.OK;

        }

        /// <summary>
        /// Loads everything needed to edit one payment order: the order and its details,
        /// transactions and invoices if an ID is given, then the client's bank accounts, then the
        /// candidate payments.
        /// </summary>
        internal static TzCommandError GetPaymentOrder(TzNetClient TZ_CI)
        {
            TzCommandError commandError;

            // The "PaymentOrder" input table must supply orderType as Int32 and showAll as
            // Boolean; both are then read from its first row.
            if ((commandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "orderType", "System.Int32", "showAll", "System.Boolean")) != TzCommandError.OK)
            {
                return commandError;
            }

            // One manager serves every query below, and each query sets its own Table, SelFlt and
            // criterion before dbSelect.
            TzDBManager db_man = new TzDBManager(TZ_CI, false);

            var showAll = (bool)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["showAll"];
            var orderType = (TzPaymentOrderType)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["orderType"];
            // Stays empty when no paymentOrderID is given, so the payment lookup then merges no
            // linked payments.
            var transactionIDs = new ArrayList();

            // paymentOrderID is optional. Without it the four order tables are skipped and only
            // bank accounts and payments are returned.
            if ((commandError = CheckOnOptionalInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "paymentOrderID", "System.Guid")) == TzCommandError.OK)
            {
                Guid paymentOrderID = (Guid)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["paymentOrderID"];

                TzDataTable dtPaymentOrders = null;
                db_man.Table = TzTable.PAYMENTORDER;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrders)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrders);

                TzDataTable dtPaymentOrderDetails = null;
                db_man.Table = TzTable.PAYMENTORDERDETAIL;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrderDetails)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrderDetails);
                // Payment IDs referenced by the order's detail rows are passed on so these
                // payments appear even when the main payment query excludes them.
                transactionIDs = SQLTransaction.TableColumnToArray(dtPaymentOrderDetails.Export(), TzPaymentOrderDetailFilter.PaymentID);

                TzDataTable dtPaymentOrderTransactions = null;
                db_man.Table = TzTable.PAYMENTORDERTRANSACTION;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrderTransactions)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrderTransactions);

                TzDataTable dtPaymentOrderInvoices = null;
                db_man.Table = TzTable.PAYMENTORDERINVOICE;
                db_man.SelFlt = db_man.SelFlt.All;
                db_man.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderID, TzSQLOperator.EqualTo, paymentOrderID, true);
                if ((commandError = db_man.dbSelect(out dtPaymentOrderInvoices)) != TzCommandError.OK) return commandError;
                TZ_CI.AddOutTable(dtPaymentOrderInvoices);
            }

            TzDataTable dtBankAccounts = null;
            db_man.Table = TzTable.BANKACCOUNT;
            db_man.SelFlt = db_man.SelFlt.All;
            // Bank accounts are selected with the bank name added as a foreign field and are
            // always returned, whether or not an order ID was given.
            db_man.FrnFlt = db_man.FrnFlt.Empty | TzBankAccountFrnFilter.BankName;
            db_man.Criteria.Add(TzBankAccountFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
            if ((commandError = db_man.dbSelect(out dtBankAccounts)) != TzCommandError.OK) return commandError;
            TZ_CI.AddOutTable(dtBankAccounts);

            DataTable dtPayments = null;
            if ((commandError = GetPaymentOrderPayments(TZ_CI, db_man, orderType, showAll, transactionIDs, out dtPayments)) != TzCommandError.OK)
            {
                return commandError;
            }
            TZ_CI.AddOutTable(dtPayments);

            return commandError;
        }

        /// <summary>
        /// Returns only the candidate payments for an order type; it passes an empty ID list, so
        /// only the filtered query contributes rows.
        /// </summary>
        internal static TzCommandError GetPaymentOrderPayments(TzNetClient TZ_CI)
        {
            TzCommandError commandError;

            if ((commandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", 1, "orderType", "System.Int32", "showAll", "System.Boolean")) != TzCommandError.OK)
            {
                return commandError;
            }

            TzDBManager db_man = new TzDBManager(TZ_CI, false);

            var showAll = (bool)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["showAll"];
            var orderType = (TzPaymentOrderType)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["orderType"];

            DataTable dtPayments = null;
            if ((commandError = GetPaymentOrderPayments(TZ_CI, db_man, orderType, showAll, new ArrayList(), out dtPayments)) != TzCommandError.OK)
            {
                return commandError;
            }
            TZ_CI.AddOutTable(dtPayments);

            return commandError;
        }

        /// <summary>
        /// Builds dtPayments in two queries on the shared manager: first the filtered candidate
        /// payments, then payments whose IDs are in paymentIDs, adding those not already present.
        /// </summary>
        private static TzCommandError GetPaymentOrderPayments(TzNetClient TZ_CI,
            TzDBManager dbm, TzPaymentOrderType orderType, bool showAll, ArrayList paymentIDs, out DataTable dtPayments)
        {
            TzCommandError commandError = TzCommandError.OK;
            TzPersonRole personRole = TzPersonRole.Undefined;

            dtPayments = null;

            // The same foreign fields are used for both queries so the two result tables share
            // columns and ImportRow can copy rows across.
            TzFilter fltFrn = new TzFilter(typeof(TzPaymentFrnFilter)).Empty
                | TzPaymentFrnFilter.CreditorName
                | TzPaymentFrnFilter.CreditorIBAN
                | TzPaymentFrnFilter.PaymentDate
                | TzPaymentFrnFilter.BookingDate
                | TzPaymentFrnFilter.DocumentNumber
                | TzPaymentFrnFilter.DebitorName
                | TzPaymentFrnFilter.DebitorIBAN
                | TzPaymentFrnFilter.Purpose
                | TzPaymentFrnFilter.Amount
                | TzPaymentFrnFilter.CreditorPostingNerKey
                | TzPaymentFrnFilter.DebitorPostingNerKey
                | TzPaymentFrnFilter.Currency
                | TzPaymentFrnFilter.ValueDate;

            dbm.Table = TzTable.PAYMENT;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = fltFrn;

            // The criteria up to EndGroup belong to the first query only.
            dbm.Criteria.BeginGroup();

            // The order type picks the person role, the access area and the CreditorWithIBAN
            // value. For example, PaymentFCY gives Creditor, PAYMENTORDER read access and
            // CreditorWithIBAN = 2. CollectionFCY adds no IBAN criterion, and a type not listed
            // keeps role Undefined with no access check.
            switch (orderType)
            {
                case TzPaymentOrderType.Payment:
                case TzPaymentOrderType.BankTransfer:
                    personRole = TzPersonRole.Creditor;
                    if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 1, true);
                    break;

                case TzPaymentOrderType.PaymentFCY:
                    personRole = TzPersonRole.Creditor;
                    if (!TZ_CI.Access(TzAccessArea.PAYMENTORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 2, true);
                    break;

                case TzPaymentOrderType.Collection:
                    personRole = TzPersonRole.Debitor;
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 2, true);
                    break;

                case TzPaymentOrderType.InformationService:
                    // InformationService also needs the BankInterface license, and this is checked
                    // before access rights.
                    if (!TzLicenseManager.GetInstance(TZ_CI.Login).IsLicensed(TzLicenseItemType.BankInterface))
                    {
                        return TzCommandError.NotLicensed;
                    }

                    personRole = TzPersonRole.Debitor;
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    dbm.Criteria.Add(TzPaymentFrnFilter.CreditorWithIBAN, TzSQLOperator.EqualTo, 1, true);
                    break;

                case TzPaymentOrderType.CollectionFCY:
                    personRole = TzPersonRole.Debitor;
                    if (!TZ_CI.Access(TzAccessArea.BOOKINGORDER, TzAccessMethod.READ)) return TzCommandError.NotAuthorized;
                    break;
            }

            // Common filters: current fiscal year, stored state, the chosen role, a non-empty
            // purpose, not reversed, and NerKey and SubnerKey both greater than zero.
            dbm.Criteria.Add(TzPaymentFrnFilter.FiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID, true);
            dbm.Criteria.Add(TzPaymentFilter.State, TzSQLOperator.EqualTo, (int)TzPaymentState.Stored, true);
            dbm.Criteria.Add(TzPaymentFilter.PersonRole, TzSQLOperator.EqualTo, (int)personRole, true);
            dbm.Criteria.Add(TzPaymentFrnFilter.PurposeIsEmpty, TzSQLOperator.EqualTo, false, true);
            dbm.Criteria.Add(TzPaymentFrnFilter.IsReversed, TzSQLOperator.EqualTo, false, true);
            dbm.Criteria.Add(TzPaymentFilter.NerKey, TzSQLOperator.Greater, 0, true);
            dbm.Criteria.Add(TzPaymentFilter.SubnerKey, TzSQLOperator.Greater, 0, true);

            // Unless showAll is set, payments flagged InOuterPaymentOrder are excluded.
            if (!showAll)
            {
                dbm.Criteria.Add(TzPaymentFrnFilter.InOuterPaymentOrder, TzSQLOperator.EqualTo, false, true);
            }

            dbm.Criteria.EndGroup();

            commandError = dbm.dbSelect(out dtPayments);

            if (commandError != TzCommandError.OK) return commandError;

            dbm.Table = TzTable.PAYMENT;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = fltFrn;
            // The second query selects only by the passed ID list; an empty list comes from the
            // callers that have no order ID.
            dbm.Criteria.Add(TzPaymentFilter.ID, TzSQLOperator.InList, paymentIDs, true);

            DataTable dtPaymentsConnected = null;
            commandError = dbm.dbSelect(out dtPaymentsConnected);

            if (commandError != TzCommandError.OK) return commandError;

            // Merges linked payments into the candidates without duplicates. For example, if the
            // first query returns A and B and the linked IDs are B and C, the result holds A, B
            // and C.
            foreach (DataRow row in dtPaymentsConnected.Rows)
            {
                // The filter expression quotes the row's paymentID value and looks for an existing
                // row with that ID in dtPayments.
                if (dtPayments.Select(String.Format("paymentID = '{0}'", row["paymentID"])).Length == 0)
                {
                    dtPayments.ImportRow(row);
                }
            }

            return commandError;
        }
    }
}
