using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    /// <summary>
    /// Import- und Exportvorlagen der Menüs des Hauptfensters (015 TzClient.LoadImportExportSettings, EditTemplateSettings,
    /// DeleteTemplateSettings): Tabelle TemplateSettings mit templateSettingsID, typeFID und body (die Vorlage in ihrer
    /// Textform, TzTemplateSettings.Save). Wie GetTemplateSettings/SaveTemplateSettings in workspace/JALRAREX/mKernel.GetSetSave.cs
    /// (dort gegen ein anderes Schema, nicht im Build): eine Exportvorlage und eine Importvorlage ohne Mandant gehören dem
    /// Benutzer (userFID), eine Importvorlage in einen Mandanten dem aktuellen Mandanten (clientFID); der Name ist je
    /// Benutzer bzw. Mandant eindeutig.
    /// </summary>
    public partial class TzNetClient
    {
        #region Vorlagen lesen

        /// <summary>CMD_TEMPLATE_SETTINGS_GET: die Vorlagen des Benutzers und des aktuellen Mandanten (Tabelle TemplateSettings)</summary>
        internal TzCommandError bllGetTemplateSettings()
        {
            DataTable table;
            TzCommandError err = GetTemplateSettings(Guid.Empty, out table);
            if (err != TzCommandError.OK)
                return err;
            AddOutTable(table);
            return err;
        }

        // Vorlagen des Benutzers (ohne Mandant) und des aktuellen Mandanten (ohne Benutzer); guid: nur diese Vorlage
        private TzCommandError GetTemplateSettings(Guid guid, out DataTable table)
        {
            TzDBManager dbm = new TzDBManager(this);
            dbm.Table = TzTable.TemplateSettings;
            dbm.SelFlt = dbm.SelFlt.Empty | TzTemplateSettingsFilter.templateSettingsID | TzTemplateSettingsFilter.typeFID |
                TzTemplateSettingsFilter.name | TzTemplateSettingsFilter.body;
            if (guid != Guid.Empty)
                dbm.Criteria.Add(TzTemplateSettingsFilter.templateSettingsID, TzSQLOperator.Equal, guid, true);
            dbm.Criteria.BeginGroup();
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(TzTemplateSettingsFilter.clientFID, TzSQLOperator.Equal, -1, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.userFID, TzSQLOperator.Equal, UserID, true);
            dbm.Criteria.EndGroup();
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(TzTemplateSettingsFilter.clientFID, TzSQLOperator.Equal, ClientID, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.userFID, TzSQLOperator.Equal, -1, true);
            dbm.Criteria.EndGroup();
            dbm.Criteria.EndGroup();
            dbm.Order.Add(TzTemplateSettingsFilter.typeFID);
            dbm.Order.Add(TzTemplateSettingsFilter.name);
            TzCommandError err = dbm.dbSelect(out table);
            if (err == TzCommandError.OK)
                table.TableName = "TemplateSettings";
            return err;
        }

        /// <summary>
        /// CMD_TEMPLATE_SETTINGS_INVALID_GET (015 "Fix import templates", TzFormFixImportTemplates): die Importvorlagen ohne
        /// Besitzer, weder einem Benutzer noch einem Mandanten zugeordnet (Tabelle TemplateSettings)
        /// </summary>
        internal TzCommandError bllGetInvalidTemplateSettings()
        {
            TzDBManager dbm = new TzDBManager(this);
            dbm.Table = TzTable.TemplateSettings;
            dbm.SelFlt = dbm.SelFlt.Empty | TzTemplateSettingsFilter.templateSettingsID | TzTemplateSettingsFilter.userFID |
                TzTemplateSettingsFilter.clientFID | TzTemplateSettingsFilter.typeFID | TzTemplateSettingsFilter.name | TzTemplateSettingsFilter.body;
            dbm.Criteria.Add(TzTemplateSettingsFilter.clientFID, TzSQLOperator.Equal, -1, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.userFID, TzSQLOperator.Equal, -1, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.typeFID, TzSQLOperator.Equal, (int)TzTemplateSettingsType.Import, true);
            dbm.Order.Add(TzTemplateSettingsFilter.name);
            DataTable table;
            TzCommandError err = dbm.dbSelect(out table);
            if (err != TzCommandError.OK)
                return err;
            table.TableName = "TemplateSettings";
            AddOutTable(table);
            return err;
        }

        #endregion
        #region Vorlage speichern, löschen

        /// <summary>
        /// CMD_TEMPLATE_SETTINGS_SAVE: speichert die Vorlage (neu oder geändert, nach ihrer Kennung) und gibt sie zurück;
        /// ein Name, den eine andere Vorlage desselben Besitzers hat, wird abgewiesen
        /// </summary>
        internal TzCommandError bllSaveTemplateSettings()
        {
            TzCommandError err = CheckInputValues(ds_in, "TemplateSettings", 1, new TzParameter[] {
                new TzParameter("templateSettingsID", typeof(Guid)), new TzParameter("typeFID", typeof(int)), new TzParameter("body", typeof(string)) });
            if (err != TzCommandError.OK)
                return err;
            DataRow input = ds_in.Tables["TemplateSettings"].Rows[0];
            Guid guid = (Guid)input["templateSettingsID"];
            TzTemplateSettingsType type = (TzTemplateSettingsType)(int)input["typeFID"];

            TzTemplateSettings settings;
            int userFID = UserID, clientFID = -1;
            if (type == TzTemplateSettingsType.Import)
            {
                if (!Access(TzAccessArea.Import, TzAccessMethod.UPDATE))
                    return TzCommandError.NoRight;
                TzImportSettings import = new TzImportSettings();
                import.body = (string)input["body"];
                import.Load();
                // eine Vorlage für den Import in einen Mandanten gehört dem Mandanten, die übrigen dem Benutzer
                if (import.IsClientDependent() && ClientID > 0)
                {
                    userFID = -1;
                    clientFID = ClientID;
                }
                settings = import;
            }
            else if (type == TzTemplateSettingsType.Export)
            {
                if (!Access(TzAccessArea.Export, TzAccessMethod.UPDATE))
                    return TzCommandError.NoRight;
                settings = new TzExportSettings();
                settings.body = (string)input["body"];
                settings.Load();
            }
            else
                return TzCommandError.INVALID_INPUT_PARAMETR;
            settings.GUID = guid;
            string name = settings.Name ?? string.Empty;

            // derselbe Name bei einer anderen Vorlage desselben Besitzers
            TzDBManager dbm = new TzDBManager(this);
            dbm.Table = TzTable.TemplateSettings;
            dbm.Criteria.Add(TzTemplateSettingsFilter.name, TzSQLOperator.Equal, name, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.typeFID, TzSQLOperator.Equal, (int)type, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.userFID, TzSQLOperator.Equal, userFID, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.clientFID, TzSQLOperator.Equal, clientFID, true);
            dbm.Criteria.Add(TzTemplateSettingsFilter.templateSettingsID, TzSQLOperator.NotEqual, guid, true);
            int count;
            err = dbm.dbCount(out count);
            if (err != TzCommandError.OK)
                return err;
            if (count > 0)
                return TzCommandError.CLIENT_TEMPLATE_SETTINGS_EXIST_NAME;

            TzDataRow row = new TzDataRow(TzTable.TemplateSettings);
            row[TzTemplateSettingsFilter.templateSettingsID].Value = guid;
            row[TzTemplateSettingsFilter.userFID].Value = userFID;
            row[TzTemplateSettingsFilter.clientFID].Value = clientFID;
            row[TzTemplateSettingsFilter.typeFID].Value = (int)type;
            row[TzTemplateSettingsFilter.name].Value = name;
            row[TzTemplateSettingsFilter.body].Value = settings.Save();

            dbm.Reset();
            dbm.Table = TzTable.TemplateSettings;
            dbm.Criteria.Add(TzTemplateSettingsFilter.templateSettingsID, TzSQLOperator.Equal, guid, true);
            err = dbm.dbCount(out count);
            if (err != TzCommandError.OK)
                return err;
            if (count > 0)
            {
                // eine vorhandene Vorlage darf nur ihr Besitzer ändern
                DataTable own;
                err = GetTemplateSettings(guid, out own);
                if (err != TzCommandError.OK)
                    return err;
                if (own.Rows.Count == 0)
                    return TzCommandError.NoRight;
            }
            dbm.DataRow = row;
            if (count == 0)
                err = dbm.dbInsertWithID();
            else
            {
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzTemplateSettingsFilter.userFID | TzTemplateSettingsFilter.clientFID |
                    TzTemplateSettingsFilter.name | TzTemplateSettingsFilter.body;
                err = dbm.dbUpdate();
            }
            if (err != TzCommandError.OK)
                return err;

            DataTable table;
            err = GetTemplateSettings(guid, out table);
            if (err != TzCommandError.OK)
                return err;
            AddOutTable(table);
            return err;
        }

        /// <summary>
        /// CMD_TEMPLATE_SETTINGS_INVALID_SAVE (015 TzFormFixImportTemplates.Save): je Zeile mit Mandant (clientFID) eine Kopie
        /// der besitzerlosen Vorlage für diesen Mandanten (neue Kennung, der Mandant als ImportClient); danach sind die
        /// besitzerlosen Vorlagen der Eingabe gelöscht. Gibt die Vorlagen des Benutzers und des aktuellen Mandanten zurück.
        /// </summary>
        internal TzCommandError bllSaveInvalidTemplateSettings()
        {
            TzCommandError err = CheckInputValues(ds_in, "TemplateSettings", 1, new TzParameter[] {
                new TzParameter("templateSettingsID", typeof(Guid)), new TzParameter("clientFID", typeof(int)),
                new TzParameter("name", typeof(string)), new TzParameter("body", typeof(string)) });
            if (err != TzCommandError.OK)
                return err;

            TzDBManager dbm = new TzDBManager(this);
            List<Guid> guids = new List<Guid>();
            foreach (DataRow input in ds_in.Tables["TemplateSettings"].Rows)
            {
                Guid guid = (Guid)input["templateSettingsID"];
                if (!guids.Contains(guid))
                    guids.Add(guid);
                int clientFID = input.IsNull("clientFID") ? -1 : Convert.ToInt32(input["clientFID"]);
                if (clientFID == -1)
                    continue;

                // der Mandant, dem die Kopie gehört
                dbm.Reset();
                dbm.Table = TzTable.Client;
                dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.Name;
                dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, clientFID, true);
                DataTable clients;
                err = dbm.dbSelect(out clients);
                if (err != TzCommandError.OK)
                    return err;
                if (clients.Rows.Count == 0)
                    return TzCommandError.cmNotFound;

                TzImportSettings import = new TzImportSettings();
                import.body = input["body"] as string ?? string.Empty;
                import.Load();
                import.GUID = Guid.NewGuid();
                import.ImportClient = Convert.ToString(clients.Rows[0][0]).Trim();

                TzDataRow row = new TzDataRow(TzTable.TemplateSettings);
                row[TzTemplateSettingsFilter.templateSettingsID].Value = import.GUID;
                row[TzTemplateSettingsFilter.userFID].Value = -1;
                row[TzTemplateSettingsFilter.clientFID].Value = clientFID;
                row[TzTemplateSettingsFilter.typeFID].Value = (int)TzTemplateSettingsType.Import;
                row[TzTemplateSettingsFilter.name].Value = input["name"] as string ?? import.Name;
                row[TzTemplateSettingsFilter.body].Value = import.Save();
                dbm.Reset();
                dbm.Table = TzTable.TemplateSettings;
                dbm.DataRow = row;
                err = dbm.dbInsertWithID();
                if (err != TzCommandError.OK)
                    return err;
            }

            // die besitzerlosen Vorlagen sind jetzt den Mandanten zugeordnet oder entfernt
            foreach (Guid guid in guids)
            {
                dbm.Reset();
                dbm.Table = TzTable.TemplateSettings;
                dbm.Criteria.Add(TzTemplateSettingsFilter.templateSettingsID, TzSQLOperator.Equal, guid, true);
                dbm.Criteria.Add(TzTemplateSettingsFilter.clientFID, TzSQLOperator.Equal, -1, true);
                dbm.Criteria.Add(TzTemplateSettingsFilter.userFID, TzSQLOperator.Equal, -1, true);
                err = dbm.dbDelete();
                if (err != TzCommandError.OK)
                    return err;
            }

            DataTable table;
            err = GetTemplateSettings(Guid.Empty, out table);
            if (err != TzCommandError.OK)
                return err;
            AddOutTable(table);
            return err;
        }

        /// <summary>CMD_TEMPLATE_SETTINGS_DELETE: löscht die Vorlage des Benutzers bzw. des aktuellen Mandanten</summary>
        internal TzCommandError bllDeleteTemplateSettings()
        {
            TzCommandError err = CheckInputValues(ds_in, "TemplateSettings", 1, new TzParameter[] {
                new TzParameter("templateSettingsID", typeof(Guid)) });
            if (err != TzCommandError.OK)
                return err;
            Guid guid = (Guid)ds_in.Tables["TemplateSettings"].Rows[0]["templateSettingsID"];

            DataTable table;
            err = GetTemplateSettings(guid, out table);
            if (err != TzCommandError.OK)
                return err;
            if (table.Rows.Count == 0)
                return TzCommandError.cmNotFound;
            TzTemplateSettingsType type = (TzTemplateSettingsType)Convert.ToInt32(table.Rows[0]["typeFID"]);
            if (!Access(type == TzTemplateSettingsType.Export ? TzAccessArea.Export : TzAccessArea.Import, TzAccessMethod.DELETE))
                return TzCommandError.NoRight;

            TzDBManager dbm = new TzDBManager(this);
            dbm.Table = TzTable.TemplateSettings;
            dbm.Criteria.Add(TzTemplateSettingsFilter.templateSettingsID, TzSQLOperator.Equal, guid, true);
            return dbm.dbDelete();
        }

        #endregion
    }
}
