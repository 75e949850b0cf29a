using System.Data;
using IxtaVik;

namespace AlmeDex
{
    public partial class TzRestoreDBControl
    {
        #region Wiederherstellung
        /// <summary>
        /// Schickt die gewählten Datenbanken mit ihrer Sicherungsdatei und Aktion an den Server
        /// (CMD_SYSTEM_DB_RESTORE_BATCH); der Server meldet jede Datenbank (Cmd Restore), die Antwort kommt in RestoreCallback.
        /// </summary>
        public void Restore()
        {
            if (_dbManager == null || _settings == null || isRestoring)
                return;

            using (TzQuery query = new TzQuery(TzCommand.CMD_SYSTEM_DB_RESTORE_BATCH))
            {
                DataTable dtSettings = query.DS.Tables.Add("Settings");
                dtSettings.Columns.Add("dbSettings", typeof(string));
                dtSettings.Rows.Add(_settings.ToXML(TzSettingsKey.withChecked, TzSettingsKey.withBackupPath, TzSettingsKey.withRestoreAction));

                isRestoring = true;
                btn_Restore.Enabled = false;
                btn_Refresh.Enabled = false;
                gridServers.ReadOnly = true;
                _dbManager.QueryWithCallback(this, query, RestoreCallback);
            }
        }
        #endregion
    }
}
