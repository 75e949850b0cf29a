/*
 * About dialog that lays out the product, version and report engine labels. InitForm creates a
 * version localization object whose TextChanged handler reruns ShowVersion. ShowVersion puts the
 * running report engine's version into the localized engine text. DoneForm unhooks that handler
 * and disposes the object. Escape or OK closes the dialog.
 */
using System;
using System.Windows.Forms;

using combit.Reporting;

using IxtaVik;

using PelriDor;
using TordaVo;

namespace PelvaTor
{
  // Klasse dient zur Anzeige eines About Dialoges
  public class TzFormAbout : TzForm
  {
    private TzButton btn_OK;

    // Global Loc's
    private TzLocalizationVersionString loc_Version = null;
    private System.Windows.Forms.Panel panel1;
    private TzLabel lbl_Product;
    private TzLabel lbl_ProductReport;
    private TzLabel lbl_Copyright;
    private TzLabel lbl_Version;
    private PictureBox pictureBox1;
    private TzLabel lbl_AllRightsReserved;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Panel panel2;
    private TzLabel lbl_CopyrightReport;
    // Constructor
    public TzFormAbout()
    {
    }

    // Init Form
    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();

      // Setup Loc's
      this.loc_Version = new TzLocalizationVersionString();
      // Subscribing before the first ShowVersion lets later text changes refresh both labels, and
      // DoneForm must remove this handler again.
      this.loc_Version.TextChanged += new System.EventHandler(this.loc_Version_TextChanged);

      ShowVersion();
    }

    // Done Form
    protected override void DoneForm()
    {
      // Free Loc's
      if (this.loc_Version != null)
      {
        // A new delegate instance still unsubscribes, because delegates compare equal by target
        // and method.
        this.loc_Version.TextChanged -= new System.EventHandler(this.loc_Version_TextChanged);
        this.loc_Version.Dispose();
        this.loc_Version = null;
      }

      base.DoneForm();
    }

    // Sprachressourcen setzen
    protected override void Localization()
    {
      this.TextID = 250000;
      this.lbl_Product.TextID = 250003;
      this.lbl_Copyright.TextID = 250004;
      this.lbl_CopyrightReport.TextID = 250007;
      this.lbl_AllRightsReserved.TextID = 250005;
      this.btn_OK.TextID = 250001;

      base.Localization();
    }

    // Frame als visible ausgegeben
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      TzUtils.ClearMemory();
    }

    // Process Cmd-Key
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
      // Returning true marks Escape as handled, so the base does not process it further.
      if (keyData == System.Windows.Forms.Keys.Escape)
      {
        this.Close();
        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    private void ShowVersion()
    {
      string version = TzTypesSettings.GetProductVersion();
      lbl_Version.Text = this.loc_Version.Text;

      //Report Version
      string report = TzLocalization.CreateText(250006, "Report-/Print engine List & Label ® Version 20.0");

      // The pattern takes the first run of digits plus any following dots or digits, such as
      // "20.0" in the fallback text. If no digit is found, the localized text stays unchanged.
      var rgx = System.Text.RegularExpressions.Regex.Match(report, @"[0-9]+[.[0-9]+]?");
      if (rgx.Success)
        report = report.Replace(rgx.Value, LlCore.LlGetVersion(LlVersion.Major).ToString() + "." +
                                           LlCore.LlGetVersion(LlVersion.Minor).ToString());

      lbl_ProductReport.Text = report;
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// This handler runs whenever the localized version text changes, and it rebuilds both version
    /// labels.
    /// </summary>
    private void loc_Version_TextChanged(object sender, System.EventArgs e)
    {
      this.ShowVersion();
    }

    private void InitializeComponent()
    {
      this.btn_OK = new TzButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lbl_AllRightsReserved = new TzLabel();
      this.lbl_CopyrightReport = new TzLabel();
      this.lbl_ProductReport = new TzLabel();
      this.lbl_Version = new TzLabel();
      this.lbl_Product = new TzLabel();
      this.lbl_Copyright = new TzLabel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // btn_OK
      // 
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_OK.Location = new System.Drawing.Point(135, 3);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(114, 24);
      this.btn_OK.TabIndex = 0;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = false;
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.lbl_AllRightsReserved);
      this.panel1.Controls.Add(this.lbl_CopyrightReport);
      this.panel1.Controls.Add(this.lbl_ProductReport);
      this.panel1.Controls.Add(this.lbl_Version);
      this.panel1.Controls.Add(this.lbl_Product);
      this.panel1.Controls.Add(this.lbl_Copyright);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(75, 3);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(234, 157);
      this.panel1.TabIndex = 5;
      // 
      // lbl_AllRightsReserved
      // 
      this.lbl_AllRightsReserved.AutoEllipsis = true;
      this.lbl_AllRightsReserved.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_AllRightsReserved.Location = new System.Drawing.Point(2, 122);
      this.lbl_AllRightsReserved.Name = "lbl_AllRightsReserved";
      this.lbl_AllRightsReserved.Size = new System.Drawing.Size(235, 24);
      this.lbl_AllRightsReserved.TabIndex = 10;
      this.lbl_AllRightsReserved.Text = "All rights reserved.";
      this.lbl_AllRightsReserved.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_AllRightsReserved.TextID = 0;
      this.lbl_AllRightsReserved.TooltipText = "";
      // 
      // lbl_CopyrightReport
      // 
      this.lbl_CopyrightReport.AutoEllipsis = true;
      this.lbl_CopyrightReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_CopyrightReport.Location = new System.Drawing.Point(2, 98);
      this.lbl_CopyrightReport.Name = "lbl_CopyrightReport";
      this.lbl_CopyrightReport.Size = new System.Drawing.Size(235, 24);
      this.lbl_CopyrightReport.TabIndex = 9;
      this.lbl_CopyrightReport.Text = "Copyright combit® GmbH 1991-2005";
      this.lbl_CopyrightReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_CopyrightReport.TextID = 0;
      this.lbl_CopyrightReport.TooltipText = "";
      // 
      // lbl_ProductReport
      // 
      this.lbl_ProductReport.AutoEllipsis = true;
      this.lbl_ProductReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_ProductReport.Location = new System.Drawing.Point(2, 74);
      this.lbl_ProductReport.Name = "lbl_ProductReport";
      this.lbl_ProductReport.Size = new System.Drawing.Size(235, 24);
      this.lbl_ProductReport.TabIndex = 7;
      this.lbl_ProductReport.Text = "Report-/Print engine List & Label ® Version 11.0";
      this.lbl_ProductReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_ProductReport.TextID = 0;
      this.lbl_ProductReport.TooltipText = "";
      // 
      // lbl_Version
      // 
      this.lbl_Version.AutoEllipsis = true;
      this.lbl_Version.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_Version.Location = new System.Drawing.Point(2, 26);
      this.lbl_Version.Name = "lbl_Version";
      this.lbl_Version.Size = new System.Drawing.Size(235, 24);
      this.lbl_Version.TabIndex = 6;
      this.lbl_Version.Text = "Version X.XX.XXXX";
      this.lbl_Version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Version.TextID = 0;
      this.lbl_Version.TooltipText = "";
      // 
      // lbl_Product
      // 
      this.lbl_Product.AutoEllipsis = true;
      this.lbl_Product.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_Product.Location = new System.Drawing.Point(2, 2);
      this.lbl_Product.Name = "lbl_Product";
      this.lbl_Product.Size = new System.Drawing.Size(235, 24);
      this.lbl_Product.TabIndex = 8;
      this.lbl_Product.Text = "PelvaTor";
      this.lbl_Product.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Product.TextID = 0;
      this.lbl_Product.TooltipText = "";
      // 
      // lbl_Copyright
      // 
      this.lbl_Copyright.AutoEllipsis = true;
      this.lbl_Copyright.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_Copyright.Location = new System.Drawing.Point(2, 50);
      this.lbl_Copyright.Name = "lbl_Copyright";
      this.lbl_Copyright.Size = new System.Drawing.Size(235, 20);
      this.lbl_Copyright.TabIndex = 5;
      this.lbl_Copyright.Text = "Copyright © 2006-2023 Obbenix Solutions AG";
      this.lbl_Copyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Copyright.TextID = 0;
      this.lbl_Copyright.TooltipText = "";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox1.Image = global::PelvaTor.Properties.Resources.ObbenixLogoAbout;
      this.pictureBox1.Location = new System.Drawing.Point(8, 8);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(368, 110);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 6;
      this.pictureBox1.TabStop = false;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 126);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 163);
      this.tableLayoutPanel1.TabIndex = 7;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 3;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.Controls.Add(this.btn_OK, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 289);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(384, 32);
      this.tableLayoutPanel2.TabIndex = 8;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.pictureBox1);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(8);
      this.panel2.Size = new System.Drawing.Size(384, 126);
      this.panel2.TabIndex = 9;
      // 
      // TzFormAbout
      // 
      this.AcceptButton = this.btn_OK;
      this.ClientSize = new System.Drawing.Size(384, 321);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.tableLayoutPanel2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(400, 360);
      this.Name = "TzFormAbout";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "About";

      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
