using System;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace AlmeDex
{
    public partial class TzFormMain
    {
        #region SQL-Server verwalten
        /// <summary>
        /// Menü "SQL-Server verwalten" (AlmeDex.cs: mi_ManageSQLServers.Click): die SQL-Server und Datenbanken der
        /// Einstellungen in TzFormRegisterSQLServer bearbeiten; übernommen wie beim Import der Einstellungen
        /// (mi_ImportSettings_Click): in die Datenbankliste und als noch nicht angewendete Änderung.
        /// </summary>
        private void mi_ManageSQLServers_Click(object sender, EventArgs e)
        {
            using (TzFormRegisterSQLServer form = new TzFormRegisterSQLServer())
            {
                form.FillData(agent, agent.settings.dbSettings);
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;

                agent.settings.dbSettings.FromXML(form.GetDBSettings().ToXML());
                FillDBSettings();
                if (lockControls.Unlocked)
                {
                    applyInfoProvider.SetError(btn_Apply, TzLocalization.CreateText(284294, "Database settings changed"));
                    IsSettingApplied = false;
                }
            }
        }
        #endregion
    }
}
