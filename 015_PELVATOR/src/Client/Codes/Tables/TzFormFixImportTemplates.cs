/*
 * Lets the user settle each template settings row by marking it for removal or linking it to one
 * or more clients, then sends the result to the server. Fill loads template rows, and each row's
 * Tag holds a KeyValuePair of the settings data row and a mutable client list. The client
 * checkboxes, the select/clear radio buttons and the clients column all read and write that list.
 * Selecting a template copies its list into the client checkboxes, and editing a checkbox writes
 * back to the list. On OK, Save expands each template into one data row per linked client, rejects
 * the whole batch if any template is neither removed nor linked, and closes the dialog only when
 * the server reports no error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    public class TzFormFixImportTemplates : TzForm
    {
        private Panel pnl_Main;
        private Panel pnl_Bottom;
        private TzButton btn_Cancel;
        private SplitContainer splitContainer;
        private TzGroupBox gb_Templates;
        private TzGrid grid_Templates;
        private TzGroupBox gb_Clients;
        private TzGrid grid_Clients;
        private TzRadioButton rb_ClearAll;
        private TzRadioButton rb_SelectAll;
        private TzButton btn_OK;

        /// <summary>
        /// The grids' columns are created here, so Fill must be called after construction. The
        /// client rows are built once from TzClient.Instance.Clients.
        /// </summary>
        public TzFormFixImportTemplates()
        {
            InitializeComponent();

            InitGridClients();
            InitGridTemplates();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 158400;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;

            gb_Templates.TextID = 158401;
            gb_Clients.TextID = 158402;
            rb_SelectAll.TextID = 158403;
            rb_ClearAll.TextID = 158404;
        }

        /// <summary>
        /// Each client row's Tag holds its Client object, so a checkbox edit can be mapped back to
        /// the client it stands for. The checkbox values are left unset here and are filled by
        /// RefreshClientsGrid.
        /// </summary>
        private void InitGridClients()
        {
            grid_Clients.BeginUpdate();

            var column = new TzColumn("name", "Name");
            column.CaptionID = 158405;
            column.Width = 120;
            column.AllowEdit = false;

            grid_Clients.Columns.Add(column);

            column = new TzColumn("checked", "");
            column.Width = 35;
            // This checkbox column is the only editable one, and its edits raise
            // grid_Clients_AfterRowEdited.
            column.EditControl = new TzGridCheckBox();

            grid_Clients.Columns.Add(column);

            foreach (Client client in TzClient.Instance.Clients)
            {
                TzRow row = grid_Clients.NewRow();

                row["name"].Value = client.Name;
                row.Tag = client;

                grid_Clients.Rows.Add(row);
            }

            grid_Clients.EndUpdate();
        }

        /// <summary>
        /// Only columns are defined here, because Fill adds the rows.
        /// </summary>
        private void InitGridTemplates()
        {
            grid_Templates.BeginUpdate();

            var column = new TzColumn("name", "Name");
            column.CaptionID = 158406;
            column.Width = 120;
            column.AllowEdit = false;

            grid_Templates.Columns.Add(column);

            column = new TzColumn("clients", "Clients");
            column.CaptionID = 158407;
            column.Width = 200;
            column.AllowEdit = false;

            grid_Templates.Columns.Add(column);

            // The only editable template column. When it is checked, grid_Templates_AfterRowEdited
            // clears the template's client links.
            column = new TzColumn("toRemove", "Remove");
            column.CaptionID = 158408;
            column.Width = 60;
            column.EditControl = new TzGridCheckBox();

            grid_Templates.Columns.Add(column);

            grid_Templates.EndUpdate();
        }

        /// <summary>
        /// Returns true only when the validation passes and the server answers NoError.
        /// </summary>
        private bool Save()
        {
            using (TzQuery query = new TzQuery(this, TzCommand.TemplateSettings_Save))
            {
                DataTable dt = new TzTemplateSettingsDataRow().CreateFullTableSchema();
                List<string> namesNotProceeded = new List<string>();

                foreach (TzRow row in grid_Templates.Rows)
                {
                    // Every template row must have been created by Fill, or this cast fails.
                    KeyValuePair<TzTemplateSettingsDataRow, List<Client>> kv = (KeyValuePair<TzTemplateSettingsDataRow, List<Client>>)row.Tag;
                    bool remove = row["toRemove"].BoolValue;

                    if (kv.Value.Count == 0 && !remove)// error is not marked for deletion and unlinked to client
                    {
                        namesNotProceeded.Add(kv.Key[TzTemplateSettingsFilter.Name].StringTrimValue);
                    }

                    // Runs at least once. For example, a template with no clients gives one row
                    // with its data unchanged, and a template with three clients gives three rows
                    // that differ only in ClientID.
                    for (int i = 0; i < (kv.Value.Count == 0 ? 1 : kv.Value.Count); i++)
                    {
                        DataRow newRow = dt.NewRow();

                        if (kv.Value.Count > 0)// linked to clients
                        {
                            // die Kennung des Mandanten beim Server (ID ist im Client eine laufende Nummer der Liste)
                            kv.Key[TzTemplateSettingsFilter.ClientID].Value = kv.Value[i].originalID;
                        }

                        // The same Key object is overwritten on every pass, so ClientID has to be
                        // set before copying. After the loop the key keeps the last client's ID.
                        kv.Key.CopyToDataRow(newRow);
                        dt.Rows.Add(newRow);
                    }
                }

                // The table is attached before validation, but on failure the query is disposed
                // without being sent.
                query.DS.Tables.Add(dt);

                // For example, untreated templates "A" and "B" produce the list "A, B" with no
                // trailing separator.
                if (namesNotProceeded.Count > 0)// do not save if at least one template is neither removed nor linked
                {
                    string msg = string.Empty;
                    for (int i = 0; i < namesNotProceeded.Count; i++)
                    {
                        msg += namesNotProceeded[i] + (i == namesNotProceeded.Count - 1 ? string.Empty : ", ");
                    }

                    MessageBox.Show(TzLocalization.CreateText(158409, "Please mark templates {0} as deleted or linked to client(s)", msg), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                using (TzQuery result = ((TzBaseClientManager)TzClient.Instance).ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.NoError)
                    {
                        TzClient.Instance.RefreshImportExportSettings(result);
                        return true;
                    }
                }
            }

            // Reached when the server returns an error, and the dialog stays open.
            return false;
        }

        /// <summary>
        /// Joins the linked client names in the order they were added, for example "X, Y". With no
        /// links the column becomes empty.
        /// </summary>
        private void RefreshTemplateRow(TzRow row)// refresh clients column
        {
            KeyValuePair<TzTemplateSettingsDataRow, List<Client>> kv = (KeyValuePair<TzTemplateSettingsDataRow, List<Client>>)row.Tag;
            string value = string.Empty;

            for (int i = 0; i < kv.Value.Count; i++)
            {
                Client client = kv.Value[i];
                value += client.Name + (i == kv.Value.Count - 1 ? string.Empty : ", ");
            }

            row["clients"].Value = value;
        }

        /// <summary>
        /// With no template selected, an empty list is used, so every checkbox is cleared and
        /// ClearAll is checked.
        /// </summary>
        private void RefreshClientsGrid()
        {
            List<Client> clients = new List<Client>();
            if (grid_Templates.SelectedRow != null)
            {
                // This is the template's own list, so it stays in step with later edits.
                clients = ((KeyValuePair<TzTemplateSettingsDataRow, List<Client>>)grid_Templates.SelectedRow.Tag).Value;
            }

            grid_Clients.BeginUpdate();

            foreach (TzRow row in grid_Clients.Rows)
            {
                Client client = (Client)row.Tag;
                row["checked"].Value = clients.Contains(client);
            }

            rb_SelectAll.Checked = clients.Count == grid_Clients.Rows.Count;
            rb_ClearAll.Checked = clients.Count == 0;

            grid_Clients.EndUpdate();
        }

        /// <summary>
        /// Each template starts with an empty client list. All rows are built first and then added
        /// in one update block.
        /// </summary>
        public void Fill(DataTable dt)
        {
            List<TzRow> rows = new List<TzRow>();

            foreach (DataRow tableRow in dt.Rows)
            {
                TzTemplateSettingsDataRow templateDataRow = new TzTemplateSettingsDataRow();
                templateDataRow.Import(tableRow, false);

                KeyValuePair<TzTemplateSettingsDataRow, List<Client>> tag = new KeyValuePair<TzTemplateSettingsDataRow, List<Client>>(templateDataRow, new List<Client>());

                TzRow row = grid_Templates.NewRow();

                row["name"].Value = templateDataRow[TzTemplateSettingsFilter.Name].StringTrimValue;

                row.Tag = tag;
                rows.Add(row);
            }

            grid_Templates.BeginUpdate();
            grid_Templates.Rows.AddRange(rows);
            grid_Templates.EndUpdate();
        }

        public override TzHelpTopic HelpTopic
        {
            get
            {
                return TzHelpTopic.TemplateSettings;
            }
        }

        /// <summary>
        /// The client group is disabled when nothing is selected or the template is marked for
        /// removal, so a removed template cannot gain links.
        /// </summary>
        private void grid_Templates_SelectedIndexChanged(TzRow row)
        {
            bool enabled = row != null;

            if (enabled && row["toRemove"].BoolValue)
            {
                enabled = false;
            }

            gb_Clients.Enabled = enabled;

            RefreshClientsGrid();
        }

        /// <summary>
        /// Clearing the links comes before the selection refresh, so the client checkboxes then
        /// show the cleared state and the group is disabled.
        /// </summary>
        private void grid_Templates_AfterRowEdited(TzRow row, string columnName)
        {
            if (row["toRemove"].BoolValue) // template marked for removal, then clear links
            {
                ((KeyValuePair<TzTemplateSettingsDataRow, List<Client>>)row.Tag).Value.Clear();
            }

            grid_Templates_SelectedIndexChanged(row);
            RefreshTemplateRow(row);
        }

        /// <summary>
        /// Client edits only apply to the selected template. A checkbox reaches this handler only
        /// when its value changes, so the list gets one add or one remove per edit.
        /// </summary>
        private void grid_Clients_AfterRowEdited(TzRow row, string columnName)
        {
            TzRow templateRow = grid_Templates.SelectedRow;
            if (templateRow == null)
            {
                return;
            }

            KeyValuePair<TzTemplateSettingsDataRow, List<Client>> kv = (KeyValuePair<TzTemplateSettingsDataRow, List<Client>>)templateRow.Tag;
            Client client = (Client)row.Tag;

            if (row["checked"].BoolValue)
            {
                kv.Value.Add(client);
            }
            else
            {
                kv.Value.Remove(client);
            }

            // Keeps the radio buttons in step with the list. For example, with 3 client rows,
            // linking all 3 checks SelectAll.
            rb_SelectAll.Checked = kv.Value.Count == grid_Clients.Rows.Count;
            rb_ClearAll.Checked = kv.Value.Count == 0;

            RefreshTemplateRow(grid_Templates.SelectedRow);
        }

        /// <summary>
        /// Both radio buttons share this handler. A click that leaves the button unchecked changes
        /// nothing.
        /// </summary>
        private void rb_SelectClearAll_Clicked(object sender, EventArgs e)
        {
            TzRadioButton rb = (TzRadioButton)sender;

            if (!rb.Checked)
            {
                return;
            }

            TzRow templateRow = grid_Templates.SelectedRow;
            if (templateRow == null)
            {
                return;
            }

            KeyValuePair<TzTemplateSettingsDataRow, List<Client>> kv = (KeyValuePair<TzTemplateSettingsDataRow, List<Client>>)templateRow.Tag;

            // True for SelectAll and false for ClearAll.
            bool checkValue = rb == rb_SelectAll;

            grid_Clients.BeginUpdate();

            foreach (TzRow row in grid_Clients.Rows)
            {
                // Only rows whose checkbox differs are changed, so a client is never added twice
                // or removed when absent.
                if (row["checked"].BoolValue != checkValue)
                {
                    row["checked"].Value = checkValue;

                    Client client = (Client)row.Tag;

                    if (checkValue)
                    {
                        kv.Value.Add(client);
                    }
                    else
                    {
                        kv.Value.Remove(client);
                    }
                }
            }

            grid_Clients.EndUpdate();

            RefreshTemplateRow(templateRow);
        }

        /// <summary>
        /// The dialog closes with OK only after a successful save. Cancel closes it through the
        /// button's own DialogResult.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (Save())
            {
                DialogResult = DialogResult.OK;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_Main = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.gb_Templates = new PelriDor.TzGroupBox();
            this.grid_Templates = new PelriDor.TzGrid();
            this.gb_Clients = new PelriDor.TzGroupBox();
            this.rb_ClearAll = new PelriDor.TzRadioButton();
            this.rb_SelectAll = new PelriDor.TzRadioButton();
            this.grid_Clients = new PelriDor.TzGrid();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.pnl_Main.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.gb_Templates.SuspendLayout();
            this.gb_Clients.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Main
            // 
            this.pnl_Main.Controls.Add(this.splitContainer);
            this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Main.Location = new System.Drawing.Point(0, 0);
            this.pnl_Main.Name = "pnl_Main";
            this.pnl_Main.Size = new System.Drawing.Size(624, 333);
            this.pnl_Main.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.gb_Templates);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.gb_Clients);
            this.splitContainer.Size = new System.Drawing.Size(624, 333);
            this.splitContainer.SplitterDistance = 404;
            this.splitContainer.TabIndex = 2;
            // 
            // gb_Templates
            // 
            this.gb_Templates.Controls.Add(this.grid_Templates);
            this.gb_Templates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Templates.Location = new System.Drawing.Point(0, 0);
            this.gb_Templates.Name = "gb_Templates";
            this.gb_Templates.Size = new System.Drawing.Size(404, 333);
            this.gb_Templates.TabIndex = 1;
            this.gb_Templates.TabStop = false;
            this.gb_Templates.Text = "Templates";
            // 
            // grid_Templates
            // 
            this.grid_Templates.ActivateFirstCellOnEnter = true;
            this.grid_Templates.AllowDelete = false;
            this.grid_Templates.AllowDrop = true;
            this.grid_Templates.AllowFiltering = false;
            this.grid_Templates.AllowMultiSelect = false;
            this.grid_Templates.BackColor = System.Drawing.Color.White;
            this.grid_Templates.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_Templates.CanAddNewRow = false;
            this.grid_Templates.CanSearch = false;
            this.grid_Templates.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_Templates.ConfigActive = true;
            this.grid_Templates.ConfirmDelete = true;
            this.grid_Templates.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Templates.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Templates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_Templates.DoNotShowCaptionCreateNewRow = false;
            this.grid_Templates.FirstVisibleRowNumber = 0;
            this.grid_Templates.LineColor = System.Drawing.Color.LightGray;
            this.grid_Templates.Location = new System.Drawing.Point(3, 16);
            this.grid_Templates.Name = "grid_Templates";
            this.grid_Templates.ReadOnly = false;
            this.grid_Templates.RowsCount = 0;
            this.grid_Templates.RowsCountToSendRequest = 5;
            this.grid_Templates.ShowExportExcel = true;
            this.grid_Templates.Size = new System.Drawing.Size(398, 314);
            this.grid_Templates.Sortable = true;
            this.grid_Templates.TabIndex = 0;
            this.grid_Templates.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_Templates.VirtualSorting = false;
            this.grid_Templates.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(this.grid_Templates_AfterRowEdited);
            this.grid_Templates.SelectedIndexChanged += new PelriDor.RowEventHandler(this.grid_Templates_SelectedIndexChanged);
            // 
            // gb_Clients
            // 
            this.gb_Clients.Controls.Add(this.rb_ClearAll);
            this.gb_Clients.Controls.Add(this.rb_SelectAll);
            this.gb_Clients.Controls.Add(this.grid_Clients);
            this.gb_Clients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Clients.Enabled = false;
            this.gb_Clients.Location = new System.Drawing.Point(0, 0);
            this.gb_Clients.Name = "gb_Clients";
            this.gb_Clients.Size = new System.Drawing.Size(216, 333);
            this.gb_Clients.TabIndex = 3;
            this.gb_Clients.TabStop = false;
            this.gb_Clients.Text = "Clients";
            // 
            // rb_ClearAll
            // 
            this.rb_ClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb_ClearAll.AutoSize = true;
            this.rb_ClearAll.Location = new System.Drawing.Point(6, 302);
            this.rb_ClearAll.Name = "rb_ClearAll";
            this.rb_ClearAll.Size = new System.Drawing.Size(62, 17);
            this.rb_ClearAll.TabIndex = 2;
            this.rb_ClearAll.TabStop = true;
            this.rb_ClearAll.Text = "Clear all";
            this.rb_ClearAll.TextID = 0;
            this.rb_ClearAll.UseVisualStyleBackColor = true;
            this.rb_ClearAll.Click += new System.EventHandler(this.rb_SelectClearAll_Clicked);
            // 
            // rb_SelectAll
            // 
            this.rb_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rb_SelectAll.AutoSize = true;
            this.rb_SelectAll.Location = new System.Drawing.Point(6, 279);
            this.rb_SelectAll.Name = "rb_SelectAll";
            this.rb_SelectAll.Size = new System.Drawing.Size(68, 17);
            this.rb_SelectAll.TabIndex = 1;
            this.rb_SelectAll.TabStop = true;
            this.rb_SelectAll.Text = "Select all";
            this.rb_SelectAll.TextID = 0;
            this.rb_SelectAll.UseVisualStyleBackColor = true;
            this.rb_SelectAll.Click += new System.EventHandler(this.rb_SelectClearAll_Clicked);
            // 
            // grid_Clients
            // 
            this.grid_Clients.ActivateFirstCellOnEnter = true;
            this.grid_Clients.AllowDelete = false;
            this.grid_Clients.AllowDrop = true;
            this.grid_Clients.AllowFiltering = false;
            this.grid_Clients.AllowMultiSelect = false;
            this.grid_Clients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid_Clients.BackColor = System.Drawing.Color.White;
            this.grid_Clients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_Clients.CanAddNewRow = false;
            this.grid_Clients.CanSearch = false;
            this.grid_Clients.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_Clients.ConfigActive = true;
            this.grid_Clients.ConfirmDelete = true;
            this.grid_Clients.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Clients.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Clients.DoNotShowCaptionCreateNewRow = false;
            this.grid_Clients.FirstVisibleRowNumber = 0;
            this.grid_Clients.LineColor = System.Drawing.Color.LightGray;
            this.grid_Clients.Location = new System.Drawing.Point(3, 16);
            this.grid_Clients.Name = "grid_Clients";
            this.grid_Clients.ReadOnly = false;
            this.grid_Clients.RowsCount = 0;
            this.grid_Clients.RowsCountToSendRequest = 5;
            this.grid_Clients.ShowExportExcel = true;
            this.grid_Clients.Size = new System.Drawing.Size(210, 257);
            this.grid_Clients.Sortable = true;
            this.grid_Clients.TabIndex = 0;
            this.grid_Clients.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_Clients.VirtualSorting = false;
            this.grid_Clients.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(this.grid_Clients_AfterRowEdited);
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 333);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(624, 37);
            this.pnl_Bottom.TabIndex = 1;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(533, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(439, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(88, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // TzFormFixImportTemplates
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(624, 370);
            this.Controls.Add(this.pnl_Main);
            this.Controls.Add(this.pnl_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(340, 280);
            this.Name = "TzFormFixImportTemplates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fix import template settings";
            this.pnl_Main.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.gb_Templates.ResumeLayout(false);
            this.gb_Clients.ResumeLayout(false);
            this.gb_Clients.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
