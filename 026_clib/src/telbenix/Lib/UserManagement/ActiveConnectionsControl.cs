/*
 * Shows the user accounts that are currently connected in a grid and lets an operator reload the
 * list, disconnect the checked users or send them a text message. The constructor builds the grid
 * columns. RefreshData stores the client manager, asks the server for connected users and adds one
 * grid row per connected account, keeping the source data row in that grid row's Tag. The kick and
 * message handlers read those Tags from the checked rows, send one command through the stored
 * manager and then call RefreshData again. The handlers depend on _manager, so RefreshData has to
 * run with a manager before any button is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using IxtaVik;
using PelvaTor;

using PelriDor;
using System.Data;

namespace TelbeNix.UserManagement
{
    public class ActiveConnectionsControl : UserControl
    {
        /// <summary>
        /// Set by RefreshData and reused by all three button handlers for their queries and
        /// reloads.
        /// </summary>
        private TzBaseClientManager _manager;

        private IContainer components;
        private TzGrid gridUsers;
        private Panel panelUsersButtons;
        private TzButton btn_SendMessage;
        private TzButton btn_KickUser;
        private TzButton btn_RefreshUsers;
        private Line lineObbenixUsers;
        private Line lineMessage;
        private TzTextBox tb_Message;

        /// <summary>
        /// Adds ten columns whose keys ("check", "login", "uul", "SSL" and so on) have to match the
        /// keys RefreshData and the handlers index cells by.
        /// </summary>
        public ActiveConnectionsControl()
        {
            InitializeComponent();

            // When DesignMode is true, the grid gets no columns and the controls keep the texts
            // and zero TextIDs set in InitializeComponent.
            if (DesignMode)
                return;

            // The columns are added between BeginUpdate and EndUpdate so the grid takes them as
            // one batch.
            gridUsers.BeginUpdate();

            // This empty-caption checkbox column is also the grid's select-all column, and its
            // cell value decides which rows the kick and message handlers act on.
            TzColumn col = new TzColumn("check", "");
            col.CaptionID = 0;
            col.Width = 20;
            col.AllowEdit = true;
            col.EditControl = new TzGridCheckBox();
            gridUsers.Columns.Add(col);
            gridUsers.SelectAllColumn = col;

            col = new TzColumn("login", "Login");
            col.CaptionID = 284176;
            col.Width = 80;
            col.AllowEdit = true;
            gridUsers.Columns.Add(col);

            col = new TzColumn("name", "Name");
            col.CaptionID = 284177;
            col.Width = 120;
            col.AllowEdit = true;
            gridUsers.Columns.Add(col);

            // Shows UseUserLog as a checkbox the user cannot edit.
            col = new TzColumn("uul", "UUL");
            col.CaptionID = 284179;
            col.Width = 30;
            col.AllowEdit = false;
            col.EditControl = new TzGridCheckBox();
            gridUsers.Columns.Add(col);

            col = new TzColumn("ip", "IP");
            col.CaptionID = 284180;
            col.Width = 100;
            col.AllowEdit = true;
            gridUsers.Columns.Add(col);

            col = new TzColumn("lastLogin", "Last login at");
            col.CaptionID = 284190;
            col.Width = 120;
            col.AllowEdit = false;
            gridUsers.Columns.Add(col);

            col = new TzColumn("type", "Login Type");
            col.CaptionID = 284194;
            col.Width = 70;
            col.AllowEdit = false;
            gridUsers.Columns.Add(col);

            // Both command columns, and the SSL column, start hidden.
            col = new TzColumn("currCmd", "Current Command");
            col.CaptionID = 284385;
            col.Width = 200;
            col.AllowEdit = false;
            col.Visible = false;
            gridUsers.Columns.Add(col);

            col = new TzColumn("prevCmd", "Previous Command");
            col.CaptionID = 284386;
            col.Width = 200;
            col.AllowEdit = false;
            col.Visible = false;
            gridUsers.Columns.Add(col);

            col = new TzColumn("SSL", "SSL Thumbprint");
            col.CaptionID = 284245;
            col.Width = 120;
            col.Visible = false;
            col.AllowEdit = false;
            gridUsers.Columns.Add(col);

            gridUsers.EndUpdate(TzGridRedrawObjectType.None);

            // Replaces the zero TextIDs assigned in InitializeComponent.
            btn_RefreshUsers.TextID = 284171;
            btn_KickUser.TextID = 284172;
            btn_SendMessage.TextID = 284173;
            lineMessage.TextID = 284175;
            lineObbenixUsers.TextID = 284355;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Saves the grid's config when the control is detached (Parent is null) and loads it
            // when the control is attached again.
            if (gridUsers != null)
            {
                if (Parent == null)
                    gridUsers.SaveConfig(false);
                else
                    gridUsers.LoadConfig(false);
            }
        }

        public void RefreshData(TzBaseClientManager manager)
        {
            _manager = manager;

            // The try/finally makes EndUpdate run after the early return for a manager that is not
            // logged in, and after an exception.
            gridUsers.BeginUpdate();
            try
            {
                // Rows are cleared before the login check, so a logged-out manager leaves the grid
                // empty.
                gridUsers.ClearRows();
                if (!manager.IsLogined) return;
                using (TzQuery com = new TzQuery(TzCommand.GetConnectedUsers))
                {
                    using (TzQuery comr = manager.ProcessQuery(com))
                    {
                        // Any result other than NoError leaves the grid empty, and no message is
                        // shown.
                        if (comr.Result == TzCommandError.NoError)
                        {
                            TzDataTable table = new TzDataTable(TzTable.UserAccounts, comr.DS);
                            List<TzRow> rowsToAdd = new List<TzRow>();
                            foreach (TzDataRow dr in table.Rows)
                            {
                                // The server rows are filtered here, and only accounts flagged
                                // Connected become grid rows.
                                if (dr[TzUserAccountFrnFilter.Connected].BooleanValue)
                                {
                                    TzRow row = gridUsers.NewRow();
                                    // The kick and message handlers later read ClientFID and Login
                                    // from this source row.
                                    row.Tag = dr;
                                    row["login"].Value = dr[TzUserAccountFilter.Login].StringValue;
                                    row["name"].Value = dr[TzUserAccountFilter.Name].StringValue;
                                    row["uul"].Value = dr[TzUserAccountFilter.UseUserLog].BooleanValue;
                                    row["ip"].Value = dr[TzUserAccountFrnFilter.ClientIP].StringValue;
                                    row["lastLogin"].Value = new LoginValue(dr[TzUserAccountFilter.LastConnection].DateTimeValue);
                                    row["SSL"].Value = dr[TzUserAccountFrnFilter.ClientSSLThumbprint].StringTrimValue;

                                    // The command is stored as an int and cast back to TzCommand.
                                    // WhoAmI shows as a blank cell; any other value shows its enum
                                    // name, or the bare number if the value has no named member.
                                    TzCommand cmd = (TzCommand)dr[TzUserAccountFrnFilter.ClientLastCommand].IntValue;
                                    row["currCmd"].Value = cmd == TzCommand.WhoAmI ? "" : cmd.ToString();

                                    TzCommand pcmd = (TzCommand)dr[TzUserAccountFrnFilter.ClientPreviousCommand].IntValue;
                                    row["prevCmd"].Value = pcmd == TzCommand.WhoAmI ? "" : pcmd.ToString();

                                    // The SYS label wins whenever UseUserLog is set. Otherwise the
                                    // interface type string is tested in order, PellaRex check
                                    // first and then the three fixed names through EqualNoCase.
                                    // The first match sets the label, and an unmatched string
                                    // falls back to OBBENIX.
                                    if (dr[TzUserAccountFrnFilter.UseUserLog].BooleanValue)
                                    {
                                        row["type"].Value = TzLocalization.CreateText(284196, "SYS");
                                    }
                                    else
                                    {
                                        string loggingInterfaceType = dr[TzUserAccountFrnFilter.LoggingInterfaceType].StringTrimValue;
                                        if (TzTypesSettings.IsPellaRexApplication(loggingInterfaceType))
                                            row["type"].Value = TzLocalization.CreateText(284356, "WEB");
                                        else if (loggingInterfaceType.EqualNoCase("OBBENIX API"))
                                            row["type"].Value = TzLocalization.CreateText(284195, "API");
                                        else if (loggingInterfaceType.EqualNoCase("obbenix-rest-api"))
                                            row["type"].Value = TzLocalization.CreateText(284392, "REST");
                                        else if (loggingInterfaceType.EqualNoCase("OBBENIX Excel Addin"))
                                            row["type"].Value = TzLocalization.CreateText(284393, "EXCEL");
                                        else
                                            row["type"].Value = TzLocalization.CreateText(284197, "OBBENIX");
                                    }

                                    rowsToAdd.Add(row);
                                    // The login, name and ip columns allow editing, but each row's
                                    // cells in those columns are locked here, so only the check
                                    // cell stays editable.
                                    row["login"].Editable = false;
                                    row["name"].Editable = false;
                                    row["ip"].Editable = false;
                                }
                            }
                            // All built rows are added in a single AddRange after the loop.
                            gridUsers.Rows.AddRange(rowsToAdd);
                        }
                    }
                }
            }
            finally
            {
                gridUsers.EndUpdate();
            }
        }

        private void btn_RefreshUsers_Click(object sender, EventArgs e)
        {
            RefreshData(_manager);
        }

        private void btn_KickUser_Click(object sender, EventArgs e)
        {
            // Each checked row adds one row to this "User" table. It fills netClientFID when
            // ClientFID is non-empty, and login otherwise; the other column stays DBNull.
            DataTable table = new DataTable("User");
            table.Columns.Add("login", typeof(string));
            table.Columns.Add("netClientFID", typeof(Guid));

            foreach (TzRow row in gridUsers.Rows)
            {
                // BoolValue of the select column picks the targets; rows left unchecked are
                // skipped.
                if (row["check"].BoolValue)
                {
                    DataRow dr = table.NewRow();
                    TzDataRow drtopal = (TzDataRow)row.Tag;
                    if (drtopal[TzUserAccountFrnFilter.ClientFID].GuidValue == Guid.Empty)
                        dr["login"] = drtopal[TzUserAccountFilter.Login].StringTrimValue;
                    else
                        dr["netClientFID"] = drtopal[TzUserAccountFrnFilter.ClientFID].GuidValue;
                    table.Rows.Add(dr);
                }
            }

            // With no checked rows, no KickUser query is sent, but the grid is still reloaded.
            if (table.Rows.Count > 0)
            {
                using (TzQuery com = new TzQuery(TzCommand.KickUser))
                {
                    com.DS.Tables.Add(table);
                    // The response is disposed without reading Result, so the outcome shows only
                    // through the reload that follows.
                    using (_manager.ProcessQuery(com))
                    {
                    }
                }
            }
            // Reloading rebuilds every row, which also clears all check marks.
            RefreshData(_manager);
        }

        private void btn_SendMessage_Click(object sender, EventArgs e)
        {
            // Builds the same target table as the kick handler, row for row.
            DataTable table = new DataTable("User");
            table.Columns.Add("login", typeof(string));
            table.Columns.Add("netClientFID", typeof(Guid));

            foreach (TzRow row in gridUsers.Rows)
            {
                if (row["check"].BoolValue)
                {
                    DataRow dr = table.NewRow();
                    TzDataRow drtopal = (TzDataRow)row.Tag;
                    if (drtopal[TzUserAccountFrnFilter.ClientFID].GuidValue == Guid.Empty)
                        dr["login"] = drtopal[TzUserAccountFilter.Login].StringTrimValue;
                    else
                        dr["netClientFID"] = drtopal[TzUserAccountFrnFilter.ClientFID].GuidValue;
                    table.Rows.Add(dr);
                }
            }
            if (table.Rows.Count > 0)
            {
                using (TzQuery com = new TzQuery(TzCommand.SendMessage))
                {
                    // The query carries a one-row "Message" table whose "text" is the text box
                    // content as typed, followed by the "User" target table.
                    DataTable tableMessage = com.DS.Tables.Add("Message");
                    tableMessage.Columns.Add("text", typeof(string));
                    DataRow drmsg = tableMessage.NewRow();
                    drmsg["text"] = tb_Message.Text;
                    tableMessage.Rows.Add(drmsg);
                    com.DS.Tables.Add(table);
                    // As with kick, the response is disposed unread.
                    using (_manager.ProcessQuery(com))
                    {
                    }
                }
            }
            // The reload runs even when nothing was sent, and it clears the check marks.
            RefreshData(_manager);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base control is disposed.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and wires the three button Click handlers.
        /// WinForms docks controls from the last one added to the first, so tb_Message, lineMessage
        /// and panelUsersButtons stack up from the bottom, lineObbenixUsers takes the top, and
        /// gridUsers, added first, fills the space left over.
        /// </summary>
        private void InitializeComponent()
        {
            gridUsers = new TzGrid();
            panelUsersButtons = new Panel();
            btn_SendMessage = new TzButton();
            btn_KickUser = new TzButton();
            btn_RefreshUsers = new TzButton();
            lineObbenixUsers = new Line();
            lineMessage = new Line();
            tb_Message = new TzTextBox();
            panelUsersButtons.SuspendLayout();
            SuspendLayout();

            gridUsers.ActivateFirstCellOnEnter = true;
            gridUsers.AllowDelete = false;
            gridUsers.AllowDrop = true;
            gridUsers.AllowFiltering = true;
            gridUsers.AllowMultiSelect = false;
            gridUsers.BackColor = Color.White;
            gridUsers.BorderStyle = BorderStyle.FixedSingle;
            gridUsers.CanAddNewRow = false;
            gridUsers.CanSearch = true;
            gridUsers.ColumnBackColor = Color.LightGray;
            gridUsers.ConfigActive = true;
            gridUsers.ConfirmDelete = true;
            gridUsers.CopyCellVisibleWhenCreateNewRow = false;
            gridUsers.DashStyle = DashStyle.Dot;
            gridUsers.Dock = DockStyle.Fill;
            gridUsers.DoNotShowCaptionCreateNewRow = false;
            gridUsers.FirstVisibleRowNumber = 0;
            gridUsers.LineColor = Color.LightGray;
            gridUsers.Location = new Point(0, 18);
            gridUsers.Name = "gridUsers";
            gridUsers.ReadOnly = false;
            gridUsers.RowsCount = 0;
            gridUsers.RowsCountToSendRequest = 5;
            gridUsers.ShowExportExcel = true;
            gridUsers.Size = new Size(644, 288);
            gridUsers.Sortable = true;
            gridUsers.TabIndex = 11;
            gridUsers.UnFocusedSelectedColor = Color.Gray;
            gridUsers.VirtualSorting = false;

            panelUsersButtons.Controls.Add(btn_SendMessage);
            panelUsersButtons.Controls.Add(btn_KickUser);
            panelUsersButtons.Controls.Add(btn_RefreshUsers);
            panelUsersButtons.Dock = DockStyle.Bottom;
            panelUsersButtons.Location = new Point(0, 306);
            panelUsersButtons.Name = "panelUsersButtons";
            panelUsersButtons.Size = new Size(644, 34);
            panelUsersButtons.TabIndex = 14;

            btn_SendMessage.BackColor = SystemColors.Control;
            btn_SendMessage.Location = new Point(190, 6);
            btn_SendMessage.Name = "btn_SendMessage";
            btn_SendMessage.Size = new Size(88, 23);
            btn_SendMessage.TabIndex = 5;
            btn_SendMessage.Text = "Send Message";
            btn_SendMessage.TextID = 0;
            btn_SendMessage.TooltipText = "";
            btn_SendMessage.UseVisualStyleBackColor = false;
            btn_SendMessage.Click += new EventHandler(btn_SendMessage_Click);

            btn_KickUser.BackColor = SystemColors.Control;
            btn_KickUser.Location = new Point(97, 6);
            btn_KickUser.Name = "btn_KickUser";
            btn_KickUser.Size = new Size(88, 23);
            btn_KickUser.TabIndex = 4;
            btn_KickUser.Text = "Kick Users";
            btn_KickUser.TextID = 0;
            btn_KickUser.TooltipText = "";
            btn_KickUser.UseVisualStyleBackColor = false;
            btn_KickUser.Click += new EventHandler(btn_KickUser_Click);

            btn_RefreshUsers.BackColor = SystemColors.Control;
            btn_RefreshUsers.Location = new Point(3, 6);
            btn_RefreshUsers.Name = "btn_RefreshUsers";
            btn_RefreshUsers.Size = new Size(88, 23);
            btn_RefreshUsers.TabIndex = 3;
            btn_RefreshUsers.Text = "Refresh";
            btn_RefreshUsers.TextID = 0;
            btn_RefreshUsers.TooltipText = "";
            btn_RefreshUsers.UseVisualStyleBackColor = false;
            btn_RefreshUsers.Click += new EventHandler(btn_RefreshUsers_Click);

            lineObbenixUsers.Caption = "Obbenix Users";
            lineObbenixUsers.Dock = DockStyle.Top;
            lineObbenixUsers.ForeColor = Color.Blue;
            lineObbenixUsers.LineColor = Color.Gray;
            lineObbenixUsers.LineOrientation = LineOrientation.Horizontal;
            lineObbenixUsers.LineStyle = DashStyle.Solid;
            lineObbenixUsers.LineWidth = 1;
            lineObbenixUsers.Location = new Point(0, 0);
            lineObbenixUsers.Name = "lineObbenixUsers";
            lineObbenixUsers.Size = new Size(644, 18);
            lineObbenixUsers.TabIndex = 10;
            lineObbenixUsers.Text = "Obbenix Users";
            lineObbenixUsers.TextID = 0;

            lineMessage.Caption = "Message";
            lineMessage.Dock = DockStyle.Bottom;
            lineMessage.ForeColor = Color.Blue;
            lineMessage.LineColor = Color.Gray;
            lineMessage.LineOrientation = LineOrientation.Horizontal;
            lineMessage.LineStyle = DashStyle.Solid;
            lineMessage.LineWidth = 1;
            lineMessage.Location = new Point(0, 340);
            lineMessage.Name = "lineMessage";
            lineMessage.Size = new Size(644, 18);
            lineMessage.TabIndex = 12;
            lineMessage.Text = "Message";
            lineMessage.TextID = 0;

            tb_Message.AllowPaste = true;
            tb_Message.BorderStyle = BorderStyle.FixedSingle;
            tb_Message.Dock = DockStyle.Bottom;
            tb_Message.Location = new Point(0, 358);
            tb_Message.Multiline = true;
            tb_Message.Name = "tb_Message";
            tb_Message.ScrollBars = ScrollBars.Both;
            tb_Message.Size = new Size(644, 100);
            tb_Message.TabIndex = 13;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gridUsers);
            Controls.Add(panelUsersButtons);
            Controls.Add(lineObbenixUsers);
            Controls.Add(lineMessage);
            Controls.Add(tb_Message);
            Name = "ActiveConnectionsControl";
            Size = new Size(644, 458);
            panelUsersButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
