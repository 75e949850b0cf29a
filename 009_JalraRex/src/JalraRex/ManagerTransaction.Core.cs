using System.Collections;
using System.Collections.Generic;
using IxtaVik;
using System.Data;
using DradeRia;
using System;
using System.Globalization;


namespace JalraRex
{

    partial class TzTransactionManager : TzBaseManager
    {
        internal class PostingComparer : IComparer<TzDataRow>
        {
            public int Compare(TzDataRow x, TzDataRow y)
            {
                int x_Order = x[TzPostingFilter.Order].IntValue;
                int y_Order = y[TzPostingFilter.Order].IntValue;

                if (x_Order < 1 && y_Order >= 1)
                {
                    return 1;
                }
                if (y_Order < 1 && x_Order >= 1)
                {
                    return -1;
                }

                return x_Order.CompareTo(y_Order);
            }
        }
        internal class CurrencyRateComparer : IComparer<TzDataRow>
        {
            public int Compare(TzDataRow x, TzDataRow y)
            {
                DateTime x_ValidFrom = x[TzCurrencyRateFilter.ValidFrom].DateValue;
                DateTime y_ValidFrom = y[TzCurrencyRateFilter.ValidFrom].DateValue;

                return x_ValidFrom.CompareTo(y_ValidFrom);
            }
        }

        internal System.Guid cloneDeletedTransactionFID = Guid.Empty;        

        Dictionary<TzJokerType, DataTable> dictJokers = new Dictionary<TzJokerType, DataTable>();

        int replaceDocNum = int.MaxValue;
        int replaceInvoiceNum = int.MaxValue;

        Dictionary<int, Dictionary<DateTime, decimal>> currencyRates = new Dictionary<int, Dictionary<DateTime, decimal>>(); // k: iso_currency, v: k: valid_from, v: currencyRate 

        Dictionary<int, NumData> replaceDocNums = new Dictionary<int, NumData>(); // k: fy_id
        Dictionary<int, NumData> replaceInvoiceNums = new Dictionary<int, NumData>(); // k: fy_id
        
        Dictionary<Guid, NumData> dict_DuplicatedInvnoiceNum = new Dictionary<Guid, NumData>(); // k: docLine_FID
        Dictionary<Guid, NumData> dict_DuplicatedDocNum = new Dictionary<Guid, NumData>(); // k: docLine_FID

        private TzDataRow GetFiscalYear(DateTime docDate)
        {
            string dateString = "#" + docDate.Date.ToString("d", CultureInfo.InvariantCulture) + "#";
            DataRow[] rows = this.dt_FiscalYears.Select(fyDateUntil_name + " >= " + dateString + " AND " + fyDateFrom_name + " <= " + dateString);
            if (rows != null && rows.Length == 1)
            {
                return new TzDataRow(rows[0]);
            }
            return null;
        }
        private DataRow[] GetPostings(System.Guid transactionFID)
        {
            if (this.dt_Postings != null)
            {
                if (this.dt_Postings.Columns.Contains(this.postingIndex_name))
                {
                    return this.dt_Postings.Select(this.transactionFID_name + " = '" + transactionFID.ToString() + "'", this.postingIndex_name + " ASC", DataViewRowState.CurrentRows);
                }
                return this.dt_Postings.Select(this.transactionFID_name + " = '" + transactionFID.ToString() + "'", "", DataViewRowState.CurrentRows);
            }
            return new DataRow[0];
        }
        private bool GetTransaction(System.Guid transactionID, out DataRow dr_Transaction)
        {
            dr_Transaction = null;
            if (this.dt_Transactions != null)
            {
                DataRow[] rows = this.dt_Transactions.Select(this.transactionID_name + " = '" + transactionID.ToString() + "'", "", DataViewRowState.CurrentRows);
                if (rows != null && rows.Length == 1)
                {
                    dr_Transaction = rows[0];
                    return true;
                }
            }
            return false;
        }
        private bool GetInvoice(System.Guid invoiceID, out DataRow dr_Invoice)
        {
            dr_Invoice = null;
            if (this.dt_Invoices != null)
            {
                DataRow[] rows = this.dt_Invoices.Select(this.invoiceID_name + " = '" + invoiceID.ToString() + "'", "", DataViewRowState.CurrentRows);
                if (rows != null && rows.Length == 1)
                {
                    dr_Invoice = rows[0];
                    return true;
                }
            }
            return false;
        }
        private bool GetInvoiceExt(TzDataRow invoice, out DataRow dr_Invoice)
        {
            dr_Invoice = null;

            if (this.dt_Invoices != null)
            {
                DataRow[] rows = this.dt_Invoices.Select(string.Format("invoiceNum='{0}' AND personRoleFID='{1}'",
                    invoice[TzInvoiceFilter.InvoiceNum].IntValue,
                    invoice[TzInvoiceFilter.PersonFID].IntValue),
                    "isDeleted ASC, modifyDate DESC",
                    DataViewRowState.CurrentRows);

                if (rows != null && rows.Length > 0)
                {
                    dr_Invoice = rows[0];
                    return true;
                }
            }
            return false;
        }
        private bool GetPayment(System.Guid paymentID, out DataRow dr_Payment)
        {
            dr_Payment = null;
            if (this.dt_Payments != null)
            {
                DataRow[] rows = this.dt_Payments.Select(this.paymentID_name + " = '" + paymentID.ToString() + "'", "", DataViewRowState.CurrentRows);
                if (rows != null && rows.Length == 1)
                {
                    dr_Payment = rows[0];
                    return true;
                }
            }
            return false;
        }
        private bool GetPaymentRun(System.Guid paymentRunID, out DataRow dr_PaymentRun)
        {
            dr_PaymentRun = null;
            if (this.dt_PaymentRuns != null)
            {
                DataRow[] rows = this.dt_PaymentRuns.Select(this.paymentRunID_name + " = '" + paymentRunID.ToString() + "'", "", DataViewRowState.CurrentRows);
                if (rows != null && rows.Length == 1)
                {
                    dr_PaymentRun = rows[0];
                    return true;
                }
            }
            return false;
        }
        private void CreateFiscalYearList(ArrayList list, DateTime date)
        {
            string dateString = "#" + date.Date.ToString("d", CultureInfo.InvariantCulture) + "#";
            DataRow[] rows = this.dt_FiscalYears.Select(this.fyDateUntil_name + " >= " + dateString, this.fyDateUntil_name + " ASC");
            foreach (DataRow row in rows)
            {
                TzDataRow fiscalRow = new TzDataRow(row);
                list.Add(fiscalRow.ID);
            }
        }

        #region balanceManager

        internal class NumData
        {
            public Guid ID;
            public int num;
            public int numNew;
            public TzNumberArray numArray;
        }

        internal partial class BalanceManager : IEnumerable
        {
            private Hashtable hash_Balance;

            private List<Record> balanceRecords;

            private List<long> keys;

            internal BalanceManager()
            {
                this.hash_Balance = new Hashtable();
                this.balanceRecords = new List<Record>();
                this.keys = new List<long>();
            }

            internal void Clear()
            {
                this.balanceRecords.Clear();
            }

            internal void Commit()
            {
                foreach (Record record in this.balanceRecords)
                {
                    foreach (int fiscalYearFID in record.fiscalYears)
                    {
                        if (this.hash_Balance[GetKey(fiscalYearFID, record.accountFID)] == null)
                        {
                            throw new InvalidOperationException("Balance record refers to a fiscal year and account that are not loaded.");
                        }
                    }
                }
                foreach (Record record in this.balanceRecords)
                {
                    this.ChangeBalance(record);
                }
                this.Clear();
            }

            internal void AddRecord(ArrayList fiscalYears, int accountFID, decimal decAmount, decimal decAmountFC, bool DebitOrCredit, bool IncOrDec)
            {
                this.balanceRecords.Add(new Record(fiscalYears, accountFID, decAmount, decAmountFC, DebitOrCredit, IncOrDec));
            }

            internal TzCommandError AddData(TzDataTable dt_Balance)
            {
                foreach (TzDataRow row in dt_Balance.Rows)
                {
                    int fiscalYearFID = row[TzBalanceFilter.FiscalYearFID].IntValue;
                    int accountFID = row[TzBalanceFilter.AccountFID].IntValue;

                    long key = GetKey(fiscalYearFID, accountFID);

                    if (hash_Balance.Contains(key))
                    {
                        return TzCommandError.Error;
                    }
                    Data data = new Data
                    {
                        balanceID = row.ID,
                        fiscalYearFID = fiscalYearFID,
                        accountFID = accountFID,
                        accCode = row[TzBalanceFrnFilter.AccCode].StringValue,
                        accName = row[TzBalanceFrnFilter.AccName].StringValue,
                        fyDateFrom = row[TzBalanceFrnFilter.FYDateFrom].DateValue,
                        accTypeFID = row[TzBalanceFrnFilter.AccTypeFID].IntValue,
                        InitAmountDebit = row[TzBalanceFilter.InitAmountDebit].DecimalValue,
                        InitAmountCredit = row[TzBalanceFilter.InitAmountCredit].DecimalValue,
                        InitNumDebit = row[TzBalanceFilter.InitNumDebit].IntValue,
                        InitNumCredit = row[TzBalanceFilter.InitNumCredit].IntValue,
                        amountDebitFC = row[TzBalanceFilter.AmountDebitFC].DecimalValue,
                        amountCreditFC = row[TzBalanceFilter.AmountCreditFC].DecimalValue
                    };

                    this.hash_Balance.Add(key, data);
                }
                return 0;
            }

            private Int64 GetKey(int fiscalYearFID, int accountFID)
            {
                return (((Int64)fiscalYearFID) << 32) + accountFID;
            }

            private TzCommandError ChangeBalance(Record record)
            {
                TzCommandError result = TzCommandError.OK;

                foreach (int fiscalYearFID in record.fiscalYears)
                {
                    long key = GetKey(fiscalYearFID, record.accountFID);

                    object o = this.hash_Balance[key];
                    if (o == null)
                    {
                        return TzCommandError.Error;
                    }

                    if (!this.keys.Contains(key))
                    {
                        this.keys.Add(key);
                    }

                    Data data = (Data)o;
                    int multiplier = record.IncOrDec ? 1 : -1;
                    if (record.DebitOrCredit)
                    {
                        data.amountDebit += record.decAmount * multiplier;
                        data.amountDebitFC += record.decAmountFC * multiplier;
                        data.numDebit += multiplier;
                    }
                    else
                    {
                        data.amountCredit += record.decAmount * multiplier;
                        data.amountCreditFC += record.decAmountFC * multiplier;
                        data.numCredit += multiplier;
                    }
                    this.hash_Balance[key] = data;
                }

                return result;
            }
        }

        internal class FY
        {
            public readonly int ID = -1;
            public readonly DateTime dateBegin = DateTime.MinValue;
            public readonly DateTime dateEnd = DateTime.MinValue;

            public readonly DateTime docDateBegin = DateTime.MinValue;
            public readonly DateTime docDateEnd = DateTime.MinValue;

            public readonly string dateBeginStr;
            public readonly string dateEndStr;

            public readonly TzDataRow row;

            public FY(TzDataRow row, DateTime fyLastDate)
            {
                this.row = row;

                this.ID = row.ID;

                this.dateBegin = row[TzFiscalYearFilter.FYDateFrom].DateValue;
                this.dateEnd = row[TzFiscalYearFilter.FYDateUntil].DateValue.AddDays(1);

                this.docDateBegin = row[TzFiscalYearFilter.DocDateFrom].DateValue;
                this.docDateEnd = row[TzFiscalYearFilter.DocDateUntil].DateValue.AddDays(1);

                this.dateBeginStr = "#" + this.dateBegin.ToString("d", CultureInfo.InvariantCulture) + "#";
                this.dateEndStr = "#" + this.dateEnd.ToString("d", CultureInfo.InvariantCulture) + "#";
            }
        }

        #endregion

        #region errors

        private TzCommandError AddElement(TzErrorProtocol errProtocol, Hashtable hash, object oldID, object newID)
        {
            TzCommandError result = TzCommandError.OK;
            if (hash != null)
            {
                try
                {
                    hash.Add(oldID, newID);
                    errProtocol.counter++;
                }
                catch (Exception)
                {
                    return TzCommandError.ErrorInsertInHashTable;
                }
            }
            return result;
        }
        #endregion

        #region TransactionLink

        private TzCommandError SetPostingsVisibility(Guid transactionFID, bool isInvisible)
        {
            TzCommandError result = TzCommandError.OK;
            dbm.Table = TzTable.Posting;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzPostingFilter.InvisibleAktive;
            dbm.DataRow[TzPostingFilter.InvisibleAktive].Value = isInvisible;

            dbm.Criteria.Add(TzPostingFilter.InvisibleAktive, TzSQLOperator.Equal, !isInvisible, true);
            dbm.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Equal, transactionFID, true);
            int res = 0;
            result = dbm.dbUpdate(out res);
            return result;
        }

        private TzCommandError TransactionLinkProcessing(TzDataRow row_Old, Guid linkedTransactionFID, Guid originTransactionFID, bool leave, ref bool removed)
        {
            TzCommandError result = TzCommandError.OK;
            removed = false;

            bool deleteLink = true;
            System.Guid TransactionFidA = row_Old[TzTransactionLinkFilter.TransactionFIDA].GuidValue;
            System.Guid TransactionFidB = row_Old[TzTransactionLinkFilter.TransactionFIDB].GuidValue;

            if (TransactionFidA != linkedTransactionFID)
            {
                result = SetPostingsVisibility(TransactionFidA, false);
                if (result != TzCommandError.OK)
                {
                    return result;
                }

                result = this.AddError(transactionErrors, new TzErrorItem(TzCommandError.TransactionLinkInvalidTransactionFIDA, row_Old));
                if (result != TzCommandError.OK)
                {
                    return result;
                }
            }
            else if (TransactionFidB != originTransactionFID)
            {
                result = this.SetPostingsVisibility(TransactionFidB, false);
                if (result != TzCommandError.OK)
                {
                    return result;
                }

                result = this.AddError(transactionErrors, new TzErrorItem(TzCommandError.TransactionLinkInvalidTransactionFIDB, row_Old));
                if (result != TzCommandError.OK)
                {
                    return result;
                }
            }
            else if (leave)
            {
                deleteLink = false;
            }

            if (deleteLink)
            {
                dbm.Table = TzTable.TransactionLink;
                dbm.Criteria.Add(TzTransactionLinkFilter.Guid, TzSQLOperator.Equal, row_Old.Guid, true);
                result = dbm.dbDelete();
                if (result != TzCommandError.OK)
                {
                    return result;
                }
                removed = true;
            }
            return result;
        }

        #endregion


    }
}
