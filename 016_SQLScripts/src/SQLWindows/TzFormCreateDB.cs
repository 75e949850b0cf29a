/*
 * Dialog that collects a database name and a folder, and builds the data and log file paths from
 * them. The constructor stores the default folder, builds the controls, then ticks the
 * default-path box; a caller can only untick it when isLocal is true. Unticking opens the folder
 * picker, and a folder picked there becomes the folder for both paths. Create closes the dialog
 * with OK, and Cancel closes it with Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace DradeRen
{
    public class TzFormCreateDB : TzForm
    {
        private TzButton btn_Create;
        private TzTextBox tb_DataBase;
        private TzLabel lbl_DataBase;
        private TzButton btn_ChoicePath;
        private TzTextBox tb_Location;
        private TzCheckBox chb_DefPath;
        private TzLabel lbl_Location;
        private TzButton btn_Cancel;

        /// <summary>
        /// Fixed default folder; dbPath starts equal to it and changes only through the folder
        /// picker or the DBPath setter.
        /// </summary>
        private string defDBPath = string.Empty;
        private string dbPath = string.Empty;

        public string DBPath
        {
            get
            {
                return dbPath;
            }
            set
            {
                dbPath = value;
            }
        }
        public string DB
        {
            get
            {
                // Surrounding spaces are dropped, so " Sales " gives "Sales".
                return tb_DataBase.Text.Trim();
            }
        }
        public bool IsDefPath
        {
            get
            {
                return chb_DefPath.Checked;
            }
        }
        public string DBDataPath
        {
            get
            {
                // With dbPath "D:\Data" and name "Sales" this gives "D:\Data\Sales.mdf"; an empty
                // name gives "D:\Data\.mdf".
                return Path.Combine(dbPath, this.DB + ".mdf");
            }
        }
        public string DBLogPath
        {
            get
            {
                return Path.Combine(dbPath, this.DB + "_log.ldf");
            }
        }


        public TzFormCreateDB(bool isLocal, string dbName, string defDBPath) : base(false, true)
        {
            this.defDBPath = defDBPath;
            this.DBPath = defDBPath;

            InitForm();

            // Must run after InitForm, which creates the controls and wires CheckedChanged, so the
            // handler fills the location box and disables the picker button.
            chb_DefPath.Checked = true;

            chb_DefPath.Enabled = isLocal;

            if (!string.IsNullOrEmpty(dbName))
            {
                tb_DataBase.Text = dbName;
            }
        }


        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();

            this.TextID = 265000;
            lbl_DataBase.TextID = 265001;
            lbl_Location.TextID = 265002;
            chb_DefPath.TextID = 265003;
            btn_Create.TextID = 265004;
            btn_Cancel.TextID = 520001;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            tb_Location.Text = this.DBPath;
            // This raises CheckedChanged only if the box was unticked.
            chb_DefPath.Checked = true;
        }

        private void btn_ChoicePath_Click(object sender, EventArgs e)
        {
            // Open dialog
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = this.DBPath;

                // On Cancel, dbPath keeps its previous value.
                if (dlg.ShowDialog() == DialogResult.OK)
                    tb_Location.Text = dbPath = dlg.SelectedPath;
            }
        }

        private void chb_DefPath_CheckedChanged(object sender, EventArgs e)
        {
            if (chb_DefPath.Checked == true)
            {
                tb_Location.Text = defDBPath;
                btn_ChoicePath.Enabled = false;
            }
            else
            {
                tb_Location.Text = this.DBPath;
                // The button is enabled first because PerformClick raises no click on a disabled
                // button.
                btn_ChoicePath.Enabled = true;
                btn_ChoicePath.PerformClick();
            }
        }

        private void btn_Create_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog; the name is not checked here.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Create = new TzButton();
            this.tb_DataBase = new TzTextBox();
            this.lbl_DataBase = new TzLabel();
            this.btn_ChoicePath = new TzButton();
            this.tb_Location = new TzTextBox();
            this.lbl_Location = new TzLabel();
            this.chb_DefPath = new TzCheckBox();
            this.btn_Cancel = new TzButton();
            this.SuspendLayout();
            // 
            // btn_Create
            // 
            this.btn_Create.Anchor = AnchorStyles.Bottom;
            this.btn_Create.BackColor = SystemColors.Control;
            this.btn_Create.Location = new Point(51, 89);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new Size(128, 24);
            this.btn_Create.TabIndex = 12;
            this.btn_Create.Text = "Create";
            this.btn_Create.TextID = 0;
            this.btn_Create.TooltipText = "";
            this.btn_Create.UseVisualStyleBackColor = false;
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // tb_DataBase
            // 
            this.tb_DataBase.AllowPaste = true;
            this.tb_DataBase.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tb_DataBase.Location = new Point(120, 8);
            this.tb_DataBase.Name = "tb_DataBase";
            this.tb_DataBase.Size = new Size(252, 20);
            this.tb_DataBase.TabIndex = 11;
            this.tb_DataBase.Text = "Obbenix";
            // 
            // lbl_DataBase
            // 
            this.lbl_DataBase.AutoEllipsis = true;
            this.lbl_DataBase.Location = new Point(8, 8);
            this.lbl_DataBase.Name = "lbl_DataBase";
            this.lbl_DataBase.Size = new Size(104, 19);
            this.lbl_DataBase.TabIndex = 10;
            this.lbl_DataBase.Text = "Create Database";
            this.lbl_DataBase.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_DataBase.TextID = 0;
            this.lbl_DataBase.TooltipText = "";
            // 
            // btn_ChoicePath
            // 
            this.btn_ChoicePath.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btn_ChoicePath.BackColor = SystemColors.Control;
            this.btn_ChoicePath.Location = new Point(346, 35);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new Size(26, 19);
            this.btn_ChoicePath.TabIndex = 14;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // tb_Location
            // 
            this.tb_Location.AllowPaste = true;
            this.tb_Location.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.tb_Location.Location = new Point(120, 34);
            this.tb_Location.Name = "tb_Location";
            this.tb_Location.ReadOnly = true;
            this.tb_Location.Size = new Size(220, 20);
            this.tb_Location.TabIndex = 13;
            this.tb_Location.TabStop = false;
            // 
            // lbl_Location
            // 
            this.lbl_Location.AutoEllipsis = true;
            this.lbl_Location.Location = new Point(8, 34);
            this.lbl_Location.Name = "lbl_Location";
            this.lbl_Location.Size = new Size(104, 19);
            this.lbl_Location.TabIndex = 15;
            this.lbl_Location.Text = "DataBase Path";
            this.lbl_Location.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_Location.TextID = 0;
            this.lbl_Location.TooltipText = "";
            // 
            // chb_DefPath
            // 
            this.chb_DefPath.AutoSize = true;
            this.chb_DefPath.Location = new Point(120, 60);
            this.chb_DefPath.Name = "chb_DefPath";
            this.chb_DefPath.Size = new Size(85, 17);
            this.chb_DefPath.TabIndex = 16;
            this.chb_DefPath.TabStop = false;
            this.chb_DefPath.Text = "Default Path";
            this.chb_DefPath.TextID = 0;
            this.chb_DefPath.UseVisualStyleBackColor = true;
            this.chb_DefPath.CheckedChanged += new System.EventHandler(this.chb_DefPath_CheckedChanged);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = AnchorStyles.Bottom;
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(206, 89);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(128, 24);
            this.btn_Cancel.TabIndex = 19;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormCreateDB
            // 
            this.AcceptButton = this.btn_Create;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(384, 121);
            this.Controls.Add(this.chb_DefPath);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_ChoicePath);
            this.Controls.Add(this.tb_Location);
            this.Controls.Add(this.lbl_Location);
            this.Controls.Add(this.btn_Create);
            this.Controls.Add(this.tb_DataBase);
            this.Controls.Add(this.lbl_DataBase);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 160);
            this.Name = "TzFormCreateDB";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
