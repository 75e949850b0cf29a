using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnPayment : SQLTransaction
    {
        /// <summary>
        /// Markiert die Zahlungsläufe eines geschriebenen Zahlungsauftrags als gesendet (015 FormPaymentOrder, PaymentRun.paymentID)
        /// (aus JalraRex/OnPayment.ConfirmPaymentRuns.cs; an diesen Client angepasst: er schickt kein sentDate, gesendet ist jetzt)
        /// </summary>
        internal static TzCommandError SetIsSent(TzNetClient TZ_CI)
        {
            TzCommandError ce;
            ce = CheckOnInputValues(TZ_CI.ds_in, "PaymentRun", -1,
                         "paymentID", "System.Guid");
            if (ce != 0)
                return ce;
            DataTable dtPaymentRun = TZ_CI.ds_in.Tables["PaymentRun"];
            if (dtPaymentRun.Rows.Count == 0)
                return 0;
            DateTime dtSent = DateTime.Now;
            System.Collections.IList arrPaymentID = TableColumnToArray(dtPaymentRun, "paymentID");
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            TzDataTable dtPayment = null;
            dbManager.Table = TzTable.Payment;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzPaymentFilter.paymentType;
            dbManager.Criteria.Add(TzPaymentFilter.paymentID,
                                   TzSQLOperator.In,
                                   arrPaymentID);
            ce = dbManager.dbSelect(out dtPayment);
            if (ce != 0)
                return ce;
            foreach (TzDataRow dr in dtPayment.Rows)
            {
                TzPersonRole type = (TzPersonRole)dr[TzPaymentFilter.paymentType].IntValue;
                switch (type)
                {
                    case TzPersonRole.Customer:
                        if (!TZ_CI.Access(TzAccessArea.CustomerPayment, TzAccessMethod.Mod))
                            return TzCommandError.PaymentNoAccessWrite;
                        break;
                    case TzPersonRole.Supplier:
                        if (!TZ_CI.Access(TzAccessArea.SupplierPayment, TzAccessMethod.Mod))
                            return TzCommandError.PaymentNoAccessWrite;
                        break;
                }
            }
            dbManager = new TzDBManager(TZ_CI) { Table = TzTable.PaymentRun };
            dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzPaymentRunFilter.isSent | TzPaymentRunFilter.sentDate;
            dbManager.DataRow[TzPaymentRunFilter.isSent].Value = true;
            dbManager.DataRow[TzPaymentRunFilter.sentDate].Value = dtSent;
            dbManager.Criteria.Add(TzPaymentRunFilter.paymentRunID, TzSQLOperator.In, arrPaymentID);
            return dbManager.dbUpdate();
        }
    }
}
