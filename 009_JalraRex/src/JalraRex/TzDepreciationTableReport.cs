/*
 * Builds a depreciation table. For each depreciation of the client it lists the assigned accounts
 * other than revenue and cost accounts, with carried-forward balances and with purchase, sale and
 * depreciation sums from postings for the current and the previous fiscal year. CreateFilter adds
 * the depreciation choice, where -1 means all. GetFilter resets a choice that no longer exists and
 * publishes the list to choose from. GetDataMember runs the queries and fills a master table of
 * depreciations plus a detail table of accounts, joined on depreciationRel. GetAmounts splits one
 * account's postings into four sums by debit side and by whether the contra account belongs to a
 * depreciation group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TzDBIntf = IxtaVik.IDBInfo;
using TzDBMngr = IxtaVik.TzDBManager;
using TzFilterManager = IxtaVik;
using TzNetIntf = IxtaVik.INetClient;
using TzMng = IxtaVik;
using TzReportTypes = IxtaVik;
using TzRWUtil = IxtaVik;
using TzSQLUtil = IxtaVik;
using SQLTransaction = IxtaVik;
using Rwt = System.Runtime.Serialization.Formatters;
using TzTable = IxtaVik.TzTable;
using TzReportType = IxtaVik.TzReportType;
using TzCommandError = IxtaVik.TzCommandError;
using TzFrnFilterManager = IxtaVik;
using TzCOATreeViewFrnFilter = IxtaVik.TzCOATreeViewFrnFilter;
using TzSQLOperator = IxtaVik.TzSQLOperator;
using TzCOATreeViewFilter = IxtaVik.TzCOATreeViewFilter;
using TzAccountFilter = IxtaVik.TzAccountFilter;
using TzPostingFilter = IxtaVik.TzPostingFilter;
using TzPostingFrnFilter = IxtaVik.TzPostingFrnFilter;
using TzSQLGroupOperator = IxtaVik.TzSQLGroupOperator;
using TzDataTable = IxtaVik.TzDataTable;
using TzDataRow = IxtaVik.TzDataRow;
using TzDepreciationFilter = IxtaVik.TzDepreciationFilter;
using TzCOAFilter = IxtaVik.TzCOAFilter;
using TzAccountTypeEnum = IxtaVik.TzAccountTypeEnum;

namespace JalraRex
{
    class TzDepreciationTableReport : TzGLReport
    {
        internal override TzReportType Type
        {
            get
            {
                return TzReportType.r_197_057;
            }
        }

        /// <summary>
        /// Stops on the base filter's error or on a failure to read the fiscal-year dates.
        /// Otherwise it adds two columns to the single filter row.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError result = base.CreateFilter(TZ_CI);
            if (result != TzCommandError.iOK)
                return result;

            DateTime dateFrom = DateTime.Now;
            DateTime dateTo = DateTime.Now;
            result = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateTo);
            if (result != TzCommandError.iOK)
                return result;

            // A value of -1 means no single depreciation is chosen. GetDataMember then leaves out
            // the ID criterion and reports all of the client's depreciations.
            m_reportFilter.Columns.Add("depreciationFID", typeof(int));
            m_reportFilter.Columns.Add("isPlaned", typeof(bool));

            DataRow row = m_reportFilter.Rows[0];
            // filterek kitöltése default értékkel           
            row["depreciationFID"] = -1;
            row["isPlaned"] = true;

            return TzCommandError.iOK;
        }

        /// <summary>
        /// Loads every depreciation of the client. If the stored choice is not -1 and no loaded row
        /// has that depreciationID, the choice falls back to -1, so GetDataMember never filters on
        /// an ID the client lacks.
        /// </summary>
        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {

            TzCommandError result = base.GetFilter(TZ_CI, dtFilter);

            TzDBMngr dbm = new TzDBMngr(TZ_CI);
            DataTable dtdep = null;

            dbm.Table = TzTable.tDepreciation;
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Criteria.Add(TzDepreciationFilter.tDepreciationCls, TzSQLOperator.iEqual, TZ_CI.ClientID);
            result = dbm.dbSelect(out dtdep);
            // A failed select returns its error, and the stored choice is left unchecked.
            if (result != TzCommandError.iOK)
                return result;
            
            
            if ((int)FilterRow["depreciationFID"] != -1)
            {
                if (dtdep.Select("depreciationID = " + FilterRow["depreciationFID"].ToString()).Length == 0)
                {
                    FilterRow["depreciationFID"] = -1;
                }
            }

            // The same full list goes out with the filter, whatever the choice is.
            AddOutReportFilterTable(TZ_CI, dtdep);

            return result;
        }
       
        /// <summary>
        /// Order of work: localized captions into the filter, two fiscal-year date ranges, the
        /// chosen depreciations, master chart ids, the account assignments per depreciation,
        /// balances and postings for two years, and finally one detail row per assigned account.
        /// Any failing query returns its error at once, before m_dataMember is replaced.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            
            TzCommandError result = TzCommandError.iOK;
            TzDBMngr dbm = new TzDBMngr(TZ_CI);

            // The captions become new string columns on the filter row, so they are sent with the
            // filter data rather than with the detail rows.
            string balanceString = TZ_CI.LocalizeString(96700);
            string purchaseString = TZ_CI.LocalizeString(96701);
            string salesString = TZ_CI.LocalizeString(96702);
            string balanceBeforeDeprString = TZ_CI.LocalizeString(96703);
            string depreciationString = TZ_CI.LocalizeString(96704);
            string plannedString = TZ_CI.LocalizeString(96705);
            string balancePerString = TZ_CI.LocalizeString(96706);
            string togetherString = TZ_CI.LocalizeString(96707);
            
            m_reportFilter.Columns.Add("balanceLoc", typeof(string));
            m_reportFilter.Columns.Add("purchaseLoc", typeof(string));
            m_reportFilter.Columns.Add("salesLoc", typeof(string));
            m_reportFilter.Columns.Add("balanceBeforeDeprLoc", typeof(string));
            m_reportFilter.Columns.Add("depreciationLoc", typeof(string));
            m_reportFilter.Columns.Add("plannedLoc", typeof(string));
            m_reportFilter.Columns.Add("balancePerLoc", typeof(string));
            m_reportFilter.Columns.Add("togetherLoc", typeof(string));

            FilterRow["balanceLoc"] = balanceString;
            FilterRow["purchaseLoc"] = purchaseString;
            FilterRow["salesLoc"] = salesString;
            FilterRow["balanceBeforeDeprLoc"] = balanceBeforeDeprString;
            FilterRow["depreciationLoc"] = depreciationString;
            FilterRow["plannedLoc"] = plannedString;
            FilterRow["balancePerLoc"] = balancePerString;
            FilterRow["togetherLoc"] = togetherString;

            int depreciationFID = (int)FilterRow["depreciationFID"];
                        
           
            // The previous fiscal year's dates give the carried-forward balance for the
            // current-year columns. The year before that, fetched next, gives the balance for the
            // prev* columns.
            DateTime dateFrom = DateTime.Now;
            DateTime dateTo = DateTime.Now;
            result = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateTo, TZ_CI.PreviousFiscalYearID);
            if (result != TzCommandError.iOK)
                return result;

            DateTime dateFrom2 = DateTime.Now;
            DateTime dateTo2 = DateTime.Now;
            result = SQLTransaction.GetDates(TZ_CI, ref dateFrom2, ref dateTo2, TZ_CI.PrePreviousFiscalYearID);
            if (result != TzCommandError.iOK)
                return result;
                      

            TzDataTable dtDepreciation = null;

            /// 1 Deprecation lista lekerdezese
            dbm.Table = TzTable.tDepreciation;
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Criteria.Add(TzDepreciationFilter.tDepreciationCls, TzSQLOperator.iEqual, TZ_CI.ClientID);
            // With -1 every depreciation of the client is selected. Otherwise the query narrows to
            // the one chosen ID.
            if (depreciationFID != -1)
            {
                dbm.Criteria.Add(TzDepreciationFilter.tDepreciationFID, TzSQLOperator.iEqual, depreciationFID);
            }
            result = dbm.dbSelect(out dtDepreciation);
            if (result != TzCommandError.iOK)
                return result;
            
                         
            DataTable dtACOATreeViewFilter = null;
            
            ////2. die Zuordnungen des Hauptkontenplans: die Konten der Bilanz (Anlagen) mit den Konten der Erfolgsrechnung
            ///   (Abschreibungen), die ihnen als Gegenkonto die Abschreibung buchen
            dbm.Table = TzTable.COA;
            // Only the ids of the client's master chart of accounts are fetched. They limit which
            // assignments GetAssignmentItems considers.
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.coaID;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            dbm.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.iEqual, true);
            dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.iEqual, TZ_CI.ClientID);
            
            result = dbm.dbSelect(out dtACOATreeViewFilter);
            if (result != TzCommandError.iOK)
                return result;
            
                
            DataTable dtBCOATreeViewFilter = dtACOATreeViewFilter;

            
            // One group object per depreciation row, built from its primary key, in each of two
            // lists. Items from list A become the report rows and fill accountListA. List B is
            // passed to GetAmounts to recognise depreciation contra accounts.
            List<TzNetClient.COAAssignmentGroup> depListA = new List<TzNetClient.COAAssignmentGroup>();
            List<TzNetClient.COAAssignmentGroup> depListB = new List<TzNetClient.COAAssignmentGroup>();
            
            foreach (TzDataRow dRow in dtDepreciation.Rows)
            {
                depListA.Add(new TzNetClient.DepreciationCOAGroup((int)dRow.PKey.IntValue));
                depListB.Add(new TzNetClient.DepreciationCOAGroup((int)dRow.PKey.IntValue));                
            }

            
            ArrayList accountListA = new ArrayList();
            TzNetClient.COAItemManager coaAssignmentGr = new TzNetClient.COAItemManager(TZ_CI);
            // accountListA receives the accounts assigned to the depreciations. It is the id list
            // for every balance and posting query below, and the groups in depListA are later read
            // back item by item.
            result = coaAssignmentGr.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtACOATreeViewFilter, TzCOAFilter.coaID), depListA, out accountListA);
            if (result != TzCommandError.iOK)
                return result;

            ArrayList accountListB = new ArrayList();
            result = coaAssignmentGr.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtBCOATreeViewFilter, TzCOAFilter.coaID), depListB, out accountListB);
            if (result != TzCommandError.iOK)
                return result;

            DataTable dtAccountBal = null;
            DataTable dtAccount = null;
            
            // If the previous fiscal year differs from the current one, the carried-forward
            // balance is computed over the previous year's dates. If the two IDs are equal, the
            // stored starting balance is used. Exactly one of dtAccountBal and dtAccount ends up
            // filled, and the row loop checks which one.
            if (TZ_CI.PreviousFiscalYearID != TZ_CI.FiscalYearID)
            {
                    result = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, accountListA, dateFrom, dateTo, true, false, ref dtAccountBal);                    
                    if (result != TzCommandError.iOK)
                        return result;
            }
            else
            {
                dbm.Table = TzTable.tAccount;
                dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.tAccountID | TzAccountFilter.tAccountStartingBalance;

                dbm.Criteria.Add(TzAccountFilter.tAccountID, TzSQLOperator.iInKWB, accountListA);
                
                result = dbm.dbSelect(out dtAccount);
                if (result != TzCommandError.iOK)
                    return result;                
            }
            

            DataTable dtPost = null;
            dbm.Table = TzTable.tPosting;
            // Fetches only the columns GetAmounts reads. A posting qualifies when its main or its
            // VAT account is in accountListA, it belongs to the current fiscal year, it is
            // confirmed and it is not deleted. The parentheses make the OR apply only to the two
            // account tests.
            dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.tPostingAccountFID | TzPostingFilter.tPostingVATAccountFID | TzPostingFilter.tPostingAmount | TzPostingFilter.tPostingVATAmount | TzPostingFilter.tPostingContraAccountFID | TzPostingFilter.tPostingIsDebit;

            dbm.Criteria.BeginGroup();//(
            dbm.Criteria.Add(TzPostingFilter.tPostingAccountFID, TzSQLOperator.iInKWB, accountListA);
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.iOr);
            dbm.Criteria.Add(TzPostingFilter.tPostingVATAccountFID, TzSQLOperator.iInKWB, accountListA);
            dbm.Criteria.EndGroup();
            dbm.Criteria.Add(TzPostingFrnFilter.tPostingFrnFiscalYear, TzSQLOperator.iEqual, TZ_CI.FiscalYearID);
            dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.iEqual, true);
            dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.iEqual, false);
            
            result = dbm.dbSelect(out dtPost);
            if (result != TzCommandError.iOK)
                return result;
                               
                                              
            DataTable dtAccountPrevBal = null;          
            DataTable dtAccountPrev = null;
            // Same choice as for the current balance, one year back: a computed balance over the
            // pre-previous year, or starting balances when that year's ID equals the previous one.
            if (TZ_CI.PreviousFiscalYearID != TZ_CI.PrePreviousFiscalYearID)
            {
                result = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, accountListA, dateFrom2, dateTo2, true, false, ref dtAccountPrevBal);
                if (result != TzCommandError.iOK)
                    return result;
            }
            else
            {
                dbm.Table = TzTable.tAccount;
                dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.tAccountID | TzAccountFilter.tAccountStartingBalance;

                dbm.Criteria.Add(TzAccountFilter.tAccountID, TzSQLOperator.iInKWB, accountListA);

                result = dbm.dbSelect(out dtAccountPrev);
                if (result != TzCommandError.iOK)
                    return result;
            }
                       
                        
            DataTable dtPostPrev = null;
            // Previous-year postings are fetched only when a distinct previous year exists.
            // Otherwise dtPostPrev stays null, and GetAmounts returns zeros for every prev*
            // column.
            if (TZ_CI.PreviousFiscalYearID != TZ_CI.FiscalYearID)
            {
                dbm.Table = TzTable.tPosting;
                dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.tPostingAccountFID | TzPostingFilter.tPostingVATAccountFID | TzPostingFilter.tPostingAmount | TzPostingFilter.tPostingVATAmount | TzPostingFilter.tPostingContraAccountFID | TzPostingFilter.tPostingIsDebit;

                dbm.Criteria.BeginGroup();//(
                dbm.Criteria.Add(TzPostingFilter.tPostingAccountFID, TzSQLOperator.iInKWB, accountListA);
                dbm.Criteria.GroupOperator(TzSQLGroupOperator.iOr);
                dbm.Criteria.Add(TzPostingFilter.tPostingVATAccountFID, TzSQLOperator.iInKWB, accountListA);
                dbm.Criteria.EndGroup();
                dbm.Criteria.Add(TzPostingFrnFilter.tPostingFrnFiscalYear, TzSQLOperator.iEqual, TZ_CI.PreviousFiscalYearID);
                dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.iEqual, true);
                dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.iEqual, false);

                result = dbm.dbSelect(out dtPostPrev);
                if (result != TzCommandError.iOK)
                    return result;
            }


            // Detail table with one row per reported account. Each prev* column matches the
            // current column of the same name for the previous fiscal year.
            DataTable dtDepAccount = new DataTable("DepreciationAccount");
            dtDepAccount.Columns.Add("depreciationRel", typeof(int));
            dtDepAccount.Columns.Add("code", typeof(string));
            dtDepAccount.Columns.Add("name",typeof(string));
            dtDepAccount.Columns.Add("balanceCF", typeof(decimal));
            dtDepAccount.Columns.Add("purchases", typeof(decimal));
            dtDepAccount.Columns.Add("purchasesDepreciation", typeof(decimal));
            dtDepAccount.Columns.Add("sales", typeof(decimal));
            dtDepAccount.Columns.Add("salesDepreciation", typeof(decimal));
            dtDepAccount.Columns.Add("prevBalanceCF", typeof(decimal));
            dtDepAccount.Columns.Add("prevPurchases", typeof(decimal));
            dtDepAccount.Columns.Add("prevPurchasesDepreciation", typeof(decimal));
            dtDepAccount.Columns.Add("prevSales", typeof(decimal));
            dtDepAccount.Columns.Add("prevSalesDepreciation", typeof(decimal));

                        
            // The master table is a copy of the depreciation rows. Renaming depreciationID to
            // depreciationRel gives master and detail a shared key name for the Select below and
            // for AddRelation.
            m_dataMember = dtDepreciation.Export();
            m_dataMember.Columns["depreciationID"].ColumnName = "depreciationRel";


            foreach (TzNetClient.DepreciationCOAGroup dcg in depListA)
            {
                // Takes the first master row for this group. If no row matched the group's key,
                // indexing would throw, because recs would be empty.
                DataRow[] recs = m_dataMember.Select("depreciationRel = " + dcg.GroupType.ToString());
                DataRow depRow = recs[0];

                ArrayList assignItemList = dcg.GetAssignmentItems();
                // Sorting uses COAItem's own comparison and fixes the order of the detail rows
                // within a group.
                assignItemList.Sort();
                                
                foreach (TzNetClient.COAItem ci in assignItemList)
                {
                    // die Abschreibungskonten der Gruppe sind Gegenkonten, keine Zeilen
                    if (ci.AccountType == TzAccountTypeEnum.Revenue || ci.AccountType == TzAccountTypeEnum.Cost)
                        continue;
                    // The row is added before it is filled. It is the same object, so the values
                    // set afterwards land in the table.
                    DataRow dRow = dtDepAccount.NewRow();
                    dtDepAccount.Rows.Add(dRow);

                    dRow["depreciationRel"] = depRow["depreciationRel"];
                    dRow["code"] = ci.Code;
                    dRow["name"] = ci.Name;

                    decimal purchases;
                    purchases = new decimal(0);
                    decimal purchasesDepreciation;
                    purchasesDepreciation = new decimal(0);
                    decimal sales;
                    sales = new decimal(0);
                    decimal salesDepreciation;
                    salesDepreciation = new decimal(0);

                    decimal accountBal;
                    accountBal = new decimal(0);
                    decimal accountBalPrev;
                    accountBalPrev = new decimal(0);

                    // Looks the account up in whichever balance source was filled: "balance" from
                    // a computed table, or "startingBalance" from the account table. Select
                    // returns an empty array for a missing account, and [0] then throws.
                    if(dtAccountBal != null)
                       accountBal = (decimal)dtAccountBal.Select("accountID = " + ci.AccountID.ToString())[0]["balance"];
                    else
                       accountBal = (decimal)dtAccount.Select("accountID = " + ci.AccountID.ToString())[0]["startingBalance"];
                    
                    if(dtAccountPrevBal != null)
                        accountBalPrev = (decimal)dtAccountPrevBal.Select("accountID = " + ci.AccountID.ToString())[0]["balance"];
                    else
                       accountBalPrev = (decimal)dtAccountPrev.Select("accountID = " + ci.AccountID.ToString())[0]["startingBalance"];

                    dRow["balanceCF"] = accountBal;                    
                    dRow["prevBalanceCF"] = accountBalPrev;
                               
                    
                    // Current-year sums come from the current fiscal year's postings.
                    GetAmounts(ci, dtPost, dcg, depListA, depListB, out purchases, out purchasesDepreciation, out sales, out salesDepreciation);

                    decimal prevPurchases;
                    prevPurchases = new decimal(0);
                    decimal prevPurchasesDepreciation;
                    prevPurchasesDepreciation = new decimal(0);
                    decimal prevSales;
                    prevSales = new decimal(0);
                    decimal prevSalesDepreciation;
                    prevSalesDepreciation = new decimal(0);


                    // Previous-year sums come from dtPostPrev. When it is null, GetAmounts leaves
                    // all four sums at zero.
                    GetAmounts(ci, dtPostPrev, dcg, depListA, depListB, out prevPurchases, out prevPurchasesDepreciation, out prevSales, out prevSalesDepreciation);
                    
                    dRow["purchases"] = purchases;
                    dRow["purchasesDepreciation"] = purchasesDepreciation;
                    dRow["sales"] = sales;
                    dRow["salesDepreciation"] = salesDepreciation;

                    dRow["prevPurchases"] = prevPurchases;
                    dRow["prevPurchasesDepreciation"] = prevPurchasesDepreciation;
                    dRow["prevSales"] = prevSales;
                    dRow["prevSalesDepreciation"] = prevSalesDepreciation;
                    
                }
            
            }

            // Links each depreciation row to its account rows through depreciationRel, then
            // publishes the detail table next to m_dataMember.
            AddRelation(m_dataMember.Columns["depreciationRel"], dtDepAccount.Columns["depreciationRel"]);
            
            AddOutReportTable(TZ_CI, dtDepAccount);            

            return TzCommandError.iOK; 
        }

        /// <summary>
        /// Splits the postings of one account into four sums. The account is matched on the
        /// posting's main account or on its VAT account. The contra account decides whether a sum
        /// counts as depreciation, looked up in nominalDepGroups. The debit flag decides the
        /// purchase or sale side.
        /// </summary>
        private void GetAmounts(TzNetClient.COAItem item, DataTable dtPostings, TzNetClient.COAAssignmentGroup group, List<TzNetClient.COAAssignmentGroup> depGroups, List<TzNetClient.COAAssignmentGroup> nominalDepGroups, out decimal purchases, out decimal purchasesDepreciation, out decimal sales, out decimal salesDepreciation)
        {
            purchases = new decimal(0);
            purchasesDepreciation = new decimal(0);
            sales = new decimal(0);
            salesDepreciation = new decimal(0);

            // A null posting table gives four zeros. This is the case for the prev* columns when
            // there is no distinct previous year.
            if (dtPostings == null)
                return;

            // Returns postings that hit this account either as the main account or as the VAT
            // account.
            foreach (DataRow pRow in dtPostings.Select("accountFID = " + item.AccountID.ToString() + " OR vatAccountFID = " + item.AccountID.ToString()))
            {
                decimal postAmount = new decimal(0);

                // The main account is checked first. A posting whose main and VAT account are both
                // this account adds only its amount, never its VAT amount.
                if ((int)pRow["accountFID"] == item.AccountID)
                {
                    postAmount = (decimal)pRow["amount"];
                }
                else
                {
                    postAmount = (decimal)pRow["vatAmount"];
                }
                                
                TzNetClient.COAItem conItem = null;
                // The first group that knows the contra account ends the search. The lookup only
                // needs to know whether any group has it.
                foreach (TzNetClient.COAAssignmentGroup g in nominalDepGroups)
                {
                    conItem = g.GetCOAItemByAccount((int)pRow["contraAccountFID"]);
                    if (conItem != null)
                        break;
                }

                // Example: a debit of 1000 with a bank contra account that is in no group adds
                // 1000 to purchases. A credit of 200 whose contra account is in a depreciation
                // group adds 200 to salesDepreciation.
                if (conItem != null)
                {
                    if ((bool)(pRow["isDebit"]))
                    {                        
                        purchasesDepreciation = purchasesDepreciation + postAmount;
                    }
                    else
                    {
                        salesDepreciation = salesDepreciation + postAmount;
                    }
                }
                else
                {
                    if ((bool)(pRow["isDebit"]))
                    {                        
                        purchases = purchases + postAmount;
                    }
                    else
                    {
                        sales = sales + postAmount;
                    }
                }
            }
        }
    }
}
