/*
 * Settings panel for database jobs that lets the user pick either all databases or a subset from a
 * grid. Setup loads the settings and fills the grid through SetDBs while the event locker is held,
 * so the radio handler only records the mode. After that, radio switches and check-cell edits go
 * straight into the settings' database list through CheckDB, which is why CanSave has nothing left
 * to collect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
  public class DBSelectionControl : UserControl, IAutomationActionSetup
  {
    private DatabaseJobSettings _settings;

    private TzGridComboBox gcb_Instances;
    private IContainer components; 
    private TzGrid gridDatabases;
    private Panel panelGrid;
    /// <summary>
    /// Held only during Setup, so that setting the radio buttons from stored settings does not tick
    /// or untick every row.
    /// </summary>
    private TzEventLocker _eventLocker = new TzEventLocker(true, null);
    private TzRadioButton rb_AllDatabases;
    private TzRadioButton rb_SelectDatabases;
    private TzPanel panel_top;

    #region Constructor
    public DBSelectionControl()
    {
      this.InitializeComponent();

      gridDatabases.AllowFiltering = true;

      TzColumn colCheckBox = new TzColumn("checked", "");
      colCheckBox.AllowResize = false;
      colCheckBox.Width = 24;
      colCheckBox.EditControl = new TzGridCheckBox();
      colCheckBox.AllowFiltering = false;
      gridDatabases.Columns.Add(colCheckBox);

      TzColumn colDatabase = new TzColumn("database", "Database");
      colDatabase.Width = 200;
      colDatabase.AllowFiltering = true;
      colDatabase.CaptionID = 307075;
      gridDatabases.Columns.Add(colDatabase);

      gcb_Instances = new TzGridComboBox();
      TzColumn colInstance = new TzColumn("instance", "Instance");
      colInstance.AllowFiltering = true;
      colInstance.Width = 200;
      colInstance.CaptionID = 307076;
      colInstance.EditControl = gcb_Instances;
      gridDatabases.Columns.Add(colInstance);

      gridDatabases.AfterRowEdited += GridDatabases_AfterRowEdited;

      // The check column is made read-only through RowSearch, which the edit handler below relies
      // on to spot check-cell edits.
      gridDatabases.RowSearch["checked"].Editable = false;
      rb_AllDatabases.TextID = 307078;
      rb_SelectDatabases.TextID = 307079;
    }
    #endregion

    /// <summary>
    /// Override to change the tab caption that Setup returns.
    /// </summary>
    protected virtual string CaptionString => "DB Task";

    #region IAutomationSetup
    public Dictionary<string, Control> Setup(AutomationTask task, ISettings settings, IQueryManager manager, List<string> dbs, SetupHelper helper)
    {
      this._settings = settings as DatabaseJobSettings;

      _eventLocker.Lock();

      rb_AllDatabases.Checked = this._settings.AllDatabases;
      rb_SelectDatabases.Checked = !this._settings.AllDatabases;

      // Uses the incoming settings' list and mode, so rows reflect what was saved, not what the
      // radio handler just did.
      this.SetDBs(dbs, this._settings.DataBases, this._settings.AllDatabases);

      _eventLocker.Unlock();

      return new Dictionary<string, Control>() { { CaptionString, this } };
    }

    public void SetDBs(List<string> dbs, List<string> selectedDBS, bool allDBs)
    {
      // Matching ignores letter case, so a stored id that differs only in case still ticks its
      // row.
      var selected = new HashSet<string>(selectedDBS, StringComparer.InvariantCultureIgnoreCase);

      // The grid is rebuilt on every call, but instance combo items are never cleared, so the
      // Contains check below keeps them from repeating across calls.
      gridDatabases.Rows.Clear();
      gridDatabases.BeginUpdate();

      foreach (string db in dbs)
      {
        DradeRen dradeRen = DradeRen.FromID(db);

        if (!gcb_Instances.Items.Contains(dradeRen.Instance))
          gcb_Instances.Items.Add(dradeRen.Instance);

        TzRow row = gridDatabases.NewRow();
        // With all databases chosen every row shows ticked, even when the stored list is empty.
        row["checked"].Value = selected.Contains(db) || allDBs;
        row["database"].Value = dradeRen.Database;
        row["database"].Editable = false;
        row["instance"].Value = dradeRen.Instance;
        row["instance"].Editable = false;
        // The full id is kept on the row so the handlers can add or remove exactly this entry in
        // the settings list.
        row.Tag = db;

        gridDatabases.Rows.Add(row);
      }

      gridDatabases.EndUpdate();
    }

    private void CheckDB(string dbID, bool added)
    {
      if (added)
      {
        // Adding skips ids already present, so the list holds each id once.
        if (!_settings.DataBases.Contains(dbID))
          _settings.DataBases.Add(dbID);
      }
      else
      {
        // Removal compares exactly and drops every matching copy.
        _settings.DataBases.RemoveAll(d => d == dbID);
      }
    }

    private void chbAllDatabases_CheckedChanged(object sender, EventArgs e)
    {
      gridDatabases.BeginUpdate();

      gridDatabases.SelectedRow = null;

      foreach (TzRow row in gridDatabases.Rows)
      {
        this.CheckDB(row.Tag.ToString(), row["checked"].BoolValue);
      }

      gridDatabases.EndUpdate();
    }

    private void rb_AllDatabases_CheckedChanged(object sender, EventArgs e)
    {
      // The mode is stored even while locked, because Setup relies on this handler to record it.
      _settings.AllDatabases = rb_AllDatabases.Checked;

      if (_eventLocker.Locked)
        return;

      gridDatabases.BeginUpdate();

      foreach (TzRow row in gridDatabases.Rows)
      {
        // Switching to all ticks and adds every row; switching to select unticks every row and
        // empties the selection, so the user starts from nothing.
        row["checked"].Value = rb_AllDatabases.Checked;
        this.CheckDB(row.Tag.ToString(), rb_AllDatabases.Checked);
      }

      gridDatabases.EndUpdate();
    }

    private void GridDatabases_AfterRowEdited(TzRow row, string columnName)
    {
      // Only check-cell edits change the selection; other columns are not editable.
      if(columnName == "checked")
        this.CheckDB(row.Tag.ToString(), row["checked"].BoolValue);
    }

    public string CanSave(AutomationTask task)
    {
      // Always null, because every change has already been written into the settings.
      return null;
    }
    #endregion

    #region ComponentDesigner
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      gridDatabases = new TzGrid();
      panelGrid = new Panel();
      rb_AllDatabases = new TzRadioButton();
      rb_SelectDatabases = new TzRadioButton();
      panel_top = new TzPanel();
      panelGrid.SuspendLayout();
      panel_top.SuspendLayout();
      SuspendLayout();
      // 
      // gridDatabases
      // 
      gridDatabases.ActivateFirstCellOnEnter = true;
      gridDatabases.AllowDelete = false;
      gridDatabases.AllowDrop = true;
      gridDatabases.AllowFiltering = false;
      gridDatabases.AllowMultiSelect = false;
      gridDatabases.BackColor = System.Drawing.Color.White;
      gridDatabases.CanAddNewRow = false;
      gridDatabases.CanSearch = true;
      gridDatabases.ColumnBackColor = System.Drawing.Color.LightGray;
      gridDatabases.ConfigActive = true;
      gridDatabases.ConfirmDelete = true;
      gridDatabases.CopyCellVisibleWhenCreateNewRow = false;
      gridDatabases.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      gridDatabases.Dock = DockStyle.Fill;
      gridDatabases.DoNotShowCaptionCreateNewRow = false;
      gridDatabases.FirstVisibleRowNumber = 0;
      gridDatabases.LineColor = System.Drawing.Color.LightGray;
      gridDatabases.Location = new System.Drawing.Point(0, 0);
      gridDatabases.Name = "gridDatabases";
      gridDatabases.ReadOnly = false;
      gridDatabases.RowsCount = 0;
      gridDatabases.RowsCountToSendRequest = 5;
      gridDatabases.ShowExportExcel = true;
      gridDatabases.Size = new System.Drawing.Size(252, 109);
      gridDatabases.Sortable = true;
      gridDatabases.TabIndex = 5;
      gridDatabases.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      gridDatabases.VirtualSorting = false;
      // 
      // panelGrid
      // 
      panelGrid.Controls.Add(gridDatabases);
      panelGrid.Dock = DockStyle.Fill;
      panelGrid.Location = new System.Drawing.Point(0, 50);
      panelGrid.Name = "panelGrid";
      panelGrid.Size = new System.Drawing.Size(252, 109);
      panelGrid.TabIndex = 6;
      // 
      // rb_AllDatabases
      // 
      rb_AllDatabases.AutoSize = true;
      rb_AllDatabases.Checked = true;
      rb_AllDatabases.Location = new System.Drawing.Point(3, 3);
      rb_AllDatabases.Name = "rb_AllDatabases";
      rb_AllDatabases.Size = new System.Drawing.Size(90, 17);
      rb_AllDatabases.TabIndex = 7;
      rb_AllDatabases.Text = "All Databases";
      rb_AllDatabases.TextID = 0;
      rb_AllDatabases.UseVisualStyleBackColor = true;
      rb_AllDatabases.CheckedChanged += rb_AllDatabases_CheckedChanged;
      // 
      // rb_SelectDatabases
      // 
      rb_SelectDatabases.AutoSize = true;
      rb_SelectDatabases.Location = new System.Drawing.Point(3, 26);
      rb_SelectDatabases.Name = "rb_SelectDatabases";
      rb_SelectDatabases.Size = new System.Drawing.Size(109, 17);
      rb_SelectDatabases.TabIndex = 8;
      rb_SelectDatabases.Text = "Select Databases";
      rb_SelectDatabases.TextID = 0;
      rb_SelectDatabases.UseVisualStyleBackColor = true;
      // 
      // panel_top
      // 
      panel_top.Controls.Add(rb_AllDatabases);
      panel_top.Controls.Add(rb_SelectDatabases);
      panel_top.Dock = DockStyle.Top;
      panel_top.Location = new System.Drawing.Point(0, 0);
      panel_top.Name = "panel_top";
      panel_top.Size = new System.Drawing.Size(252, 50);
      panel_top.TabIndex = 9;
      // 
      // DBSelectionControl
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(panelGrid);
      Controls.Add(panel_top);
      MinimumSize = new System.Drawing.Size(252, 159);
      Name = "DBSelectionControl";
      Size = new System.Drawing.Size(252, 159);
      panelGrid.ResumeLayout(false);
      panel_top.ResumeLayout(false);
      panel_top.PerformLayout();
      ResumeLayout(false);

    }
    #endregion
  }
}
