/*
 * Shows the instances returned by an IObbenixInstanceQueryManager in a grid and lets the user
 * start, stop, switch to, remove and edit them. RefreshInstances rebuilds every row from the
 * manager and stores each ObbenixInstance in the row's Tag, which every handler later reads back.
 * Edits to the autoStart, portable and aliasName cells go through manager.EditInstance before the
 * instance or row changes. Host code can take over instance creation and hear about refreshes,
 * selections, removals and stops through the public events. The manager field has to be assigned
 * before any refresh or grid action, because it is used without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using PelvaTor;

namespace TelbeNix
{
  /// <summary>
  /// User control made of a toolbar, an instance grid and a read-only text box that shows
  /// connection addresses for the selected row.
  /// </summary>
  public class ObbenixInstancesControl : UserControl
  {
    /// <summary>
    /// One picture button shared by the whole state column as its edit control; both StartStop
    /// methods write its Image.
    /// </summary>
    private TzGridPictureButton stateControl;
    /// <summary>
    /// Null until the host assigns it; RefreshInstances, StartStop, removal and cell edits all
    /// dereference it directly.
    /// </summary>
    public IObbenixInstanceQueryManager manager = null;

    private System.ComponentModel.IContainer components = null;
    private TzGrid gridInstances;
    private TableLayoutPanel tableLayoutPanel;
    private TzGrid tzGrid1;
    private TzTextBox tb_InstanceInfo;
    private TzToolStrip tzToolStrip1;
    private TzToolStripButton tsb_RefreshInstances;
    private ToolStripSeparator toolStripSeparator1;
    private TzToolStripButton tsb_NewInstance;

    public ObbenixInstancesControl()
    {
      // Must run first, because every field configured below is created there.
      InitializeComponent();

      // Set after InitializeComponent, which leaves both TextIDs at -1.
      tsb_NewInstance.TextID = 302127; // New Obbenix Instance
      tsb_RefreshInstances.TextID = 302128; // Refresh Instances

      #region gridInstances

      // These values replace the ones InitializeComponent wrote for the same grid; Name, Location,
      // Size, TabIndex and Anchor differ from the designer values.
      gridInstances.ActivateFirstCellOnEnter = true;
      gridInstances.AllowDelete = true;
      gridInstances.AllowDrop = true;
      gridInstances.AllowFiltering = true;
      gridInstances.AllowMultiSelect = true;
      gridInstances.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      gridInstances.BackColor = System.Drawing.Color.White;
      gridInstances.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      gridInstances.CanAddNewRow = true;
      gridInstances.CanSearch = false;
      gridInstances.ColumnBackColor = System.Drawing.Color.LightGray;
      gridInstances.ConfigActive = true;
      gridInstances.ConfirmDelete = true;
      gridInstances.CopyCellVisibleWhenCreateNewRow = false;
      gridInstances.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      gridInstances.DoNotShowCaptionCreateNewRow = false;
      gridInstances.FirstVisibleRowNumber = 0;
      gridInstances.LineColor = System.Drawing.Color.LightGray;
      gridInstances.Location = new System.Drawing.Point(11, 69);
      gridInstances.Name = "gridInstances.v2";
      gridInstances.ReadOnly = false;
      gridInstances.RowsCount = 0;
      gridInstances.RowsCountToSendRequest = 5;
      gridInstances.ShowExportExcel = true;
      gridInstances.Size = new System.Drawing.Size(468, 216);
      gridInstances.Sortable = true;
      gridInstances.TabIndex = 2;
      gridInstances.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      gridInstances.VirtualSorting = false;

      // Brackets the whole column setup, which is closed by EndUpdate below.
      gridInstances.BeginUpdate();

      // Replaces the true set above, so rows cannot be typed in and only RefreshInstances adds
      // them.
      gridInstances.CanAddNewRow = false;

      // Clicking the state icon runs a refresh; it does not toggle the instance.
      stateControl = new TzGridPictureButton();
      stateControl.Image = Properties.Resources.Stopped;
      stateControl.Click += stateControl_Click;

      TzGridButton startStopControl = new TzGridButton();
      startStopControl.Text = "Start/Stop";
      startStopControl.LocalizationID = 302119;
      startStopControl.Click += startStopControl_Click;

      TzGridCheckBox autoStartControl = new TzGridCheckBox();

      TzGridButton propertiesControl = new TzGridButton();
      propertiesControl.Text = "Switch To";
      propertiesControl.LocalizationID = 302120;
      propertiesControl.Click += propertiesControl_Click;

      TzGridPictureButton removeControl = new TzGridPictureButton();
      removeControl.Image = Properties.Resources.Delete.ToBitmap();
      removeControl.Click += removeControl_Click;

      // Column names are the keys RefreshInstances and gridInstances_BeforeRowEdited use with
      // row[...]; a rename has to change both places.
      TzColumn column = new TzColumn();
      column.Name = "state";
      column.Width = 27;
      column.AllowEdit = true;
      column.AllowResize = false;
      column.Caption = "";
      column.CaptionID = 302121;// Obbenix Instance State
      column.EditControl = stateControl;
      gridInstances.Columns.Add(column);

      column = new TzColumn();
      column.Name = "aliasName";
      column.Width = 120;
      column.AllowEdit = true;
      column.Caption = "Instance Name";
      column.CaptionID = 302122;// Obbenix Instance Alias
      gridInstances.Columns.Add(column);

      // Hidden, yet RefreshInstances still fills it for every row.
      column = new TzColumn();
      column.Name = "instanceAddress";
      column.Width = 100;
      column.AllowEdit = false;
      column.Caption = "Instance Address";
      column.Visible = false;
      column.CaptionID = 302124; //Obbenix Instance Address
      gridInstances.Columns.Add(column);

      column = new TzColumn();
      column.Name = "instancePort";
      column.Width = 80;
      column.AllowEdit = false;
      column.Caption = "Instance Port";
      column.CaptionID = 302123; //Obbenix Instance Port
      gridInstances.Columns.Add(column);

      column = new TzColumn();
      column.Name = "action";
      column.Width = 80;
      column.AllowEdit = true;
      column.Caption = "Start/Stop";
      column.CaptionID = 302119;
      column.EditControl = startStopControl;
      gridInstances.Columns.Add(column);

      column = new TzColumn();
      column.Name = "autoStart";
      column.Width = 64;
      column.AllowEdit = true;
      column.Caption = "AutoStart";
      column.CaptionID = 302125; //Obbenix Instance AutoStart
      column.EditControl = autoStartControl;
      gridInstances.Columns.Add(column);

      // Hidden, but an edit to it is still handled by the portable branch of
      // gridInstances_BeforeRowEdited.
      column = new TzColumn();
      column.Name = "portable";
      column.Width = 64;
      column.AllowEdit = true;
      column.Caption = TzLocalization.Localize("Portable");
      column.EditControl = new TzGridCheckBox();
      column.Visible = false;
      gridInstances.Columns.Add(column);

      column = new TzColumn();
      column.Name = "version";
      column.Width = 100;
      column.AllowEdit = true;
      column.Caption = TzLocalization.Localize("Version");
      column.AllowEdit = false;
      column.Visible = false;
      gridInstances.Columns.Add(column);

      column = new TzColumn();
      column.Name = "switch";
      column.Width = 64;
      column.AllowEdit = true;
      column.Caption = "Switch To";
      column.CaptionID = 302120;
      column.EditControl = propertiesControl;
      gridInstances.Columns.Add(column);

      // A 16-pixel column that holds only the delete picture button.
      column = new TzColumn();
      column.Name = "remove";
      column.Width = 16;
      column.AllowEdit = true;
      column.Caption = "";
      column.CaptionID = 302126; //Remove Obbenix Instance
      column.EditControl = removeControl;
      gridInstances.Columns.Add(column);

      gridInstances.EndUpdate();

      gridInstances.SelectedIndexChanged += gridInstances_SelectedIndexChanged;
      gridInstances.BeforeRowEdited += gridInstances_BeforeRowEdited;

      #endregion
    }

    /// <summary>
    /// Clears every row and rebuilds from manager.GetInstances(), skipping entries whose IsInstance
    /// is false. The old selection is not kept and any TzRow held elsewhere goes stale. Afterwards
    /// the first row is selected if there is one, and OnRefreshInstances is raised even when the
    /// list is empty.
    /// </summary>
    public void RefreshInstances()
    {
      gridInstances.BeginUpdate();
      gridInstances.ClearRows();

      foreach (ObbenixInstance instance in manager.GetInstances())
      {
        if (instance.IsInstance)
        {
          TzRow row = gridInstances.NewRow();

          row["aliasName"].Value = instance.AliasName;

          // ServerIP must be non-null, since ToLower is called on it.
          row["instanceAddress"].Value = instance.ServerIP.ToLower();
          row["instancePort"].Value = instance.ServerPort;

          row["state"].Value = instance.IsRunning ? Properties.Resources.Running : Properties.Resources.Stopped;

          row["autoStart"].Value = instance.AutoStart;

          row["portable"].Value = instance.Portable;

          // An empty or null Version falls back to TzUtils.GetFileVersion().
          row["version"].Value = string.IsNullOrEmpty(instance.Version) ? TzUtils.GetFileVersion() : instance.Version;

          row["remove"].Value = Properties.Resources.Delete.ToBitmap();

          // Every handler below recovers the instance with row.Tag as ObbenixInstance.
          row.Tag = instance;

          gridInstances.Rows.Add(row);
        }
      }
      gridInstances.EndUpdate();

      if (gridInstances.Rows.Count > 0)
      {
        gridInstances.SelectedRow = gridInstances.Rows[0];
      }

      if (OnRefreshInstances != null)
        OnRefreshInstances();
    }

    /// <summary>
    /// Toggles the given instance based on its current IsRunning and calls StopInstance or
    /// StartInstance with instance.Name. IsRunning flips only when the manager returns true. The
    /// returned value is the manager's result, so callers can tell whether the toggle took effect.
    /// </summary>
    public bool StartStop(ObbenixInstance instance)
    {
      // Takes the image of the state before the toggle; the private StartStop sets it again
      // afterwards.
      stateControl.Image = instance.IsRunning ? Properties.Resources.Running : Properties.Resources.Stopped;

      string errorMessage;
      bool resultStartStop;
      if (instance.IsRunning)
      {
        resultStartStop = manager.StopInstance(instance.Name, out errorMessage);
        // Raised after the stop call whatever its result, while IsRunning still reads true.
        if (OnStopInstance != null)
          OnStopInstance(instance);
        if (resultStartStop)
          instance.IsRunning = false;
      }
      else
      {
        resultStartStop = manager.StartInstance(instance.Name, out errorMessage);
        if (resultStartStop)
          instance.IsRunning = true;
      }
      // Any non-empty message is shown, even when the call itself returned true.
      if (!string.IsNullOrEmpty(errorMessage))
      {
        TzUtils.ShowErrorMessage(this, TzLocTextEnum.e_error_wsiris2_obbenix_settings_945, errorMessage);
      }
      return resultStartStop;
    }

    /// <summary>
    /// True only when the user presses OK; Cancel or closing the box gives false.
    /// </summary>
    public bool IsStartInstance(ObbenixInstance instance)
    {
      return MessageBox.Show(this, TzLocalization.CreateToolTipText(302131, "Obbenix Instance '{0}' is stopped. Do you want to start this Instance?", instance), TzLocalization.CreateText(302131, "Connect to Obbenix Instance"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK;
    }

    /// <summary>
    /// Acts on the selected row, so SelectedRow must be non-null and its Tag an ObbenixInstance.
    /// After the toggle it writes the resulting state image to the cell.
    /// </summary>
    private void StartStop()
    {
      TzRow row = gridInstances.SelectedRow;
      ObbenixInstance instance = row.Tag as ObbenixInstance;
      StartStop(instance);

      gridInstances.BeginUpdate();
      // The chained assignment puts the same image into the shared stateControl and into the row's
      // state cell.
      row["state"].Value = stateControl.Image = instance.IsRunning ? Properties.Resources.Running : Properties.Resources.Stopped;
      gridInstances.EndUpdate();
    }

    #region Event Handlers

    private void tsb_RefreshInstances_Click(object sender, EventArgs e)
    {
      RefreshInstances();
    }

    /// <summary>
    /// A subscriber to OnCreateInstance takes over creation completely. Otherwise a modal form
    /// opens with the manager in New mode, and its events are forwarded here while it is shown. The
    /// -= lines remove the handlers because delegates built from the same target and method compare
    /// equal.
    /// </summary>
    private void tsb_NewInstance_Click(object sender, EventArgs e)
    {
      if (OnCreateInstance != null)
      {
        OnCreateInstance();
      }
      else
      {
        using (TzFormObbenixInstances form = new TzFormObbenixInstances(manager, ObbenixInstanceActionEnum.New))
        {
          form.OnRemoveInstance += new ObbenixInstanceEventHandler(instances_OnRemoveInstance);
          form.OnSetInstance += new ObbenixInstanceEventHandler(instances_OnSetInstance);
          form.OnRefreshInstances += new NullEventHandler(RefreshInstances);

          form.ShowDialog(this);

          form.OnRemoveInstance -= new ObbenixInstanceEventHandler(instances_OnRemoveInstance);
          form.OnSetInstance -= new ObbenixInstanceEventHandler(instances_OnSetInstance);
          form.OnRefreshInstances -= new NullEventHandler(RefreshInstances);
        }
      }
    }

    public event NullEventHandler OnCreateInstance;
    public event NullEventHandler OnRefreshInstances;
    public event ObbenixInstanceEventHandler OnRemoveInstance;
    public event ObbenixInstanceEventHandler OnSetInstance;
    public event ObbenixInstanceEventHandler OnStopInstance;

    /// <summary>
    /// Selects the first row whose instance matches by NameIs and then forwards the event. If no
    /// row matches, the selection stays as it was but the event is still raised. Each row's Tag
    /// must be non-null for the lookup.
    /// </summary>
    private void instances_OnSetInstance(ObbenixInstance instance)
    {
      foreach (TzRow row in gridInstances.Rows)
      {
        if ((row.Tag as ObbenixInstance).NameIs(instance.Name))
        {
          gridInstances.SelectedRow = row;
          break;
        }
      }
      if (OnSetInstance != null)
        OnSetInstance(instance);
    }

    /// <summary>
    /// The loop breaks right after Remove, so the foreach never continues over the changed
    /// collection.
    /// </summary>
    private void instances_OnRemoveInstance(ObbenixInstance instance)
    {
      foreach (TzRow row in gridInstances.Rows)
      {
        if ((row.Tag as ObbenixInstance).NameIs(instance.Name))
        {
          gridInstances.Rows.Remove(row);
          break;
        }
      }
      if (OnRemoveInstance != null)
        OnRemoveInstance(instance);
    }

    private void stateControl_Click(object sender, EventArgs e)
    {
      RefreshInstances();
    }

    private void startStopControl_Click(object sender, EventArgs e)
    {
      StartStop();
    }

    /// <summary>
    /// Switching to a stopped instance first asks to start it. A refusal, or a start that leaves
    /// IsRunning false, returns without raising OnSetInstance.
    /// </summary>
    private void propertiesControl_Click(object sender, EventArgs e)
    {
      ObbenixInstance instance = gridInstances.SelectedRow.Tag as ObbenixInstance;

      if (!instance.IsRunning)
      {
        if (!IsStartInstance(instance))
        {
          return;
        }

        StartStop();

        if (!instance.IsRunning)
        {
          return;
        }
      }

      if (OnSetInstance != null)
        OnSetInstance(instance);
    }

    /// <summary>
    /// After the confirmation form returns OK, the instance is removed with the form's DeleteDB and
    /// DeleteFiles choices. On success the row is dropped, OnRemoveInstance fires, and a full
    /// refresh rebuilds the list from the manager. An error message is shown whenever one comes
    /// back, whatever the result.
    /// </summary>
    private void removeControl_Click(object sender, EventArgs e)
    {
      using (TzFormRemoveObbenixInstance form = new TzFormRemoveObbenixInstance())
      {
        if (form.ShowDialog(this) == DialogResult.OK)
        {
          TzRow row = gridInstances.SelectedRow;
          ObbenixInstance instance = row.Tag as ObbenixInstance;

          string errorMessage;
          if (manager.RemoveInstance(instance.Name, form.DeleteDB, form.DeleteFiles, out errorMessage))
          {
            gridInstances.Rows.Remove(row);
            if (OnRemoveInstance != null)
              OnRemoveInstance(instance);
            RefreshInstances();
          }
          if (!string.IsNullOrEmpty(errorMessage))
          {
            TzUtils.ShowErrorMessage(this, TzLocTextEnum.e_error_critical_306, errorMessage);
          }
        }
      }
    }

    /// <summary>
    /// A null row, such as after clearing, empties the info text instead of reading Tag.
    /// </summary>
    private void gridInstances_SelectedIndexChanged(TzRow row)
    {
      if (row == null)
      {
        tb_InstanceInfo.Text = "";
        return;
      }

      ObbenixInstance instance = row.Tag as ObbenixInstance;

      // Gives two address forms to the localized text: one built from IP and port, one from the
      // instance itself.
      string serverAddress = TzTypesSettings.GetServerAddress(instance.ServerIP, instance.ServerPort);
      string intanceAddress = TzTypesSettings.GetServerAddress(instance);

      tb_InstanceInfo.Text = TzLocalization.CreateToolTipText(302130, //To connect to Instance '{0}' you need to enter address '{1}' or '{2}'
                                                              "To connect to Instance '{0}' you need to enter address '{1}' or '{2}'",
                                                              instance, serverAddress, intanceAddress);
    }

    /// <summary>
    /// Runs before a cell edit is committed and handles autoStart, portable and aliasName. Each
    /// branch passes the instance's current values to EditInstance, except for the one being
    /// edited. A failure sets args.Cancel and returns early. The try/finally makes sure EndUpdate
    /// still runs on those returns.
    /// </summary>
    private void gridInstances_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      bool refreshAfterEdit = false;

      gridInstances.BeginUpdate();
      try
      {
        if (columnName == "autoStart")
        {
          ObbenixInstance instance = row.Tag as ObbenixInstance;
          if (instance != null)
          {
            // The cell value is taken as the new setting and is written back to the instance and
            // the row only after EditInstance reports no error.
            bool autoStart = row[columnName].BoolValue;

            string errorMessage;
            // AliasName is passed by ref, so EditInstance can change the instance's alias field
            // directly.
            manager.EditInstance(instance.Name, ref instance.AliasName, autoStart, instance.Portable, instance.SetupPath, out errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
            {
              TzUtils.ShowErrorMessage(this, TzLocTextEnum.e_error_publish_document_to_as4_390, errorMessage);
              args.Cancel = true;
              gridInstances.ControlLostFocus(false);
              return;
            }

            instance.AutoStart = autoStart;
            row[columnName].Value = autoStart;
          }
        }
        else if (columnName == "portable")
        {
          ObbenixInstance instance = row.Tag as ObbenixInstance;
          if (instance != null)
          {
            // Set before any check, so the refresh in the finally block also runs when the
            // portable edit is cancelled.
            refreshAfterEdit = true;
            bool portable = row[columnName].BoolValue;
            if (portable)
            {
              // Turning portable on first needs a setup file, written into the shared static
              // TzTypesSettings.CurrentSetupPath. If the user cancels, the cell is reverted and
              // the edit is cancelled.
              if (!TzSetupUtils.SelectSetupFile(this, ref TzTypesSettings.CurrentSetupPath))
              {
                args.Cancel = true;
                row[columnName].Value = !portable;
                gridInstances.ControlLostFocus(false);
                return;
              }
            }

            string errorMessage;
            // The same waitType is passed to ShowWaitMessage and HideWaitMessage; the finally
            // removes the wait message even if EditInstance throws.
            TzWaitEnum waitType = TzWaitEnum.RegisterPortable;
            TzWaitMessageUtils.ShowWaitMessage(this.FindForm(), TzLocalization.CreateText(520063, "Please wait..."),
                                               portable ? TzLocalization.Localize("Register portable instance") : TzLocalization.Localize("Unregister portable instance"),
                                               TzWaitOptionsEnum.ShowProgressBar, false, waitType);
            try
            {
              // Uses TzTypesSettings.CurrentSetupPath rather than instance.SetupPath, both when
              // turning portable on and off.
              manager.EditInstance(instance.Name, ref instance.AliasName, instance.AutoStart, portable, TzTypesSettings.CurrentSetupPath, out errorMessage);
            }
            finally
            {
              TzWaitMessageUtils.HideWaitMessage(waitType);
            }
            if (!string.IsNullOrEmpty(errorMessage))
            {
              TzUtils.ShowErrorMessage(this, TzLocTextEnum.NOT_USED, errorMessage);
              args.Cancel = true;
              row[columnName].Value = !portable;
              gridInstances.ControlLostFocus(false);
              return;
            }

            instance.Portable = portable;
            row[columnName].Value = portable;
          }
        }
        else if (columnName == "aliasName")
        {
          ObbenixInstance instance = row.Tag as ObbenixInstance;
          if (instance != null)
          {
            string errorMessage;
            // A trimmed local copy is passed by ref, so the instance keeps its old alias if the
            // call fails. The row receives whatever alias the manager leaves in the variable.
            string newAliasName = row[columnName].StringTrimValue;
            manager.EditInstance(instance.Name, ref newAliasName, instance.AutoStart, instance.Portable, instance.SetupPath, out errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
            {
              TzUtils.ShowErrorMessage(this, TzLocTextEnum.e_error_publish_document_to_as4_390, errorMessage);
              args.Cancel = true;
              return;
            }

            instance.AliasName = newAliasName;
            row[columnName].Value = newAliasName;
          }
        }
        // Refreshes the info text after a successful edit or another column; the early returns
        // skip it.
        gridInstances_SelectedIndexChanged(gridInstances.SelectedRow);
      }
      finally
      {
        gridInstances.EndUpdate();
        // Runs after EndUpdate, so the full rebuild happens outside the update bracket.
        if (refreshAfterEdit)
        {
          RefreshInstances();
        }
      }
    }

    #endregion

    /// <summary>
    /// Disposes the designer component container when disposing from code, then lets the base class
    /// release the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Designer layout: the tool strip holds the refresh and new-instance buttons. The table layout
    /// puts the grid in a percent-sized first row and the info text box in a fixed 48-pixel second
    /// row. The panel, docked Fill, is added before the tool strip, so the strip keeps the top edge
    /// and the panel fills the rest.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObbenixInstancesControl));
      this.gridInstances = new PelriDor.TzGrid();
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.tb_InstanceInfo = new PelriDor.TzTextBox();
      this.tzGrid1 = new PelriDor.TzGrid();
      this.tzToolStrip1 = new PelriDor.TzToolStrip();
      this.tsb_RefreshInstances = new PelriDor.TzToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.tsb_NewInstance = new PelriDor.TzToolStripButton();
      this.tableLayoutPanel.SuspendLayout();
      this.tzToolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // gridInstances
      // 
      this.gridInstances.ActivateFirstCellOnEnter = true;
      this.gridInstances.AllowDelete = true;
      this.gridInstances.AllowDrop = true;
      this.gridInstances.AllowFiltering = true;
      this.gridInstances.AllowMultiSelect = true;
      this.gridInstances.BackColor = System.Drawing.Color.White;
      this.gridInstances.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.gridInstances.CanAddNewRow = true;
      this.gridInstances.CanSearch = false;
      this.gridInstances.ColumnBackColor = System.Drawing.Color.LightGray;
      this.gridInstances.ConfigActive = true;
      this.gridInstances.ConfirmDelete = true;
      this.gridInstances.CopyCellVisibleWhenCreateNewRow = false;
      this.gridInstances.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.gridInstances.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridInstances.DoNotShowCaptionCreateNewRow = false;
      this.gridInstances.FirstVisibleRowNumber = 0;
      this.gridInstances.LineColor = System.Drawing.Color.LightGray;
      this.gridInstances.Location = new System.Drawing.Point(3, 3);
      this.gridInstances.Name = "gridInstances";
      this.gridInstances.ReadOnly = false;
      this.gridInstances.RowsCount = 0;
      this.gridInstances.RowsCountToSendRequest = 5;
      this.gridInstances.ShowExportExcel = true;
      this.gridInstances.Size = new System.Drawing.Size(419, 356);
      this.gridInstances.Sortable = true;
      this.gridInstances.TabIndex = 7;
      this.gridInstances.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.gridInstances.VirtualSorting = false;
      // 
      // tableLayoutPanel
      // 
      this.tableLayoutPanel.ColumnCount = 1;
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel.Controls.Add(this.tb_InstanceInfo, 0, 1);
      this.tableLayoutPanel.Controls.Add(this.gridInstances, 0, 0);
      this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel.Location = new System.Drawing.Point(0, 25);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.RowCount = 2;
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel.Size = new System.Drawing.Size(425, 410);
      this.tableLayoutPanel.TabIndex = 10;
      // 
      // tb_InstanceInfo
      // 
      this.tb_InstanceInfo.AllowPaste = true;
      this.tb_InstanceInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tb_InstanceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tb_InstanceInfo.Location = new System.Drawing.Point(3, 365);
      this.tb_InstanceInfo.Multiline = true;
      this.tb_InstanceInfo.Name = "tb_InstanceInfo";
      this.tb_InstanceInfo.ReadOnly = true;
      this.tb_InstanceInfo.Size = new System.Drawing.Size(419, 42);
      this.tb_InstanceInfo.TabIndex = 9;
      this.tb_InstanceInfo.TabStop = false;
      // 
      // tzGrid1
      // 
      this.tzGrid1.ActivateFirstCellOnEnter = true;
      this.tzGrid1.AllowDelete = true;
      this.tzGrid1.AllowDrop = true;
      this.tzGrid1.AllowFiltering = true;
      this.tzGrid1.AllowMultiSelect = true;
      this.tzGrid1.BackColor = System.Drawing.Color.White;
      this.tzGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tzGrid1.CanAddNewRow = true;
      this.tzGrid1.CanSearch = false;
      this.tzGrid1.ColumnBackColor = System.Drawing.Color.LightGray;
      this.tzGrid1.ConfigActive = true;
      this.tzGrid1.ConfirmDelete = true;
      this.tzGrid1.CopyCellVisibleWhenCreateNewRow = false;
      this.tzGrid1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.tzGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tzGrid1.DoNotShowCaptionCreateNewRow = false;
      this.tzGrid1.FirstVisibleRowNumber = 0;
      this.tzGrid1.LineColor = System.Drawing.Color.LightGray;
      this.tzGrid1.Location = new System.Drawing.Point(3, 370);
      this.tzGrid1.Name = "tzGrid1";
      this.tzGrid1.ReadOnly = false;
      this.tzGrid1.RowsCount = 0;
      this.tzGrid1.RowsCountToSendRequest = 5;
      this.tzGrid1.ShowExportExcel = true;
      this.tzGrid1.Size = new System.Drawing.Size(419, 42);
      this.tzGrid1.Sortable = true;
      this.tzGrid1.TabIndex = 10;
      this.tzGrid1.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.tzGrid1.VirtualSorting = false;
      // 
      // tzToolStrip1
      // 
      this.tzToolStrip1.ConfigActive = true;
      this.tzToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_RefreshInstances,
            this.toolStripSeparator1,
            this.tsb_NewInstance});
      this.tzToolStrip1.Location = new System.Drawing.Point(0, 0);
      this.tzToolStrip1.Name = "tzToolStrip1";
      this.tzToolStrip1.Size = new System.Drawing.Size(425, 25);
      this.tzToolStrip1.TabIndex = 11;
      this.tzToolStrip1.Text = "tzToolStrip1";
      this.tzToolStrip1.TextID = -1;
      // 
      // tsb_RefreshInstances
      // 
      this.tsb_RefreshInstances.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.tsb_RefreshInstances.Image = ((System.Drawing.Image)(resources.GetObject("tsb_RefreshInstances.Image")));
      this.tsb_RefreshInstances.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsb_RefreshInstances.Name = "tsb_RefreshInstances";
      this.tsb_RefreshInstances.Size = new System.Drawing.Size(102, 22);
      this.tsb_RefreshInstances.Text = "Refresh Instances";
      this.tsb_RefreshInstances.TextID = -1;
      this.tsb_RefreshInstances.UseSelfToolTip = false;
      this.tsb_RefreshInstances.Click += new System.EventHandler(this.tsb_RefreshInstances_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // tsb_NewInstance
      // 
      this.tsb_NewInstance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.tsb_NewInstance.Image = ((System.Drawing.Image)(resources.GetObject("tsb_NewInstance.Image")));
      this.tsb_NewInstance.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsb_NewInstance.Name = "tsb_NewInstance";
      this.tsb_NewInstance.Size = new System.Drawing.Size(148, 22);
      this.tsb_NewInstance.Text = "New Obbenix Server Instance";
      this.tsb_NewInstance.TextID = -1;
      this.tsb_NewInstance.UseSelfToolTip = false;
      this.tsb_NewInstance.Click += new System.EventHandler(this.tsb_NewInstance_Click);
      // 
      // ObbenixInstancesControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel);
      this.Controls.Add(this.tzToolStrip1);
      this.Name = "ObbenixInstancesControl";
      this.Size = new System.Drawing.Size(425, 435);
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      this.tzToolStrip1.ResumeLayout(false);
      this.tzToolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
