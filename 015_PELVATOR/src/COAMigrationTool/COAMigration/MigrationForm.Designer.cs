using System.Windows.Forms;
using PelriDor;

namespace COAMigrationTool
{
	public partial class MigrationForm : TzForm
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.wizard = new PelriDor.TzWizard();
      this.pageCreateMigration = new PelriDor.TzWizardPage();
      this.panelNewMigration = new System.Windows.Forms.Panel();
      this.textBox2 = new System.Windows.Forms.TextBox();
      this.pageChooseCOA = new PelriDor.TzWizardPage();
      this.panelCOA = new System.Windows.Forms.Panel();
      this.panelClients = new System.Windows.Forms.Panel();
      this.cbClients = new System.Windows.Forms.ComboBox();
      this.lblClient = new PelriDor.TzLabel();
      this.cbCOAs = new System.Windows.Forms.ComboBox();
      this.lblCOA = new PelriDor.TzLabel();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.pageChooseOption = new PelriDor.TzWizardPage();
      this.panelOption = new System.Windows.Forms.Panel();
      this.panelPath = new PelriDor.TzPanel();
      this.btnMigrationFileDialog = new PelriDor.TzButton();
      this.tbMigrationFilePath = new System.Windows.Forms.TextBox();
      this.rb_UseMigrationFile = new PelriDor.TzRadioButton();
      this.panelPathCreate = new PelriDor.TzPanel();
      this.btnCreateMigrationFileDialog = new PelriDor.TzButton();
      this.tbCreateMigrationFilePath = new System.Windows.Forms.TextBox();
      this.rb_NewMigrationFile = new PelriDor.TzRadioButton();
      this.tb_Info = new System.Windows.Forms.TextBox();
      this.pageMigration = new PelriDor.TzWizardPage();
      this.coaTree = new COAMigrationTool.COATree();
      this.textBox3 = new System.Windows.Forms.TextBox();
      this.wizard.SuspendLayout();
      this.pageCreateMigration.SuspendLayout();
      this.pageChooseCOA.SuspendLayout();
      this.panelClients.SuspendLayout();
      this.pageChooseOption.SuspendLayout();
      this.panelOption.SuspendLayout();
      this.panelPath.SuspendLayout();
      this.panelPathCreate.SuspendLayout();
      this.pageMigration.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizard
      // 
      this.wizard.Controls.Add(this.pageChooseCOA);
      this.wizard.Controls.Add(this.pageChooseOption);
      this.wizard.Controls.Add(this.pageMigration);
      this.wizard.Controls.Add(this.pageCreateMigration);
      this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.wizard.Location = new System.Drawing.Point(0, 0);
      this.wizard.Name = "wizard";
      this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageChooseOption,
            this.pageChooseCOA,
            this.pageCreateMigration,
            this.pageMigration});
      this.wizard.Size = new System.Drawing.Size(784, 562);
      this.wizard.TabIndex = 0;
      // 
      // pageCreateMigration
      // 
      this.pageCreateMigration.Controls.Add(this.panelNewMigration);
      this.pageCreateMigration.Controls.Add(this.textBox2);
      this.pageCreateMigration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pageCreateMigration.IsFinishPage = false;
      this.pageCreateMigration.Location = new System.Drawing.Point(0, 0);
      this.pageCreateMigration.Name = "pageCreateMigration";
      this.pageCreateMigration.Padding = new System.Windows.Forms.Padding(8);
      this.pageCreateMigration.Size = new System.Drawing.Size(784, 514);
      this.pageCreateMigration.TabIndex = 3;
      this.pageCreateMigration.CloseFromBack += new PelriDor.PageEventHandler(this.pageCreateMigration_CloseFromBack);
      this.pageCreateMigration.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageCreateMigration_BeforeCloseFromNext);
      this.pageCreateMigration.CloseFromNext += new PelriDor.PageEventHandler(this.pageCreateMigration_CloseFromNext);
      this.pageCreateMigration.ShowFromBack += new System.EventHandler(this.pageCreateMigration_ShowFromBack);
      this.pageCreateMigration.ShowFromNext += new System.EventHandler(this.pageCOAs_ShowFromNext);
      // 
      // panelNewMigration
      // 
      this.panelNewMigration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelNewMigration.Location = new System.Drawing.Point(8, 72);
      this.panelNewMigration.Name = "panelNewMigration";
      this.panelNewMigration.Size = new System.Drawing.Size(768, 434);
      this.panelNewMigration.TabIndex = 6;
      // 
      // textBox2
      // 
      this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox2.Dock = System.Windows.Forms.DockStyle.Top;
      this.textBox2.Location = new System.Drawing.Point(8, 8);
      this.textBox2.Multiline = true;
      this.textBox2.Name = "textBox2";
      this.textBox2.ReadOnly = true;
      this.textBox2.Size = new System.Drawing.Size(768, 64);
      this.textBox2.TabIndex = 5;
      this.textBox2.Text = "Call context menu for choose migration action";
      // 
      // pageChooseCOA
      // 
      this.pageChooseCOA.Controls.Add(this.panelCOA);
      this.pageChooseCOA.Controls.Add(this.panelClients);
      this.pageChooseCOA.Controls.Add(this.textBox1);
      this.pageChooseCOA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pageChooseCOA.IsFinishPage = false;
      this.pageChooseCOA.Location = new System.Drawing.Point(0, 0);
      this.pageChooseCOA.Name = "pageChooseCOA";
      this.pageChooseCOA.Padding = new System.Windows.Forms.Padding(8);
      this.pageChooseCOA.Size = new System.Drawing.Size(784, 514);
      this.pageChooseCOA.TabIndex = 2;
      this.pageChooseCOA.ShowFromNext += new System.EventHandler(this.pageChooseCOA_ShowFromNext);
      // 
      // panelCOA
      // 
      this.panelCOA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelCOA.Location = new System.Drawing.Point(8, 157);
      this.panelCOA.Name = "panelCOA";
      this.panelCOA.Size = new System.Drawing.Size(768, 349);
      this.panelCOA.TabIndex = 6;
      // 
      // panelClients
      // 
      this.panelClients.Controls.Add(this.cbClients);
      this.panelClients.Controls.Add(this.lblClient);
      this.panelClients.Controls.Add(this.cbCOAs);
      this.panelClients.Controls.Add(this.lblCOA);
      this.panelClients.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelClients.Location = new System.Drawing.Point(8, 72);
      this.panelClients.Name = "panelClients";
      this.panelClients.Size = new System.Drawing.Size(768, 85);
      this.panelClients.TabIndex = 5;
      // 
      // cbClients
      // 
      this.cbClients.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbClients.FormattingEnabled = true;
      this.cbClients.Location = new System.Drawing.Point(175, 14);
      this.cbClients.Name = "cbClients";
      this.cbClients.Size = new System.Drawing.Size(225, 21);
      this.cbClients.TabIndex = 1;
      this.cbClients.SelectedIndexChanged += new System.EventHandler(this.cbClients_SelectedIndexChanged);
      // 
      // lblClient
      // 
      this.lblClient.AutoEllipsis = true;
      this.lblClient.AutoSize = true;
      this.lblClient.Location = new System.Drawing.Point(15, 17);
      this.lblClient.Name = "lblClient";
      this.lblClient.Size = new System.Drawing.Size(34, 13);
      this.lblClient.TabIndex = 0;
      this.lblClient.Text = "Client";
      this.lblClient.TextID = 0;
      this.lblClient.TooltipText = "";
      // 
      // cbCOAs
      // 
      this.cbCOAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbCOAs.FormattingEnabled = true;
      this.cbCOAs.Location = new System.Drawing.Point(175, 47);
      this.cbCOAs.Name = "cbCOAs";
      this.cbCOAs.Size = new System.Drawing.Size(225, 21);
      this.cbCOAs.TabIndex = 3;
      this.cbCOAs.SelectedIndexChanged += new System.EventHandler(this.cbCOAs_SelectedIndexChanged);
      // 
      // lblCOA
      // 
      this.lblCOA.AutoEllipsis = true;
      this.lblCOA.AutoSize = true;
      this.lblCOA.Location = new System.Drawing.Point(15, 50);
      this.lblCOA.Name = "lblCOA";
      this.lblCOA.Size = new System.Drawing.Size(69, 13);
      this.lblCOA.TabIndex = 2;
      this.lblCOA.Text = "Current COA";
      this.lblCOA.TextID = 0;
      this.lblCOA.TooltipText = "";
      // 
      // textBox1
      // 
      this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.textBox1.Location = new System.Drawing.Point(8, 8);
      this.textBox1.Multiline = true;
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      this.textBox1.Size = new System.Drawing.Size(768, 64);
      this.textBox1.TabIndex = 4;
      this.textBox1.Text = "Please choose client to migrate and COA";
      // 
      // pageChooseOption
      // 
      this.pageChooseOption.Controls.Add(this.panelOption);
      this.pageChooseOption.Controls.Add(this.tb_Info);
      this.pageChooseOption.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pageChooseOption.IsFinishPage = false;
      this.pageChooseOption.Location = new System.Drawing.Point(0, 0);
      this.pageChooseOption.Margin = new System.Windows.Forms.Padding(4);
      this.pageChooseOption.Name = "pageChooseOption";
      this.pageChooseOption.Padding = new System.Windows.Forms.Padding(8);
      this.pageChooseOption.Size = new System.Drawing.Size(784, 514);
      this.pageChooseOption.TabIndex = 1;
      this.pageChooseOption.ShowFromNext += new System.EventHandler(this.pageChooseOption_ShowFromNext);
      // 
      // panelOption
      // 
      this.panelOption.Controls.Add(this.panelPath);
      this.panelOption.Controls.Add(this.rb_UseMigrationFile);
      this.panelOption.Controls.Add(this.panelPathCreate);
      this.panelOption.Controls.Add(this.rb_NewMigrationFile);
      this.panelOption.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelOption.Location = new System.Drawing.Point(8, 72);
      this.panelOption.Margin = new System.Windows.Forms.Padding(4);
      this.panelOption.Name = "panelOption";
      this.panelOption.Padding = new System.Windows.Forms.Padding(8);
      this.panelOption.Size = new System.Drawing.Size(768, 254);
      this.panelOption.TabIndex = 6;
      // 
      // panelPath
      // 
      this.panelPath.Controls.Add(this.btnMigrationFileDialog);
      this.panelPath.Controls.Add(this.tbMigrationFilePath);
      this.panelPath.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelPath.Location = new System.Drawing.Point(8, 90);
      this.panelPath.Name = "panelPath";
      this.panelPath.Size = new System.Drawing.Size(752, 43);
      this.panelPath.TabIndex = 7;
      this.panelPath.Visible = false;
      // 
      // btnMigrationFileDialog
      // 
      this.btnMigrationFileDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnMigrationFileDialog.BackColor = System.Drawing.SystemColors.Control;
      this.btnMigrationFileDialog.Location = new System.Drawing.Point(708, 9);
      this.btnMigrationFileDialog.Name = "btnMigrationFileDialog";
      this.btnMigrationFileDialog.Size = new System.Drawing.Size(40, 23);
      this.btnMigrationFileDialog.TabIndex = 5;
      this.btnMigrationFileDialog.Text = "...";
      this.btnMigrationFileDialog.TextID = 0;
      this.btnMigrationFileDialog.TooltipText = "";
      this.btnMigrationFileDialog.UseVisualStyleBackColor = false;
      this.btnMigrationFileDialog.Click += new System.EventHandler(this.btnMigrationFileDialog_Click);
      // 
      // tbMigrationFilePath
      // 
      this.tbMigrationFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbMigrationFilePath.Location = new System.Drawing.Point(147, 9);
      this.tbMigrationFilePath.Name = "tbMigrationFilePath";
      this.tbMigrationFilePath.Size = new System.Drawing.Size(555, 21);
      this.tbMigrationFilePath.TabIndex = 4;
      // 
      // rb_UseMigrationFile
      // 
      this.rb_UseMigrationFile.Dock = System.Windows.Forms.DockStyle.Top;
      this.rb_UseMigrationFile.Location = new System.Drawing.Point(8, 68);
      this.rb_UseMigrationFile.Name = "rb_UseMigrationFile";
      this.rb_UseMigrationFile.Size = new System.Drawing.Size(752, 22);
      this.rb_UseMigrationFile.TabIndex = 2;
      this.rb_UseMigrationFile.Text = "Perform Migration";
      this.rb_UseMigrationFile.TextID = 0;
      this.rb_UseMigrationFile.UseVisualStyleBackColor = true;
      this.rb_UseMigrationFile.CheckedChanged += new System.EventHandler(this.rb_UseMigrationFile_CheckedChanged);
      // 
      // panelPathCreate
      // 
      this.panelPathCreate.Controls.Add(this.btnCreateMigrationFileDialog);
      this.panelPathCreate.Controls.Add(this.tbCreateMigrationFilePath);
      this.panelPathCreate.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelPathCreate.Location = new System.Drawing.Point(8, 30);
      this.panelPathCreate.Name = "panelPathCreate";
      this.panelPathCreate.Size = new System.Drawing.Size(752, 38);
      this.panelPathCreate.TabIndex = 8;
      // 
      // btnCreateMigrationFileDialog
      // 
      this.btnCreateMigrationFileDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCreateMigrationFileDialog.BackColor = System.Drawing.SystemColors.Control;
      this.btnCreateMigrationFileDialog.Location = new System.Drawing.Point(708, 9);
      this.btnCreateMigrationFileDialog.Name = "btnCreateMigrationFileDialog";
      this.btnCreateMigrationFileDialog.Size = new System.Drawing.Size(40, 23);
      this.btnCreateMigrationFileDialog.TabIndex = 5;
      this.btnCreateMigrationFileDialog.Text = "...";
      this.btnCreateMigrationFileDialog.TextID = 0;
      this.btnCreateMigrationFileDialog.TooltipText = "";
      this.btnCreateMigrationFileDialog.UseVisualStyleBackColor = false;
      this.btnCreateMigrationFileDialog.Click += new System.EventHandler(this.btnMigrationFileDialog_Click);
      // 
      // tbCreateMigrationFilePath
      // 
      this.tbCreateMigrationFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbCreateMigrationFilePath.Location = new System.Drawing.Point(147, 9);
      this.tbCreateMigrationFilePath.Name = "tbCreateMigrationFilePath";
      this.tbCreateMigrationFilePath.Size = new System.Drawing.Size(555, 21);
      this.tbCreateMigrationFilePath.TabIndex = 4;
      // 
      // rb_NewMigrationFile
      // 
      this.rb_NewMigrationFile.Checked = true;
      this.rb_NewMigrationFile.Dock = System.Windows.Forms.DockStyle.Top;
      this.rb_NewMigrationFile.Location = new System.Drawing.Point(8, 8);
      this.rb_NewMigrationFile.Name = "rb_NewMigrationFile";
      this.rb_NewMigrationFile.Size = new System.Drawing.Size(752, 22);
      this.rb_NewMigrationFile.TabIndex = 1;
      this.rb_NewMigrationFile.Text = "Create/Edit  Migration File";
      this.rb_NewMigrationFile.TextID = 0;
      this.rb_NewMigrationFile.UseVisualStyleBackColor = true;
      this.rb_NewMigrationFile.CheckedChanged += new System.EventHandler(this.rb_NewMigrationFile_CheckedChanged);
      // 
      // tb_Info
      // 
      this.tb_Info.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tb_Info.Dock = System.Windows.Forms.DockStyle.Top;
      this.tb_Info.Location = new System.Drawing.Point(8, 8);
      this.tb_Info.Multiline = true;
      this.tb_Info.Name = "tb_Info";
      this.tb_Info.ReadOnly = true;
      this.tb_Info.Size = new System.Drawing.Size(768, 64);
      this.tb_Info.TabIndex = 0;
      this.tb_Info.Text = "Please choose your Option";
      // 
      // pageMigration
      // 
      this.pageMigration.Controls.Add(this.coaTree);
      this.pageMigration.Controls.Add(this.textBox3);
      this.pageMigration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pageMigration.IsFinishPage = true;
      this.pageMigration.Location = new System.Drawing.Point(0, 0);
      this.pageMigration.Name = "pageMigration";
      this.pageMigration.Padding = new System.Windows.Forms.Padding(8);
      this.pageMigration.Size = new System.Drawing.Size(784, 514);
      this.pageMigration.TabIndex = 4;
      this.pageMigration.CloseFromBack += new PelriDor.PageEventHandler(this.pageMigration_CloseFromBack);
      this.pageMigration.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageMigration_BeforeCloseFromNext);
      this.pageMigration.CloseFromNext += new PelriDor.PageEventHandler(this.pageMigration_CloseFromNext);
      this.pageMigration.ShowFromNext += new System.EventHandler(this.pageMigration_ShowFromNext);
      // 
      // coaTree
      // 
      this.coaTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.coaTree.HideSelection = false;
      this.coaTree.ImageIndex = 0;
      this.coaTree.Location = new System.Drawing.Point(8, 72);
      this.coaTree.Name = "coaTree";
      this.coaTree.SelectedImageIndex = 0;
      this.coaTree.Size = new System.Drawing.Size(768, 434);
      this.coaTree.TabIndex = 0;
      // 
      // textBox3
      // 
      this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox3.Dock = System.Windows.Forms.DockStyle.Top;
      this.textBox3.Location = new System.Drawing.Point(8, 8);
      this.textBox3.Multiline = true;
      this.textBox3.Name = "textBox3";
      this.textBox3.ReadOnly = true;
      this.textBox3.Size = new System.Drawing.Size(768, 64);
      this.textBox3.TabIndex = 6;
      this.textBox3.Text = "Preview migrated COA\r\nChanges are displayed marked elements\r\n";
      // 
      // MigrationForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(784, 562);
      this.Controls.Add(this.wizard);
      this.MinimumSize = new System.Drawing.Size(800, 600);
      this.Name = "MigrationForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Chart of account migration wizard";
      this.wizard.ResumeLayout(false);
      this.pageCreateMigration.ResumeLayout(false);
      this.pageCreateMigration.PerformLayout();
      this.pageChooseCOA.ResumeLayout(false);
      this.pageChooseCOA.PerformLayout();
      this.panelClients.ResumeLayout(false);
      this.panelClients.PerformLayout();
      this.pageChooseOption.ResumeLayout(false);
      this.pageChooseOption.PerformLayout();
      this.panelOption.ResumeLayout(false);
      this.panelPath.ResumeLayout(false);
      this.panelPath.PerformLayout();
      this.panelPathCreate.ResumeLayout(false);
      this.panelPathCreate.PerformLayout();
      this.pageMigration.ResumeLayout(false);
      this.pageMigration.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private TzWizard wizard;
    private TzWizardPage pageChooseOption;
    private TzRadioButton rb_UseMigrationFile;
    private TzRadioButton rb_NewMigrationFile;
    private TextBox tb_Info;
    private TzWizardPage pageChooseCOA;
    private TextBox textBox1;
    private ComboBox cbCOAs;
    private TzLabel lblCOA;
    private ComboBox cbClients;
    private TzLabel lblClient;
    private TzWizardPage pageCreateMigration;
    private TextBox textBox2;
    private Panel panelCOA;
    private Panel panelClients;
    private Panel panelOption;
    private TzButton btnMigrationFileDialog;
    private TextBox tbMigrationFilePath;
    private Panel panelNewMigration;
    private TzWizardPage pageMigration;
    private COATree coaTree;
    private TextBox textBox3;
    private TzPanel panelPath;
    private TzPanel panelPathCreate;
    private TzButton btnCreateMigrationFileDialog;
    private TextBox tbCreateMigrationFilePath;
  }
}
