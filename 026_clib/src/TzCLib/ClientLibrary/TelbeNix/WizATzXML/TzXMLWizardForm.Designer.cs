namespace TelbeNix
{
	partial class TzXMLWizardForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzXMLWizardForm));
			this.wizardXML = new PelriDor.TzWizard();
			this.pageWelcome = new PelriDor.TzWizardPage();
			this.gb_SelectAction = new PelriDor.TzGroupBox();
			this.rb_Restore = new TelbeNix.TzWizardRadioButton();
			this.rb_Backup = new TelbeNix.TzWizardRadioButton();
			this.gb_Information = new PelriDor.TzGroupBox();
			this.tb_About = new PelriDor.TzTextBox();
			this.pageProcess = new PelriDor.TzWizardPage();
			this.m_wizardControl = new TelbeNix.TzXMLWizardControl();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.lbl_Process = new PelriDor.TzToolStripStatusLabel();
			this.progress = new System.Windows.Forms.ToolStripProgressBar();
			this.dgSelectFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.timer_Progress = new System.Windows.Forms.Timer(this.components);
			this.wizardXML.SuspendLayout();
			this.pageWelcome.SuspendLayout();
			this.gb_SelectAction.SuspendLayout();
			this.gb_Information.SuspendLayout();
			this.pageProcess.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardXML
			// 
			this.wizardXML.Controls.Add(this.pageWelcome);
			this.wizardXML.Controls.Add(this.pageProcess);
			this.wizardXML.Controls.Add(this.statusStrip);
			this.wizardXML.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardXML.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizardXML.Location = new System.Drawing.Point(0, 0);
			this.wizardXML.Name = "wizardXML";
			this.wizardXML.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageWelcome,
            this.pageProcess});
			this.wizardXML.Size = new System.Drawing.Size(644, 362);
			this.wizardXML.TabIndex = 0;
			// 
			// pageWelcome
			// 
			this.pageWelcome.Controls.Add(this.gb_SelectAction);
			this.pageWelcome.Controls.Add(this.gb_Information);
			this.pageWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageWelcome.IsFinishPage = false;
			this.pageWelcome.Location = new System.Drawing.Point(0, 0);
			this.pageWelcome.Name = "pageWelcome";
			this.pageWelcome.Size = new System.Drawing.Size(644, 292);
			this.pageWelcome.TabIndex = 1;
			this.pageWelcome.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageWelcome_BeforeCloseFromNext);
			this.pageWelcome.CloseFromNext += new PelriDor.PageEventHandler(this.pageWelcome_CloseFromNext);
			// 
			// gb_SelectAction
			// 
			this.gb_SelectAction.Controls.Add(this.rb_Restore);
			this.gb_SelectAction.Controls.Add(this.rb_Backup);
			this.gb_SelectAction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_SelectAction.Location = new System.Drawing.Point(0, 157);
			this.gb_SelectAction.Name = "gb_SelectAction";
			this.gb_SelectAction.Size = new System.Drawing.Size(644, 135);
			this.gb_SelectAction.TabIndex = 1;
			this.gb_SelectAction.TabStop = false;
			// 
			// rb_Restore
			// 
			this.rb_Restore.AutoSize = true;
			this.rb_Restore.Location = new System.Drawing.Point(28, 71);
			this.rb_Restore.Name = "rb_Restore";
			this.rb_Restore.Size = new System.Drawing.Size(63, 17);
			this.rb_Restore.TabIndex = 1;
			this.rb_Restore.Text = "Restore";
			this.rb_Restore.TextID = 0;
			this.rb_Restore.UseVisualStyleBackColor = true;
			this.rb_Restore.WizardType = TelbeNix.TzXMLWizardType.Restore;
			// 
			// rb_Backup
			// 
			this.rb_Backup.AutoSize = true;
			this.rb_Backup.Checked = true;
			this.rb_Backup.Location = new System.Drawing.Point(28, 35);
			this.rb_Backup.Name = "rb_Backup";
			this.rb_Backup.Size = new System.Drawing.Size(59, 17);
			this.rb_Backup.TabIndex = 0;
			this.rb_Backup.Text = "Backup";
			this.rb_Backup.TextID = 0;
			this.rb_Backup.UseVisualStyleBackColor = true;
			this.rb_Backup.WizardType = TelbeNix.TzXMLWizardType.Backup;
			// 
			// gb_Information
			// 
			this.gb_Information.Controls.Add(this.tb_About);
			this.gb_Information.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_Information.Location = new System.Drawing.Point(0, 0);
			this.gb_Information.Name = "gb_Information";
			this.gb_Information.Size = new System.Drawing.Size(644, 157);
			this.gb_Information.TabIndex = 0;
			this.gb_Information.TabStop = false;
			this.gb_Information.Text = "About XML Wizard";
			// 
			// tb_About
			// 
			this.tb_About.AllowPaste = true;
			this.tb_About.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(239)))));
			this.tb_About.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_About.Location = new System.Drawing.Point(3, 17);
			this.tb_About.Multiline = true;
			this.tb_About.Name = "tb_About";
			this.tb_About.Size = new System.Drawing.Size(638, 137);
			this.tb_About.TabIndex = 0;
			this.tb_About.Text = "Welcome to Obbenix XML Wizard\r\nThis tool allows you to Import/Export or Backup/Restore Obbenix Client\r\n \r\nOn this stage you have to select action you want wizard helps you to perform.";
			// 
			// pageProcess
			// 
			this.pageProcess.Controls.Add(this.m_wizardControl);
			this.pageProcess.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageProcess.IsFinishPage = true;
			this.pageProcess.Location = new System.Drawing.Point(0, 0);
			this.pageProcess.Name = "pageProcess";
			this.pageProcess.Size = new System.Drawing.Size(644, 292);
			this.pageProcess.TabIndex = 3;
			this.pageProcess.CloseFromBack += new PelriDor.PageEventHandler(this.pageProcess_CloseFromBack);
			this.pageProcess.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageProcess_BeforeCloseFromNext);
			this.pageProcess.ShowFromNext += new System.EventHandler(this.pageProcess_ShowFromNext);
			// 
			// m_wizardControl
			// 
			this.m_wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wizardControl.Location = new System.Drawing.Point(0, 0);
			this.m_wizardControl.MinimumSize = new System.Drawing.Size(640, 300);
			this.m_wizardControl.Name = "m_wizardControl";
			this.m_wizardControl.Size = new System.Drawing.Size(644, 300);
			this.m_wizardControl.TabIndex = 0;
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_Process,
            this.progress});
			this.statusStrip.Location = new System.Drawing.Point(0, 340);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(644, 22);
			this.statusStrip.TabIndex = 4;
			this.statusStrip.Text = "Progress Status";
			// 
			// lbl_Process
			// 
			this.lbl_Process.Name = "lbl_Process";
			this.lbl_Process.Size = new System.Drawing.Size(47, 17);
			this.lbl_Process.Text = "Process";
			this.lbl_Process.TextID = -1;
			this.lbl_Process.Visible = false;
			// 
			// progress
			// 
			this.progress.Name = "progress";
			this.progress.Size = new System.Drawing.Size(100, 16);
			this.progress.Visible = false;
			// 
			// timer_Progress
			// 
			this.timer_Progress.Tick += new System.EventHandler(this.timer_Progress_Tick);
			// 
			// TzXMLWizardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(644, 362);
			this.Controls.Add(this.wizardXML);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(660, 400);
			this.Name = "TzXMLWizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welcome to Obbenix XML Wizard";
			this.wizardXML.ResumeLayout(false);
			this.wizardXML.PerformLayout();
			this.pageWelcome.ResumeLayout(false);
			this.gb_SelectAction.ResumeLayout(false);
			this.gb_SelectAction.PerformLayout();
			this.gb_Information.ResumeLayout(false);
			this.gb_Information.PerformLayout();
			this.pageProcess.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

		private PelriDor.TzWizard wizardXML;
        private PelriDor.TzWizardPage pageWelcome;
		private PelriDor.TzGroupBox gb_Information;
		private PelriDor.TzTextBox tb_About;
		private PelriDor.TzGroupBox gb_SelectAction;
		private TzWizardRadioButton rb_Backup;
		private PelriDor.TzWizardPage pageProcess;
		private TzWizardRadioButton rb_Restore;
		private System.Windows.Forms.FolderBrowserDialog dgSelectFolder;
		private System.Windows.Forms.StatusStrip statusStrip;
		private PelriDor.TzToolStripStatusLabel lbl_Process;
		private System.Windows.Forms.ToolStripProgressBar progress;
		private System.Windows.Forms.Timer timer_Progress;
		private TzXMLWizardControl m_wizardControl;
	}
}
