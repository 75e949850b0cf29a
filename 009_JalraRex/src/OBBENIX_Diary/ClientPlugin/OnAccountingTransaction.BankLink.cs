namespace JalraRex
{
    using System.Data;
    using IxtaVik;
    using System;

    /// <summary>
    /// Buchung mit einem Eintrag des Bankauszugs verbinden (CMD_BANK_LINK_SET, 024 TzClientManager.LinkBankTransaction):
    /// aus OnAccountingTransaction.cs dieses Ordners hierher verschoben.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        internal static TzCommandError SetBankLink(TzNetClient TZ_CI)
        {
            var Error = CheckInputValues(TZ_CI.ds_in, "BankLink", 1, new TzParameter("transactionFID", typeof(Guid)), new TzParameter("entryID", typeof(string)));
            if (Error != TzCommandError.NoError)
                return Error;

            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            var dt = TZ_CI.ds_in.Tables["BankLink"];
            Guid transactionFID = (Guid)dt.Rows[0]["transactionFID"];
            string entryID = (string)dt.Rows[0]["entryID"];
            dbm.Table = TzTable.BankLink;
            dbm.Criteria.Add(TzBankLinkFilter.EntryID, TzSQLOperator.eq, entryID);
            dbm.Criteria.Add(TzBankLinkFrnFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID);
            Error = dbm.dbDelete();
            if (Error != TzCommandError.NoError)
                return Error;

            if (string.IsNullOrEmpty(entryID))
                return TzCommandError.DB_OBJECT_NOT_FOUND;

            if (!string.IsNullOrWhiteSpace(entryID) && transactionFID != Guid.Empty)
            {
                dbm.Table = TzTable.BankLink;
                dbm.DataRow[TzBankLinkFilter.EntryID].Value = entryID;
                dbm.DataRow[TzBankLinkFilter.Transaction].Value = transactionFID;

                Error = dbm.dbInsert();

                if (Error != TzCommandError.NoError)
                    return Error;
            }

            return Error;
        }
    }
}
