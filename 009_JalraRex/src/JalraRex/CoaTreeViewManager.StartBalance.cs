using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Anfangsbestände der Konten eines Kontenbereichs (015 TzCOATreeView.btn_EditStartBalance_Click und
    /// TzFormAccountStartBalance): lesen (CMD_COA_ACCOUNT_STARTING_BALANCE_GET = COAGetAccountStartBalance, GetAccountStartingBalance
    /// aus TZNETCLIENT/TzNetClientAccountFunctions.cs) und speichern (CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE =
    /// SaveAccountStartingBalance, aus CoaTreeViewManager.cs), beide nicht im Build (Spalten eines anderen Schemas), an
    /// dieses Schema angepasst: die Konten sind die Kontoknoten (type 1) des Hauptkontenplans im Kontenbereich accAreaID.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetAccountStartingBalance
        /// </summary>
        internal TzCommandError GetAccountStartingBalance()
        {
            TzCommandError hRes;
            if ((hRes = CheckOnInputValues(ds_in, "AccountArea", 1, "accAreaID", "System.Int32")) != TzCommandError.TZ_OK)
                return hRes;
            int iAccAreaID = (int)ds_in.Tables["AccountArea"].Rows[0]["accAreaID"];

            TzDBManager dbm = new TzDBManager(this, false);
            dbm.CommandText = "SELECT Account.accountID, Account.accTypeFID, Account.currencyFID, Account.startingBalance, Account.startingBalanceFC, " +
                "CoaTreeView.code, CoaTreeView.name, Currency.isoCode AS currencyCode " +
                "FROM CoaTreeView INNER JOIN Coa ON Coa.coaID = CoaTreeView.coaFID INNER JOIN Account ON Account.accountID = CoaTreeView.accountFID " +
                "LEFT JOIN Currency ON Currency.currencyID = Account.currencyFID " +
                "WHERE CoaTreeView.accAreaFID = @accAreaID AND CoaTreeView.type = 1 AND Coa.isMaster = 1 AND Coa.clientFID = @clientID " +
                "ORDER BY CoaTreeView.code";
            dbm.CommandParameters.AddWithValue("@accAreaID", iAccAreaID);
            dbm.CommandParameters.AddWithValue("@clientID", ClientID);
            DataTable accTable = null;
            if ((hRes = dbm.dbFill("Account", out accTable)) != TzCommandError.TZ_OK)
                return hRes;

            accTable.Columns.Add("accTypeName", typeof(string));
            foreach (DataRow row in accTable.Rows)
                if (row["accTypeFID"] != DBNull.Value)
                    row["accTypeName"] = TzLocalization.GetEnumText((TzAccountTypeEnum)Convert.ToInt32(row["accTypeFID"]), true);

            AddOutTable(accTable, null, true);
            return TzCommandError.TZ_OK;
        }

        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager SaveAccountStartingBalance
        /// </summary>
        internal TzCommandError SaveAccountStartingBalance()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(ds_in, "Account", -1, "accountID", typeof(int), "startingBalance", typeof(decimal), "startingBalanceFC", typeof(decimal))) != TzCommandError.NoError) return err;

            foreach (DataRow row in ds_in.Tables["Account"].Rows)
            {
                int accountID = (int)row["accountID"];
                // SetStartingBalance bucht die Änderung gegen den bisherigen Anfangsbestand und schreibt ihn
                if ((err = TzResultManager.SetStartingBalance(this, accountID, (decimal)row["startingBalance"], ClientID)) != TzCommandError.NoError) return err;

                TzDBManager dbMan = new TzDBManager(this) { Table = TzTable.Account };
                dbMan.DataRow[TzAccountFilter.startingBalanceFC].Value = row["startingBalanceFC"];
                dbMan.UpdFlt = dbMan.UpdFlt.Empty | TzAccountFilter.startingBalanceFC;
                dbMan.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, accountID);
                if ((err = dbMan.dbUpdate()) != TzCommandError.NoError) return err;
            }
            return TzCommandError.NoError;
        }
    }
}
