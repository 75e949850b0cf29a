/*
 * Handles the client commands that create, update, delete and repair template settings rows for
 * import and export, and that save a client's configuration text. Each template command reads its
 * first input row from ds_in and checks access by template kind. Before any insert or update it
 * rewrites the row's owner, client and serialized data columns, then runs a name-duplicate count.
 * On success it re-reads the template list through GetTemplateSettings and adds it to the output
 * with AddOutTable. The configuration save compares the new version and storage provider types
 * with the stored configuration before writing it through ConfigHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelbeNix;
using JalraRex.Utils;
using IxtaVik;

namespace JalraRex {
    public partial class TzNetClient : INetClient {

        /// <summary>
        /// Inserts one new template settings row. Validation, access checks, owner and client
        /// rewriting, the duplicate-name count and the insert must succeed in that order; the first
        /// failing step's error code is returned and nothing later runs.
        /// </summary>
        internal TzCommandError NewTemplateSettings() {
            // Requires exactly one input row for the template settings table, checked against
            // every column of the filter, before dt_in.Rows[0] is read below.
            TzCommandError er = TzDataManager.CheckInputValues(this, TzTable.tbTemplateSettings, 1, new TzFilter(typeof(TzTemplateSettingsFilter)).All);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }
            TzDataTable dt_in = new TzDataTable(TzTable.tbTemplateSettings, ds_in);
            TzDataRow SettingsRow = dt_in.Rows[0];
            // The settings kind is read from the row as an integer; any value other than Import or
            // Export is rejected below with a range error before any database work.
            TzTemplateSettingsType type = (TzTemplateSettingsType)SettingsRow[TzTemplateSettingsFilter.SettingsType].IntValue;
            if (type == TzTemplateSettingsType.Import) {
                // Import templates need insert rights on the import/export templates area, but
                // export templates only need execute rights on miscellaneous settings, so the
                // access rule depends on the kind.
                if (!this.Access(TzAccessArea.ImportExportTemplates, TzAccessMethod.Insert)) {
                    return TzCommandError.er_18_InsufficientAccessRights;
                }
            } else if (type == TzTemplateSettingsType.Export) {
                if (!this.Access(TzAccessArea.MiscellaneousSettings, TzAccessMethod.Exec)) {                    
                    return TzCommandError.er_18_InsufficientAccessRights;
                }
            } else {
                return TzCommandError.er_105_ParameterValueOutOfRange;
            }
            // A single manager instance is reused for the client lookup, the duplicate count and
            // the insert, so criteria added for one query stay on it when the next one runs.
            TzDBManager DB = new TzDBManager(TZ_CI, false, null);
            if (type == TzTemplateSettingsType.Import) {
                TzImportSettings iSett = new TzImportSettings();
                // The typed settings object is filled from the row and then given the trimmed name
                // and the row GUID, so the serialized Data column carries the same name and
                // identity as the row itself.
                iSett.FillData(SettingsRow);
                iSett.Name = SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue;
                iSett.GUID = SettingsRow.Guid;
                // A personal import, or one with no client name, becomes owned by the current user
                // with ClientFID -1. Every other import is shared by the session's client with
                // OwnerFID -1, so exactly one of the two columns points to a real id.
                if (iSett.ImportKind == TzImportKind.Personal || string.IsNullOrEmpty(iSett.ImportClient)) {
                    iSett.ImportClient = string.Empty;
                    SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = TZ_CI.UserID;
                    SettingsRow[TzTemplateSettingsFilter.ClientFID].Value = -1;

                } else {
                    SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = -1;
                    SettingsRow[TzTemplateSettingsFilter.ClientFID].Value = TZ_CI.ClientID;
                    DB.Table = TzTable.tbClients;
                    DB.SelFlt = DB.SelFlt.Empty | TzClientFilter.ClientID;
                    DB.Criteria.Add(TzClientFilter.FID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
                    TzDataTable tbl = null;
                    er = DB.dbSelect(out tbl);
                    if (er != TzCommandError.er_00_Success) {
                        return er;
                    }

                    // The stored client name comes from the session's client, not from the lookup
                    // result above; only the lookup's error code is used.
                    iSett.ImportClient = TZ_CI.ClientName;
                }
                // Data is overwritten with the serialized settings after the name, GUID and client
                // adjustments, so the stored blob matches the columns written here.
                SettingsRow[TzTemplateSettingsFilter.Data].Value = iSett.Save();
            } else if (type == TzTemplateSettingsType.Export) {
                TzExportSettings eSett = new TzExportSettings();
                eSett.FillData(SettingsRow);
                eSett.Name = SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue;
                eSett.GUID = SettingsRow.Guid;

                // Export templates are always personal: owner is the current user and ClientFID is
                // -1, whatever the input row held.
                SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = TZ_CI.UserID;
                SettingsRow[TzTemplateSettingsFilter.ClientFID].Value = -1;
                SettingsRow[TzTemplateSettingsFilter.Data].Value = eSett.Save();
            }

            DB.DataRow = SettingsRow;
            DB.SelFlt = DB.SelFlt.Empty | TzTemplateSettingsFilter.Name;
            // Names must be unique among rows matching these criteria. A client-shared row is
            // compared only with rows of the same client, while a personal row (ClientFID -1) is
            // compared by name alone.
            DB.Criteria.Add(TzTemplateSettingsFilter.Name, TzSQLOperator.Equal, SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue, true);
            if (SettingsRow[TzTemplateSettingsFilter.ClientFID].IntValue != -1) {
                DB.Criteria.Add(TzTemplateSettingsFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            }

            Int32 RecCount = 0;
            er = DB.dbCount(out RecCount);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            // Any matching row, even one, blocks the insert with the duplicate error; for example,
            // a second client template named "Orders" for client 12 is refused.
            if (RecCount > 0) {
                return TzCommandError.er_1412_TemplateSettingsDuplicate;
            }

            
            DB.DataRow = SettingsRow;            
            er = DB.dbInsertWithID();
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            TzDataTable tbl1 = null;            
            // After a successful insert the full template list is read back and returned, so the
            // caller gets a fresh list instead of just the new row.
            er = this.GetTemplateSettings((TzTemplateSettingsType)(-1), ref tbl1);

            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            AddOutTable(tbl1);
            return er;
        }

        /// <summary>
        /// Updates an existing template row found by its GUID. If no row has that GUID, the call is
        /// handed to NewTemplateSettings, so one command covers both insert and update.
        /// </summary>
        internal TzCommandError SaveTemplateSettings() {
            TzCommandError er = TzDataManager.CheckInputValues(this, TzTable.tbTemplateSettings, 1, new TzFilter(typeof(TzTemplateSettingsFilter)).All);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }
            
            TzDataTable dt_in = new TzDataTable(TzTable.tbTemplateSettings, ds_in);
            TzDataRow SettingsRow = dt_in.Rows[0];
            TzTemplateSettingsType type = (TzTemplateSettingsType)SettingsRow[TzTemplateSettingsFilter.SettingsType].IntValue;

            TzDBManager DB = new TzDBManager(TZ_CI, false, null);
            DB.Table = TzTable.tbTemplateSettings;
            DB.SelFlt = DB.SelFlt.All;
            // Looks up the stored row by the input row's GUID only; the stored columns are not
            // used later, only whether a row exists.
            DB.Criteria.Add(TzTemplateSettingsFilter.RowGUID, TzSQLOperator.Equal, SettingsRow.Guid, true);

            System.Data.DataTable tbl1 = null;
            er = DB.dbSelect(out tbl1);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }
            if (tbl1.Rows.Count == 0) {
                // NewTemplateSettings re-reads ds_in and runs its own validation and insert-rights
                // check, so for an unknown GUID the modify-rights check below never runs.
                return NewTemplateSettings();
            }
            
            if (type == TzTemplateSettingsType.Import) {
                // Updating an import template needs modify rights, where creating one needed
                // insert rights; export templates need the same execute right in both cases.
                if (!this.Access(TzAccessArea.ImportExportTemplates, TzAccessMethod.Modify)) {
                    return TzCommandError.er_18_InsufficientAccessRights;
                }
            } else if (type == TzTemplateSettingsType.Export) {
                if (!this.Access(TzAccessArea.MiscellaneousSettings, TzAccessMethod.Exec)) {
                    return TzCommandError.er_18_InsufficientAccessRights;
                }
            } else {
                return TzCommandError.er_105_ParameterValueOutOfRange;
            }

            if (type == TzTemplateSettingsType.Import) {
                TzImportSettings iSett = new TzImportSettings();
                iSett.FillData(SettingsRow);
                iSett.Name = SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue;
                iSett.GUID = SettingsRow.Guid;
                // Applies the same personal versus client-shared rule as on insert, so a save can
                // move a template between the two scopes by changing its kind or client name.
                if (iSett.ImportKind == TzImportKind.Personal || string.IsNullOrEmpty(iSett.ImportClient)) {
                    iSett.ImportClient = string.Empty;
                    SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = TZ_CI.UserID;
                    SettingsRow[TzTemplateSettingsFilter.ClientFID].Value = -1;
                } else {
                    SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = -1;
                    SettingsRow[TzTemplateSettingsFilter.ClientFID].Value = TZ_CI.ClientID;
                }
                SettingsRow[TzTemplateSettingsFilter.Data].Value = iSett.Save();
            } else if (type == TzTemplateSettingsType.Export) {
                TzExportSettings eSett = new TzExportSettings();
                eSett.FillData(SettingsRow);
                eSett.Name = SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue;
                eSett.GUID = SettingsRow.Guid;

                SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = TZ_CI.UserID;
                SettingsRow[TzTemplateSettingsFilter.ClientFID].Value = -1;
                SettingsRow[TzTemplateSettingsFilter.Data].Value = eSett.Save();
            }
            
            DB.DataRow = SettingsRow;
            DB.SelFlt = DB.SelFlt.Empty | TzTemplateSettingsFilter.Name;
            DB.Criteria.Add(TzTemplateSettingsFilter.Name, TzSQLOperator.Equal, SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue, true);
            // Excluding the row's own GUID lets a template keep its current name. Saving row G as
            // "Orders" counts only other rows named "Orders", so an unchanged name gives a count
            // of 0.
            DB.Criteria.Add(TzTemplateSettingsFilter.RowGUID, TzSQLOperator.NotEqual, SettingsRow.Guid, true);
            if (SettingsRow[TzTemplateSettingsFilter.ClientFID].IntValue != -1) {
                DB.Criteria.Add(TzTemplateSettingsFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            }

            Int32 RecCount = 0;

            er = DB.dbCount(out RecCount);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            if (RecCount > 0) {
                return TzCommandError.er_1412_TemplateSettingsDuplicate;
            }

            
            DB.DataRow = SettingsRow;
            // Only name, data, owner and client columns are written; the settings kind and GUID of
            // the stored row stay as they were.
            DB.UpdFlt = DB.UpdFlt.Empty | TzTemplateSettingsFilter.Name | TzTemplateSettingsFilter.Data | TzTemplateSettingsFilter.OwnerFID | TzTemplateSettingsFilter.ClientFID;

            // Adds the GUID match for the update to the criteria already added for the duplicate
            // count on this same manager.
            DB.Criteria.Add(TzTemplateSettingsFilter.RowGUID, TzSQLOperator.Equal, SettingsRow.Guid, true);

            er = DB.dbUpdate();
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            // Return Template Settings Table
            TzDataTable tbl3 = null;
          
            er = this.GetTemplateSettings((TzTemplateSettingsType)(-1), ref tbl3);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            AddOutTable(tbl3);
            return er;
        }

        /// <summary>
        /// Deletes one template row identified by GUID and kind, then returns the refreshed
        /// template list.
        /// </summary>
        internal TzCommandError DeleteTemplateSettings() {

            // Only the GUID and settings kind columns are required here, since nothing else in the
            // row is read.
            TzCommandError er = TzDataManager.CheckInputValues(this, TzTable.tbTemplateSettings, 1, new TzFilter(typeof(TzTemplateSettingsFilter)).Empty | TzTemplateSettingsFilter.RowGUID | TzTemplateSettingsFilter.SettingsType);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }
            
            TzDataTable dt_in = new TzDataTable(TzTable.tbTemplateSettings, ds_in);
            TzDataRow SettingsRow = dt_in.Rows[0];
            int type =  SettingsRow[TzTemplateSettingsFilter.SettingsType].IntValue;
            TzTemplateSettingsType t = (TzTemplateSettingsType)type;
            
            if (t == TzTemplateSettingsType.Import) {
                // Delete rights apply to import templates; export templates again need only the
                // execute right on miscellaneous settings.
                if (!this.Access(TzAccessArea.ImportExportTemplates, TzAccessMethod.Delete)) {
                    return TzCommandError.er_18_InsufficientAccessRights;
                }
            } else if (t == TzTemplateSettingsType.Export) {
                if (!this.Access(TzAccessArea.MiscellaneousSettings, TzAccessMethod.Exec)) {                    
                    return TzCommandError.er_18_InsufficientAccessRights;
                }
            } else {
                return TzCommandError.er_105_ParameterValueOutOfRange;
            }

            TzDBManager DB = new TzDBManager(this, false, null);

            // DELETE TEMPLATE SETTINGS

            DB.Table = TzTable.tbTemplateSettings;
            DB.Criteria.Add(TzTemplateSettingsFilter.RowGUID, TzSQLOperator.Equal, SettingsRow.Guid, true);
            // Both GUID and kind must match, so a row whose stored kind differs from the input
            // kind is not deleted and no error is raised by this method for that case.
            DB.Criteria.Add(TzTemplateSettingsFilter.SettingsType, TzSQLOperator.Equal, type, true);

            er = DB.dbDelete();

            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            // Return Template Settings Table
            TzDataTable tbl = null;
            er = this.GetTemplateSettings((TzTemplateSettingsType)(-1), ref tbl);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            AddOutTable(tbl);
            return er;
        }

        /// <summary>
        /// Returns import templates that have neither an owner nor a client (both -1), together
        /// with a client table, so a caller can assign them to clients. Modify rights on templates
        /// are required, although nothing is changed.
        /// </summary>
        internal TzCommandError GetInvalidTemplateSettings() {
            TzCommandError er = TzCommandError.er_00_Success;

            if (!this.Access(TzAccessArea.ImportExportTemplates, TzAccessMethod.Modify)) {
                return TzCommandError.er_18_InsufficientAccessRights;
            }

            TzDBManager DB = new TzDBManager(this, false, null);

            DataTable tbl = null;
            DB.Table = TzTable.tbTemplateSettings;
            DB.SelFlt = DB.SelFlt.All;
            DB.Criteria.Add(TzTemplateSettingsFilter.ClientFID, TzSQLOperator.Equal, -1, true);
            DB.Criteria.Add(TzTemplateSettingsFilter.OwnerFID, TzSQLOperator.Equal, -1, true);
            DB.Criteria.Add(TzTemplateSettingsFilter.SettingsType, TzSQLOperator.Equal, (int)TzTemplateSettingsType.Import, true);
            er = DB.dbSelect(out tbl);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            // Client Settings Table

            DataTable tblClient = null;
            DB.SelFlt = DB.SelFlt.All;
            DB.Table = TzTable.tbClients;
            // Client rows are selected with the TemplateSettingsClients criteria filter, and the
            // result is returned as a second output table beside the templates.
            DB.Criteria.Add(TzClientFilter.FID, TzSQLOperator.In, TzCriteriaFilter.TemplateSettingsClients, true);
            er = DB.dbSelect(out tblClient);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            AddOutTable(tbl, null, true);
            AddOutTable(tblClient, null, true);
            return er;
        }

        /// <summary>
        /// Replaces template rows that have no owner or client with client-scoped copies. Each
        /// input row gets a new GUID and is inserted for its client; afterwards every original GUID
        /// from the input is deleted.
        /// </summary>
        internal TzCommandError SaveInvalidTemplateSettings() {
            TzCommandError er = TzDataManager.CheckInputValues(this, TzTable.tbTemplateSettings, -1, new TzFilter(typeof(TzTemplateSettingsFilter)).All);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }
            // Unlike the single-row commands, this reads and processes every input row, after the
            // access check below.
            TzDataTable dt_in = new TzDataTable(TzTable.tbTemplateSettings, ds_in);

            if (!this.Access(TzAccessArea.ImportExportTemplates, TzAccessMethod.Modify)) {
                return TzCommandError.er_18_InsufficientAccessRights;
            }


            TzDBManager DB = new TzDBManager(TZ_CI, false, null);

            List<Guid> guids = new List<Guid>();

            foreach (TzDataRow SettingsRow in dt_in.Rows) {
                // Original GUIDs are collected without duplicates before the row's GUID is
                // replaced, because the final delete needs the old ids. For example, two input
                // rows that both carry G give two new rows and a single delete of G.
                if (!guids.Contains(SettingsRow[TzTemplateSettingsFilter.RowGUID].GuidValue)) {
                    guids.Add(SettingsRow[TzTemplateSettingsFilter.RowGUID].GuidValue);
                }
                // A fresh GUID is written to each row so the inserted copies never clash with the
                // row being replaced or with each other.
                SettingsRow[TzTemplateSettingsFilter.RowGUID].Value = Guid.NewGuid();
                TzImportSettings iSett = new TzImportSettings();
                iSett.FillData(SettingsRow);
                iSett.Name = SettingsRow[TzTemplateSettingsFilter.Name].StringTrimValue;
                iSett.GUID = SettingsRow.Guid;
                // The copies are stored with an unspecified import kind and no owner, so their
                // scope comes only from the ClientFID column.
                iSett.ImportKind = TzImportKind.NotSpecified;
                SettingsRow[TzTemplateSettingsFilter.OwnerFID].Value = -1;
                // Rows with ClientFID -1 are not inserted, but their original GUID is already in
                // the list, so the old row is still deleted at the end.
                if (SettingsRow[TzTemplateSettingsFilter.ClientFID].IntValue != -1) {
                    DB.Table = TzTable.tbClients;
                    DB.SelFlt = DB.SelFlt.Empty | TzClientFilter.ClientID;
                    DB.Criteria.Add(TzClientFilter.FID, TzSQLOperator.Equal, SettingsRow[TzTemplateSettingsFilter.ClientFID].IntValue, true);
                    TzDataTable tbl = null;
                    er = DB.dbSelect(out tbl);

                    if (er != TzCommandError.er_00_Success) {
                        return er;
                    }
                    // An unknown client id ends the whole call with a range error; rows inserted
                    // for earlier input rows in this loop remain inserted.
                    if (tbl.Rows.Count == 0) {
                        return TzCommandError.er_105_ParameterValueOutOfRange;
                    }
                    // The client name stored in the settings comes from the looked-up client row
                    // for the given ClientFID, not from the session.
                    iSett.ImportClient = tbl.Rows[0][TzClientFilter.ClientID].StringTrimValue;
                    SettingsRow[TzTemplateSettingsFilter.Data].Value = iSett.Save();
                    DB.DataRow = SettingsRow;
                    er = DB.dbInsert();
                    if (er != TzCommandError.er_00_Success) {
                        return er;
                    }
                }

            }
            // DELETE TEMPLATE SETTINGS ALL CLIENTS
            DB.Table = TzTable.tbTemplateSettings;
            // All original GUIDs are deleted in one statement after every insert has succeeded.
            DB.Criteria.Add(TzTemplateSettingsFilter.RowGUID, TzSQLOperator.In, guids, true);
            er = DB.dbDelete();

            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            // Return Template Settings Table
            TzDataTable tbl3 = null;
            er = this.GetTemplateSettings((TzTemplateSettingsType)(-1), ref tbl3);
            if (er != TzCommandError.er_00_Success) {
                return er;
            }

            AddOutTable(tbl3);
            return er;
        }

        /// <summary>
        /// Saves the configuration for the session's own client and discards the comparison
        /// results.
        /// </summary>
        internal TzCommandError SaveClientConfig() {
            return SaveClientConfig(this.ClientID, out _, out _, out _);
        }

        /// <summary>
        /// Writes a client's configuration text after checking its version number and storage
        /// provider types against the stored configuration. The out values report the old and new
        /// provider managers and whether their provider type sets match.
        /// </summary>
        internal TzCommandError SaveClientConfig(int clientFID, out DMSManager oldManager, out DMSManager newManager, out bool areEqual) {
            areEqual = true;
            oldManager = null;
            newManager = null;
            
            var err = TzCommandError.er_00_Success;

            // Client id -1 returns success at once without reading input or writing anything.
            if (clientFID == -1) {
                return err;
            }


            var DB = new TzDBManager(this, false, null);

            var in_ds = this.ds_in;
            var out_ds = this.ds_out;

            // A missing or malformed ClientConfig input table ends the call with success and saves
            // nothing; so does an empty config string below.
            if (CheckOnInputValues(this.ds_in, "ClientConfig", 1, new object[] { new object[] { "value", typeof(String), -1 }, new object[] { "returnVersionError", typeof(bool), -1 } }) != TzCommandError.er_00_Success) {
                return TzCommandError.er_00_Success;
            }

            string config = (string)in_ds.Tables["ClientConfig"].Rows[0]["value"];
            bool returnVersionError = (bool)in_ds.Tables["ClientConfig"].Rows[0]["returnVersionError"];

            if (string.IsNullOrEmpty(config)) {
                return TzCommandError.er_00_Success;
            }

            // проверка наличия изменений версии конфигурации
            string prevEnvironments;
            // The stored configuration is read undecrypted, so the version and DMS settings below
            // are taken from the raw stored text.
            err = ConfigHelper.GetConfig(this, out prevEnvironments, "", clientFID, notDecrypted : true);
            if (err != TzCommandError.er_00_Success) {
                return err;
            }
            var prevDMSSettings = ConfigHelper.GetDMSSettings(prevEnvironments);
            
            var curVersion = ConfigHelper.GetClientConfigVersion(config);
            var prevVersion = ConfigHelper.GetClientConfigVersion(prevEnvironments);
            // When a stored configuration exists, the new version must be exactly one higher. With
            // a stored version of 4, only 5 passes, and 4 or 6 are logged as a mismatch. The
            // caller's flag decides whether that is reported as an error or as success without
            // saving.
            if (!string.IsNullOrEmpty(prevEnvironments) && curVersion != prevVersion + 1) {
                TzTypesSettings.LogMessage("SaveClientConfig", $@"User: {this.UserName}. Client: {this.TZ_CI.ClientName}. Versions are not equals. old version:{prevVersion} - new version: {curVersion}");
                if (returnVersionError) {
                    return TzCommandError.er_1414_ClientConfigVersionMissmatch;
                }
                else return TzCommandError.er_00_Success;
            }
            // Provider comparison only happens when the stored configuration has DMS settings;
            // otherwise both managers stay null and areEqual stays true.
            if (prevDMSSettings != null) {
                oldManager = GetDMSManager(prevDMSSettings);
                newManager = GetDMSManager(ConfigHelper.GetDMSSettings(config));

                var oldTypes = oldManager.Providers.Select(p => p.Type).ToList();
                var newTypes = newManager.Providers.Select(p => p.Type).ToList();

                // Types are compared after sorting, so order does not matter but counts do: [A, B]
                // equals [B, A], while [A, B] differs from [A, A, B].
                areEqual = oldTypes.OrderBy(t => t).SequenceEqual(newTypes.OrderBy(t => t));
                if (!areEqual) {
                    TzTypesSettings.LogMessage("SaveClientConfig", $"User: {this.UserName}.Client: {this.TZ_CI.ClientName}.  prev. count: {oldManager.Providers.Count}, curr. count  {newManager.Providers.Count} ");
                    // Changing the provider types additionally requires execute rights on
                    // SharePoint connection settings; an unchanged set of types needs no extra
                    // right.
                    if (!this.TZ_CI.Access(TzAccessArea.SharePointConnectionSettings, TzAccessMethod.Exec)) {
                        return TzCommandError.er_18_InsufficientAccessRights;
                    }
                }
            }
            
            // The configuration is written only after all checks pass, and its error code is
            // returned unchanged.
            err = ConfigHelper.SaveClientConfig(this, config, clientFID, "");
            return err;
        }

        // GetClientConfigCustomSettings, GetClientConfigCustomSettingsNames, SaveClientConfigCustomSettings, DeleteClientConfigCustomSettings:
        // nach JalraRex/Server/TzNetClient.CustomSettings.cs verschoben (im Build)
    }
}
