/*
 * Shows a modal dialog that collects a VAT report's name, date, reconciliation flag and post-save
 * action. The caller reads these back through properties after OK or Cancel sets DialogResult.
 * SetReportDateAndName fills in the date and builds a default name from it. After that, changing
 * the date rewrites the old date text inside the name, and dateCurrent tracks the previous date.
 * For clients with simplified VAT, the action group is disabled and ActionAfterSave returns None.
 */
using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
  public class TzFormReportSaveVAT : PelriDor.TzForm
  {
    private PelriDor.TzLabel lbl_Name;
    private PelriDor.TzLabel lbl_Date;
    private PelriDor.TzButton btn_OK;
    private PelriDor.TzButton btn_Cancel;
    private PelriDor.TzGroupBox gb_Action;
    private PelriDor.TzRadioButton rb_Action_Compaund;
    private PelriDor.TzRadioButton rb_Action_CreateInvoice;
    private PelriDor.TzRadioButton rb_Action_None;
    private PelriDor.TzTextBox tb_Name;
    private PelriDor.TzDateTimePicker dtp_Date;
    private PelriDor.TzCheckBox chb_Reconciliation;

    /// <summary>
    /// Отчетное имя
    /// </summary>
    public string ReportName
    {
      get { return tb_Name.Text.Trim(); }
    }

    /// <summary>
    /// Отчетная дата
    /// </summary>
    public DateTime ReportDate
    {
      get { return dtp_Date.Value; }
    }

    public TzReportVATOfficialActionAfterSave ActionAfterSave
    {
      get
      {
        if (TzClient.Instance.Client.VatSimplefied)
        {
          return TzReportVATOfficialActionAfterSave.None;
        }
        // If neither None nor CreateInvoice is checked, the result falls through to
        // CreateCompaund; rb_Action_None starts checked, so some option is always selected.
        return
          rb_Action_None.Checked ? TzReportVATOfficialActionAfterSave.None :
          rb_Action_CreateInvoice.Checked ? TzReportVATOfficialActionAfterSave.CreateInvoice :
          TzReportVATOfficialActionAfterSave.CreateCompaund;
      }
    }

    /// <summary>
    /// Holds the date whose text was last placed in the name, so dtp_Date_ValueChanged knows what
    /// to replace; it starts at form creation time.
    /// </summary>
    private DateTime dateCurrent = DateTime.Now;

    /// <summary>
    /// конструктор
    /// </summary>
    public TzFormReportSaveVAT()
    {
    }

    /// <summary>
    /// Устанавливает отчетную дату и имя
    /// </summary>
    public void SetReportDateAndName(DateTime date)
    {
      dtp_Date.Value = date;
      // Overwrites the whole name, discarding anything typed before.
      SetReportName();
    }
    private void SetReportName()
    {
      tb_Name.Text = TzLocalization.CreateText(91011, "VAT Report") + " " + ReportDate.ToShortDateString();
    }

    public bool IsReconciliation
    {
      get
      {
        return chb_Reconciliation.Checked;
      }
      set
      {
        chb_Reconciliation.Checked = value;
      }
    }

    #region Стандартная функциональность
    protected override void InitForm()
    {
      base.InitForm();
      this.InitializeComponent();

      // Runs after InitializeComponent because the controls must exist first.
      if (TzClient.Instance.Client.VatSimplefied)
      {
        this.gb_Action.Enabled = false;
        this.rb_Action_None.Checked = true;
      }
    }
    protected override void DoneForm()
    {
      base.DoneForm();
    }
    protected override void Localization()
    {
      base.Localization();
      this.TextID = 92300;
      this.lbl_Date.TextID = 93038;
      this.lbl_Name.TextID = 92302;
      this.btn_Cancel.TextID = 520001;
      this.btn_OK.TextID = 92303;
      this.gb_Action.TextID = 92305;
      this.rb_Action_None.TextID = 92306;
      this.rb_Action_CreateInvoice.TextID = 92518;
      this.rb_Action_Compaund.TextID = 92519;
      this.chb_Reconciliation.TextID = 93264;
    }
    #endregion Стандартная функциональность
    #region Events
    private void btn_OK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btn_Cancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
    private void dtp_Date_ValueChanged(object sender, EventArgs e)
    {
      // If the trimmed name contains dateCurrent's short-date text, every occurrence is swapped
      // for the new date's text. A name without it is left as typed.
      if (ReportName.IndexOf(dateCurrent.ToShortDateString()) != -1)
        tb_Name.Text = ReportName.Replace(dateCurrent.ToShortDateString(), ReportDate.ToShortDateString());
      // Updated even when the name was not rewritten, so the next change compares against the
      // latest picked date.
      dateCurrent = ReportDate;
    }
    #endregion Events
    #region Windows.Forms
    private void InitializeComponent()
    {
      this.lbl_Name = new PelriDor.TzLabel();
      this.lbl_Date = new PelriDor.TzLabel();
      this.btn_OK = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.tb_Name = new PelriDor.TzTextBox();
      this.dtp_Date = new PelriDor.TzDateTimePicker();
      this.gb_Action = new PelriDor.TzGroupBox();
      this.rb_Action_Compaund = new PelriDor.TzRadioButton();
      this.rb_Action_CreateInvoice = new PelriDor.TzRadioButton();
      this.rb_Action_None = new PelriDor.TzRadioButton();
      this.chb_Reconciliation = new PelriDor.TzCheckBox();
      this.gb_Action.SuspendLayout();
      this.SuspendLayout();
      //
      // lbl_Name
      //
      this.lbl_Name.AutoEllipsis = true;
      this.lbl_Name.Location = new System.Drawing.Point(16, 16);
      this.lbl_Name.Name = "lbl_Name";
      this.lbl_Name.Size = new System.Drawing.Size(100, 18);
      this.lbl_Name.TabIndex = 0;
      this.lbl_Name.Text = "Name";
      this.lbl_Name.TextID = 0;
      this.lbl_Name.TooltipText = "";
      //
      // lbl_Date
      //
      this.lbl_Date.AutoEllipsis = true;
      this.lbl_Date.Location = new System.Drawing.Point(16, 48);
      this.lbl_Date.Name = "lbl_Date";
      this.lbl_Date.Size = new System.Drawing.Size(100, 18);
      this.lbl_Date.TabIndex = 1;
      this.lbl_Date.Text = "Date";
      this.lbl_Date.TextID = 0;
      this.lbl_Date.TooltipText = "";
      //
      // btn_OK
      //
      this.btn_OK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.Location = new System.Drawing.Point(165, 205);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(75, 23);
      this.btn_OK.TabIndex = 3;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = false;
      this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
      //
      // btn_Cancel
      //
      this.btn_Cancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.Location = new System.Drawing.Point(253, 205);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_Cancel.TabIndex = 4;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
      //
      // tb_Name
      //
      this.tb_Name.AllowPaste = true;
      this.tb_Name.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
      this.tb_Name.Location = new System.Drawing.Point(128, 8);
      this.tb_Name.MaxLength = 4000;
      this.tb_Name.Name = "tb_Name";
      this.tb_Name.Size = new System.Drawing.Size(200, 20);
      this.tb_Name.TabIndex = 1;
      this.tb_Name.WithTooltip = true;
      //
      // dtp_Date
      //
      this.dtp_Date.AllowSetValueBeyondMinimumMaximumValues = false;
      this.dtp_Date.Location = new System.Drawing.Point(128, 40);
      this.dtp_Date.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dtp_Date.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dtp_Date.Name = "dtp_Date";
      this.dtp_Date.ReadOnly = false;
      this.dtp_Date.Size = new System.Drawing.Size(96, 21);
      this.dtp_Date.TabIndex = 2;
      this.dtp_Date.Value = new DateTime(2005, 5, 18, 14, 4, 27, 926);
      this.dtp_Date.ValueChanged += new EventHandler(this.dtp_Date_ValueChanged);
      //
      // gb_Action
      //
      this.gb_Action.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
      this.gb_Action.Controls.Add(this.rb_Action_Compaund);
      this.gb_Action.Controls.Add(this.rb_Action_CreateInvoice);
      this.gb_Action.Controls.Add(this.rb_Action_None);
      this.gb_Action.Location = new System.Drawing.Point(10, 76);
      this.gb_Action.Name = "gb_Action";
      this.gb_Action.Size = new System.Drawing.Size(316, 89);
      this.gb_Action.TabIndex = 5;
      this.gb_Action.TabStop = false;
      this.gb_Action.Text = "Action after save";
      this.gb_Action.TextID = 0;
      //
      // rb_Action_Compaund
      //
      this.rb_Action_Compaund.AutoSize = true;
      this.rb_Action_Compaund.Location = new System.Drawing.Point(19, 66);
      this.rb_Action_Compaund.Name = "rb_Action_Compaund";
      this.rb_Action_Compaund.Size = new System.Drawing.Size(164, 17);
      this.rb_Action_Compaund.TabIndex = 2;
      this.rb_Action_Compaund.Text = "Create compound transaction";
      this.rb_Action_Compaund.TextID = 0;
      this.rb_Action_Compaund.UseVisualStyleBackColor = true;
      //
      // rb_Action_CreateInvoice
      //
      this.rb_Action_CreateInvoice.AutoSize = true;
      this.rb_Action_CreateInvoice.Location = new System.Drawing.Point(19, 43);
      this.rb_Action_CreateInvoice.Name = "rb_Action_CreateInvoice";
      this.rb_Action_CreateInvoice.Size = new System.Drawing.Size(138, 17);
      this.rb_Action_CreateInvoice.TabIndex = 1;
      this.rb_Action_CreateInvoice.Text = "Create payables invoice";
      this.rb_Action_CreateInvoice.TextID = 0;
      this.rb_Action_CreateInvoice.UseVisualStyleBackColor = true;
      //
      // rb_Action_None
      //
      this.rb_Action_None.AutoSize = true;
      this.rb_Action_None.Checked = true;
      this.rb_Action_None.Location = new System.Drawing.Point(19, 20);
      this.rb_Action_None.Name = "rb_Action_None";
      this.rb_Action_None.Size = new System.Drawing.Size(51, 17);
      this.rb_Action_None.TabIndex = 0;
      this.rb_Action_None.Text = "None";
      this.rb_Action_None.TextID = 0;
      this.rb_Action_None.UseVisualStyleBackColor = true;
      //
      // chb_Reconciliation
      //
      this.chb_Reconciliation.AutoSize = true;
      this.chb_Reconciliation.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.chb_Reconciliation.Location = new System.Drawing.Point(16, 176);
      this.chb_Reconciliation.Name = "chb_Reconciliation";
      this.chb_Reconciliation.Size = new System.Drawing.Size(99, 18);
      this.chb_Reconciliation.TabIndex = 36;
      this.chb_Reconciliation.TabStop = false;
      this.chb_Reconciliation.Text = "Reconciliation";
      this.chb_Reconciliation.TextID = 0;
      //
      // TzFormReportSaveVAT
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(340, 235);
      this.Controls.Add(this.chb_Reconciliation);
      this.Controls.Add(this.gb_Action);
      this.Controls.Add(this.dtp_Date);
      this.Controls.Add(this.tb_Name);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_OK);
      this.Controls.Add(this.lbl_Date);
      this.Controls.Add(this.lbl_Name);
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(356, 274);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(356, 274);
      this.Name = "TzFormReportSaveVAT";
      this.ShowInTaskbar = false;
      this.Text = "TzFormReportSaveVAT";
      this.TopMost = true;
      this.gb_Action.ResumeLayout(false);
      this.gb_Action.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion Windows.Forms
  }
}
