using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Auszug einer Kostenstelle (CMD_CC_STATEMENT_GET, 015 TzGridCCStatement im Kostenstellen-Editor): die Buchungen der
    /// Kostenstelle im aktuellen Geschäftsjahr mit laufendem Saldo und einer Saldozeile am Ende. Nach
    /// TzCostCenterStatementReport.GetDataMember (SLIB/Reporting, Druckbericht eines anderen Schemas) für dieses Schema
    /// geschrieben: Soll positiv, Haben negativ; die Saldozeile (isBalancePosting) hat keine Buchungs-ID.
    /// </summary>
    public partial class TzNetClient
    {
        #region Kostenstellen-Auszug

        /// <summary>
        /// Eingabe: CostCenter [1] (costcenterID). Ausgabe: Posting (Buchungen mit debitAmount, creditAmount, balance,
        /// isBalancePosting), nach Belegdatum und Belegnummer. dateUntil des Geschäftsjahrs ist der erste Tag danach.
        /// </summary>
        internal TzCommandError bllGetCCStatement()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", 1, "costcenterID", typeof(Int32));
            if (error != TzCommandError.None)
                return error;
            int costCenterID = Convert.ToInt32(ds_in.Tables["CostCenter"].Rows[0]["costcenterID"]);

            DateTime dateFrom = DateTime.MinValue, dateUntil = DateTime.MinValue;
            if ((error = JalraRex.SQLTransaction.GetDates(this, ref dateFrom, ref dateUntil)) != TzCommandError.None)
                return error;

            TzDBManager dbm = new TzDBManager(this);
            DataTable postings;
            dbm.Table = TzTable.Posting;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate | TzPostingFrnFilter.modifyDate
                | TzPostingFrnFilter.userName | TzPostingFrnFilter.transactionTypeFID | TzPostingFrnFilter.invoiceNum
                | TzPostingFrnFilter.partyName | TzPostingFrnFilter.partyNum | TzPostingFrnFilter.freeInvoiceNum
                | TzPostingFrnFilter.costCenterCode | TzPostingFrnFilter.currencyFID | TzPostingFrnFilter.currencyCode
                | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.contraAccountCode | TzPostingFrnFilter.vatCode;
            dbm.Criteria.Add(TzPostingFilter.costCenterFID, TzSQLOperator.Equal, costCenterID);
            dbm.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
            dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.GreaterEqual, dateFrom);
            dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.Less, dateUntil);
            dbm.Order.Add(TzPostingFrnFilter.docDate);
            dbm.Order.Add(TzPostingFrnFilter.docNum);
            dbm.Order.Add(TzPostingFilter.postingIndex);
            if ((error = dbm.dbSelect(out postings)) != TzCommandError.None)
                return error;

            postings.Columns.Add("debitAmount", typeof(decimal));
            postings.Columns.Add("creditAmount", typeof(decimal));
            postings.Columns.Add("balance", typeof(decimal));
            postings.Columns.Add("isBalancePosting", typeof(bool));

            // laufender Saldo: Soll erhöht, Haben vermindert
            decimal balance = 0;
            foreach (DataRow row in postings.Rows)
            {
                decimal amount = row["amount"] == DBNull.Value ? 0 : (decimal)row["amount"];
                bool isDebit = row["isDebit"] != DBNull.Value && (bool)row["isDebit"];
                row["debitAmount"] = isDebit ? amount : 0;
                row["creditAmount"] = isDebit ? 0 : amount;
                balance += isDebit ? amount : -amount;
                row["balance"] = balance;
                row["isBalancePosting"] = false;
            }

            // Saldozeile (ohne Buchungs-ID): Text der Kostenstelle, Saldo am Ende des Geschäftsjahrs
            DataRow total = postings.NewRow();
            total["postingID"] = Guid.Empty;
            total["transactionFID"] = Guid.Empty;
            total["docDate"] = dateUntil.AddDays(-1);
            total["text"] = LocalizeString(35068, "Balance");
            total["isDebit"] = balance >= 0;
            total["debitAmount"] = 0m;
            total["creditAmount"] = 0m;
            total["amount"] = 0m;
            total["balance"] = balance;
            total["isBalancePosting"] = true;
            postings.Rows.Add(total);

            postings.TableName = "Posting";
            AddOutTable(postings, null, true);
            return TzCommandError.None;
        }

        #endregion
    }
}
