using System;
using System.Data;
using JalraRex.Utils;
using IxtaVik;

namespace JalraRex {
    /// <summary>
    /// Eigene Einstellungen des Mandanten (028 IxvaLia ClientSettingsController über 024 TzClientManager: CMD_CUSTOM_CLIENT_SETTINGS_GET,
    /// _NAMES_GET, _SAVE, _DELETE), aus workspace/JALRAREX/mKernel.GetSetSave.cs verschoben; sie stehen als eigener Teil in der
    /// Konfiguration des Mandanten (IsDefault.defaultValue, ConfigHelper.GetConfig/SaveClientConfig)
    /// </summary>
    public partial class TzNetClient {
        // Name des Teils der Konfiguration (in keiner Datei, aus den Aufrufern); die Spalten der Eingabe prüft CheckOnInputValues
        // in der gebauten Form (Name, Typ, Länge hintereinander, nicht als verschachtelte Felder)
        const string ClientCustomSettingsName = "CustomSettings";

        internal TzCommandError GetClientConfigCustomSettings(TzNetClient TZ_CI) {
            if (CheckOnInputValues(this.ds_in, "ClientConfig", -1, "settingsName", typeof(String), -1) != TzCommandError.er_00_Success) {
                return err;
            }

            err = ConfigHelper.GetConfig(this, out string config, ClientCustomSettingsName, -1);
            if (err != TzCommandError.er_00_Success) {
                return err;
            }

            var dt = TZ_CI.ds_out.Tables.Add("ClientConfig");
            dt.Columns.Add("settingsName", typeof(String));
            dt.Columns.Add("value", typeof(String));
            foreach (var row in TZ_CI.ds_in.Tables["ClientConfig"].Rows) {
                var key = ((DataRow)row)["settingsName"].ToString();
                var newrow = dt.NewRow();
                newrow["settingsName"] = key;
                var v = ConfigHelper.GetCustomSettings(config, key);
                if (v == null) {
                    return TzCommandError.er_1419_ClientConfig_CustomSettings_NotFound;
                }
                newrow["value"] = v;
                dt.Rows.Add(newrow);
            }

            return TzCommandError.er_00_Success;
        }

        internal TzCommandError GetClientConfigCustomSettingsNames(TzNetClient TZ_CI) {

            var dt = TZ_CI.ds_out.Tables.Add("ClientConfig");
            dt.Columns.Add("settingsName", typeof(String));

            err = ConfigHelper.GetConfig(this, out string config, ClientCustomSettingsName, -1);
            if (err != TzCommandError.er_00_Success) {
                return err;
            }

            foreach (var settingsName in ConfigHelper.GetCustomSettingsNames(config)) {
                var newrow = dt.NewRow();
                newrow["settingsName"] = settingsName;
                dt.Rows.Add(newrow);
            }

            return TzCommandError.er_00_Success;
        }

        internal TzCommandError SaveClientConfigCustomSettings(TzNetClient TZ_CI)
        {
            if (CheckOnInputValues(this.ds_in, "ClientConfig", -1, "settingsName", typeof(String), -1, "value", typeof(String), -1) != TzCommandError.er_00_Success)
            {
                return err;
            }
                        
            err = ConfigHelper.GetConfig(this, out string config, ClientCustomSettingsName, -1);
            if (err != TzCommandError.er_00_Success)
            {
                return err;
            }

            foreach (DataRow row in TZ_CI.ds_in.Tables["ClientConfig"].Rows) {
                config = ConfigHelper.SaveCustomSettings(config, row["settingsName"].ToString(), row["value"].ToString());
            }

            err = ConfigHelper.SaveClientConfig(this, config, -1, ClientCustomSettingsName);
            if (err != TzCommandError.er_00_Success) {
                return err;
            }

            return TzCommandError.er_00_Success;
        }

        internal TzCommandError DeleteClientConfigCustomSettings(TzNetClient TZ_CI) {
            if (CheckOnInputValues(this.ds_in, "ClientConfig", -1, "settingsName", typeof(String), -1) != TzCommandError.er_00_Success) {
                return err;
            }

            err = ConfigHelper.GetConfig(this, out string config, ClientCustomSettingsName, -1);
            if (err != TzCommandError.er_00_Success) {
                return err;
            }

            foreach (DataRow row in TZ_CI.ds_in.Tables["ClientConfig"].Rows) {
                config = ConfigHelper.DeleteCustomSettings(config, row["settingsName"].ToString());
            }

            err = ConfigHelper.SaveClientConfig(this, config, -1, ClientCustomSettingsName);
            if (err != TzCommandError.er_00_Success) {
                return err;
            }

            return TzCommandError.er_00_Success;
        }

    }
}
