/*
 * Moves report-language rows between the database and a migration data set, and carries the source
 * database name and server along with them. A client-migration export selects every
 * report-language row and appends one extra row with ID -1 that holds the DBInfo database name and
 * server. The table is then renamed with a "Migration" prefix and added to DS_OUT. Import reads
 * "MigrationRepLanguage" back: the -1 row updates DBInfo, and every other row is updated if its ID
 * exists or inserted otherwise. PostImport writes the remapped default report language to the
 * client's IsDefault row. Every step reuses the shared dbm object, setting its table, filters and
 * criteria before each call.
 */
namespace JalraRex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using IxtaVik;

    class TzRepLanguageManager : TzTableManager
    {
        #region Methods

        internal override TzTable TableEnum 
        {
            get { return TzTable.RepLanguage; }
        }

        internal override TzCommandError Import()
        {
            TzCommandError error = TzCommandError.None;
            // When the migration table has no rows, the whole upsert block is skipped and only the
            // client-import check below runs.
            TzDataTable dtImport = new TzDataTable(TzTable.RepLanguage, DS_IN.Tables["MigrationRepLanguage"]);
            if (dtImport.Rows.Count > 0)
            {
                dbm.Table = TableEnum;
                // Only the ID column is selected, because the ID alone decides between update and
                // insert for each incoming row.
                dbm.SelFlt = dbm.SelFlt.Empty | TzRepLanguageFilter.ID;
                TzDataTable Rows;
                error = dbm.dbSelect(out Rows);
                if (error != TzCommandError.None)
                    return error;
                HashSet<int> IDsExists = new HashSet<int>();
                foreach (TzDataRow Row in Rows.Rows)
                {
                    IDsExists.Add(Row.ID);
                }

                foreach (TzDataRow row in dtImport.Rows)
                {
                    dbm.DataRow = row;
                    // ID -1 marks the row that Export appends to hold the source database name and
                    // server, not a language. It goes to DBInfo and is never inserted into
                    // RepLanguage.
                    if (row.ID == -1)
                    {
                        dbm.Table = TzTable.DBInfo;
                        dbm.DataRow[TzDBInfoFilter.DBName].Value = row[TzRepLanguageFilter.DBName].Value;
                        dbm.DataRow[TzDBInfoFilter.Server].Value = row[TzRepLanguageFilter.Server].Value;
                        // The DBInfo update is limited to DBName and Server, so no other DBInfo
                        // column is written from this row.
                        dbm.UpdFlt = dbm.UpdFlt.Empty | TzDBInfoFilter.DBName | TzDBInfoFilter.Server;
                        error = dbm.dbUpdate();
                        if (error != TzCommandError.None)
                            return error;
                        continue;
                    }

                    if (IDsExists.Contains(row.ID))
                    {
                        // XOR removes ID from the full filter, so every column except the key is
                        // rewritten, and the row is matched by its ID.
                        dbm.UpdFlt = dbm.UpdFlt.All ^ TzRepLanguageFilter.ID;
                        dbm.Criteria.Add(TzRepLanguageFilter.ID, TzSQLOperator.Eq, row.ID);
                        error = dbm.dbUpdate();
                    }
                    else
                        error = dbm.dbInsertWithID();

                    // The first failing update or insert aborts the rest of the rows; earlier rows
                    // stay written.
                    if (error != TzCommandError.None)
                        return error;
                }
            }

            // Only client imports go on to the base row-by-row import; other kinds stop after the
            // migration upsert.
            if (parent.ImportKind == TzImportKind.Client)
                return base.Import();
            return error;
        }

        /// <summary>
        /// Returns at once for an existing key already in IDs. Otherwise it searches the database
        /// for a matching row: exactly one match maps the key through OnUseRow, while zero or
        /// several matches leave it unmapped and still return None.
        /// </summary>
        public override TzCommandError ImportRow(TzDataRow row, bool allowErrors)
        {
            TzCommandError error = TzCommandError.None;
            object oi = row.PKey.Value, ni = row.PKey.Value;
            if (!IsNewID(oi) && IDs.Contains(oi))
                return error;
            System.Data.DataTable RowsFound = null;
            error = row.CheckCoincedence(dbm, out RowsFound);
            if (error != TzCommandError.None)
                return error;
            if (RowsFound != null && RowsFound.Rows.Count == 1 )
                error = OnUseRow(oi, ni);
            else
                ni = -1;
            return error;
        }

        internal override TzCommandError Export()
        {
            // Any export kind other than Client produces nothing from this manager and reports
            // success.
            if (parent.ExportKind == TzExportKind.Client)
            {
                TzCommandError error = TzCommandError.None;
                if (parent.isClientMigration)
                {
                    dbm.Table = TzTable.RepLanguage;
                    dbm.SelFlt = dbm.SelFlt.All;
                    DataTable dtMigrationRepLanguage;
                    error = dbm.dbSelect(out dtMigrationRepLanguage);

                    if (error != TzCommandError.None)
                        return error;

                    dbm.Table = TzTable.DBInfo;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzDBInfoFilter.DBName | TzDBInfoFilter.Server;
                    TzDataTable dtDBInfo = null;

                    error = dbm.dbSelect(out dtDBInfo);

                    if (error != TzCommandError.None)
                        return error;
                    // Only the first DBInfo row is read for the name and server.
                    TzDataRow dwDBInfo = dtDBInfo.Rows[0];
                    TzDataRow dwMigrationRepLanguage = new TzDataRow(dtMigrationRepLanguage.NewRow());
                    dwMigrationRepLanguage[TzRepLanguageFilter.DBName].Value = dwDBInfo[TzDBInfoFilter.DBName].Value;
                    dwMigrationRepLanguage[TzRepLanguageFilter.Server].Value = dwDBInfo[TzDBInfoFilter.Server].Value;
                    dwMigrationRepLanguage[TzRepLanguageFilter.OneToOne].Value = true;
                    dwMigrationRepLanguage[TzRepLanguageFilter.Common].Value = string.Empty;
                    // This -1 is the marker that Import recognises for the DBInfo row.
                    dwMigrationRepLanguage[TzRepLanguageFilter.ID].Value = -1;
                    dwMigrationRepLanguage.ExportToDataRow(dtMigrationRepLanguage);
                    // The prefix gives the table a Migration name; on the import side, Import
                    // looks for "MigrationRepLanguage" in DS_IN.
                    dtMigrationRepLanguage.TableName = "Migration" + dtMigrationRepLanguage.TableName;
                    DS_OUT.Tables.Add(dtMigrationRepLanguage);
                }
                else
                {
                    return base.Export();
                }
                return error;
            }
            return TzCommandError.None;
        }
        
        internal override TzCommandError PostImport()
        {
            TzCommandError error = TzCommandError.None;
            if (parent.isUpdateDefaults)
            {
                // An FID of -1 is not remapped, but it is still written to IsDefault below.
                if (parent.defRepLanguageFID != -1)
                {
                    int id = -1;
                    // id starts at -1 and FindID fills it with the mapped ID. The returned bool is
                    // ignored, so whatever id holds afterwards replaces defRepLanguageFID.
                    parent.FindID(TzTable.RepLanguage, parent.defRepLanguageFID, ref id, true);
                    parent.defRepLanguageFID = id;
                }

                    dbm.Table = TzTable.IsDefault;
                    dbm.DataRow[TzIsDefaultFilter.DefRepLanguageFID].Value = parent.defRepLanguageFID;
                    dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.DefRepLanguageFID;
                    // Only the IsDefault row of the current client gets the new default language.
                    dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Eq, parent.clientID);
                    error = dbm.dbUpdate();
                return error;
            }
            return error;
        }

        #endregion Methods
    }
}
