/*
 * Keeps per-account, per-fiscal-year balance entries in hash_Balance, looked up through the long
 * values in keys, and writes them back to the Balance table. Each Data entry holds current debit
 * and credit totals and counts beside the values it started with, so the Changed properties give
 * the difference. UpdateBalance updates one row per key, in keys order, and returns the first
 * database error it meets. It then passes entries of account types 1 and 2 whose amounts changed
 * to a TzResultManager and returns the result of its UpdateBalances. Enumeration walks
 * hash_Balance.Values directly rather than keys.
 */
using System;
using System.Collections;


namespace JalraRex
{
    internal partial class TzTransactionManager : TzBaseManager
    {
        /// <summary>
        /// 餘額管理員類別
        /// </summary>
        internal partial class BalanceManager : IEnumerable
        {
            /// <summary>
            /// Data orders entries by account code, then by fiscal-year start date. For example,
            /// "1101" with 2022 comes before "1101" with 2023, and both come before "1102".
            /// </summary>
            internal struct Data : IData, IComparable<Data>
            {
                internal int balanceID;
                internal int fiscalYearFID;
                internal int accountFID;
                internal int accTypeFID;
                internal decimal amountDebit;
                internal decimal amountDebitFC;
                internal decimal amountCredit;
                internal decimal amountCreditFC;
                internal int numDebit;
                internal int numCredit;
                internal string accCode;
                internal string accName;
                internal DateTime fyDateFrom;

                private decimal initAmountDebit;
                private decimal initAmountCredit;
                private int initNumDebit;
                private int initNumCredit;

                /// <summary>
                /// Each Init setter also overwrites the current value, so a Changed property reads
                /// zero right after it is set. Set the Init values first and accumulate afterwards;
                /// setting one later discards the amounts already added.
                /// </summary>
                internal decimal InitAmountDebit { get { return initAmountDebit; } set { amountDebit = value; initAmountDebit = value; } }
                internal decimal InitAmountCredit { get { return initAmountCredit; } set { amountCredit = value; initAmountCredit = value; } }
                internal int InitNumDebit { get { return initNumDebit; } set { numDebit = value; initNumDebit = value; } }
                internal int InitNumCredit { get { return initNumCredit; } set { numCredit = value; initNumCredit = value; } }

                /// <summary>
                /// Each Changed value is the current value minus the initial one. For example, an
                /// initial debit of 500 and a current debit of 650 give 150.
                /// </summary>
                public decimal ChangedAmountDebit { get { return amountDebit - initAmountDebit; } }
                public decimal ChangedAmountCredit { get { return amountCredit - initAmountCredit; } }
                public int ChangedNumDebit { get { return numDebit - initNumDebit; } }
                public int ChangedNumCredit { get { return numCredit - initNumCredit; } }
                public int FiscalYearFID { get { return fiscalYearFID; } }
                public int AccTypeFID { get { return accTypeFID; } }

                public int CompareTo(Data other)
                {
                    // String.Compare is culture-sensitive and sorts a null accCode before any
                    // other code. The date is compared only when the codes are equal.
                    if (this.accCode != other.accCode)
                        return String.Compare(this.accCode, other.accCode);
                    else
                        return DateTime.Compare(this.fyDateFrom, other.fyDateFrom);
                }
            }

            /// <summary>
            /// Record stores its constructor arguments unchanged. The fiscalYears ArrayList is kept
            /// by reference, so later changes to that list show through here.
            /// </summary>
            internal class Record
            {
                internal System.Collections.ArrayList fiscalYears;
                internal int accountFID;
                internal decimal decAmount;
                internal decimal decAmountFC;
                internal bool DebitOrCredit;
                internal bool IncOrDec;

                internal Record(System.Collections.ArrayList fiscalYears,
                    int accountFID, decimal decAmount, decimal decAmountFC, 
                    bool DebitOrCredit, bool IncOrDec)
                {
                    this.fiscalYears = fiscalYears;
                    this.accountFID = accountFID;
                    this.decAmount = decAmount;
                    this.decAmountFC = decAmountFC;
                    this.DebitOrCredit = DebitOrCredit;
                    this.IncOrDec = IncOrDec;
                }
            }

            // 讀取會計科目檔後，寫回資料庫
            internal IxtaVik.TzCommandError UpdateBalance(IxtaVik.TzDBManager dbm)
            {
                IxtaVik.TzCommandError retError = IxtaVik.TzCommandError.No_Error;
                TzResultManager rsManager = new TzResultManager(dbm.DBInfo);
                
                foreach (long key in this.keys)
                {
                    // Unboxing gives a copy, so changes made to data would not reach the stored
                    // entry.
                    Data data = (Data)this.hash_Balance[key];

                    // A new DataRow on each pass keeps one entry's values from carrying into the
                    // next update.
                    dbm.DataRow = new IxtaVik.TzDataRow( IxtaVik.TzTable.Balance );

                    dbm.DataRow[ IxtaVik.TzBalanceFilter.AmountDebit ].Value = data.amountDebit;
                    dbm.DataRow[ IxtaVik.TzBalanceFilter.AmountDebitFC ].Value = data.amountDebitFC;
                    dbm.DataRow[ IxtaVik.TzBalanceFilter.AmountCredit ].Value = data.amountCredit;
                    dbm.DataRow[ IxtaVik.TzBalanceFilter.AmountCreditFC ].Value = data.amountCreditFC;
                    dbm.DataRow[ IxtaVik.TzBalanceFilter.NumDebit ].Value = data.numDebit;
                    dbm.DataRow[ IxtaVik.TzBalanceFilter.NumCredit ].Value = data.numCredit;

                    // Only the six amount and count columns are named, so the update leaves the
                    // other columns of the row unchanged.
                    dbm.UpdFlt = dbm.UpdFlt.Empty |
                        IxtaVik.TzBalanceFilter.AmountCredit | IxtaVik.TzBalanceFilter.AmountCreditFC |
                        IxtaVik.TzBalanceFilter.AmountDebit | IxtaVik.TzBalanceFilter.AmountDebitFC |
                        IxtaVik.TzBalanceFilter.NumCredit | IxtaVik.TzBalanceFilter.NumDebit;

                    dbm.Criteria.Add(IxtaVik.TzBalanceFilter.BalanceID,
                        IxtaVik.TzSQLOperator.EqualTo, data.balanceID, true);

                    int updRow;
                    // When this fails, the method returns at once, so later keys are not written
                    // and the result manager never runs.
                    retError = dbm.dbUpdate(out updRow);

                    if (retError != IxtaVik.TzCommandError.No_Error)
                        return retError;

                    if ( data.accTypeFID == 1 || data.accTypeFID == 2)
                    {
                        // An entry is passed on only when a debit or credit amount moved. A change
                        // in the counts alone does not qualify.
                        if (data.ChangedAmountDebit != 0 || data.ChangedAmountCredit != 0)
                            rsManager.AddSequenceData(data as IData);
                    }
                }

                // This runs only after every row has updated without error, and its result becomes
                // the method's return value.
                retError = rsManager.UpdateBalances();
                return retError;
            }

            // 取得 enumerator
            public IEnumerator GetEnumerator()
            {
                // The entries come back as boxed Data values in the Values collection's order,
                // which need not match the order of keys.
                return this.hash_Balance.Values.GetEnumerator();
            }
        }
    }
}
