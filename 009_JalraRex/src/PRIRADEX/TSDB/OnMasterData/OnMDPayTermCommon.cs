/*
 * Serves pay-term requests. Each static method checks the input tables on TZ_CI, reads or writes
 * the PayTerm and PayTermDet tables through TzDBManager, TzDataManager or TzRemover, and adds
 * result tables to TZ_CI for the reply. OnMDPayTerm handles pay-term headers, and its bllGet,
 * bllSaveFullPayertm and bllGetByClientID also return the detail rows that belong to those
 * headers. OnMDPayTermDet handles detail rows on their own. Every method returns at the first
 * TzCommandError other than None, so later steps run only after earlier ones succeed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using IxtaVik;

namespace JalraRex
{
    class OnMDPayTermCommon : SQLTransaction
    {
        /// <summary>
        /// Handles pay-term header rows; three of its handlers also return the matching PayTermDet
        /// rows, so the reply carries headers first and details second.
        /// </summary>
        internal class OnMDPayTerm
        {
            #region On Payment Records
            #region GET
            internal static TzCommandError bllGet(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;
                TzDBManager dbManager = new TzDBManager(TZ_CI);
                dbManager.Table = TzTable.PayTerm;
                // The ClientID criterion is added before the data-view manager fills in its
                // columns and filters, so the headers are limited to the session's client.
                dbManager.Criteria.Add(TzPayTermFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

                //Fill the DBManager with global filters, procedures and columns.            
                TzDBDataViewManager dataviewManager = null;
                if ((err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PayTerm, ref dataviewManager)) != 0)
                    return err;

                if ((err = dataviewManager.FillDBManager(dbManager, true)) != 0)
                    return err;

                DataTable payTermDT = null;
                if ((err = dataviewManager.FillDBTable(dbManager, ref payTermDT)) != 0)
                    return err;

                // The same TzDBManager is switched to the detail table, and its selection and
                // foreign filters are set again to all detail columns and no foreign columns,
                // replacing the header view's settings.
                dbManager.Table = TzTable.PayTermDet;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty;
                dbManager.Criteria.Add(TzPayTermDetailFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
                // Details come back sorted by PayOrder.
                dbManager.Order.Add(TzPayTermDetailFilter.PayOrder);
                DataTable payTermDetDT = null;
                if ((err = dbManager.dbSelect(out payTermDetDT)) != 0)
                    return err;

                // Headers are added before details, so the reply holds two tables in that order.
                TZ_CI.AddOutTable(payTermDT);
                TZ_CI.AddOutTable(payTermDetDT);
                return err;
            }
            #endregion
            #region Save
            internal static TzCommandError bllSave(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;
                //Cache the input table as a TzDataTable object, from where we can easily retrieve
                //the values we want using the Column enum type of the specific table.
                TzDataManager dataManager = new TzDataManager(TZ_CI, true);
                TzTable tpt = TzTable.PayTerm;
                // The row-count argument is 1 and only Rows[0] is read below; every pay-term
                // column except ClientID must be present.
                err = TzDataManager.CheckInputValues(TZ_CI, tpt, 1, new TzFilter(typeof(TzPayTermFilter)).All ^ TzPayTermFilter.ClientID);
                if (err != TzCommandError.None)
                    return err;

                TzDataRow drPayTerm = new TzDataRow(TZ_CI.GetDataTableIn(tpt).Rows[0]);
                // ImportLocalRow stores the header row through TzDataManager, and the row is
                // exported back as the import left it.
                err = dataManager.ImportLocalRow(drPayTerm);
                if (err != TzCommandError.None)
                    return err;

                TZ_CI.AddOutTable(drPayTerm.ExportToDataTable());

                return err;
            }

       
            /// <summary>
            /// Replaces a pay term and its whole detail list in one request. The header is imported
            /// first because its ID is the foreign key used both to delete the old detail rows and
            /// to link the new ones.
            /// </summary>
            internal static TzCommandError bllSaveFullPayertm(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;

                TzTable tpt = TzTable.PayTerm;
                err = TzDataManager.CheckInputValues(TZ_CI, tpt, 1, new TzFilter(typeof(TzPayTermFilter)).All ^ TzPayTermFilter.ClientID);
                if (err != TzCommandError.None)
                    return err;

                TzDataManager dataManager = new TzDataManager(TZ_CI, true);
                TzDataRow drPayTerm = new TzDataRow(TZ_CI.GetDataTableIn(tpt).Rows[0]);
                //update pay term
                err = dataManager.ImportLocalRow(drPayTerm);
                if (err != TzCommandError.None)
                    return err;

                TzDBManager dbManager = new TzDBManager(TZ_CI);
                dbManager.Table = TzTable.PayTermDet;
                // Every stored detail row of this pay term is deleted before the incoming rows are
                // checked and inserted, so afterwards the term holds only the rows sent in this
                // request.
                dbManager.Criteria.Add(TzPayTermDetailFilter.PayTermFID, TzSQLOperator.Equal, drPayTerm.ID, true);
                //delete payment detail
                err = dbManager.dbDelete();
                if (err != TzCommandError.None)
                    return err;

                // Detail rows are checked with a row-count argument of -1, as in the delete
                // handlers, and only PayTermFID is required; the loop below overwrites its
                // incoming values.
                err = TzDataManager.CheckInputValues(TZ_CI, TzTable.PayTermDet, -1, TzFilter.EmptyFilter | TzPayTermDetailFilter.PayTermFID);
                if (err != TzCommandError.None)
                    return err;

                //generate new pay term detail
                TzDataTable ptdtt = new TzDataTable(TZ_CI.GetDataTableIn(TzTable.PayTermDet));
                foreach (TzDataRow dr in ptdtt.Rows)
                {
                    dr.ID = -1; //This one forces the new record for the TzDataManager!
                    // Each detail is linked to the header that was just imported, whatever
                    // PayTermFID the client sent. For example, with header ID 12, every detail row
                    // gets PayTermFID 12.
                    dr[TzPayTermDetailFilter.PayTermFID].Value = drPayTerm.ID;
                    err = dataManager.ImportLocalRow(dr);
                    if (err != TzCommandError.None)
                        return err;
                }


                dbManager.Table = TzTable.PayTermDet;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty;
                // Reads back the stored details of this pay term in PayOrder, so the reply shows
                // what was actually written rather than the input rows.
                dbManager.Criteria.Add(TzPayTermDetailFilter.PayTermFID, TzSQLOperator.Equal, drPayTerm.ID, true);
                dbManager.Order.Add(TzPayTermDetailFilter.PayOrder);
                DataTable payTermDetDT = null;
                if ((err = dbManager.dbSelect(out payTermDetDT)) != 0)
                    return err;

                TZ_CI.AddOutTable(drPayTerm.ExportToDataTable());
                TZ_CI.AddOutTable(payTermDetDT);

                return err;
            }



            #endregion

            #region Delete

            /// <summary>
            /// Deletes the pay terms listed by PayTermID in the input table. CheckIfEntitiesExists
            /// runs first, and any result other than None stops the call before anything is
            /// removed.
            /// </summary>
            internal static TzCommandError bllDelete(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;
                TzTable tab = TzTable.PayTerm;
                string tableName = TzTableProvider.Instance.GetTableName(tab);
                err = TzDataManager.CheckInputValues(TZ_CI, tab, -1, TzFilter.EmptyFilter | TzPayTermFilter.PayTermID);
                if (err != TzCommandError.None)
                    return err;

                DataTable deleteData = TZ_CI.GetDataTableIn(tab);
                err = CheckIfEntitiesExists(TZ_CI, deleteData);
                if (err != TzCommandError.None)
                    return err;

                TzRemover remover = new TzRemover(deleteData);
                // TzRemover is given ds_out along with TZ_CI; a copy of the input rows is then
                // added to the reply.
                err = remover.Remove(TZ_CI, TZ_CI.ds_out);
                if (err != TzCommandError.None)
                    return err;

                TZ_CI.AddOutTable(deleteData.Copy());
                return err;
            }

            #endregion
            #region Get By Client ID
            /// <summary>
            /// Reads pay terms for a client given by GUID rather than for the session's client. It
            /// finds that client's database, initialises the SQL helper for it, and returns the
            /// headers marked MD or Def together with their detail rows.
            /// </summary>
            internal static TzCommandError bllGetByClientID(TzNetClient TZ_CI)
            {
                TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "Client", 1, "clientGUID", "System.Guid");
                if (err != TzCommandError.None)
                    return err;

                Guid c = (Guid)TZ_CI.ds_in.Tables["Client"].Rows[0]["clientGuid"];

                DradeRen db = TZ_CI.sqlHelper.FindDB(c);
                // An unknown GUID is not an error: the call succeeds and adds no output tables.
                if (db == null)
                    return TzCommandError.None;

                // The helper is initialised for the database that was found before any query is
                // built.
                err = TZ_CI.sqlHelper.InitSQL(db, null, true);
                if (err != TzCommandError.None)
                    return err;

                TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.PayTerm);
                dbManager.SelFlt = dbManager.SelFlt.All ^ TzPayTermFilter.ClientID;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPayTermFrnFilter.Def | TzPayTermFrnFilter.MD;
                // The client's numeric ID is looked up in ClientCache from the GUID. ClientID is
                // left out of the selected columns but is still used as a criterion.
                dbManager.Criteria.Add(TzPayTermFilter.ClientID,
                                        TzSQLOperator.Equal, TZ_CI.sqlHelper.ClientCache.FindClient(c).ID);
                // The grouped criteria keep headers where MD is true or Def is true; for example,
                // a term with MD false and Def true is returned.
                dbManager.Criteria.BeginGroup();
                dbManager.Criteria.Add(TzPayTermFrnFilter.MD, TzSQLOperator.Equal, true);
                dbManager.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                dbManager.Criteria.Add(TzPayTermFrnFilter.Def, TzSQLOperator.Equal, true);
                dbManager.Criteria.EndGroup();
                DataTable resultPayTerm;
                err = dbManager.dbSelect(out resultPayTerm);
                if (err != TzCommandError.None)
                    return err;

                dbManager.Table = TzTable.PayTermDet;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPayTermDetailFrnFilter.ClientID | TzPayTermDetailFrnFilter.PayTermID;
                // Details for all selected headers are fetched in one query by matching PayTermFID
                // against the array of PayTermID values taken from the first result.
                dbManager.Criteria.Add(TzPayTermDetailFilter.PayTermFID, TzSQLOperator.Equal, TableColumnToArray(resultPayTerm, TzPayTermFilter.PayTermID), true);
                TzDataTable resultPayTermDetail;
                err = dbManager.dbSelect(out resultPayTermDetail);
                if (err != TzCommandError.None)
                    return err;

                TZ_CI.AddOutTable(resultPayTerm);
                TZ_CI.AddOutTable(resultPayTermDetail);

                return err;
            }

            #endregion
            #endregion
        }

        /// <summary>
        /// Handles detail rows directly by their own keys, without reading or changing the header.
        /// </summary>
        internal class OnMDPayTermDet
        {
            #region GET
            internal static TzCommandError bllGet(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;
                TzTable tab = TzTable.PayTermDet;
                string tableName = TzTableProvider.Instance.GetTableName(tab);

                err = TzDataManager.CheckInputValues(TZ_CI, tab, 1, TzFilter.EmptyFilter | TzPayTermDetailFilter.PayTermFID);
                if (err != TzCommandError.None)
                    return err;

                DataTable selectData = TZ_CI.GetDataTableIn(tab);
                // Only the first row's payTermFID is used. The same variable then receives the
                // query result, so the reply holds the stored rows, not the input.
                int payTermFID = (int)selectData.Rows[0]["payTermFID"];

                TzDBManager dbManager = new TzDBManager(TZ_CI);
                dbManager.Table = tab;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.Criteria.Add(TzPayTermDetailFilter.PayTermFID, TzSQLOperator.Equal, payTermFID, true);
                err = dbManager.dbSelect(out selectData);
                if (err != TzCommandError.None)
                    return err;

                TZ_CI.AddOutTable(selectData);
                return TzCommandError.None;
            }

            #endregion

            #region Save
            internal static TzCommandError bllSave(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;
                //Cache the input table as a TzDataTable object, from where we can easily retrieve
                //the values we want using the Column enum type of the specific table.
                TzDataManager dataManager = new TzDataManager(TZ_CI, true);

                TzTable tpd = TzTable.PayTermDet;
                // Unlike the header save, every detail column, PayTermFID included, must be
                // supplied, because nothing here sets the link to the header.
                err = TzDataManager.CheckInputValues(TZ_CI, tpd, 1, new TzFilter(typeof(TzPayTermDetailFilter)).All);
                if (err != TzCommandError.None)
                    return err;

                TzDataRow drPayTermDet = new TzDataRow(TZ_CI.GetDataTableIn(tpd).Rows[0]);
                err = dataManager.ImportLocalRow(drPayTermDet);
                if (err != TzCommandError.None)
                    return err;

                TZ_CI.AddOutTable(drPayTermDet.ExportToDataTable());

                return err;
            }
            #endregion

            #region Delete
            internal static TzCommandError bllDelete(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.None;
                TzTable tab = TzTable.PayTermDet;
                string tableName = TzTableProvider.Instance.GetTableName(tab);
                // Deletes the detail rows listed by PayDetID; unlike the header delete, no
                // existence check runs before the removal.
                err = TzDataManager.CheckInputValues(TZ_CI, tab, -1, TzFilter.EmptyFilter | TzPayTermDetailFilter.PayDetID);
                if (err != TzCommandError.None)
                    return err;

                DataTable deleteData = TZ_CI.GetDataTableIn(tab);

                TzRemover remover = new TzRemover(deleteData);
                err = remover.Remove(TZ_CI, TZ_CI.ds_out);
                if (err != TzCommandError.None)
                    return err;

                TZ_CI.AddOutTable(deleteData.Copy());

                return err;
            }
            #endregion
        }
    }
}
