using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontoauszüge (GL_ACCOUNT_STATEMENTS). Keine Quelle hält die Klasse: aus ihrem Namen, ihren Ableitungen
    /// (TzAccountStatementReportWithBudget, TzCostCenterAccountStatementReport), dem Filter des Clients
    /// (TzReportFilter_AccountStatement, 015 TzReportAccStatementPropertiesControl) und dem Kontoauszug des Servers
    /// (OnAT.GetAccountPostings, OnAT.GetAccountStatement) geschrieben. Je Konto des Kontenplans im Bereich der Kontonummern
    /// eine Zeile Saldovortrag (isCFPosting, der Saldo zu Beginn des Zeitraums aus TzReportCalculator), dann die gebuchten
    /// Belege des Zeitraums mit laufendem Saldo (Soll erhöht, Haben vermindert); die Tabelle heisst Posting.
    /// </summary>
    class TzAccountStatementReport : TzGLReport
    {
        internal override TzReportType Type { get { return TzReportType.GL_ACCOUNT_STATEMENTS; } }

        /// <summary>
        /// Code der Kostenstelle, deren Buchungen der Auszug zeigt (leer: alle Buchungen).
        /// </summary>
        internal virtual string CostCenterCode
        {
            get { return string.Empty; }
        }

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.OK)
                return err;

            DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;
            err = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (err != TzCommandError.OK)
                return err;

            // der Kontenplan des Auszugs ist der Hauptkontenplan des Mandanten
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            DataTable dtCOA = null;
            dbm.Table = TzTable.COA;
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.coaID;
            dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbm.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.Equal, true, true);
            err = dbm.dbSelect(out dtCOA);
            if (err != TzCommandError.OK)
                return err;

            m_reportFilter.Columns.Add("coaFID", typeof(int));
            m_reportFilter.Columns.Add("newPagePerAccount", typeof(bool));
            m_reportFilter.Columns.Add("includeEmpty", typeof(bool));
            m_reportFilter.Columns.Add("suppressDetail", typeof(bool));
            m_reportFilter.Columns.Add("suppressInvisible", typeof(bool));
            m_reportFilter.Columns.Add("includeInactive", typeof(bool));
            m_reportFilter.Columns.Add("useDCPresentation", typeof(bool));
            m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
            m_reportFilter.Columns.Add("accCodeFrom", typeof(string));
            m_reportFilter.Columns.Add("accCodeTo", typeof(string));
            m_reportFilter.Columns.Add("includeCCPostings", typeof(bool));

            DataRow dr = m_reportFilter.Rows[0];
            dr["coaFID"] = dtCOA.Rows.Count > 0 ? dtCOA.Rows[0]["coaID"] : -1;
            dr["newPagePerAccount"] = true;
            dr["includeEmpty"] = false;
            dr["suppressDetail"] = false;
            dr["suppressInvisible"] = true;
            dr["includeInactive"] = false;
            dr["useDCPresentation"] = true;
            dr["dateFrom"] = dateFrom;
            dr["dateUntil"] = dateUntil;
            dr["accCodeFrom"] = string.Empty;
            dr["accCodeTo"] = string.Empty;
            dr["includeCCPostings"] = false;

            return TzCommandError.OK;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.OK)
                return err;

            // die Auswahllisten der Eigenschaften: Kontenpläne und Konten des Mandanten
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            DataTable dtCOA = null;
            dbm.Table = TzTable.COA;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            err = dbm.dbSelect(out dtCOA);
            if (err != TzCommandError.OK)
                return err;
            dtCOA.TableName = "Coa";
            AddOutReportFilterTable(TZ_CI, dtCOA);

            DataTable dtAccount = null;
            err = OnAT.GetAccountTable(TZ_CI, ref dtAccount);
            if (err != TzCommandError.OK)
                return err;
            dtAccount.TableName = "Account";
            AddOutReportFilterTable(TZ_CI, dtAccount);

            return TzCommandError.OK;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            DataRow filter = FilterRow;
            DateTime dateFrom = ((DateTime)filter["dateFrom"]).Date;
            DateTime dateUntil = ((DateTime)filter["dateUntil"]).Date;
            int coaFID = Convert.ToInt32(filter["coaFID"]);
            string[] codesFrom = TzUtils.DeserializeStrings(Convert.ToString(filter["accCodeFrom"]));
            string[] codesTo = TzUtils.DeserializeStrings(Convert.ToString(filter["accCodeTo"]));

            // die Konten des Kontenplans in den Bereichen der Kontonummern (ohne Bereich alle), nach Code
            DataTable dtAccount = null;
            TzCommandError err = OnAT.GetAccountTable(TZ_CI, ref dtAccount);
            if (err != TzCommandError.OK)
                return err;
            List<DataRow> accounts = new List<DataRow>();
            IList accountList = new ArrayList();
            foreach (DataRow drAccount in dtAccount.Rows)
            {
                string code = Convert.ToString(drAccount["code"]).Trim();
                if (coaFID != -1 && Convert.ToInt32(drAccount["coaFID"]) != coaFID)
                    continue;
                if ((bool)drAccount["isInactiv"] && !(bool)filter["includeInactive"])
                    continue;
                bool inRange = codesFrom.Length == 0 && codesTo.Length == 0;
                for (int i = 0; i < Math.Max(codesFrom.Length, codesTo.Length) && !inRange; i++)
                {
                    string from = i < codesFrom.Length ? codesFrom[i] : string.Empty;
                    string to = i < codesTo.Length ? codesTo[i] : string.Empty;
                    inRange = (from == string.Empty || string.CompareOrdinal(code, from) >= 0)
                        && (to == string.Empty || string.CompareOrdinal(code, to) <= 0);
                }
                if (!inRange)
                    continue;
                accounts.Add(drAccount);
                accountList.Add(drAccount["accountID"]);
            }
            if (accountList.Count == 0)
                accountList.Add(-1);

            // Saldovortrag: der Saldo zu Beginn des Zeitraums (Eröffnungssaldo und Buchungen des Geschäftsjahrs davor)
            DataTable dtBalance = null;
            err = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, accountList, dateFrom, dateUntil, true, false, ref dtBalance);
            if (err != TzCommandError.OK)
                return err;

            // der Auszug einer Kostenstelle hat keinen Eröffnungssaldo: er beginnt mit ihren Buchungen seit Beginn des
            // Geschäftsjahrs
            DateTime fyFrom = DateTime.Now, fyUntil = DateTime.Now;
            err = SQLTransaction.GetDates(TZ_CI, ref fyFrom, ref fyUntil);
            if (err != TzCommandError.OK)
                return err;
            bool forCostCenter = CostCenterCode.Trim() != string.Empty;

            TzDBManager dbm = new TzDBManager(TZ_CI);
            DataTable dtPosting = null;
            dbm.Table = TzTable.Posting;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate | TzPostingFrnFilter.docType
                | TzPostingFrnFilter.contraAccountCode | TzPostingFrnFilter.vatCode | TzPostingFrnFilter.costCenterCode
                | TzPostingFrnFilter.costCenterName;
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(TzPostingFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountList);
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.Add(TzPostingFilter.vatAccountFID, TzSQLOperator.MultipleValuesIn, accountList);
            dbm.Criteria.EndGroup();
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            dbm.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
            dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.Equal, true);
            dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.GreaterEqual, forCostCenter ? fyFrom : dateFrom);
            dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.LessEqual, dateUntil);
            if (forCostCenter)
                dbm.Criteria.Add(TzPostingFrnFilter.costCenterCode, TzSQLOperator.Equal, CostCenterCode.Trim());
            if ((bool)filter["suppressInvisible"])
                dbm.Criteria.Add(TzPostingFilter.isInvisible, TzSQLOperator.Equal, false);
            dbm.Order.Add(TzPostingFrnFilter.docDate);
            dbm.Order.Add(TzPostingFrnFilter.docNum);
            dbm.Order.Add(TzPostingFilter.postingIndex);
            err = dbm.dbSelect(out dtPosting);
            if (err != TzCommandError.OK)
                return err;

            m_dataMember = new DataTable("Posting");
            m_dataMember.Columns.Add("accountFID", typeof(int));
            m_dataMember.Columns.Add("accountCode", typeof(string));
            m_dataMember.Columns.Add("accountName", typeof(string));
            m_dataMember.Columns.Add("currencyCode", typeof(string));
            m_dataMember.Columns.Add("transactionFID", typeof(Guid));
            m_dataMember.Columns.Add("docNum", typeof(int));
            m_dataMember.Columns.Add("docDate", typeof(DateTime));
            m_dataMember.Columns.Add("text", typeof(string));
            m_dataMember.Columns.Add("contraAccountCode", typeof(string));
            m_dataMember.Columns.Add("vatCode", typeof(string));
            m_dataMember.Columns.Add("costCenterCode", typeof(string));
            m_dataMember.Columns.Add("costCenterName", typeof(string));
            m_dataMember.Columns.Add("debitAmount", typeof(decimal));
            m_dataMember.Columns.Add("creditAmount", typeof(decimal));
            m_dataMember.Columns.Add("balance", typeof(decimal));
            m_dataMember.Columns.Add("isCFPosting", typeof(bool));

            string balanceCFText = TZ_CI.LocalizeString(SQLTransaction.balanceCFstringID, "Balance carried forward");
            foreach (DataRow drAccount in accounts)
            {
                int accountID = (int)drAccount["accountID"];
                decimal balance = 0;
                if (!forCostCenter)
                {
                    DataRow[] drBalance = dtBalance.Select("accountID = " + accountID);
                    if (drBalance.Length > 0)
                        balance = (decimal)drBalance[0]["balanceCF"];
                }

                // die Buchungen des Kontos; eine Buchung auf ein MWST-Konto zählt dort mit ihrem Steuerbetrag
                decimal balanceCF = balance;
                List<object[]> rows = new List<object[]>();
                foreach (DataRow drPosting in dtPosting.Rows)
                {
                    bool onAccount = (int)drPosting["accountFID"] == accountID;
                    bool onVatAccount = drPosting["vatAccountFID"] != DBNull.Value && (int)drPosting["vatAccountFID"] == accountID;
                    if (!onAccount && !onVatAccount)
                        continue;
                    decimal amount = Convert.ToDecimal(onAccount ? drPosting["amount"] : drPosting["vatAmount"]);
                    if (!onAccount && amount == 0)
                        continue;
                    bool isDebit = (bool)drPosting["isDebit"];
                    balance += isDebit ? amount : -amount;
                    if ((DateTime)drPosting["docDate"] < dateFrom)
                    {
                        balanceCF = balance;
                        continue;
                    }
                    rows.Add(new object[] { drPosting["transactionFID"], drPosting["docNum"], drPosting["docDate"], drPosting["text"],
                        drPosting["contraAccountCode"], drPosting["vatCode"], drPosting["costCenterCode"], drPosting["costCenterName"],
                        isDebit ? amount : 0m, isDebit ? 0m : amount, balance });
                }

                if (rows.Count == 0 && balanceCF == 0 && !(bool)filter["includeEmpty"])
                    continue;

                AddStatementRow(drAccount, new object[] { Guid.Empty, DBNull.Value, dateFrom, balanceCFText, DBNull.Value, DBNull.Value,
                    DBNull.Value, DBNull.Value, 0m, 0m, balanceCF }, true);

                // ohne Einzelheiten: die Buchungen des Kontos in einer Zeile mit ihren Summen und dem Schlusssaldo
                if ((bool)filter["suppressDetail"] && rows.Count > 0)
                {
                    decimal debit = 0, credit = 0;
                    foreach (object[] row in rows)
                    {
                        debit += (decimal)row[8];
                        credit += (decimal)row[9];
                    }
                    rows = new List<object[]> { new object[] { Guid.Empty, DBNull.Value, dateUntil, string.Empty, DBNull.Value,
                        DBNull.Value, DBNull.Value, DBNull.Value, debit, credit, balance } };
                }
                foreach (object[] row in rows)
                    AddStatementRow(drAccount, row, false);
            }

            return OnGetCustomDataMemeber(TZ_CI, accountList, dateFrom, dateUntil);
        }

        private void AddStatementRow(DataRow drAccount, object[] values, bool isCFPosting)
        {
            DataRow dr = m_dataMember.NewRow();
            dr["accountFID"] = drAccount["accountID"];
            dr["accountCode"] = Convert.ToString(drAccount["code"]).Trim();
            dr["accountName"] = Convert.ToString(drAccount["name"]).Trim();
            dr["currencyCode"] = drAccount["currencyCode"];
            for (int i = 0; i < values.Length; i++)
                dr[4 + i] = values[i];
            dr["isCFPosting"] = isCFPosting;
            m_dataMember.Rows.Add(dr);
        }

        /// <summary>
        /// Weitere Tabellen der abgeleiteten Auszüge zu den Konten des Auszugs (das Budget je Konto).
        /// </summary>
        protected virtual TzCommandError OnGetCustomDataMemeber(TzNetClient TZ_CI, IList accountList, DateTime dateFrom, DateTime dateUntil)
        {
            return TzCommandError.OK;
        }
    }
}
