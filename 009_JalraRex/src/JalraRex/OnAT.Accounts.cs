using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontentabelle (GetAccountTable) aus dem OnAT-Stück src/OnAT.cs, das noch nicht übersetzt: hier im Build,
    /// damit Kontenliste (CMD_COA_ACCOUNTS_GET), Datenansichten und Vorgaben die Konten des Mandanten lesen.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Return account table for GL and all subledgers
        /// </summary>
        /// <param name="TZ_CI">Connection Info</param>
        /// <param name="accType">Account type</param>
        /// <param name="dtAccount">Output Account table</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetAccountTable(TzNetClient TZ_CI, TzAccountTypeEnum accType, ref DataTable dtAccount)
        {
            return GetAccountTable(TZ_CI, TzTransactionType.GeneralJournal, new TzAccountTypeEnum[] { accType }, false, true, null, ref dtAccount);
        }

        /// <summary>
        /// Return account table for specified account type array from all subledgers
        /// </summary>
        /// <param name="TZ_CI">Connection Info</param>
        /// <param name="accTypes">Account type array</param>
        /// <param name="dtAccount">Output Account table</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetAccountTable(TzNetClient TZ_CI, TzAccountTypeEnum[] accTypes, ref DataTable dtAccount)
        {
            return GetAccountTable(TZ_CI, TzTransactionType.GeneralJournal, accTypes, false, true, null, ref dtAccount);
        }

        /// <summary>
        /// Return account table for all subledgers independently from the account type
        /// </summary>
        /// <param name="TZ_CI">Connection Info</param>
        /// <param name="dtAccount">Output Account table</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetAccountTable(TzNetClient TZ_CI, ref DataTable dtAccount, int clientFID = -1)
        {
            return GetAccountTable(TZ_CI, TzTransactionType.GeneralJournal, null, false, true, null, ref dtAccount, clientFID);
        }

        /// <summary>
        /// Return account table for all subledgers independently from the account type
        /// </summary>
        /// <param name="TZ_CI">Connection Info</param>
        /// <param name="dtAccount">Output Account table</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetAccountTable(TzNetClient TZ_CI, DataTable dtLinkedTable, bool withInactive, ref DataTable dtAccount)
        {
            return GetAccountTable(TZ_CI, TzTransactionType.GeneralJournal, null, false, withInactive, dtLinkedTable, ref dtAccount);
        }

        /// <summary>
        /// Return account table from all subledgers or only from a specified subledger
        /// </summary>
        /// <param name="TZ_CI">Connection Info</param>
        /// <param name="type">Transaction Type</param>
        /// <param name="accTypes">Account Type (GL level only)</param>
        /// <param name="onlyMoney">Get only money type accounts</param>
        /// <param name="withInactive">Get only active accounts</param>
        /// <param name="dt_LinkedTable">Clinet table</param>
        /// <param name="dtAccount">Output Account table</param>
        /// <param name="clientFID">Not null Client ID specify subledger table to return (-1 = all subsidiaries)</param>
        internal static TzCommandError GetAccountTable(TzNetClient TZ_CI, TzTransactionType type, TzAccountTypeEnum[] accTypes, bool onlyMoney, bool withInactive, DataTable dt_LinkedTable, ref DataTable dtAccount, int clientFID = -1)
        {
            TzDBManager dbManager = new TzDBManager(TZ_CI);

            dbManager.Table = TzTable.Account;
            return GetAccountTable(TZ_CI, dbManager, type, accTypes, onlyMoney, withInactive, dt_LinkedTable, ref dtAccount, clientFID);
        }

        /// <summary>
        /// Kontentabelle eines Mandanten (aus src/OnAT.cs hierher verschoben; die Kernform mit dem DB-Manager war
        /// nirgends vorhanden und ist aus ihren Aufrufern geschrieben): die Konten mit Code, Name, Währung und Bereich
        /// aus dem Kontenplan-Baum und den Salden des geöffneten Geschäftsjahrs (Tabelle Balance, Spalten balance/balanceFC).
        /// </summary>
        /// <param name="TZ_CI">Connection Info</param>
        /// <param name="dbManager">DB-Manager auf der Tabelle Account</param>
        /// <param name="type">Buchungsart: bei Zahlungen (CashPosting) nur Geldkonten</param>
        /// <param name="accTypes">Kontoarten (null = alle)</param>
        /// <param name="onlyMoney">nur Geldkonten</param>
        /// <param name="withInactive">auch inaktive Konten</param>
        /// <param name="dt_LinkedTable">Zeilen mit accountFID (Buchungen, Zahlungsarten): deren Konten kommen immer mit,
        /// auch wenn sie inaktiv oder keine Geldkonten sind</param>
        /// <param name="dtAccount">Output Account table</param>
        /// <param name="clientFID">Mandant (-1 = der geöffnete Mandant)</param>
        internal static TzCommandError GetAccountTable(TzNetClient TZ_CI, TzDBManager dbManager, TzTransactionType type, TzAccountTypeEnum[] accTypes, bool onlyMoney, bool withInactive, DataTable dt_LinkedTable, ref DataTable dtAccount, int clientFID = -1)
        {
            if (clientFID == -1)
                clientFID = TZ_CI.ClientID;

            #region Konten, die die verknüpfte Tabelle nennt
            HashSet<int> linkedAccounts = new HashSet<int>();
            if (dt_LinkedTable != null && dt_LinkedTable.Columns.Contains("accountFID"))
            {
                foreach (DataRow row in dt_LinkedTable.Rows)
                {
                    if (row["accountFID"] != DBNull.Value)
                        linkedAccounts.Add(Convert.ToInt32(row["accountFID"]));
                }
            }
            #endregion

            dbManager.Table = TzTable.Account;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzAccountFrnFilter.clientFID | TzAccountFrnFilter.clientGUID
                | TzAccountFrnFilter.code | TzAccountFrnFilter.name | TzAccountFrnFilter.name2 | TzAccountFrnFilter.type
                | TzAccountFrnFilter.coaFID | TzAccountFrnFilter.accAreaFID | TzAccountFrnFilter.currencyCode
                | TzAccountFrnFilter.vatCode | TzAccountFrnFilter.costCenterCode | TzAccountFrnFilter.isKCAccount
                | TzAccountFrnFilter.balance | TzAccountFrnFilter.balanceFC
                | TzAccountFrnFilter.debitAmount | TzAccountFrnFilter.creditAmount;
            // die Salden rechnet die Abfrage aus der Tabelle Balance des Geschäftsjahrs (TzCriteriaFilter.accountBalance)
            dbManager.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
            dbManager.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, clientFID);
            if (accTypes != null && accTypes.Length > 0)
            {
                ArrayList types = new ArrayList();
                foreach (TzAccountTypeEnum accType in accTypes)
                {
                    if (!types.Contains((int)accType))
                        types.Add((int)accType);
                }
                dbManager.Criteria.Add(TzAccountFilter.accTypeFID, TzSQLOperator.MultipleValuesIn, types);
            }
            dbManager.Order.Add(TzAccountFrnFilter.code);

            DataTable dtResult;
            TzCommandError err = dbManager.dbSelect(out dtResult);
            if (err != TzCommandError.OK)
                return err;

            #region inaktive Konten und Nicht-Geldkonten weglassen (ausser den verknüpften)
            bool moneyOnly = onlyMoney || type == TzTransactionType.CashPosting;
            for (int i = dtResult.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = dtResult.Rows[i];
                if (linkedAccounts.Contains((int)row["accountID"]))
                    continue;
                if ((!withInactive && (bool)row["isInactiv"]) || (moneyOnly && !(bool)row["isMoneyAcc"]))
                    dtResult.Rows.RemoveAt(i);
            }
            #endregion

            // ohne Saldo im Geschäftsjahr (noch keine Buchung) ist der Saldo null
            foreach (string column in new string[] { "balance", "balanceFC", "debitAmount", "creditAmount" })
            {
                if (!dtResult.Columns.Contains(column))
                    continue;
                foreach (DataRow row in dtResult.Rows)
                {
                    if (row[column] == DBNull.Value)
                        row[column] = decimal.Zero;
                }
            }

            dtResult.TableName = "Account";
            dtResult.AcceptChanges();
            dtAccount = dtResult;
            return TzCommandError.OK;
        }
    }
}
