using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace AlmeDex
{
    /// <summary>
    /// Die Mandanten einer Datenbank (Antwort auf CMD_SYSTEM_DB_CLIENTS); gewählte Mandanten lassen sich migrieren.
    /// </summary>
    public class TzFormDBClients : TzForm
    {
        private readonly TzGrid grid = new TzGrid();
        private readonly TzButton btn_Migrate = new TzButton();
        private Action<List<Guid>, DradeRen> migrate;

        public TzFormDBClients()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.Columns.Add(new TzColumn("code", "Code") { Width = 100, AllowEdit = false });
            grid.Columns.Add(new TzColumn("name", "Name") { Width = 300, AllowEdit = false });
            btn_Migrate.Text = TzLocalization.CreateText(284320, "Client Database Migration");
            btn_Migrate.Dock = DockStyle.Bottom;
            btn_Migrate.Click += btn_Migrate_Click;
            Controls.Add(grid);
            Controls.Add(btn_Migrate);
            Width = 460;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Zeigt die Mandanten; migrate wird mit den GUIDs der gewählten Mandanten aufgerufen.</summary>
        public void FillData(List<TzDataRow> clients, Action<List<Guid>, DradeRen> migrate)
        {
            this.migrate = migrate;
            btn_Migrate.Visible = migrate != null;
            grid.BeginUpdate();
            try
            {
                grid.Rows.Clear();
                List<TzRow> rows = new List<TzRow>();
                foreach (TzDataRow client in clients ?? new List<TzDataRow>())
                {
                    TzRow row = grid.NewRow();
                    row.Tag = client;
                    row["code"].Value = client[TzClientFilter.code].StringTrimValue;
                    row["name"].Value = client[TzClientFilter.name].StringTrimValue;
                    rows.Add(row);
                }
                if (rows.Count > 0)
                    grid.Rows.AddRange(rows);
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        private void btn_Migrate_Click(object sender, EventArgs e)
        {
            List<Guid> selected = grid.SelectedRows.Select(r => (r.Tag as TzDataRow).Guid).ToList();
            Close();
            migrate?.Invoke(selected.Count > 0 ? selected : null, null);
        }
    }

    /// <summary>
    /// Die Benutzer einer Datenbank (Antwort auf CMD_SYSTEM_DB_USERS).
    /// </summary>
    public class TzFormDBUsers : TzForm
    {
        private readonly TzGrid grid = new TzGrid();

        public TzFormDBUsers()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.Columns.Add(new TzColumn("login", "Login") { Width = 150, AllowEdit = false });
            grid.Columns.Add(new TzColumn("name", "Name") { Width = 250, AllowEdit = false });
            Controls.Add(grid);
            Width = 440;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
        }

        public void FillData(List<TzDataRow> users)
        {
            grid.BeginUpdate();
            try
            {
                grid.Rows.Clear();
                List<TzRow> rows = new List<TzRow>();
                foreach (TzDataRow user in users ?? new List<TzDataRow>())
                {
                    TzRow row = grid.NewRow();
                    row["login"].Value = user[TzUserAccountFilter.login].StringTrimValue;
                    row["name"].Value = user[TzUserAccountFilter.name].StringTrimValue;
                    rows.Add(row);
                }
                if (rows.Count > 0)
                    grid.Rows.AddRange(rows);
            }
            finally
            {
                grid.EndUpdate();
            }
        }
    }
}
