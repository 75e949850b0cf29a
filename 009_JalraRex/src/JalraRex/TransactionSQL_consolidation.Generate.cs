using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex {
    /// <summary>
    /// Der Lauf der Konsolidierung (CMD_CONSOLIDATION_GENERATE) aus TransactionSQL_consolidation.cs, in dieses Schema
    /// gebracht: Code und Name des Kontos aus dem Kontenplan (TzAccountFrnFilter), die Monatssalden aus
    /// TzReportCalculator statt SqlQueries.Balance.
    /// </summary>
    internal partial class OnConsolidation {
       #region GenerateConsolidationTransaction 
       /// <summary>
       /// Generates the consolidation transactions in the master client from the balances of the child clients
       /// </summary>
       internal static TzCommandError GenerateConsolidationTransaction(TzNetClient TZ_CI) {
         #region Cheak Input Parameters and Declaration 

         TzCommandError err = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "ConsolidationSettings", 1, new object[] { 
            "perDate",              "System.DateTime",
            "docNum",               "System.Int32", 
            "numrangeFID",          "System.Int32",
            "contraAccountFID",     "System.Int32",    
            "docType",              "System.String",   2, 0,
            "postingText",          "System.String",   64, 0, 
                                                                            
            "separateMonth",        "System.Boolean", 
            "separateDebitCredit",  "System.Boolean", 
            "removePrevious",       "System.Boolean",
         });

         if(err != TzCommandError.tcNoError) return err;

         DataRow drSetting = TZ_CI.ds_in.Tables["ConsolidationSettings"].Rows[0];

         DateTime perDate  = (DateTime)drSetting["perDate"];

         int DocumentNumber = (int)drSetting["docNum"];
         int NumRangeFID = (int)drSetting["numrangeFID"];
         int contraAccountFID = (int)drSetting["contraAccountFID"];

         string docType = (string)drSetting["docType"];
         string postingText = (string)drSetting["postingText"];

         bool separateMonth = (bool)drSetting["separateMonth"];
         bool separateDebitCredit = (bool)drSetting["separateDebitCredit"];
         bool removePrevious = (bool)drSetting["removePrevious"];

         DradeRen DB = TZ_CI.sqlHelper.DB;
         TzDBManager dbm = new TzDBManager(TZ_CI){ Table = TzTable.Consolidation};

         dbm.SelFlt = dbm.SelFlt.All;
         dbm.FrnFlt = dbm.FrnFlt.All;
         dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationGUID, TzSQLOperator.isEqual, TZ_CI.ClientGUID);

         TzDataTable dtConsolidation;
         err = dbm.dbSelect(out dtConsolidation);
         if(err != TzCommandError.tcNoError) return err;

         if(dtConsolidation.Rows.Count == 0) return TzCommandError.tcConsolidationHaveNoChild;

         DataSet dsMaster;
         err = FillMasterDataSet(TZ_CI, dbm, out dsMaster);
         if(err != TzCommandError.tcNoError) return err;

         err = FillConsolidationData(TZ_CI, dtConsolidation, dsMaster);
         if(err != TzCommandError.tcNoError) return err;

         #endregion
         #region Check That all client Database validated 
         foreach(Guid childClient in dtConsolidation.Rows.Select(i => i[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue).ToList()) {
            err = GetConsolidationClientError(TZ_CI, childClient, dbm, dsMaster);
            if(err != TzCommandError.tcNoError) return err;
         }
         #endregion

         #region Get Master Client Fiscal Year Range
         DateTime dtFistDateT = DateTime.Now, dtLastDateT = DateTime.Now;
         err = SQLTransaction.GetDates(TZ_CI, ref dtFistDateT, ref dtLastDateT);
         if(err != TzCommandError.tcNoError) return err;

         DateTime beginDate = dtFistDateT;
         DateTime endDate = dtLastDateT;
         if(perDate < dtLastDateT) {
            dtLastDateT = perDate;
         }
         #endregion
         #region Removve Previous Transactions 

         TzDataTable dtTransaction = null;

         if(removePrevious) {

            dbm.Table = TzTable.Transaction;

            dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.GUID;
            dbm.Criteria.Add(TzTransactionFilter.date, TzSQLOperator.isGreaterEqual, beginDate);
            dbm.Criteria.Add(TzTransactionFilter.date, TzSQLOperator.isLessEqual, endDate);
            //Transaction on Date
            dbm.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.isEqual, false);
            // Not Deleted
            dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);
            //With Posting on client

            err = dbm.dbSelect(out dtTransaction);
            if(err != TzCommandError.tcNoError) return err;

            foreach(TzDataRow drTransaction in dtTransaction.Rows) {
               err = OnAT.DeleteTransactionByID(TZ_CI, TZ_CI.ClientID, drTransaction.Guid, false);
               if(err != TzCommandError.tcNoError) return err;
            }
         }
         #endregion
         #region Get Max Transaction Date Up To End Of Fiscal Year 
         dbm.Table = TzTable.Transaction;

         dbm.TopValue = 1;
         dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.date;
         dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);
         dbm.Criteria.Add(TzTransactionFilter.date, TzSQLOperator.isLessEqual, endDate);
         dbm.Criteria.Add(TzTransactionFilter.deleted, TzSQLOperator.isEqual, false);
         dbm.Order.Add(TzTransactionFilter.date, SortOrder.Descending);

         err = dbm.dbSelect(out dtTransaction);
         if(err != TzCommandError.tcNoError) return err;

         if(dtTransaction.Rows.Count > 0) {
            if(
               dtTransaction.Rows[0][TzTransactionFilter.date].DateValue < dtFistDateT &&
               dtTransaction.Rows[0][TzTransactionFilter.date].DateValue < dtFistDateT.AddDays(-1)
            ) {
               return TzCommandError.tcConsolidationTransactionDateUsed;
            }
            removePrevious = false;
            if(dtTransaction.Rows[0][TzTransactionFilter.date].DateValue > dtFistDateT) {
               dtFistDateT = dtTransaction.Rows[0][TzTransactionFilter.date].DateValue.AddDays(1);
            }
         } else {
            removePrevious = true;
         }

         #endregion
         #region Get Master Client Accounts  
         DataTable dataTableAccounts;
         
         dbm.Table = TzTable.Account;
         dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;
         dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.FullNumber | TzAccountFrnFilter.Name;
         dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, TZ_CI.ClientID);

         err = dbm.dbSelect(out dataTableAccounts);
         if(err != TzCommandError.tcNoError) return err;

         #endregion

         #region Generate Transcation Consolida Per Child 
         foreach(TzDataRow drCItems in dtConsolidation.Rows) {
            TzDataTable dtPosting = new TzDataTable(TzTable.Posting);
            TzDataTable dtNewTransaction = new TzDataTable(TzTable.Transaction); 
            using(DataSet dsClient = new DataSet()) {
               Guid childGUID = drCItems[TzConsolidationClientFilter.ConsolidationClientGUID].GuidValue;
               err = TZ_CI.sqlHelper.SetClientDB(childGUID, false);
               if(err != TzCommandError.tcNoError) return err;

               int iChildClientID = TZ_CI.sqlHelper.ClientCache[childGUID].ID;

               //Get Child Client Account Numbers
               DataTable dtChildAccount = null;
               TzDBManager dbmChild = TZ_CI.sqlHelper.DBM;
               dbmChild.Table = TzTable.Account;
               dbmChild.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;
               dbmChild.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.Code | TzAccountFrnFilter.Name;
               dbmChild.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, iChildClientID);
               err = dbmChild.dbSelect(out dtChildAccount);
               if(err != TzCommandError.tcNoError) return err;
               //Database Done


               if(removePrevious) {

                  TzDataRow drTransaction = dtNewTransaction.NewRow();
                  drTransaction.Guid = Guid.NewGuid();

                  drTransaction[TzTransactionFilter.docType].Value = docType;
                  drTransaction[TzTransactionFilter.date].Value = dtFistDateT;
                  drTransaction[TzTransactionFilter.docNum].Value = DocumentNumber++;
                  drTransaction[TzTransactionFrnFilter.NumRangeFID].Value = NumRangeFID;
                  drTransaction[TzTransactionFilter.state].Value = 2; // As completed
                                                                      

                  TzDataRow drContraPosting = dtPosting.NewRow();
                  drContraPosting[TzPostingFilter.TransactionGUID].Value = drTransaction.Guid;
                  drContraPosting[TzPostingFilter.AccountFID].Value = contraAccountFID;
                  dtNewTransaction.Rows.Add(drTransaction);
                  dtPosting.Rows.Add(drContraPosting);

                  // die Salden haben keinen Kontonamen: aus der Kontenliste des Mitglieds
                  DataTable dtChildAccountNames = dtChildAccount;
                  err = TzReportCalculator.GetAccountsBalancesNoDataView(
                        TZ_CI, iChildClientID, false,
                        SQLTransaction.TableColumnToArray(dtChildAccount, TzAccountFilter.ID),
                        dtFistDateT, dtFistDateT,
                        ref dtChildAccount
                  );
                  if(err != TzCommandError.tcNoError) return err;

                  dtChildAccount.Columns.Remove("debitAmount"); dtChildAccount.Columns.Remove("creditAmount");
                  dtChildAccount.Columns.Remove("debitAmountfc"); dtChildAccount.Columns.Remove("creditAmountfc");

                  dtChildAccount.Columns["da"].ColumnName = "debitAmount";
                  dtChildAccount.Columns["ca"].ColumnName = "creditAmount";
                  dtChildAccount.Columns["dafc"].ColumnName = "debitAmountfc";
                  dtChildAccount.Columns["cafc"].ColumnName = "creditAmountfc";
                  dtChildAccount.Columns.Add("name", typeof(string));

                  foreach(DataRow drChildAccount in dtChildAccount.Rows) {
                     decimal balanceCF = (decimal)drChildAccount["balanceCF"];
                     decimal balanceCFFC = (decimal)drChildAccount["balanceCFFC"];
                     drChildAccount["name"] = dtChildAccountNames.Select("accountID = " + drChildAccount["accountID"])[0]["name"];

                     if(balanceCF >= 0) {                    
                        drChildAccount["debitAmount"] = balanceCF; drChildAccount["creditAmount"] = 0;
                     } else {
                        drChildAccount["debitAmount"] = 0; drChildAccount["creditAmount"] = Math.Abs(balanceCF);
                     }
                     if(balanceCFFC >= 0) {
                        drChildAccount["debitAmountFC"] = balanceCFFC; drChildAccount["creditAmountFC"] = 0;
                     } else {
                        drChildAccount["debitAmountFC"] = 0; drChildAccount["creditAmountFC"] = Math.Abs(balanceCFFC);
                     }
                  }

                  err = GeneratePostings(postingText, separateDebitCredit, drCItems, dtPosting, drTransaction, drContraPosting, dataTableAccounts, dtChildAccount);
                  if(err != TzCommandError.tcNoError) return err;
               }
               // Range Get Account Sums Of Start End Of Month 
               err = GetMonthlyAccountBalances(TZ_CI, iChildClientID, ref dtChildAccount, SQLTransaction.TableColumnToArray(dtChildAccount, TzAccountFilter.ID), dtFistDateT, dtLastDateT, !separateMonth);
               if(err != TzCommandError.tcNoError) return err;

               dtChildAccount.Columns.Add("code", typeof(string));
               dtChildAccount.Columns.Add("name", typeof(string));
               dtChildAccount.Columns.Add("accountID", typeof(string));

               Dictionary<DateTime, DataTable> dtMonthlyBalance = new Dictionary<DateTime, DataTable>();

               DateTime firstOfDtl = new DateTime(dtFistDateT.Year, dtFistDateT.Month, 1);
               DateTime firstOfDtl1 = new DateTime(dtLastDateT.Year, dtLastDateT.Month, 1);
               if(separateMonth) {
                  while(firstOfDtl < firstOfDtl1) {
                     dtMonthlyBalance.Add(firstOfDtl, dtChildAccount.Clone());
                     firstOfDtl = firstOfDtl.AddMonths(1);
                  }
               }
               dtMonthlyBalance.Add(firstOfDtl1, dtChildAccount.Clone());


               dbmChild.Table = TzTable.Account;
               dbmChild.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;
               dbmChild.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.FullNumber | TzAccountFrnFilter.Name;
               dbmChild.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.isEqual, iChildClientID);

               DataTable dtChildAccountList;
               err = dbmChild.dbSelect(out dtChildAccountList);
               if(err != TzCommandError.tcNoError) return err;

               foreach(DataRow drChildAccount in dtChildAccount.Rows) {
                  DataRow[] drsAcc = dtChildAccountList.Select("accountID =" + drChildAccount["accountFID"]?.ToString());
                  drChildAccount["code"] = drsAcc[0]["code"];
                  drChildAccount["name"] = drsAcc[0]["name"];
                  drChildAccount["accountID"] = drsAcc[0]["accountID"];
                  if(separateMonth) {
                     dtMonthlyBalance[new DateTime((int)drChildAccount["year"], (int)drChildAccount["month"], 1)].ImportRow(drChildAccount);
                  } else {
                     dtMonthlyBalance[firstOfDtl1].ImportRow(drChildAccount);
                  }               
               }

               foreach(DateTime dtMB in dtMonthlyBalance.Keys) {

                  TzDataRow drTransaction = dtNewTransaction.NewRow();
                  drTransaction.Guid = Guid.NewGuid();
                  drTransaction[TzTransactionFilter.docNum].Value = DocumentNumber++;
                  drTransaction[TzTransactionFilter.docType].Value = docType;
                  drTransaction[TzTransactionFilter.date].Value = dtMB == firstOfDtl1 ? dtLastDateT : dtMB.AddMonths(1).AddDays(-1);
                  drTransaction[TzTransactionFrnFilter.NumRangeFID].Value = NumRangeFID;
                  drTransaction[TzTransactionFilter.state].Value = 2; // As completed

                  TzDataRow drContraPosting = dtPosting.NewRow();
                  drContraPosting[TzPostingFilter.TransactionGUID].Value = drTransaction.Guid;
                  drContraPosting[TzPostingFilter.AccountFID].Value = contraAccountFID;
                  dtNewTransaction.Rows.Add(drTransaction);
                  dtPosting.Rows.Add(drContraPosting);
                  err = GeneratePostings(postingText, separateDebitCredit, drCItems, dtPosting, drTransaction, drContraPosting, dataTableAccounts, dtMonthlyBalance[dtMB]);
                  if(err != TzCommandError.tcNoError) return err;
               }

               List<Guid> transactionGuidAvailable = new List<Guid>();
               for (int i = 0; i < dtPosting.Rows.Count; i++) {

                  if(dtPosting.Rows[i][TzPostingFilter.DebitAmount].DecimalValue == 0 && dtPosting.Rows[i][TzPostingFilter.DebitAmountFC].DecimalValue == 0 ) {
                     dtPosting.Rows.RemoveAt(i--);
                  } else if(!transactionGuidAvailable.Contains(dtPosting.Rows[i][TzPostingFilter.TransactionGUID].GuidValue)) {
                     transactionGuidAvailable.Add(dtPosting.Rows[i][TzPostingFilter.TransactionGUID].GuidValue);
                  }
               }

               for(int i = 0; i < dtNewTransaction.Rows.Count; i++) {

                  if(!transactionGuidAvailable.Contains(dtNewTransaction.Rows[i].Guid)) {
                     dtNewTransaction.Rows.RemoveAt(i--);
                     //No Posting; remove transaction
                  }
               }

               // This Client DB
               dsClient.Tables.Add(dtNewTransaction.Export());
               dsClient.Tables.Add(dtPosting.Export());

               err = TZ_CI.sqlHelper.InitSQL(DB, null, true, true);
               if(err != TzCommandError.tcNoError) return err;

               TzDataManager dm = new TzDataManager(TZ_CI, true);

               err = dm.Import(TzImportKind.Insert, TzFilter.EmptyFilter | TzTable.Transaction, dsClient, false);
               if(err != TzCommandError.tcNoError) return err;
            }
         }

         #endregion
         return TzCommandError.tcNoError;
       }
       #endregion

       #region Subs
       /// <summary>
       /// Soll und Haben je Konto und Monat (combineAmounts: über den ganzen Zeitraum) aus den Salden, die der Server
       /// liest (TzReportCalculator.GetAccountsBalancesNoDataView, wie die Monatsspalten von CoaTreeViewManager.Tree.cs);
       /// Spalten wie SqlQueries.Balance.dbGetMonthlyAccountBalances: accountFID, year, month, debitAmount, creditAmount,
       /// debitAmountFC, creditAmountFC
       /// </summary>
       private static TzCommandError GetMonthlyAccountBalances(TzNetClient TZ_CI, int clientFID, ref DataTable dt, System.Collections.IList accIDList, DateTime dateFrom, DateTime dateUntil, bool combineAmounts) {
          dt = new DataTable("AccountBalances") {
             Columns = {
                { "accountFID", typeof(int) }, { "year", typeof(int) }, { "month", typeof(int) },
                { "debitAmount", typeof(decimal) }, { "creditAmount", typeof(decimal) },
                { "debitAmountFC", typeof(decimal) }, { "creditAmountFC", typeof(decimal) }
             }
          };
          DateTime from = dateFrom.Date;
          while(from <= dateUntil.Date) {
             DateTime until = combineAmounts ? dateUntil.Date : new DateTime(from.Year, from.Month, 1).AddMonths(1).AddDays(-1);
             if(until > dateUntil.Date) until = dateUntil.Date;
             DataTable dtBalances = null;
             TzCommandError err = TzReportCalculator.GetAccountsBalancesNoDataView(TZ_CI, clientFID, false, accIDList, from, until, ref dtBalances);
             if(err != TzCommandError.tcNoError) return err;
             foreach(DataRow drBalance in dtBalances.Rows) {
                if((decimal)drBalance["debitAmount"] == 0 && (decimal)drBalance["creditAmount"] == 0) continue;
                dt.Rows.Add(drBalance["accountID"], from.Year, from.Month, drBalance["debitAmount"], drBalance["creditAmount"],
                   drBalance["debitAmountFC"], drBalance["creditAmountFC"]);
             }
             from = until.AddDays(1);
          }
          return TzCommandError.tcNoError;
       }

       private static TzCommandError GeneratePostings(
            string postingText, bool separateDebitCredit, TzDataRow drClient, TzDataTable dtPosting, TzDataRow drTrasnaction,
            TzDataRow drContraPosting, DataTable dtMasterAccount, DataTable dtAccount
            ) {

            foreach(DataRow drChildAccount in dtAccount.Rows) {
               int iPostAccID = -1;
               DataRow[] drsAcc = dtMasterAccount.Select("code ='" + drChildAccount["code"]?.ToString()?.Replace("'", "''") + "'");
               if(drsAcc.Length != 0) {
                  iPostAccID = (int)drsAcc[0]["accountID"];
               }
               if(iPostAccID == -1) {
                  return TzCommandError.tcConsolidatedClientNotFound;
               }

               decimal debitAmount = (decimal)drChildAccount["debitAmount"];
               decimal creditAmount = (decimal)drChildAccount["creditAmount"];

               decimal debitAmountfc = (decimal)drChildAccount["debitAmountFC"];
               decimal creditAmountfc = (decimal)drChildAccount["creditAmountFC"];

               if(debitAmount != 0 || creditAmount != 0 || debitAmountfc != 0 || creditAmountfc != 0) {
                  TzDataRow dr = dtPosting.NewRow();
                  dtPosting.Rows.Add(dr);
                  if(separateDebitCredit) {

                     dr[TzPostingFilter.TransactionGUID].Value = drTrasnaction.Guid;
                     dr[TzPostingFilter.AccountFID].Value = iPostAccID;
                     dr[TzPostingFilter.DebitAmount].Value = debitAmount;
                     dr[TzPostingFilter.DebitAmountFC].Value = debitAmountfc;
                     dr[TzPostingFilter.IsDebit].Value = true;
                     dr[TzPostingFilter.Text].Value = GetPostingText(postingText, drChildAccount, drClient, drTrasnaction);
                     drContraPosting[TzPostingFilter.DebitAmount].Value = drContraPosting[TzPostingFilter.DebitAmount].DecimalValue - debitAmount;
                     drContraPosting[TzPostingFilter.DebitAmountFC].Value = drContraPosting[TzPostingFilter.DebitAmountFC].DecimalValue - debitAmountfc;

                     dr = dtPosting.NewRow();
                     dtPosting.Rows.Add(dr);
                     dr[TzPostingFilter.TransactionGUID].Value = drTrasnaction.Guid;
                     dr[TzPostingFilter.AccountFID].Value = iPostAccID;
                     dr[TzPostingFilter.DebitAmount].Value = creditAmount;
                     dr[TzPostingFilter.DebitAmountFC].Value = creditAmountfc;
                     dr[TzPostingFilter.IsDebit].Value = false;
                     dr[TzPostingFilter.Text].Value = GetPostingText(postingText, drChildAccount, drClient, drTrasnaction);
                     drContraPosting[TzPostingFilter.DebitAmount].Value = drContraPosting[TzPostingFilter.DebitAmount].DecimalValue + creditAmount;
                     drContraPosting[TzPostingFilter.DebitAmountFC].Value = drContraPosting[TzPostingFilter.DebitAmountFC].DecimalValue + creditAmountfc;
                  } else {
                     dr[TzPostingFilter.TransactionGUID].Value = drTrasnaction.Guid;
                     dr[TzPostingFilter.AccountFID].Value = iPostAccID;
                     dr[TzPostingFilter.DebitAmount].Value = Math.Abs(debitAmount - creditAmount);
                     dr[TzPostingFilter.DebitAmountFC].Value = Math.Abs(debitAmountfc - creditAmountfc);
                     dr[TzPostingFilter.IsDebit].Value = (debitAmount - creditAmount) > 0;
                     dr[TzPostingFilter.Text].Value = GetPostingText(postingText, drChildAccount, drClient, drTrasnaction);
                     drContraPosting[TzPostingFilter.DebitAmount].Value = drContraPosting[TzPostingFilter.DebitAmount].DecimalValue - debitAmount + creditAmount;
                     drContraPosting[TzPostingFilter.DebitAmountFC].Value = drContraPosting[TzPostingFilter.DebitAmountFC].DecimalValue - debitAmountfc + creditAmountfc;
                  }
               }
            }
            drContraPosting[TzPostingFilter.IsDebit].Value = drContraPosting[TzPostingFilter.DebitAmount].DecimalValue > 0;
            drContraPosting[TzPostingFilter.DebitAmount].Value = Math.Abs(drContraPosting[TzPostingFilter.DebitAmount].DecimalValue);
            drContraPosting[TzPostingFilter.DebitAmountFC].Value = Math.Abs(drContraPosting[TzPostingFilter.DebitAmountFC].DecimalValue);
            drTrasnaction[TzTransactionFrnFilter.Amount].Value = drContraPosting[TzPostingFilter.DebitAmount].DecimalValue;
            return TzCommandError.tcNoError;
       }

       private static string GetPostingText(string jokerText, DataRow drAccount, TzDataRow drClient, TzDataRow drTransaction) {
          DataTable dtTemp = new DataTable() {
             Columns = {
                { "name", typeof(string) },
                { "accountName", typeof(string) },
                { "trnsaction_my", typeof(string) },
                { "trnsaction_y", typeof(string) }
             }
          };
          
          DataRow dataRow = dtTemp.NewRow();
          dataRow["name"] = drClient[TzConsolidationClientFrnFilter.ChildClientShortName].StringTrimValue;
          dataRow["accountName"] = (string)drAccount["name"];
          dataRow["trnsaction_my"] = drTransaction[TzTransactionFilter.date].DateValue.ToString("MM/yyyy");
          dataRow["trnsaction_y"] = drTransaction[TzTransactionFilter.date].DateValue.ToString("yyyy");
          return TzJokerManager.GetString(jokerText, typeof(TzConsolidationJokers), dataRow);
       }
       #endregion
    }
}
