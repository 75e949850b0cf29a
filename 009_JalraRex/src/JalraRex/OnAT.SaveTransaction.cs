using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Speichern eines Belegs mit seinen Buchungen (CMD_TRANSACTION_SAVE), für das Schema der Installation
    /// (Transaction, Posting, Balance). Geschrieben aus dem Aufrufer (024 TzClientManager.SaveTransaction: sendet die
    /// Tabellen "Transaction" und "Posting", liest "Transaction", "Posting" und den Nummernkreis zurück) nach dem Muster
    /// von slib/JalraRex/OnATAdd.cs (bllSaveTransaction eines anderen Schemas: Zahlungslauf-Dateien, gesperrte Belege,
    /// Steuerhoheiten, Mengeneinheiten, die es hier nicht gibt). Geprüft und geschrieben wird über den Import
    /// (TzDataManager, TzTransactionManager), der auch die Salden nachführt.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        internal static TzCommandError bllSaveTransaction(TzNetClient TZ_CI, bool withValidation = false)
        {
            TzCommandError sqlExc = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, 1, TzFilter.EmptyFilter | TzTransactionFilter.transactionID | TzTransactionFilter.docDate);
            if (sqlExc != TzCommandError.OK)
                return sqlExc;

            DataSet dsIn = TZ_CI.ds_in;
            if (!dsIn.Tables.Contains("Posting"))
                return TzCommandError.AT_TRANSACTION_HAVE_NO_POSTINGS;

            TzDataTable dt_tTransaction = new TzDataTable(dsIn.Tables["Transaction"]);
            TzDataTable dt_tPosting = new TzDataTable(dsIn.Tables["Posting"]);
            TzDataRow dr_tTransaction = dt_tTransaction.Rows[0];
            Guid tranFID = dr_tTransaction.Guid;

            // die Buchungen gehören zum Beleg, auch wenn der Client (neuer Beleg) noch keine ID vergeben hat
            if (tranFID == Guid.Empty)
            {
                tranFID = Guid.NewGuid();
                dr_tTransaction.Guid = tranFID;
            }
            foreach (TzDataRow dr_Posting in dt_tPosting.Rows)
                dr_Posting[TzPostingFilter.transactionFID].Value = tranFID;

            using (DataSet ds_Datos = new DataSet())
            {
                ds_Datos.Tables.Add(dt_tTransaction.Export());
                ds_Datos.Tables.Add(dt_tPosting.Export());

                TzDataManager im = new TzDataManager(TZ_CI, true);
                im.withValidation = withValidation;
                // ein Beleg: der erste Fehler bricht ab und ist die Antwort
                im.errHandling = TzDataManager.ErrorHandling.Break;
                sqlExc = im.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, ds_Datos);
                if (sqlExc != TzCommandError.OK)
                    return sqlExc;

                TzTransactionManager tranMan = im.GetManager(TzTable.Transaction) as TzTransactionManager;
                Guid newTransactionID = tranMan.lastTransactionID;

                // retrieving
                TzDBManager dbm = new TzDBManager(TZ_CI);
                dbm.Table = TzTable.Transaction;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.EqualTo, newTransactionID);
                TzDataTable dt_Transaction = null;
                sqlExc = dbm.dbSelect(out dt_Transaction);
                if (sqlExc != TzCommandError.OK)
                    return sqlExc;

                dbm.Table = TzTable.Posting;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.vatCode;
                dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.EqualTo, newTransactionID);
                dbm.Order.Add(TzPostingFilter.postingIndex);
                TzDataTable dt_Posting = null;
                sqlExc = dbm.dbSelect(out dt_Posting);
                if (sqlExc != TzCommandError.OK)
                    return sqlExc;

                // Vorgabe-Nummernkreis des Geschäftsjahres (der Client führt damit seinen Nummernkreis nach)
                dbm.Table = TzTable.NumRange;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzNumRangeFilter.numRangeID, TzSQLOperator.EqualTo,
                    dt_Transaction.Rows.Count > 0 ? DefaultNumRangeID(TZ_CI, dt_Transaction.Rows[0][TzTransactionFilter.fiscalYearFID].IntValue) : -1);
                TzDataTable dt_tNumRange = null;
                sqlExc = dbm.dbSelect(out dt_tNumRange);
                if (sqlExc != TzCommandError.OK)
                    return sqlExc;

                DataTable dt_UserSettings = new DataTable("UserSettings");
                dt_UserSettings.Columns.Add("previousTransactionFID", typeof(Guid));
                dt_UserSettings.Columns.Add("lastTransactionFID", typeof(Guid));
                dt_UserSettings.Columns.Add("isLastInsert", typeof(bool));
                dt_UserSettings.Rows.Add(dt_UserSettings.NewRow());
                dt_UserSettings.Rows[0]["lastTransactionFID"] = newTransactionID;
                dt_UserSettings.Rows[0]["previousTransactionFID"] = tranFID;
                dt_UserSettings.Rows[0]["isLastInsert"] = tranMan.isLastInsert;

                TZ_CI.AddOutTable(dt_Transaction);
                TZ_CI.AddOutTable(dt_Posting);
                TZ_CI.AddOutTable(dt_UserSettings);
                TZ_CI.AddOutTable(dt_tNumRange);

                // die Vorgabe-Nummernkreise des Benutzers (024 TzClientManager.SaveTransaction: FillDefaultsFromUserFiscalYear)
                sqlExc = GetFiscalYearDefaults(TZ_CI, TZ_CI.ds_out);
            }

            return sqlExc;
        }

        /// <summary>
        /// Vorgabe-Nummernkreis (defDocumentNumberFID) eines Geschäftsjahres, -1 ohne
        /// </summary>
        private static int DefaultNumRangeID(TzNetClient TZ_CI, int fiscalYearID)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.defDocumentNumberFID;
            dbm.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.EqualTo, fiscalYearID);
            TzDataTable dt = null;
            if (dbm.dbSelect(out dt) != TzCommandError.OK || dt.Rows.Count == 0)
                return -1;
            return dt.Rows[0][TzFiscalYearFilter.defDocumentNumberFID].IntValue;
        }
    }
}
