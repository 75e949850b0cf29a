using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Buchungen eines Kontos mit Saldovortrag und laufendem Saldo (CMD_GET_ACCOUNT_POSTINGS = CMD_POSTING_SEARCH: 024
    /// TzClientManager.GetAccountPostings, 028 IxvaLia AccountsController.GetStatement): aus OnAT.cs dieses Ordners hierher
    /// verschoben und an dieses Schema angepasst. Der Saldovortrag ist der des Geschäftsjahrs (TzReportCalculator, wie
    /// GetAccountCustomBalance) mit den Buchungen vor der Periode (dateFrom/dateUntil des Aufrufers, ohne sie das Geschäftsjahr);
    /// Konten mit Habensaldo (Passiven, Ertrag) führen den Saldo im Haben positiv.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        internal static TzCommandError GetAccountPostings(TzNetClient TZ_CI)
        {
            TzCommandError errCode = TzCommandError.NO_ERROR;

            errCode = CheckOnInputValues(TZ_CI.ds_in, "Search", 1,
                        "accountID", "System.Int32");
            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            DataTable search = TZ_CI.ds_in.Tables["Search"];

            TZ_CI.AddOutTable(search.Copy());

            int intAccountID = Convert.ToInt32(search.Rows[0]["accountID"]);
            int intTopValue = 0; //intTopValue (number of postings) is optional

            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Search", 1,
                        "topValue", "System.Int32") == TzCommandError.NO_ERROR)
            {
                intTopValue = Convert.ToInt32(search.Rows[0]["topValue"]);
            }

            TzDBManager DBMan = new TzDBManager(TZ_CI);
            string strBalanceCF = TZ_CI.LocalizeString(balanceCFstringID);
            TzDataTable dtAccount = null;

            // Nummer, Name und Währung des Kontos stehen in diesem Schema im Kontenplan-Baum und in der Währung (Frn);
            // geschützte Konten (IsProtected) gibt es nicht
            DBMan.Table = TzTable.TzAccount;

            DBMan.SelFlt = DBMan.SelFlt.Empty |
                            TzAccountFilter.ID |
                            TzAccountFilter.accTypeFID |
                            TzAccountFilter.currencyFID;

            DBMan.FrnFlt = DBMan.FrnFlt.Empty |
                            TzAccountFrnFilter.code |
                            TzAccountFrnFilter.name |
                            TzAccountFrnFilter.currencyCode |
                            TzAccountFrnFilter.currencyUnit |
                            TzAccountFrnFilter.isKCAccount;

            DBMan.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, intAccountID);
            DBMan.Criteria.Add(TzAccountFrnFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID);

            errCode = DBMan.dbSelect(out dtAccount);

            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            if (dtAccount.Rows.Count == 0)
                return TzCommandError.UNDEFINED_ACCOUNT;

            DateTime dateFrom = DateTime.Now;
            DateTime dateTo = DateTime.Now;

            errCode = GetDates(TZ_CI, ref dateFrom, ref dateTo);

            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            // die Periode des Aufrufers im Geschäftsjahr (dateTo des Geschäftsjahrs ist der erste Tag danach)
            DateTime periodFrom = dateFrom;
            DateTime periodUntil = dateTo.AddDays(-1);
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Search", 1, "dateFrom", "System.DateTime", "dateUntil", "System.DateTime") == TzCommandError.NO_ERROR)
            {
                periodFrom = Convert.ToDateTime(search.Rows[0]["dateFrom"]).Date;
                periodUntil = Convert.ToDateTime(search.Rows[0]["dateUntil"]).Date;
            }

            DataTable dtResult = null;

            // die Spalten, die 024 TzClientManager.GetAccountPostings liest (statt PrepareDBM eines anderen Schemas)
            DBMan.Table = TzTable.Posting;
            DBMan.TopValue = 0;
            DBMan.SelFlt = DBMan.SelFlt.All;
            DBMan.FrnFlt = DBMan.FrnFlt.Empty |
                TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate | TzPostingFrnFilter.docType |
                TzPostingFrnFilter.modifyDate | TzPostingFrnFilter.userName | TzPostingFrnFilter.contraAccount |
                TzPostingFrnFilter.vatCode | TzPostingFrnFilter.costCenterCode | TzPostingFrnFilter.invoiceNum |
                TzPostingFrnFilter.freeInvoiceNum | TzPostingFrnFilter.partyNum | TzPostingFrnFilter.partyName |
                TzPostingFrnFilter.hasAnyDocument;

            DBMan.Criteria.BeginGroup();
            DBMan.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.Equal, intAccountID, true);
            DBMan.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            DBMan.Criteria.Add(TzPostingFilter.VatAccountFID, TzSQLOperator.Equal, intAccountID, true);
            DBMan.Criteria.EndGroup();
            DBMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
            DBMan.Criteria.Add(TzPostingFrnFilter.PostingFiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            DBMan.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.Less, periodUntil.AddDays(1));
            DBMan.Order.Add(TzPostingFrnFilter.TransactionDate, SortOrder.Ascending);
            DBMan.Order.Add(TzPostingFrnFilter.docNum, SortOrder.Ascending);
            DBMan.Order.Add(TzPostingFilter.postingIndex, SortOrder.Ascending);
            // gebuchte Belege (IsClosed), nicht gelöschte; eine Vorabschluss-Markierung (PreClosing) hat dieses Schema nicht
            DBMan.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.Equal, true);
            DBMan.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);

            errCode = DBMan.dbSelect(out dtResult);
            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            dtResult.Columns.Add("balance", typeof(decimal));
            dtResult.Columns.Add("balanceFC", typeof(decimal));

            if (!dtResult.Columns.Contains("accountCode"))
                dtResult.Columns.Add("accountCode", typeof(string));

            dtResult.Columns.Add("accountName", typeof(string));
            dtResult.Columns.Add("currencyCode", typeof(string));
            dtResult.Columns.Add("currencyFID", typeof(int));
            dtResult.Columns.Add("isKCAccount", typeof(bool));
            dtResult.Columns.Add("isCFPosting", typeof(bool));
            dtResult.Columns.Add("debitAmount", typeof(decimal));
            dtResult.Columns.Add("creditAmount", typeof(decimal));
            dtResult.Columns.Add("debitFcAmount", typeof(decimal));
            dtResult.Columns.Add("creditFcAmount", typeof(decimal));

            TzDataRow drAccount = dtAccount.Rows[0];
            TzAccountTypeEnum accType = (TzAccountTypeEnum)drAccount["accTypeFID"].IntValue;
            string accCode = drAccount["code"].StringValue;
            string accName = drAccount["name"].StringValue;
            string accCurrencyCode = drAccount["currencyCode"].StringValue;
            int accountID = drAccount["accountID"].IntValue;
            int accCurrencyFID = drAccount["currencyFID"].IntValue;
            bool isKCAccount = drAccount["isKCAccount"].BooleanValue;
            // Konten mit Habensaldo (Passiven, Ertrag: CreditBalance/CreditAccount des anderen Schemas)
            bool isCreditAccount = accType == TzAccountTypeEnum.Liabilities || accType == TzAccountTypeEnum.Revenue;

            // Saldovortrag des Geschäftsjahrs: Anfangsbestand und Vorjahre der Bilanzkonten (Soll positiv)
            DataTable dtBalance = null;
            errCode = TzReportCalculator.GetAccountsBalancesNoDataView(TZ_CI, TZ_CI.ClientID, false, new List<int> { accountID }, dateFrom, dateTo, ref dtBalance);
            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }
            decimal balance = dtBalance.Rows.Count == 0 ? 0 : Convert.ToDecimal(dtBalance.Rows[0]["balanceCF"]);
            decimal balanceFC = dtBalance.Rows.Count == 0 ? 0 : Convert.ToDecimal(dtBalance.Rows[0]["balanceCFFC"]);
            if (isCreditAccount)
            {
                balance = -balance;
                balanceFC = -balanceFC;
            }
            decimal balanceCF = balance;
            decimal balanceCFFC = balanceFC;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                DataRow drRow = dtResult.Rows[i];
                int intVatAccFID = drRow["vatAccountFID"] == DBNull.Value ? -1 : (int)drRow["vatAccountFID"];

                decimal amnt = drRow["amount"] == DBNull.Value ? 0 : (decimal)drRow["amount"];
                decimal amntFC = drRow["fcAmount"] == DBNull.Value ? 0 : (decimal)drRow["fcAmount"];
                if (intVatAccFID == intAccountID)
                {
                    amnt = drRow["vatAmount"] == DBNull.Value ? 0 : (decimal)drRow["vatAmount"];
                    amntFC = drRow["vatFcAmount"] == DBNull.Value ? 0 : (decimal)drRow["vatFcAmount"];
                }

                if (amnt == Decimal.Zero && amntFC == Decimal.Zero)
                {
                    dtResult.Rows.RemoveAt(i--);
                    continue;
                }

                if (drRow["isDebit"] != DBNull.Value && (bool)drRow["isDebit"])
                {
                    drRow["creditAmount"] = 0;
                    drRow["creditFcAmount"] = 0;
                    drRow["debitAmount"] = amnt;
                    drRow["debitFcAmount"] = amntFC;
                }
                else
                {
                    drRow["creditAmount"] = amnt;
                    drRow["creditFcAmount"] = amntFC;
                    drRow["debitAmount"] = 0;
                    drRow["debitFcAmount"] = 0;
                }

                // laufender Saldo nach der Buchung, in der Reihenfolge der Buchungen
                if (isCreditAccount)
                {
                    balance += (decimal)drRow["creditAmount"] - (decimal)drRow["debitAmount"];
                    balanceFC += (decimal)drRow["creditFcAmount"] - (decimal)drRow["debitFcAmount"];
                }
                else
                {
                    balance += (decimal)drRow["debitAmount"] - (decimal)drRow["creditAmount"];
                    balanceFC += (decimal)drRow["debitFcAmount"] - (decimal)drRow["creditFcAmount"];
                }

                // Buchungen vor der Periode gehen nur in den Saldovortrag ein
                if ((DateTime)drRow["docDate"] < periodFrom)
                {
                    balanceCF = balance;
                    balanceCFFC = balanceFC;
                    dtResult.Rows.RemoveAt(i--);
                    continue;
                }

                drRow["isKCAccount"] = isKCAccount;
                drRow["isCFPosting"] = false;
                drRow["accountCode"] = accCode;
                drRow["accountName"] = accName;
                drRow["currencyCode"] = accCurrencyCode;
                drRow["currencyFID"] = accCurrencyFID;
                drRow["balance"] = balance;
                drRow["balanceFC"] = balanceFC;
            }

            // die ersten topValue Buchungen (TopValue der Auswahl)
            while (intTopValue > 0 && dtResult.Rows.Count > intTopValue)
                dtResult.Rows.RemoveAt(dtResult.Rows.Count - 1);

            // Saldovortrag zu Beginn der Periode, vor der ersten Buchung
            DataRow drRowCF = dtResult.NewRow();

            drRowCF["transactionFID"] = Guid.Empty;
            drRowCF["balance"] = balanceCF;
            drRowCF["balanceFC"] = balanceCFFC;
            drRowCF["currencyFID"] = accCurrencyFID;
            drRowCF["text"] = strBalanceCF;
            drRowCF["docDate"] = periodFrom;
            drRowCF["accountFID"] = accountID;
            drRowCF["accountCode"] = accCode;
            drRowCF["accountName"] = accName;
            drRowCF["currencyCode"] = accCurrencyCode;
            drRowCF["isInvisible"] = false;
            drRowCF["isKCAccount"] = isKCAccount;
            drRowCF["isCFPosting"] = true;
            Decimal exRate = Decimal.One;
            drRowCF["exchangeRate"] = TzFormat.CalcRate(balanceCF, balanceCFFC, drAccount["currencyUnit"].DecimalValue, ref exRate);
            drRowCF["modifyDate"] = DateTime.MinValue;

            dtResult.Rows.InsertAt(drRowCF, 0);

            dtResult.TableName = "Posting";
            TZ_CI.AddOutTable(dtResult, null, true);

            return TzCommandError.NO_ERROR;
        }
    }
}
