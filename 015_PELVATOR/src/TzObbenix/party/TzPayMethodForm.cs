/*
 * Defines a PartyData property bag and a dialog that edits or picks pay methods for a party
 * through TzGridPayMethod. FillData copies the PayMethod table and switches to select-only mode
 * when any selected id other than -1 is passed. That mode changes the Save button's label and
 * skips the server save. InitForm activates the grid and loads its config, and DoneForm reverses
 * this. Save either commits the grid and closes with OK, or stays open on an error.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelvaTor;
using IxtaVik;
using PelriDor;
using System.Linq;
using static PelvaTor.TzGridPayMethod;

namespace PelvaTor
{
    public class PartyData
    {
        /// <summary>
        /// Both FIDs start at -1 until they are set.
        /// </summary>
        public int partyFID { get; set; } = -1;
        public int payMethodFID { get; set; } = -1;

        public string qrBill { get; set; }
        public string billerID { get; set; }
        public string payslipCode { get; set; }
        public string payMethodAccountNum { get; set; }

        public DataTable dt_PayMethod { get; set; }
        public int[] partyNums { get; set; }

        public int payTypeFID { get; set; }


        public PartyData() { }
    }
    
  public class TzPayMethodForm : PelriDor.TzForm
  {
    private System.Windows.Forms.Panel panel_Controls;
    private PelriDor.TzButton btn_Save;
    private PelriDor.TzButton btn_Cancel;
    private PelriDor.TzLabel lbl_Party;
    private bool _onlySelectMode; //  Если true, то форма по сути является диалогом выбора платежного метода
    private System.Windows.Forms.Panel panelTop;
    private TzGridPayMethod grid_PayMethod;
    /// <summary>
    /// Copied from the PayMethod table in FillData; after a save in edit mode it is replaced by the
    /// table the grid returns.
    /// </summary>
    public DataTable dt_PayMethods;
		
    /// <summary>
    /// Write-only; the value is shown as the party label's text.
    /// </summary>
    public string Code
    {
      set { lbl_Party.Text = value; }
    }

    public int PartyFID
    {
      get { return this.grid_PayMethod.PartyID; }
      set { this.grid_PayMethod.PartyID = value; }
    }
    public TzPersonRole PersonRole
    {
      get { return grid_PayMethod.PersonRole; }
      set { grid_PayMethod.PersonRole = value; }
    }
    public int PayMethodID
    {
      get { return this.grid_PayMethod.PayMethodID; }
      set { this.grid_PayMethod.PayMethodID = value; }
    }

    public TzPayMethodForm() : base()
    {
    }

    protected override void InitForm()
    {
      base.InitForm();

      this.InitializeComponent();

      this.grid_PayMethod.Active = true;
      this.grid_PayMethod.LoadConfig(false);
			
      this.grid_PayMethod.MouseDoubleClicked += this.grid_PayMethod_MouseDoubleClicked;
    } // InitForm

    protected override void DoneForm()
    {
      this.grid_PayMethod.Active = false;
      this.grid_PayMethod.SaveConfig(false);
			
      this.grid_PayMethod.MouseDoubleClicked -= this.grid_PayMethod_MouseDoubleClicked;

      base.DoneForm();
    } // DoneForm

    protected override void Localization()
    {
      base.Localization();

      this.TextID = 29300;
      this.btn_Cancel.TextID = 520001;
			
			// The label follows _onlySelectMode at the moment Localization runs, and FillData sets
			// that flag.
			if (_onlySelectMode)
				this.btn_Save.TextID = 520158;  // 'Select
			else
				this.btn_Save.TextID = 29301;  // 'Save
    } // Localization

    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
      // Alt+R works only for the Biller role and is consumed (returns true); every other key goes
      // to the base handler.
      if (keyData == (System.Windows.Forms.Keys.Alt | Keys.R) && this.PersonRole == TzPersonRole.Biller)
      {
        try
        {
          this.grid_PayMethod.IsAfterPressPayslipKey = true;

          var cell = this.grid_PayMethod.RowNew["payslipCode"];
          this.grid_PayMethod.ActivateCell(cell, false);
        }
        finally
        {
          // The flag is reset in finally, so it is cleared even if activating the cell throws.
          this.grid_PayMethod.IsAfterPressPayslipKey = false;
        }

        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }
  
		public void FillData(DataSet ds, params int[] selectedIds)
		{
			this.dt_PayMethods = ds.Tables["PayMethod"].Copy();
			// FillData(ds) with no ids gives edit mode, while FillData(ds, -1, 7) counts one id
			// other than -1 and gives select mode. A missing "PayMethod" table makes the indexer
			// return null and Copy throw.
			this._onlySelectMode = selectedIds.Count(id => id != -1) > 0;
			this.grid_PayMethod.FillData(ds, true, selectedIds);
		}

		private void btn_Save_Click(object sender, EventArgs e)
		{
			TzCommandError err = TzCommandError.None;
			this.grid_PayMethod.Active = false;
			
			// если открыли форму в режиме редактирования - нужно сохранить изменения на сервере
			if (!this._onlySelectMode)
			{
				if (this.grid_PayMethod.RowNew.IsSelected)
				{
					if (MessageBox.Show(this, TzLocalization.CreateText(29304, "Do you want to save the new transaction method?"),
						TzLocalization.CreateText(29303, "Save transaction methods"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
            // Commits the pending new row before SavePayMethods runs.
            this.grid_PayMethod.RaiseNewRow();
          }
          
				}

				// The out argument replaces dt_PayMethods with the table from the grid.
				err = this.grid_PayMethod.SavePayMethods(out this.dt_PayMethods);
			}
			
			// In select mode err stays None, so the form always closes with OK.
			if (err == TzCommandError.None)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			else
				this.DialogResult = System.Windows.Forms.DialogResult.None;
		}
		
    private void btn_Cancel_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Close();
    }
		
		private void grid_PayMethod_MouseDoubleClicked(object sender, EventArgs e)
		{
			// A double-click acts like pressing Save or Select, but only while that button is
			// enabled.
			if (this.btn_Save.Enabled)
				this.btn_Save.PerformClick();
		}

    private void InitializeComponent()
    {
      this.grid_PayMethod = new PelvaTor.TzGridPayMethod();
      this.panel_Controls = new System.Windows.Forms.Panel();
      this.btn_Cancel = new PelriDor.TzButton();
      this.btn_Save = new PelriDor.TzButton();
      this.lbl_Party = new PelriDor.TzLabel();
      this.panelTop = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.grid_PayMethod)).BeginInit();
      this.panel_Controls.SuspendLayout();
      this.panelTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // grid_PayMethod
      // 
      this.grid_PayMethod.ActivateFirstCellOnEnter = true;
      this.grid_PayMethod.AllowDelete = true;
      this.grid_PayMethod.AllowDrop = true;
      this.grid_PayMethod.AllowFiltering = true;
      this.grid_PayMethod.AllowMultiSelect = true;
      this.grid_PayMethod.BackColor = System.Drawing.Color.White;
      this.grid_PayMethod.BorderColor = System.Drawing.Color.Black;
      this.grid_PayMethod.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.grid_PayMethod.CanAddNewRow = true;
      this.grid_PayMethod.CanSearch = false;
      this.grid_PayMethod.ColumnBackColor = System.Drawing.Color.LightGray;
      this.grid_PayMethod.ConfigActive = true;
      this.grid_PayMethod.ConfirmDelete = true;
      this.grid_PayMethod.CopyCellVisibleWhenCreateNewRow = false;
      this.grid_PayMethod.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.grid_PayMethod.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grid_PayMethod.DoNotShowCaptionCreateNewRow = false;
      this.grid_PayMethod.FirstVisibleRowNumber = 0;
      this.grid_PayMethod.LineColor = System.Drawing.Color.LightGray;
      this.grid_PayMethod.Location = new System.Drawing.Point(4, 38);
      this.grid_PayMethod.Name = "grid_PayMethod";
      this.grid_PayMethod.ReadOnly = false;
      this.grid_PayMethod.RowsCount = 0;
      this.grid_PayMethod.RowsCountToSendRequest = 5;
      this.grid_PayMethod.ShowExportExcel = true;
      this.grid_PayMethod.Size = new System.Drawing.Size(776, 125);
      this.grid_PayMethod.Sortable = true;
      this.grid_PayMethod.TabIndex = 40;
      this.grid_PayMethod.TabStop = false;
      this.grid_PayMethod.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.grid_PayMethod.VirtualSorting = false;
      // 
      // panel_Controls
      // 
      this.panel_Controls.Controls.Add(this.btn_Cancel);
      this.panel_Controls.Controls.Add(this.btn_Save);
      this.panel_Controls.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel_Controls.Location = new System.Drawing.Point(4, 163);
      this.panel_Controls.Name = "panel_Controls";
      this.panel_Controls.Size = new System.Drawing.Size(776, 34);
      this.panel_Controls.TabIndex = 41;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(660, 5);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(112, 24);
      this.btn_Cancel.TabIndex = 1;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      // 
      // btn_Save
      // 
      this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Save.Location = new System.Drawing.Point(540, 5);
      this.btn_Save.Name = "btn_Save";
      this.btn_Save.Size = new System.Drawing.Size(112, 24);
      this.btn_Save.TabIndex = 0;
      this.btn_Save.Text = "Save";
      this.btn_Save.TextID = 0;
      this.btn_Save.TooltipText = "";
      this.btn_Save.UseVisualStyleBackColor = false;
      this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
      // 
      // lbl_Party
      // 
      this.lbl_Party.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lbl_Party.AutoEllipsis = true;
      this.lbl_Party.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lbl_Party.Location = new System.Drawing.Point(3, 4);
      this.lbl_Party.Name = "lbl_Party";
      this.lbl_Party.Size = new System.Drawing.Size(769, 24);
      this.lbl_Party.TabIndex = 2;
      this.lbl_Party.Text = "PARTY";
      this.lbl_Party.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Party.TextID = 0;
      this.lbl_Party.TooltipText = "";
      // 
      // panelTop
      // 
      this.panelTop.Controls.Add(this.lbl_Party);
      this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelTop.Location = new System.Drawing.Point(4, 4);
      this.panelTop.Name = "panelTop";
      this.panelTop.Size = new System.Drawing.Size(776, 34);
      this.panelTop.TabIndex = 42;
      // 
      // TzPayMethodForm
      // 
      this.AcceptButton = this.btn_Save;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(784, 201);
      this.Controls.Add(this.grid_PayMethod);
      this.Controls.Add(this.panelTop);
      this.Controls.Add(this.panel_Controls);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(800, 240);
      this.Name = "TzPayMethodForm";
      this.Padding = new System.Windows.Forms.Padding(4);
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Transaction Methods";
      ((System.ComponentModel.ISupportInitialize)(this.grid_PayMethod)).EndInit();
      this.panel_Controls.ResumeLayout(false);
      this.panelTop.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
