using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Berichte und Vorlage-Mandanten einer Datenbank aktualisieren (CheckDatabase, TRUNK/JALRAREX/Server/TzNetClient.cs): die
    /// Berichtssammlungen (TzReportFiles, je Berichtssprache), die neuer sind als die der Datenbank, werden importiert
    /// (TzReportsManager.ImportReportList), ein Mandant, dessen Vorlage (TzClientFiles) neuer ist, ersetzt; aus TzNetClient.cs
    /// daneben hierher verschoben, an dieses Schema angepasst.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError UpdateClients(DradeRen db, TzClientFiles files)
        {

            TzCommandError err = TzCommandError.ce_OK;

            TzDBManager dbm = this.sqlHelper.DBM;

            foreach (TzXMLFile file in files.Files)
            {
                if (!file.IsImport || file.DatabaseID == -1)
                {
                    continue;
                }

                using (DataSet import = file.GetDS())
                {
                    dbm.Table = TzTable.clients;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(TzClientFilter.ClientID, TzSQLOperator.EQ, file.DatabaseID);

                    err = dbm.dbSelect(out TzDataTable selectedClients);
                    if (err != TzCommandError.ce_OK)
                    {
                        return err;
                    }

                    TzDataRow selectedClient = selectedClients.Rows[0];

                    DataRow importClientRow = import.Tables[@"Client"].Rows[0];

                    importClientRow["clientID"] = selectedClient.ID;
                    importClientRow["GUID"] = selectedClient[TzClientFilter.GUID].GuidValue;

                    var settings = new TzImportSettings
                    {
                        ImportKind = TzImportKind.ik_OverrideOnList,
                        SystemDataState = CheckState.Unchecked,
                        WithUserData = false
                    };

                    err = SafeReplaceClient(new TzDataRow(importClientRow), import, settings, db);
                    if (err != TzCommandError.ce_OK)
                    {
                        return err;
                    }
                }
            }
            return err;
        }

        internal TzCommandError UpdateReports(TzDBManager dbm, TzReportFiles reportFiles, DataTable dt_RepLanguages)
        {
            TzCommandError err = TzCommandError.ce_OK;
            try
            {
                /*
                 * Prüfen, welche Repsprachen bereits installiert sind
                 */
                Dictionary<string, int> mapName2ID = new Dictionary<string, int>();
                int maxID = 1;
                foreach (DataRow row in dt_RepLanguages.Rows)
                {
                    TzDataRow dr_lang = new TzDataRow(row);
                    string name = dr_lang[TzRepLanguageFilter.Name].StringTrimValue;
                    mapName2ID[name] = dr_lang.ID;
                    if (dr_lang.ID >= maxID)
                    {
                        maxID = dr_lang.ID + 1;
                    }
                }

                foreach (TzXMLFile reportFile in reportFiles.Files)
                {
                    if (reportFile.version.CompareTo(reportFile.dbVersion) <= 0)
                    {
                        // Neuer Report muss neuer sein als der installierte.
                        continue;
                    }

                    int id = 0;
                    DataSet importSet = null;

                    try
                    {
                        if (mapName2ID.ContainsKey(reportFile.Name))
                        {
                            // vorhandene Repsprache
                            id = mapName2ID[reportFile.Name];

                            DataTable dt_RepLanguage = null;
                            if (id == -1)
                            {
                                // neue Firma (die Standard-Berichtssprache -1, ihre Version steht in DBInfo; ihre Sprache und einen
                                // Sprachfilter hat dieses Schema weder in DBInfo noch in RepLanguage)
                                TzDataRow dr_lang = new TzDataRow(TzTable.repLanguages);
                                dr_lang[TzRepLanguageFilter.Name].Value = String.Empty;
                                dr_lang[TzRepLanguageFilter.ID].Value = -1;

                                dt_RepLanguage = dr_lang.ExportToDataTable();
                            }
                            else
                            {
                                // vorhandene Repsprache
                                dbm.Table = TzTable.repLanguages;
                                dbm.SelFlt = dbm.SelFlt.All;
                                dbm.Criteria.Add(TzRepLanguageFilter.ID, TzSQLOperator.EQ, id);

                                err = dbm.dbSelect(out dt_RepLanguage);
                                if (err != TzCommandError.ce_OK)
                                {
                                    return err;
                                }
                            }

                            // Version aktualisieren
                            dt_RepLanguage.Rows[0][@"version"] = reportFile.version.ToString();

                            DataTable dt_Reports = null;
                            err = TzReportsManager.SelectReportList(this, false, dbm, TzReportGroup.rg_all, new[] { TzReportType.ty_all }, -1, -1, -1, id, null, null, ref dt_Reports, false);
                            if (err != TzCommandError.ce_OK)
                            {
                                return err;
                            }

                            importSet = new DataSet();
                            importSet.Tables.Add(dt_RepLanguage);
                            importSet.Tables.Add(dt_Reports);
                        }
                        else
                        {
                            // noch nicht vorhandene Repsprache
                            id = maxID++;
                        }

                        /*
                         * Report einlesen
                         */
                        using (DataSet reportSet = TzSQLHelper.GetReport(reportFile.FilePath))
                        {
                            TzDataRow dr_Report = new TzDataTable(TzTable.repLanguages, reportSet).Rows[0];

                            string language = dr_Report[TzRepLanguageFilter.Name].StringTrimValue;
                            int repLanguageFID = dr_Report.ID;

                            DataTable dt_Reports = null;
                            Dictionary<Guid, DataRow> mapId2ImportRow = new Dictionary<Guid, DataRow>();
                            Dictionary<string, DataRow> mapName2Report = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);

                            if (importSet == null)
                            {
                                // den Report einfügen
                                importSet = reportSet.Copy();
                            }
                            else
                            {
                                // Reportliste hinzufügen
                                dt_Reports = importSet.Tables[@"Report"];

                                dt_Reports.Columns.Add(@"reportBody", typeof(string));

                                foreach (DataRow row in dt_Reports.Rows)
                                {
                                    mapId2ImportRow.Add((Guid)row[@"reportID"], row);
                                }

                                foreach (DataRow dataRow in dt_Reports.Rows)
                                {
                                    mapName2Report[(string)dataRow[@"name"]] = dataRow;
                                }
                            }

                            new TzDataTable(TzTable.repLanguages, importSet).Rows[0].ID = id;

                            DataTable dt_ReportSettings = importSet.Tables.Add(@"ReportImportSettings");
                            dt_ReportSettings.Columns.Add("overwriteStrings", typeof(bool));
                            dt_ReportSettings.Rows.Add(new object[] { false });

                            DataTable dt_import = importSet.Tables.Add(@"ImportItem");

                            dt_import.Columns.Add("sourceReportFID", typeof(Guid));
                            dt_import.Columns.Add("sourceRepLanguageFID", typeof(int));

                            dt_import.Columns.Add("targetReportFID", typeof(Guid));
                            dt_import.Columns.Add("targetRepLanguageFID", typeof(int));

                            foreach (DataRow imReport in reportSet.Tables[@"Report"].Rows)
                            {
                                Guid importID = (Guid)imReport[@"reportID"];
                                string name = (string)imReport[@"name"];

                                Guid targetGUID = Guid.Empty;

                                if (dt_Reports != null)
                                {
                                    // erweitern
                                    DataRow dr_find = mapId2ImportRow.ContainsKey(importID) ? mapId2ImportRow[importID] : null;

                                    if (dr_find == null)
                                    {
                                        // neuer Report. Diesen neuen Report einfügen
                                        dt_Reports.ImportRow(imReport);

                                        // den Report an die Repsprache "hängen" (im Grunde keine Sonderbehandling)

                                        // Report finden

                                        dr_find = mapName2Report.ContainsKey(name) ? mapName2Report[name] : null;

                                        // wichtig: im Falle einer Erweiterung soll der ReportBody dem hinzugefügten Report übernommen werden.

                                        if (dr_find != null)
                                        {
                                            // verweisen
                                            targetGUID = (Guid)dr_find["reportID"];

                                            // Body überschreiben
                                            dr_find["reportBody"] = imReport["reportBody"];
                                            dr_find["repLanguageFID"] = repLanguageFID;

                                        }
                                    }
                                    else
                                    {
                                        // existiert derselbe Report bereits, soll er ausgetauscht werden
                                        targetGUID = importID;

                                        // der importierte Report "verweist auf itself"
                                        // der Report wird überschrieben
                                        dr_find["reportBody"] = imReport["reportBody"];
                                        dr_find["repLanguageFID"] = repLanguageFID;
                                    }
                                }

                                dt_import.Rows.Add(new object[] {
                                    importID,       // guid, der im Reportimport-Dataset identifiziert wird
                                    repLanguageFID, // repLanguageFID in der Quelltabelle
                                    targetGUID,     // reportFID in der Zieltabelle
                                    id              // repLanguageFID in der Zieltabelle
                                });
                            }

                            if (!importSet.Tables.Contains(@"ReportString"))
                            {
                                // der zu importierende Report enthält keine "angepassten" Strings
                                importSet.Tables.Add(reportSet.Tables[@"ReportString"].Copy());
                            }

                            // den Report in die gefundene oder neue Repsprache importieren
                            err = TzReportsManager.ImportReportList(null, this, importSet, id, -1, -1);
                            if (err != TzCommandError.ce_OK)
                            {
                                return err;
                            }
                        }
                    }
                    finally
                    {
                        if (importSet != null)
                        {
                            importSet.Dispose();
                        }
                    }
                }
                return err;
            }
            catch (Exception e)
            {
                TzServer.LogException(null, e);
                if (err == TzCommandError.ce_OK)
                {
                    err = TzCommandError.ce_Unspecific;
                }
                return err;
            }
        }
    }
}
