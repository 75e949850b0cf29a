/*
 * Shows a dialog that lists clients, each with a checkbox, for a chosen date range, then sends the
 * checked clients and that range to the server in one ClearClient query. OnShown fills both date
 * pickers from the fiscal year while the event locker is held, then calls GetData once. GetData
 * sends a DeletedTransactions query and rebuilds the grid from the reply's Client table. Changing
 * either date, or pressing Refresh, reloads the grid. Every change to the checked state goes
 * through CheckOKEnabled, which keeps OK disabled until at least one row is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TordaVo;
using DradaVel;
using IxtaVik;
using PelriDor;


namespace PelvaTor
{
  public class TzFormDeleteTransaction : TzForm
  {
    private System.ComponentModel.Container components = null;

    private TzGrid           grid_Client;
    private Line             line1;
    private TzButton         btn_OK;
    private TzButton         btn_Cancel;
    /// <summary>
    /// While this is locked, the date pickers' ValueChanged handlers return without reloading, so
    /// assigning both dates in OnShown does not trigger a reload per date before the single
    /// explicit GetData.
    /// </summary>
    private TzEventLocker locker = new TzEventLocker(true, null);
    private TzDateTimePicker dtp_dateFrom;
    private TzLabel          lbl_dateFrom;
    private TzDateTimePicker dtp_DateUntil;
    private TzLabel          lbl_dateUntil;
    private TzLabel          lbl_Client;
    private System.Windows.Forms.Panel panelRB;
    private TzRadioButton    btn_SelectAll;
    private TzRadioButton    btn_DeselectAll;
    private TzButton btn_Refresh;

    public TzFormDeleteTransaction()
    {
    }

    protected override void InitForm()
    {
      base.InitForm();
      InitializeComponent();
      // GetData, CheckOKEnabled and btn_OK_Click read the column keys checked, code, name and
      // count by name, so renaming a key means changing it everywhere. The other three columns are
      // set read-only, while this one gets a checkbox editor.
      TzColumn column = new TzColumn("checked", "");
      column.Width = 50;
      column.EditControl = new TzGridCheckBox();
      grid_Client.Columns.Add(column);

      column = new TzColumn("code", "Client#");
      column.Width = 50;
      column.CaptionID = 3000;
      column.AllowEdit = false;
      grid_Client.Columns.Add(column);

      column = new TzColumn("name", "Name");
      column.Width = 150;
      column.CaptionID = 3001;
      column.AllowEdit = false;
      grid_Client.Columns.Add(column);

      column           = new TzColumn("count", "Count");
      column.Width     = 50;
      column.CaptionID = 303004;
      column.AllowEdit = false;
      column.Visible    = true;      
      grid_Client.Columns.Add(column);

      // Checkbox edits come back through this event, so the OK button follows the checked rows.
      grid_Client.AfterRowEdited += new RowAfterEditedEventHandler(grid_Client_AfterRowEdited);
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      locker.Lock();
      dtp_dateFrom.Value  = TzClient.Instance.FiscalYear.DateFrom;
      dtp_DateUntil.Value = TzClient.Instance.FiscalYear.DateUntil;
      locker.Unlock();
      GetData();
    }

    protected override void Localization()
    {
      base.Localization();

      TextID           = 303000;
      lbl_dateFrom.TextID = 303001;
      lbl_dateUntil.TextID = 303002;
      lbl_Client.TextID    = 303003;
      btn_OK.TextID     = 520000;
      btn_Cancel.TextID = 520001;
      btn_SelectAll.TextID   = 259005;
      btn_DeselectAll.TextID = 259006;
    }

    /// <summary>
    /// Sends the date range as a one-row Settings table and rebuilds the grid from the reply. If
    /// the server reports an error, the method returns at once and leaves the old rows and the OK
    /// state as they were, because CheckOKEnabled is skipped too.
    /// </summary>
    void GetData()
    {
      using (TzQuery query = new TzQuery(TzCommand.DeletedTransactions))
      {
        DataTable settings = query.DS.Tables.Add("Settings");
        settings.Columns.Add("dateFrom", typeof(DateTime));
        settings.Columns.Add("dateUntil", typeof(DateTime));
        DataRow row = settings.NewRow();
        row["dateFrom"]  = dtp_dateFrom.Value;
        row["dateUntil"] = dtp_DateUntil.Value;
        settings.Rows.Add(row);

        using (TzQuery response = TzClient.Instance.ProcessQuery(query))
        {
          if (response.Result != TzCommandError.NoError)
            return;

          // Only the row whose client GUID matches the currently open client starts checked. If
          // that client is absent from the reply, curRow stays null, nothing is selected and no
          // scroll happens.
          Guid       currentClientGuid = TzClient.Instance.Client.GUID;
          var        clients           = response.DS.Tables["Client"];
          TzRow      curRow = null;
          grid_Client.BeginUpdate();
          grid_Client.ClearRows();
          var        rows      = new List<TzRow>();
          // ClearRows has already removed the previous load, and the new rows are gathered in a
          // list and added with one AddRange inside BeginUpdate/EndUpdate. Each row keeps its
          // imported Client in Tag, which btn_OK_Click casts back.
          foreach (DataRow item in clients.Rows)
          {
            DradaVel.Client client = new DradaVel.Client();
            client.Import(item, false);
            TzRow r = grid_Client.NewRow();
            if (currentClientGuid == client.GUID)
            {
              curRow = r;
              r["checked"].Value = true;
            }
            else
              r["checked"].Value = false;
            r["code"].Value = client.Code;
            r["name"].Value = client.Name;
            // The count cell is hidden when the count is zero: a client with count 0 shows a blank
            // cell, while one with 4 shows 4. The cast requires the reply column to hold an int.
            int count = (int)item["count"];
            r["count"].Value    = count;
            r["count"].Visible = count > 0;
            r.Tag = client;
            rows.Add(r);
          }
          grid_Client.Rows.AddRange(rows);        

          grid_Client.SelectedRow = curRow;
          grid_Client.EndUpdate();
          if (curRow != null)
            grid_Client.ScrollToSelectedRow();
        }
      }

      CheckOKEnabled();
    }

    /// <summary>
    /// Enables OK when any row is checked, and an empty grid or a grid with every row unchecked
    /// leaves it disabled. This runs after each successful load and each checkbox change.
    /// </summary>
    void CheckOKEnabled()
    {
      bool enabled = false;
      foreach (TzRow row in grid_Client.Rows)
        if ((bool)row["checked"].Value)
          enabled = true;
      btn_OK.Enabled = enabled;
    }
    void grid_Client_AfterRowEdited(TzRow row, string columnName)
    {
      if (columnName == "checked")
        CheckOKEnabled();
    }

    /// <summary>
    /// Both radio buttons share this handler. Rows become checked only when the sender is
    /// btn_SelectAll, so any event raised by btn_DeselectAll clears every row.
    /// </summary>
    private void btn_SelectAll_CheckedChanged(object sender, System.EventArgs e)
    {
      bool check = ((sender) == btn_SelectAll);
      foreach (TzRow row in grid_Client.Rows)
        row["checked"].Value = check;
      CheckOKEnabled();
    }

    /// <summary>
    /// Adds one Settings row per checked client, each holding that client's GUID and the same date
    /// range. Because btn_OK carries DialogResult.OK, the dialog closes after this handler unless
    /// the server reports an error; in that case DialogResult is reset to None and the dialog stays
    /// open.
    /// </summary>
    private void btn_OK_Click(object sender, System.EventArgs e)
    {
      using (TzQuery query = new TzQuery(this, TzCommand.ClearClient))
      {
        DataTable settings = query.DS.Tables.Add("Settings");
        settings.Columns.Add("dateFrom", typeof(DateTime));
        settings.Columns.Add("dateUntil", typeof(DateTime));
        settings.Columns.Add("clientGUID", typeof(Guid));

        foreach (TzRow row in grid_Client.Rows)
        {
          if ((bool)row["checked"].Value)
          {
            DradaVel.Client client = (DradaVel.Client)row.Tag;
            DataRow settingsRow = settings.NewRow();
            settings.Rows.Add(settingsRow);
            settingsRow["clientGUID"] = client[TzClientFilter.ClientGUID].GuidValue;
            settingsRow["dateFrom"]   = dtp_dateFrom.Value;
            settingsRow["dateUntil"]  = dtp_DateUntil.Value;
          }
        }

        using (TzQuery response = TzClient.Manager.ProcessQuery(query, true))
        {
          if (response.Result != TzCommandError.NoError)
            DialogResult = DialogResult.None;
        }
      }
    }
    private void btn_Refresh_Click(object sender, EventArgs e)
    {
      GetData();
    }

    /// <summary>
    /// Each date change reloads the grid, except while OnShown holds the locker.
    /// </summary>
    private void dtp_dateFrom_ValueChanged(object sender, EventArgs e)
    {
      if (locker.Locked)
        return;
      GetData();
    }

    private void dtp_DateUntil_ValueChanged(object sender, EventArgs e)
    {
      if (locker.Locked)
        return;
      GetData();
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// OK starts disabled until CheckOKEnabled runs, OK and Cancel are the form's accept and cancel
    /// buttons with matching dialog results, and both radio buttons are wired to one CheckedChanged
    /// handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.grid_Client = new PelriDor.TzGrid();
      this.line1 = new PelriDor.Line();
      this.btn_OK = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.dtp_dateFrom = new PelriDor.TzDateTimePicker();
      this.lbl_dateFrom = new PelriDor.TzLabel();
      this.dtp_DateUntil = new PelriDor.TzDateTimePicker();
      this.lbl_dateUntil = new PelriDor.TzLabel();
      this.lbl_Client = new PelriDor.TzLabel();
      this.panelRB = new System.Windows.Forms.Panel();
      this.btn_SelectAll = new PelriDor.TzRadioButton();
      this.btn_DeselectAll = new PelriDor.TzRadioButton();
      this.btn_Refresh = new PelriDor.TzButton();
      this.panelRB.SuspendLayout();
      this.SuspendLayout();
      // 
      // grid_Client
      // 
      this.grid_Client.ActivateFirstCellOnEnter = true;
      this.grid_Client.AllowDelete = false;
      this.grid_Client.AllowDrop = true;
      this.grid_Client.AllowFiltering = false;
      this.grid_Client.AllowMultiSelect = false;
      this.grid_Client.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grid_Client.BackColor = System.Drawing.Color.White;
      this.grid_Client.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.grid_Client.CanAddNewRow = false;
      this.grid_Client.CanSearch = false;
      this.grid_Client.ColumnBackColor = System.Drawing.Color.LightGray;
      this.grid_Client.ConfigActive = true;
      this.grid_Client.ConfirmDelete = false;
      this.grid_Client.CopyCellVisibleWhenCreateNewRow = false;
      this.grid_Client.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.grid_Client.DoNotShowCaptionCreateNewRow = false;
      this.grid_Client.FirstVisibleRowNumber = 0;
      this.grid_Client.LineColor = System.Drawing.Color.LightGray;
      this.grid_Client.Location = new System.Drawing.Point(12, 25);
      this.grid_Client.Name = "grid_Client";
      this.grid_Client.ReadOnly = false;
      this.grid_Client.RowsCount = 0;
      this.grid_Client.RowsCountToSendRequest = 5;
      this.grid_Client.ShowExportExcel = true;
      this.grid_Client.Size = new System.Drawing.Size(360, 231);
      this.grid_Client.Sortable = true;
      this.grid_Client.TabIndex = 5;
      this.grid_Client.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.grid_Client.VirtualSorting = false;
      // 
      // line1
      // 
      this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.line1.Caption = "";
      this.line1.LineColor = System.Drawing.Color.Black;
      this.line1.LineOrientation = PelriDor.LineOrientation.vertical;
      this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line1.LineWidth = 1;
      this.line1.Location = new System.Drawing.Point(13, 327);
      this.line1.Name = "line1";
      this.line1.Size = new System.Drawing.Size(359, 10);
      this.line1.TabIndex = 11;
      this.line1.TextID = 0;
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_OK.Enabled = false;
      this.btn_OK.Location = new System.Drawing.Point(190, 340);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(88, 23);
      this.btn_OK.TabIndex = 12;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = true;
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(284, 340);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
      this.btn_Cancel.TabIndex = 13;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      // 
      // dtp_dateFrom
      // 
      this.dtp_dateFrom.AllowSetValueBeyondMinimumMaximumValues = false;
      this.dtp_dateFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.dtp_dateFrom.Location = new System.Drawing.Point(92, 265);
      this.dtp_dateFrom.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dtp_dateFrom.MinValue = new System.DateTime(((long)(0)));
      this.dtp_dateFrom.Name = "dtp_dateFrom";
      this.dtp_dateFrom.ReadOnly = false;
      this.dtp_dateFrom.Size = new System.Drawing.Size(94, 20);
      this.dtp_dateFrom.TabIndex = 15;
      this.dtp_dateFrom.Value = new System.DateTime(2010, 4, 2, 0, 0, 0, 0);
      this.dtp_dateFrom.ValueChanged += new System.EventHandler(this.dtp_dateFrom_ValueChanged);
      // 
      // lbl_dateFrom
      // 
      this.lbl_dateFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lbl_dateFrom.AutoEllipsis = true;
      this.lbl_dateFrom.AutoSize = true;
      this.lbl_dateFrom.Location = new System.Drawing.Point(12, 268);
      this.lbl_dateFrom.Name = "lbl_dateFrom";
      this.lbl_dateFrom.Size = new System.Drawing.Size(56, 13);
      this.lbl_dateFrom.TabIndex = 14;
      this.lbl_dateFrom.Text = "Date From";
      this.lbl_dateFrom.TextID = 0;
      this.lbl_dateFrom.TooltipText = "";
      // 
      // dtp_DateUntil
      // 
      this.dtp_DateUntil.AllowSetValueBeyondMinimumMaximumValues = false;
      this.dtp_DateUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.dtp_DateUntil.Location = new System.Drawing.Point(92, 287);
      this.dtp_DateUntil.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dtp_DateUntil.MinValue = new System.DateTime(((long)(0)));
      this.dtp_DateUntil.Name = "dtp_DateUntil";
      this.dtp_DateUntil.ReadOnly = false;
      this.dtp_DateUntil.Size = new System.Drawing.Size(94, 20);
      this.dtp_DateUntil.TabIndex = 17;
      this.dtp_DateUntil.Value = new System.DateTime(2010, 4, 2, 0, 0, 0, 0);
      this.dtp_DateUntil.ValueChanged += new System.EventHandler(this.dtp_DateUntil_ValueChanged);
      // 
      // lbl_dateUntil
      // 
      this.lbl_dateUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lbl_dateUntil.AutoEllipsis = true;
      this.lbl_dateUntil.AutoSize = true;
      this.lbl_dateUntil.Location = new System.Drawing.Point(12, 290);
      this.lbl_dateUntil.Name = "lbl_dateUntil";
      this.lbl_dateUntil.Size = new System.Drawing.Size(54, 13);
      this.lbl_dateUntil.TabIndex = 16;
      this.lbl_dateUntil.Text = "Date Until";
      this.lbl_dateUntil.TextID = 0;
      this.lbl_dateUntil.TooltipText = "";
      // 
      // lbl_Client
      // 
      this.lbl_Client.AutoEllipsis = true;
      this.lbl_Client.AutoSize = true;
      this.lbl_Client.Location = new System.Drawing.Point(9, 9);
      this.lbl_Client.Name = "lbl_Client";
      this.lbl_Client.Size = new System.Drawing.Size(41, 13);
      this.lbl_Client.TabIndex = 18;
      this.lbl_Client.Text = "Clients:";
      this.lbl_Client.TextID = 0;
      this.lbl_Client.TooltipText = "";
      // 
      // panelRB
      // 
      this.panelRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelRB.Controls.Add(this.btn_SelectAll);
      this.panelRB.Controls.Add(this.btn_DeselectAll);
      this.panelRB.Location = new System.Drawing.Point(225, 259);
      this.panelRB.Name = "panelRB";
      this.panelRB.Size = new System.Drawing.Size(147, 59);
      this.panelRB.TabIndex = 19;
      // 
      // btn_SelectAll
      // 
      this.btn_SelectAll.Location = new System.Drawing.Point(3, 4);
      this.btn_SelectAll.Name = "btn_SelectAll";
      this.btn_SelectAll.Size = new System.Drawing.Size(88, 23);
      this.btn_SelectAll.TabIndex = 6;
      this.btn_SelectAll.Text = "Select";
      this.btn_SelectAll.TextID = 0;
      this.btn_SelectAll.UseVisualStyleBackColor = true;
      this.btn_SelectAll.CheckedChanged += new System.EventHandler(this.btn_SelectAll_CheckedChanged);
      // 
      // btn_DeselectAll
      // 
      this.btn_DeselectAll.Location = new System.Drawing.Point(3, 26);
      this.btn_DeselectAll.Name = "btn_DeselectAll";
      this.btn_DeselectAll.Size = new System.Drawing.Size(88, 23);
      this.btn_DeselectAll.TabIndex = 7;
      this.btn_DeselectAll.Text = "Deselect";
      this.btn_DeselectAll.TextID = 0;
      this.btn_DeselectAll.UseVisualStyleBackColor = true;
      this.btn_DeselectAll.CheckedChanged += new System.EventHandler(this.btn_SelectAll_CheckedChanged);
      // 
      // btn_Refresh
      // 
      this.btn_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btn_Refresh.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Refresh.Location = new System.Drawing.Point(13, 340);
      this.btn_Refresh.Name = "btn_Refresh";
      this.btn_Refresh.Size = new System.Drawing.Size(88, 23);
      this.btn_Refresh.TabIndex = 20;
      this.btn_Refresh.Text = "Refresh";
      this.btn_Refresh.TextID = 0;
      this.btn_Refresh.TooltipText = "";
      this.btn_Refresh.UseVisualStyleBackColor = true;
      this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
      // 
      // TzFormDeleteTransaction
      // 
      this.AcceptButton = this.btn_OK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(384, 366);
      this.Controls.Add(this.btn_Refresh);
      this.Controls.Add(this.panelRB);
      this.Controls.Add(this.lbl_Client);
      this.Controls.Add(this.dtp_DateUntil);
      this.Controls.Add(this.lbl_dateUntil);
      this.Controls.Add(this.dtp_dateFrom);
      this.Controls.Add(this.lbl_dateFrom);
      this.Controls.Add(this.line1);
      this.Controls.Add(this.btn_OK);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.grid_Client);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MinimumSize = new System.Drawing.Size(400, 400);
      this.Name = "TzFormDeleteTransaction";
      this.Text = "Commit Deleted Transaction";
      this.panelRB.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
