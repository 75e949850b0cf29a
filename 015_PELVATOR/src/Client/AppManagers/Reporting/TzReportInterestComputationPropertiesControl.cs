/*
 * Edits the settings of an interest computation report: a date range bounded by the fiscal year,
 * an account picker paired with an All Accounts check box, and a foreign-currency amount flag.
 * Fill loads these settings from the first row of the filter table. Save adds them as columns of
 * the ReportFilter table, where an accountFID of -1 stands for all accounts. Two handlers keep the
 * check box and the picker in step.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  public class
  TzReportInterestComputationPropertiesControl
  :
    TzBaseReportPropertiesControl
  {
    private TzAccountButtonEdit be_InterestComputationAccount;
    private TzCheckBox chb_InterestComputationAllAccounts;
    private TzCheckBox chb_ShowFCamount;
    private TzDatesFromTo dates_InterestComputation;

    public TzReportInterestComputationPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings)
    {
      InitializeComponent();

      // These handlers are attached after InitializeComponent, so the designer's initial values
      // for the box and the picker do not run them.
      chb_InterestComputationAllAccounts.CheckedChanged += 
        new EventHandler(chb_InterestComputationAllAccounts_CheckedChanged);
      this.be_InterestComputationAccount.SelectedItemChanged +=
        new EventHandler(be_InterestCOmputationAccount_SelectedItemChanged);
      Localization();
      // sets min value
      dates_InterestComputation.MinValue = dtFYFrom;
      dates_InterestComputation.MaxValue = dtFYTo;
      // This replaces the size set in InitializeComponent.
      this.Size = new Size(475, 260);
    }

    private void
    chb_InterestComputationAllAccounts_CheckedChanged(
      object sender,
      EventArgs e)
    {
      if (chb_InterestComputationAllAccounts.Checked)
      {
        // Clearing the selection lets Save skip writing accountFID, so the column keeps its -1
        // default.
        be_InterestComputationAccount.SelectedItem = (TzRow)null;
      }
    }

    private void
    be_InterestCOmputationAccount_SelectedItemChanged(
      object sender,
      EventArgs e)
    {
      // Choosing an account unticks All Accounts, and clearing the choice ticks it again.
      chb_InterestComputationAllAccounts.Checked = be_InterestComputationAccount.SelectedItem == null;
    }

    public override void
    Fill(DataSet ds)
    {
      base.Fill(ds);

      DataTable dtAccount = ds.Tables["Account"]; //contains accounts, can be empty

      dates_InterestComputation.DateTo = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil"]);
      dates_InterestComputation.DateFrom = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom"]);

      be_InterestComputationAccount.ImportFromTable(dtAccount);
      Int32 accountFID = Convert.ToInt32(dtFilter.Rows[0]["accountFID"]);
      // A value of -1 means all accounts. Any other ID is looked up among the imported rows below,
      // and if no row matches, this code selects none.
      chb_InterestComputationAllAccounts.Checked = (accountFID == -1);
      if (!chb_InterestComputationAllAccounts.Checked)
      {
        foreach (TzRow row in be_InterestComputationAccount.Items)
        {
          if ((row.Tag as TzAccountDataRow).ID == accountFID)
          {
            be_InterestComputationAccount.SelectedItem = row;
            break;
          }
        }
      }
      chb_ShowFCamount.Checked = Convert.ToBoolean(dtFilter.Rows[0]["showFCAmount"]);

      changed = true;
    }

    public override DataSet 
    Save()
    {
      DataSet ds = base.Save();
      DataTable dtFilter = ds.Tables["ReportFilter"];

      // base.Save must not already define these names, because DataColumnCollection.Add throws on
      // a duplicate column name.
      dtFilter.Columns.Add("dateFrom", typeof(DateTime));
      dtFilter.Columns.Add("dateUntil", typeof(DateTime));
      // -1 is the value that Fill reads as all accounts.
      dtFilter.Columns.Add("accountFID", typeof(Int32)).DefaultValue = -1;
      dtFilter.Columns.Add("showFCAmount", typeof(Boolean));

      row["dateFrom"] = dates_InterestComputation.DateFrom;
      row["dateUntil"] = dates_InterestComputation.DateTo;
      row["showFCAmount"] = chb_ShowFCamount.Checked;

      if (be_InterestComputationAccount.SelectedItem != null)
      {
        TzAccountDataRow account = be_InterestComputationAccount.SelectedItem.Tag as TzAccountDataRow;
        row["accountFID"] = account.ID;
      }

      return ds;
    }

    public override void
    Localization()
    {
      base.Localization();

      // Each ID replaces the zero TextID set in InitializeComponent.
      this.chb_InterestComputationAllAccounts.TextID = 93089; // "All Accounts"
      this.dates_InterestComputation.DateFromLabelID = 93037; // "From"
      this.dates_InterestComputation.DateToLabelID = 93038; // "To"
      this.dates_InterestComputation.CheckBoxLabelID = 93039; // "Whole Fiscal Year"
      this.be_InterestComputationAccount.ButtonTextID = 103000; //"Account"
      this.chb_ShowFCamount.TextID = 93255; // "Show FC Amount"
    }

    #region Component Designer generated code

    private void
    InitializeComponent()
    {
      this.be_InterestComputationAccount = new PelvaTor.TzAccountButtonEdit();
      this.chb_InterestComputationAllAccounts = new PelriDor.TzCheckBox();
      this.dates_InterestComputation = new PelriDor.TzDatesFromTo();
      this.chb_ShowFCamount = new PelriDor.TzCheckBox();
      this.pnl_Fill.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnl_Fill
      // 
      this.pnl_Fill.Controls.Add(this.chb_ShowFCamount);
      this.pnl_Fill.Controls.Add(this.be_InterestComputationAccount);
      this.pnl_Fill.Controls.Add(this.chb_InterestComputationAllAccounts);
      this.pnl_Fill.Controls.Add(this.dates_InterestComputation);
      this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
      this.pnl_Fill.Size = new System.Drawing.Size(484, 151);
      // 
      // de_StartPageNumber
      // 
      this.de_StartPageNumber.Location = new System.Drawing.Point(426, 8);
      // 
      // lbl_StartPageNumber
      // 
      this.lbl_StartPageNumber.Location = new System.Drawing.Point(309, 10);
      // 
      // be_InterestComputationAccount
      // 
      this.be_InterestComputationAccount.ButtonText = "Account";
      this.be_InterestComputationAccount.ButtonTextID = 0;
      this.be_InterestComputationAccount.ButtonWidth = 99;
      this.be_InterestComputationAccount.ButtonWidthPercent = 60;
      this.be_InterestComputationAccount.Caption = "Accounts";
      this.be_InterestComputationAccount.CaptionID = 520073;
      this.be_InterestComputationAccount.DefaultColumnIndex = 0;
      this.be_InterestComputationAccount.DefaultValue = null;
      this.be_InterestComputationAccount.EditStyle = PelriDor.TzButtonEditStyle.DropDown;
      this.be_InterestComputationAccount.EditText = "";
      this.be_InterestComputationAccount.FixedButton = false;
      this.be_InterestComputationAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.be_InterestComputationAccount.IsBindingGrid = false;
      this.be_InterestComputationAccount.Location = new System.Drawing.Point(27, 91);
      this.be_InterestComputationAccount.Name = "be_InterestComputationAccount";
      this.be_InterestComputationAccount.ReadOnly = false;
      this.be_InterestComputationAccount.SelectedItem = null;
      this.be_InterestComputationAccount.Size = new System.Drawing.Size(165, 20);
      this.be_InterestComputationAccount.TabIndex = 15;
      this.be_InterestComputationAccount.UpdateDataHandler = null;
      this.be_InterestComputationAccount.Value = null;
      // 
      // chb_InterestComputationAllAccounts
      // 
      this.chb_InterestComputationAllAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.chb_InterestComputationAllAccounts.Checked = true;
      this.chb_InterestComputationAllAccounts.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chb_InterestComputationAllAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chb_InterestComputationAllAccounts.Location = new System.Drawing.Point(15, 64);
      this.chb_InterestComputationAllAccounts.Name = "chb_InterestComputationAllAccounts";
      this.chb_InterestComputationAllAccounts.Size = new System.Drawing.Size(99, 24);
      this.chb_InterestComputationAllAccounts.TabIndex = 14;
      this.chb_InterestComputationAllAccounts.TabStop = false;
      this.chb_InterestComputationAllAccounts.Text = "All Accounts";
      this.chb_InterestComputationAllAccounts.TextID = 0;
      // 
      // dates_InterestComputation
      // 
      this.dates_InterestComputation.BackColor = System.Drawing.SystemColors.Control;
      this.dates_InterestComputation.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
      this.dates_InterestComputation.DateFYFrom = new System.DateTime(((long)(0)));
      this.dates_InterestComputation.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dates_InterestComputation.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
      this.dates_InterestComputation.IsFiscalYear = false;
      this.dates_InterestComputation.Label = "Whole Fiscal Year";
      this.dates_InterestComputation.Location = new System.Drawing.Point(3, 3);
      this.dates_InterestComputation.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dates_InterestComputation.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dates_InterestComputation.Name = "dates_InterestComputation";
      this.dates_InterestComputation.Size = new System.Drawing.Size(527, 64);
      this.dates_InterestComputation.TabIndex = 13;
      // 
      // chb_ShowFCamount
      // 
      this.chb_ShowFCamount.AutoSize = true;
      this.chb_ShowFCamount.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chb_ShowFCamount.Location = new System.Drawing.Point(15, 125);
      this.chb_ShowFCamount.Name = "chb_ShowFCamount";
      this.chb_ShowFCamount.Size = new System.Drawing.Size(113, 18);
      this.chb_ShowFCamount.TabIndex = 16;
      this.chb_ShowFCamount.TabStop = false;
      this.chb_ShowFCamount.Text = "Show FC amount";
      this.chb_ShowFCamount.TextID = 0;
      // 
      // TzReportInterestComputationPropertiesControl
      // 
      this.Name = "TzReportInterestComputationPropertiesControl";
      this.Size = new System.Drawing.Size(484, 183);
      this.pnl_Fill.ResumeLayout(false);
      this.pnl_Fill.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
