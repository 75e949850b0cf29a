using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Gelöschte Belege endgültig entfernen (015 TzFormDeleteTransaction): die Mandanten des Benutzers mit der Zahl ihrer
    /// als gelöscht markierten Belege (CMD_COMMIT_DELETED_TRANSACTION_PREPARE) und das Entfernen
    /// (CMD_COMMIT_DELETED_TRANSACTION), aus OnAT.Transaction.cs verschoben und an das Schema der Installation angepasst:
    /// alle Mandanten in einer Datenbank, als gelöscht markiert ist isDeleted, eine Zahlung hat die ID ihres Belegs.
    /// Gelöschte Rechnungen (OnInvoice.DeleteInvoiceByID) entfernt es noch nicht: ihr Beleg geht mit der Rechnung.
    /// </summary>
    internal partial class OnAT
    {
        /// <summary>
        /// Príprava na potvrdenie vymazania transakcií zo súhlasu za obdobie
        /// </summary>
        /// <param name="TZ_CI">Parameter prepojenia s aplikáciou.</param>
        /// <returns>Typ chyby.</returns>
        /// <remarks>
        /// ds_in:
        /// <list type="bullet">
        ///   <term>Settings: 1 záznam</term>
        ///   <term>  dateFrom: DateTime</term>   
        ///   <term>  dateUntil: DateTime</term>   
        /// </list>
        /// </remarks>
        internal static TzCommandError bllPrepareCommitDeleteTransaction(TzNetClient TZ_CI)
        {
            TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "Settings", 1,
                "dateFrom", "System.DateTime",
                "dateUntil", "System.DateTime");
            if (err != TzCommandError.OK)
                return err;

            DataTable setTable = TZ_CI.ds_in.Tables["Settings"];
            DateTime dateFrom = (DateTime)setTable.Rows[0]["dateFrom"];
            DateTime dateUntil = (DateTime)setTable.Rows[0]["dateUntil"];

            // die Mandanten des Benutzers (einmal je Mandant, wie die Mandantenliste)
            TzDataTable clients = TZ_CI.GetUserClients();

            var cpUsers = new Dictionary<string, List<TzDataRow>>();
            foreach (TzDataRow client in clients.Rows)
            {
                string dbAbr = client[TzClientFrnFilter.dbID].StringTrimValue;
                List<TzDataRow> cp_users = null;
                if (cpUsers.ContainsKey(dbAbr))
                {
                    cp_users = cpUsers[dbAbr];
                }
                else
                {
                    cp_users = new List<TzDataRow>();
                    cpUsers.Add(dbAbr, cp_users);
                }
                cp_users.Add(client);
            }

            // der Befehl hat keine eigene SQL-Sitzung ([TzCommand]): die Datenbank der Mandanten
            foreach (string key in cpUsers.Keys)
            {
                List<TzDataRow> users = cpUsers[key];
                int[] fid = users.Select(c => c.ID).ToArray();
                err = TZ_CI.sqlHelper.InitSQL(null, key);
                if (err != TzCommandError.OK)
                    return err;

                TzDBManager dbM = new TzDBManager(TZ_CI);
                dbM.Table = TzTable.Transactions;
                dbM.FrnFlt = dbM.FrnFlt.Empty | TzTransactionFrnFilter.clientFID;
                dbM.CountFlt = dbM.CountFlt.Empty | TzTransactionFilter.Guid;
                dbM.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.In, fid);
                dbM.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.equal, true);
                dbM.Criteria.Add(TzTransactionFilter.DocDate, TzSQLOperator.moreOrEqual, dateFrom);
                dbM.Criteria.Add(TzTransactionFilter.DocDate, TzSQLOperator.lessOrEqual, dateUntil);
                dbM.GrpFlt = dbM.GrpFlt.Empty | TzTransactionFrnFilter.clientFID;
                DataTable tzTransactions = null;
                err = dbM.dbSelect(out tzTransactions);
                if (err != TzCommandError.OK)
                    return err;

                foreach (DataRow dr in tzTransactions.Rows)//count deleted transactions
                    users.Find(c => c.ID == Convert.ToInt32(dr["clientFID"]))[TzClientFrnFilter.DeletedTransactions].Value = Convert.ToInt32(dr["transactionID"]);
            }

            DataTable tzTable = clients.Export(
                TzFilter.EmptyFilter |
                TzClientFilter.ID |
                TzClientFilter.Code |
                TzClientFilter.Name |
                TzClientFilter.ClientGUID |
                TzClientFrnFilter.DeletedTransactions);
            tzTable.Columns["countDeletedTransactions"].ColumnName = "count";
            tzTable.Columns.Remove("clientID");
            TZ_CI.AddOutTable(tzTable);

            return TzCommandError.OK;
        }
        /// <summary>
        /// Potvrdenie vymazania transakcií zo súhlas za obdobie
        /// </summary>
        /// <param name="TZ_CI">Parameter prepojenia s aplikáciou.</param>
        /// <returns>Typ chyby.</returns>
        /// <remarks>
        /// ds_in:
        /// <list type="bullet">
        ///   <term>Settings: 1 záznam</term>
        ///   <term>  dateFrom: DateTime</term>   
        ///   <term>  dateUntil: DateTime</term>   
        ///   <term>  clientGUID: Guid</term>   
        /// </list>
        /// </remarks>
        internal static TzCommandError bllCommitDeleteTransaction(TzNetClient TZ_CI)
        {
            TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "Settings", -1,
                "dateFrom", "System.DateTime",
                "dateUntil", "System.DateTime",
                "clientGUID", "System.Guid");
            if (err != TzCommandError.OK)
                return err;

            TzErrorProtocol protocol = new TzErrorProtocol(TzTable.Transactions);
            DataTable setTable = TZ_CI.ds_in.Tables["Settings"];
            foreach (DataRow set in setTable.Rows)
            {
                DateTime dateFrom = (DateTime)set["dateFrom"];
                DateTime dateUntil = (DateTime)set["dateUntil"];
                Guid clientGUID = (Guid)set["clientGUID"];

                bool userClient = TZ_CI.GetUserClients().Rows.Cast<TzDataRow>()
                    .Any(userOwner => userOwner[TzClientFilter.ClientGUID].GuidValue == clientGUID);
                if (!userClient)
                    return TzCommandError.errAccessDenied;

                TzDataRow clnCache = TZ_CI.sqlHelper.ClientCache.FindClient(clientGUID);
                if (clnCache == null)
                    return TzCommandError.errDataNotFound;

                err = TZ_CI.sqlHelper.InitSQL(null, clnCache[TzClientFrnFilter.dbID].StringTrimValue);
                if (err != TzCommandError.OK)
                    return err;

                err = CommitDeleted(TZ_CI, dateFrom, dateUntil, clnCache.ID, protocol);
                if (err != TzCommandError.OK)
                    return err;
            }

            if (protocol.Count > 0)
            {
                TZ_CI.AddOutTable(protocol.ToDataTable());
                return TzCommandError.errContainsTransactions;
            }
            return TzCommandError.OK;
        }
        internal static TzCommandError CommitDeleted(TzNetClient TZ_CI, DateTime dateFrom, DateTime dateUntil, int clientFID, TzErrorProtocol errProtocol)
        {
            TzCommandError err = TzCommandError.OK;
            TzDBManager dbM = new TzDBManager(TZ_CI);
            dbM.Table = TzTable.Transactions;
            dbM.SelFlt = dbM.SelFlt.All;
            if (clientFID != -1)
                dbM.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.equal, clientFID);
            TzDataTable transactions = null;
            dbM.Criteria.Add(TzTransactionFilter.DocDate, TzSQLOperator.moreOrEqual, dateFrom);
            dbM.Criteria.Add(TzTransactionFilter.DocDate, TzSQLOperator.lessOrEqual, dateUntil);
            dbM.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.equal, true);
            // der Beleg einer Rechnung geht mit der Rechnung
            dbM.Criteria.Add(TzTransactionFilter.TransactionType, TzSQLOperator.notEqual, (int)TzTransactionType.Invoice);

            err = dbM.dbSelect(out transactions);
            if (err != TzCommandError.OK)
                return err;

            foreach (TzDataRow tr in transactions.Rows)
            {
                err = DeleteTransactionByID(TZ_CI, clientFID, tr.Guid, true);
                if (err != TzCommandError.OK)
                    errProtocol.Add(new TzErrorItem(err, tr));
                else
                    if (tr[TzTransactionFilter.TransactionType].IntValue == (int)TzTransactionType.Payment)
                {
                    err = OnPayment.DeletePaymentByID(TZ_CI, tr.Guid, true);
                    if (err != TzCommandError.OK)
                        errProtocol.Add(new TzErrorItem(err, tr));
                }
            }

            return TzCommandError.OK;
        }
    }
}
