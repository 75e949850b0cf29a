/*
 * Payment orders are kept in four linked tables: order, detail, transaction and invoice. These
 * methods save and generate an order, apply bank status reports to it, set a state by hand, or
 * delete it with its linked rows. Each method checks its input table first and checks access
 * rights before it changes anything. Every database step returns the first non-NoError code at
 * once, which stops the rest of the call. Rows handled earlier in the same call have already been
 * written by then.
 */
using IxtaVik;
using ZALVILIX;
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using ZenveRa;

namespace JalraRex
{
  internal partial class OnPayment : SQLTransaction
  {
    /// <summary>
    /// Saves the order first, then generates it from the Guid that the save returns. The generated
    /// order text in paymentOrder is not passed back; only the error code is.
    /// </summary>
    internal static TzCommandError SaveAndGeneratePaymentOrder(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError = TzCommandError.NoError;

      Guid guid;
      // The Guid written here is the only link to the generation step. If the save fails, nothing
      // is generated.
      tzCommandError = SavePaymentOrder(TZ_CI, out guid);
      if (tzCommandError != TzCommandError.NoError)
      {
        return tzCommandError;
      }

      // WICHTIG: Erst wenn die Order in der Datenbank gespeichert wurde, darf die Order generiert werden.
      //          Ansonsten wird im OnBankConnectionSetting nach der zu sendenden Order gesucht, wo sie ggf.
      //          noch nicht gefunden werden kann.

      string paymentOrder;
      tzCommandError = GeneratePaymentOrder(TZ_CI, guid, out paymentOrder);
      return tzCommandError;
    }

    /// <summary>
    /// Applies incoming bank status reports (pain.002) to stored orders of the current client. It
    /// needs a DocumentManager table with a string "manager" column and Payment insert access.
    /// Reports are grouped by original message id, matched to one order, written into the loaded
    /// rows of all four tables, and imported back one order at a time.
    /// </summary>
    internal static TzCommandError SyncPaymentOrder(TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError;

      // Check, ob alles da ist
      tzCommandError = CheckOnInputValues(TZ_CI.ds_in, "DocumentManager", -1, "manager", "System.String", -1);
      if (tzCommandError != TzCommandError.NoError)
      {
        return tzCommandError;
      }

      if (!TZ_CI.Access(TzAccessArea.Payment, TzAccessMethod.Insert))
      {
        return TzCommandError.UserHasNoAccessToTask;
      }

      TzDBManager TZ_DB = new TzDBManager(TZ_CI, false);
      Dictionary<string, pain_002_001Manager> orderInfos = new Dictionary<string, pain_002_001Manager>();
      List<TransactionStatusCode> cancelStates = new List<TransactionStatusCode>();
      cancelStates.Add(TransactionStatusCode.RJCT);
      cancelStates.Add(TransactionStatusCode.PART);
      cancelStates.Add(TransactionStatusCode.RJCR);
      cancelStates.Add(TransactionStatusCode.PDNG);
      cancelStates.Add(TransactionStatusCode.PWCR);
      cancelStates.Add(TransactionStatusCode.ACCP);
      cancelStates.Add(TransactionStatusCode.ACCR);
      cancelStates.Add(TransactionStatusCode.ACSC);
      cancelStates.Add(TransactionStatusCode.ACSP);

      // Each row holds a serialized document. Rows whose parsed manager is not a
      // pain_002_001Manager are skipped without error.
      foreach (DataRow dr in TZ_CI.ds_in.Tables["DocumentManager"].Rows)
      {
        DocumentManager dm = XmlDocumentManager.CreateXmlDocumentManager(dr["manager"].ToString());
        if (dm is pain_002_001Manager)
        {
          pain_002_001Manager orderInfo = dm as pain_002_001Manager;
          // States go through FixStates before merging, so merged reports combine states that were
          // already passed through it.
          TzPaymentOrderHelper.FixStates(orderInfo);

          // Several reports for the same original message id become one entry: the first one seen
          // is kept and later ones are merged into it. For example, three rows with ids A, B, A
          // give two entries, A (merged) and B.
          if (orderInfos.ContainsKey(orderInfo.GroupInformation.OrgnlMsgId))
          {
            orderInfos[orderInfo.GroupInformation.OrgnlMsgId].Merge(orderInfo);
          }
          else
          {
            orderInfos.Add(orderInfo.GroupInformation.OrgnlMsgId, orderInfo);
          }
        }
      }

      // A fresh DataSet collects the rows for one order. If the message id cannot be parsed or no
      // order matches, it stays empty and that report is skipped at the import check.
      foreach (pain_002_001Manager orderInfo in orderInfos.Values)
      {
        DataSet dataSet = new DataSet();
        int orderNum;
        DateTime orderDate;
        
        // The order number and date are recovered from the original message id, which is how a
        // report is tied back to its stored order.
        if (TzPaymentOrderHelper.ExtractOrderNumAndDate(orderInfo.GroupInformation.OrgnlMsgId, out orderNum, out orderDate))
        {
          TZ_DB.Table = TzTable.PaymentOrder;
          TZ_DB.SelFlt = TZ_DB.SelFlt.All;
          // The lookup needs all four conditions: number, date, type Payment and the current
          // client as person.
          TZ_DB.Criteria.Add(TzPaymentOrderFilter.Number, TzSQLOperator.IsEqual, orderNum, true);
          TZ_DB.Criteria.Add(TzPaymentOrderFilter.Date, TzSQLOperator.IsEqual, orderDate, true);
          // ESR-Zahlungen stehen in diesem Schema im pain.001-Auftrag (keine eigene Auftragsart ESR)
          TZ_DB.Criteria.Add(TzPaymentOrderFilter.Type, TzSQLOperator.IsIn, new List<int>() { (int)TzPaymentOrderType.Payment }, true);

          TZ_DB.Criteria.Add(TzPaymentOrderFrnFilter.PersonFID, TzSQLOperator.IsEqual, TZ_CI.ClientID, true);

          TzDataTable dataTableOrder;
          tzCommandError = TZ_DB.dbSelect(out dataTableOrder);
          if (tzCommandError != TzCommandError.NoError)
          {
            return tzCommandError;
          }
          // Only the first matching order row is used, even if several match.
          if (dataTableOrder.Rows.Count > 0)
          {
            TzDataRow paymentOrder = dataTableOrder.Rows[0];
            // The group status and reason from the report go onto the order row itself.
            paymentOrder[TzPaymentOrderFilter.Status].Value = (int)orderInfo.GroupInformation.GrpSts;
            paymentOrder[TzPaymentOrderFilter.BankMessage].Value = orderInfo.GroupInformation.StatusResason;

            // Details, transactions and invoices are loaded by the order's Guid. Invoices are not
            // changed but are still appended below, so the import carries all four tables.
            TZ_DB.Table = TzTable.PaymentOrderDetail;
            TZ_DB.SelFlt = TZ_DB.SelFlt.All;
            TZ_DB.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderFID, TzSQLOperator.IsEqual, paymentOrder.Guid, true);
            TzDataTable dataTableOrderDetails;
            tzCommandError = TZ_DB.dbSelect(out dataTableOrderDetails);
            if (tzCommandError != TzCommandError.NoError)
            {
              return tzCommandError;
            }

            TZ_DB.Table = TzTable.PaymentOrderTransaction;
            TZ_DB.SelFlt = TZ_DB.SelFlt.All;
            TZ_DB.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderFID, TzSQLOperator.IsEqual, paymentOrder.Guid, true);
            TzDataTable dataTableOrderTransactions;
            tzCommandError = TZ_DB.dbSelect(out dataTableOrderTransactions);
            if (tzCommandError != TzCommandError.NoError)
            {
              return tzCommandError;
            }

            TZ_DB.Table = TzTable.PaymentOrderInvoice;
            TZ_DB.SelFlt = TZ_DB.SelFlt.All;
            TZ_DB.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderFID, TzSQLOperator.IsEqual, paymentOrder.Guid, true);
            TzDataTable dataTableOrderInvoice;
            tzCommandError = TZ_DB.dbSelect(out dataTableOrderInvoice);
            if (tzCommandError != TzCommandError.NoError)
            {
              return tzCommandError;
            }

            // With no payment-level entries, or with a global group status, every detail and
            // transaction gets the global status, or else the order's new status. When both a
            // global status and payment entries exist, this blanket value is set first and then
            // overwritten per payment below.
            if (orderInfo.PaymentsInformation.Count == 0 || orderInfo.GroupInformation.GlobalGrpSts.HasValue)
            {
              foreach (TzDataRow row in dataTableOrderDetails.Rows)
              {
                row[TzPaymentOrderDetailFilter.Status].Value = orderInfo.GroupInformation.GlobalGrpSts.HasValue ? (int)orderInfo.GroupInformation.GlobalGrpSts.Value : paymentOrder[TzPaymentOrderFilter.Status].Value;
              }
              foreach (TzDataRow row in dataTableOrderTransactions.Rows)
              {
                row[TzPaymentOrderTransactionFilter.Status].Value = orderInfo.GroupInformation.GlobalGrpSts.HasValue ? (int)orderInfo.GroupInformation.GlobalGrpSts.Value : paymentOrder[TzPaymentOrderFilter.Status].Value;
              }
            }            

            if (orderInfo.PaymentsInformation.Count > 0)
            {
              // Lookup keys are rebuilt from the order number, order date and detail or
              // transaction number. These are matched against OrgnlPmtInfId and OrgnlEndToEndId in
              // the report. Dictionary.Add throws if two rows produce the same key.
              Dictionary<string, TzDataRow> orderDetailDurableIDs = new Dictionary<string, TzDataRow>();
              Dictionary<string, TzDataRow> orderTransactionDurableIDs = new Dictionary<string, TzDataRow>();

              foreach (TzDataRow orderDetail in dataTableOrderDetails.Rows)
              {
                string orderDetailDurableID = TzPaymentOrderHelper.GetOrderDetailID(paymentOrder[TzPaymentOrderFilter.Number].IntValue, paymentOrder[TzPaymentOrderFilter.Date].DateTimeValue, orderDetail[TzPaymentOrderDetailFilter.Number].IntValue);
                orderDetailDurableIDs.Add(orderDetailDurableID, orderDetail);
                // Transactions are paired with their detail through PaymentOrderDetailFID. A
                // transaction whose detail is not in the loaded rows gets no key and can't be
                // matched.
                foreach (TzDataRow orderTransaction in dataTableOrderTransactions.Rows)
                {
                  if (orderTransaction[TzPaymentOrderTransactionFilter.PaymentOrderDetailFID].GuidValue == orderDetail.Guid)
                  {
                    string orderTransactionDurableID = TzPaymentOrderHelper.GetOrderTransactionID(paymentOrder[TzPaymentOrderFilter.Number].IntValue, paymentOrder[TzPaymentOrderFilter.Date].DateTimeValue, orderDetail[TzPaymentOrderDetailFilter.Number].IntValue, orderTransaction[TzPaymentOrderTransactionFilter.Number].IntValue);
                    orderTransactionDurableIDs.Add(orderTransactionDurableID, orderTransaction);
                  }
                }
              }

              foreach (IOriginalPaymentInformation paymentInfo in orderInfo.PaymentsInformation)
              {
                // Payment entries with a null or unknown id are ignored, so their details keep
                // whatever status was set above.
                if (paymentInfo.OrgnlPmtInfId != null && orderDetailDurableIDs.ContainsKey(paymentInfo.OrgnlPmtInfId))
                {
                  TzDataRow detail = orderDetailDurableIDs[paymentInfo.OrgnlPmtInfId];
                  detail[TzPaymentOrderDetailFilter.Status].Value = (int)paymentInfo.PmtInfSts;
                  detail[TzPaymentOrderDetailFilter.StatusReason].Value = paymentInfo.StatusReason;

                  // If a payment entry lists no transactions, every transaction of that detail
                  // takes the detail's new status.
                  if (paymentInfo.TxInfAndSts.Count == 0)
                  {
                    foreach (TzDataRow orderTransaction in dataTableOrderTransactions.Rows)
                    {
                      if (orderTransaction[TzPaymentOrderTransactionFilter.PaymentOrderDetailFID].GuidValue == detail.Guid)
                      {
                        orderTransaction[TzPaymentOrderTransactionFilter.Status].Value = detail[TzPaymentOrderDetailFilter.Status].Value;
                      }
                    }
                  }
                  else
                  {
                    // Otherwise all transactions of the detail are first reset to None. Any that
                    // the report does not list therefore end up as None rather than keeping an
                    // older status.
                    foreach (TzDataRow orderTransaction in dataTableOrderTransactions.Rows)
                    {
                      if (orderTransaction[TzPaymentOrderTransactionFilter.PaymentOrderDetailFID].GuidValue == detail.Guid)
                      {
                        orderTransaction[TzPaymentOrderTransactionFilter.Status].Value = (int)TzPaymentOrderState.None;
                      }
                    }
                    foreach (IPaymentDetailInformation transactionInfo in paymentInfo.TxInfAndSts)
                    {
                      // Transaction entries with a null or unknown end-to-end id are skipped and
                      // stay at None.
                      if (transactionInfo.OrgnlEndToEndId != null && orderTransactionDurableIDs.ContainsKey(transactionInfo.OrgnlEndToEndId))
                      {
                        TzDataRow transaction = orderTransactionDurableIDs[transactionInfo.OrgnlEndToEndId];
                        transaction[TzPaymentOrderTransactionFilter.Status].Value = (int)transactionInfo.TxSts;
                        transaction[TzPaymentOrderTransactionFilter.StatusReason].Value = transactionInfo.StatusReason;
                      }
                    }
                  }
                }
              }
            }
                    
            dataTableOrder.AppendToDataSet(dataSet);
            dataTableOrderDetails.AppendToDataSet(dataSet);
            dataTableOrderTransactions.AppendToDataSet(dataSet);
            dataTableOrderInvoice.AppendToDataSet(dataSet);
          }
        }

        // Tables exist only when an order was found. If an import fails, the remaining reports
        // stop, but orders imported earlier stay saved.
        if (dataSet.Tables.Count > 0)
        {
          TzDataManager TZd_Manager = new TzDataManager(TZ_CI, true);
          tzCommandError = TZd_Manager.Import(TzImportKind.Dataset, TzFilter.EmptyFilter | TzTable.PaymentOrder, dataSet, false);
          if (tzCommandError != TzCommandError.NoError)
          {
            return tzCommandError;
          }
        }
      }
      return TzCommandError.NoError;
    }

    /// <summary>
    /// Sets a given state and bank message on each listed order and copies them onto all of its
    /// details and transactions. Input rows need paymentOrderID (Guid), state (Int32) and
    /// bankMessage (string).
    /// </summary>
    internal static TzCommandError SetOrderState(TzNetClient TZ_CI)
    {
      // Check, ob alles da ist     
      TzCommandError tzCommandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", -1, "paymentOrderID", "System.Guid", "state", "System.Int32", "bankMessage", "System.String", -1);
      if (tzCommandError != TzCommandError.NoError)
      {
        return tzCommandError;
      }

      TzDataTable TZd_PaymentOrder = new TzDataTable(TZ_CI.GetDataTableIn(TzTable.PaymentOrder));

      TzDBManager TZ_DB = new TzDBManager(TZ_CI, false);
      foreach (TzDataRow row in TZd_PaymentOrder.Rows)
      {
        TZ_DB.Table = TzTable.PaymentOrder;
        // Only the order type is read. It decides which access area is checked.
        TZ_DB.SelFlt = TZ_DB.SelFlt.Empty | TzPaymentOrderFilter.Type;
        TZ_DB.Criteria.Add(TzPaymentOrderFrnFilter.PersonFID, TzSQLOperator.IsEqual, TZ_CI.ClientID, true);
        TZ_DB.Criteria.Add(TzPaymentOrderFilter.Durable, TzSQLOperator.IsEqual, row.Guid, true);

        TzDataTable TZd_PaymentOrderSel;
        tzCommandError = TZ_DB.dbSelect(out TZd_PaymentOrderSel);

        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }
        if (TZd_PaymentOrderSel.Rows.Count == 0)
        {
          // A missing or foreign order stops the whole call, while orders earlier in the input are
          // already updated.
          return TzCommandError.PaymentOrderNotFound;
        }

        TzPaymentOrderType orderType = (TzPaymentOrderType)TZd_PaymentOrderSel.Rows[0][TzPaymentOrderFilter.Type].IntValue;
        // The person role comes from an attribute on the order type. Debitor needs InwardPayment
        // insert and Creditor needs Payment insert; any other role is refused.
        TzPersonRoleAttribute attr = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType);
        TzPersonRole personRole = attr.PersonRole;
        if (personRole == TzPersonRole.Debitor)
        {
          if (!TZ_CI.Access(TzAccessArea.InwardPayment, TzAccessMethod.Insert))
          {
            return TzCommandError.UserHasNoAccessToTask;
          }
        }
        else if (personRole == TzPersonRole.Creditor)
        {
          if (!TZ_CI.Access(TzAccessArea.Payment, TzAccessMethod.Insert))
          {
            return TzCommandError.UserHasNoAccessToTask;
          }
        }
        else
        {
          return TzCommandError.UnsupportedPersonRoleType;
        }

        TzPaymentOrderState state = (TzPaymentOrderState)row[TzPaymentOrderFilter.Status].IntValue;
        string bankMessage = row[TzPaymentOrderFilter.BankMessage].StringTrimValue;

        // The input row itself is the update source. UpdFlt limits the write to status and bank
        // message, plus the send date below.
        TZ_DB.DataRow = row;
        TZ_DB.UpdFlt = TZ_DB.UpdFlt.Empty | TzPaymentOrderFilter.Status | TzPaymentOrderFilter.BankMessage;
        // Only the SentToRecordsSupplier state also stamps the send date, using local time from
        // DateTime.Now.
        if (state == TzPaymentOrderState.SentToRecordsSupplier)
        {
          TZ_DB.DataRow[TzPaymentOrderFilter.SentToRecordsSupplierDate].Value = DateTime.Now;
          TZ_DB.UpdFlt |= TzPaymentOrderFilter.SentToRecordsSupplierDate;
        }
        TZ_DB.Criteria.Add(TzPaymentOrderFilter.Durable, TzSQLOperator.IsEqual, row.Guid, true);
        tzCommandError = TZ_DB.dbUpdate();
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        //Orderdetails updaten
        TZ_DB.Table = TzTable.PaymentOrderDetail;
        // The same DataRow object carries the values for the detail update. Its detail status and
        // reason fields are set, and every detail of the order is updated at once.
        TZ_DB.DataRow[TzPaymentOrderDetailFilter.Status].Value = (int)state;
        TZ_DB.DataRow[TzPaymentOrderDetailFilter.StatusReason].Value = bankMessage;
        TZ_DB.UpdFlt = TZ_DB.UpdFlt.Empty | TzPaymentOrderDetailFilter.Status | TzPaymentOrderDetailFilter.StatusReason;
        TZ_DB.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderFID, TzSQLOperator.IsEqual, row.Guid, true);
        tzCommandError = TZ_DB.dbUpdate();
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        //Durables der OrderTransactions lesen für die Bedingungen für das Update der OrderTransactions
        TZ_DB.Table = TzTable.PaymentOrderTransaction;
        // Transaction durables are selected first so the update can match them with IsIn, instead
        // of filtering transactions by order directly.
        TZ_DB.SelFlt = TZ_DB.SelFlt.Empty | TzPaymentOrderTransactionFilter.Durable;
        TZ_DB.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderFID, TzSQLOperator.IsEqual, row.Guid, true);
        DataTable durables;
        tzCommandError = TZ_DB.dbSelect(out durables);
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        //Ordertransactions updaten
        TZ_DB.Table = TzTable.PaymentOrderTransaction;
        TZ_DB.DataRow[TzPaymentOrderTransactionFilter.Status].Value = (int)state;
        TZ_DB.DataRow[TzPaymentOrderTransactionFilter.StatusReason].Value = bankMessage;
        TZ_DB.UpdFlt = TZ_DB.UpdFlt.Empty | TzPaymentOrderTransactionFilter.Status | TzPaymentOrderTransactionFilter.StatusReason;
        TZ_DB.Criteria.Add(TzPaymentOrderTransactionFilter.Durable, TzSQLOperator.IsIn, TableColumnToArray(durables, TzPaymentOrderTransactionFilter.Durable), true);
        tzCommandError = TZ_DB.dbUpdate();
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }
      }

      // With an empty input table the loop does not run, and this returns the NoError from the
      // input check.
      return tzCommandError;
    }

    /// <summary>
    /// Deletes each listed order together with its invoices, transactions and details. It refuses
    /// any order that has a posted detail.
    /// </summary>
    internal static TzCommandError DeletePaymentOrder(TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError;

      // Check, ob alles da ist
      tzCommandError = CheckOnInputValues(TZ_CI.ds_in, "PaymentOrder", -1, "paymentOrderID", "System.Guid");
      if (tzCommandError != TzCommandError.NoError)
      {
        return tzCommandError;
      }

      TzDataTable TZd_PaymentOrders = new TzDataTable(TZ_CI.ds_in.Tables["PaymentOrder"]);
      foreach (TzDataRow paymentOrderRow in TZd_PaymentOrders.Rows)
      {
        Guid durable = paymentOrderRow.Guid;
        // A new manager is created for each order here, so no selection state carries over from
        // one order to the next.
        TzDBManager TZ_DB = new TzDBManager(TZ_CI, false);
        TZ_DB.Table = TzTable.PaymentOrder;
        // The ownership and role check matches SetOrderState, but it needs Delete access instead
        // of Insert.
        TZ_DB.SelFlt = TZ_DB.SelFlt.Empty | TzPaymentOrderFilter.Type;
        TZ_DB.Criteria.Add(TzPaymentOrderFrnFilter.PersonFID, TzSQLOperator.IsEqual, TZ_CI.ClientID, true);
        TZ_DB.Criteria.Add(TzPaymentOrderFilter.Durable, TzSQLOperator.IsEqual, durable, true);
        TzDataTable dataTableSel;
        tzCommandError = TZ_DB.dbSelect(out dataTableSel);
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }
        if (dataTableSel.Rows.Count == 0)
        {
          return TzCommandError.PaymentOrderNotFound;
        }
        TzPaymentOrderType orderType = (TzPaymentOrderType)dataTableSel.Rows[0][TzPaymentOrderFilter.Type].IntValue;
        TzPersonRoleAttribute attr = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType);
        TzPersonRole personRole = attr.PersonRole;
        if (personRole == TzPersonRole.Debitor)
        {
          if (!TZ_CI.Access(TzAccessArea.InwardPayment, TzAccessMethod.Delete))
          {
            return TzCommandError.UserHasNoAccessToTask;
          }
        }
        else if (personRole == TzPersonRole.Creditor)
        {
          if (!TZ_CI.Access(TzAccessArea.Payment, TzAccessMethod.Delete))
          {
            return TzCommandError.UserHasNoAccessToTask;
          }
        }
        else
        {
          return TzCommandError.UnsupportedPersonRoleType;
        }

        TZ_DB.Table = TzTable.PaymentOrderDetail;
        TZ_DB.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderFID, TzSQLOperator.IsEqual, durable, true);
        // Dient zur Prüfung, ob bereits verbuchte Datensätze zur Löschung vorgesehen sind.
        TZ_DB.Criteria.Add(TzPaymentOrderDetailFrnFilter.PostingIsAppllied, TzSQLOperator.IsEqual, 1, true);
        int count;
        tzCommandError = TZ_DB.dbCount(out count);
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        // One posted detail blocks the whole order before any of its rows are deleted. Orders
        // earlier in the input are already gone.
        if (count > 0)
        {
          return TzCommandError.CannotDeletePostedPaymentOrderDetails;
        }

        // The order row is deleted first, then invoices, transactions and finally details. Each
        // step stops the call on error, so a failure part way through leaves the later tables'
        // rows in place.
        TZ_DB.Table = TzTable.PaymentOrder;
        TZ_DB.Criteria.Add(TzPaymentOrderFilter.Durable, TzSQLOperator.IsEqual, durable, true);
        tzCommandError = TZ_DB.dbDelete();
        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        // Nächste Tabelle mit logischer Feldkopplung wird gelöscht.
        TZ_DB.Table = TzTable.PaymentOrderInvoice;
        TZ_DB.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderFID, TzSQLOperator.IsEqual, durable, true);
        tzCommandError = TZ_DB.dbDelete();

        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        // Nächste Tabelle mit logischer Feldkopplung wird gelöscht.
        TZ_DB.Table = TzTable.PaymentOrderTransaction;
        TZ_DB.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderFID, TzSQLOperator.IsEqual, durable, true);
        tzCommandError = TZ_DB.dbDelete();

        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }

        TZ_DB.Table = TzTable.PaymentOrderDetail;
        TZ_DB.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderFID, TzSQLOperator.IsEqual, durable, true);
        tzCommandError = TZ_DB.dbDelete();

        if (tzCommandError != TzCommandError.NoError)
        {
          return tzCommandError;
        }
      }
      // With an empty input table this returns the NoError from the input check.
      return tzCommandError;
    }
  }
}
