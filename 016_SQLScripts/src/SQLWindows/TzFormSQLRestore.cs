using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace DradeRen
{
    /// <summary>
    /// Fenster von "Obbenix SQL Restore" (Start ohne Verb): sichert die Obbenix-Datenbank in eine Datei oder stellt sie
    /// daraus wieder her, mit denselben Schritten wie -backup und -restore (TzSQLManager.BackupDB / RestoreDB).
    /// </summary>
    public class TzFormSQLRestore : TzForm
    {
        private TzLabel lbl_Instance;
        private TzTextBox tb_Instance;
        private TzLabel lbl_DataBase;
        private TzTextBox tb_DataBase;
        private TzCheckBox chb_UseSSPI;
        private TzLabel lbl_Login;
        private TzTextBox tb_Login;
        private TzLabel lbl_Password;
        private TzTextBox tb_Password;
        private TzLabel lbl_Path;
        private TzTextBox tb_Path;
        private TzButton btn_ChoicePath;
        private TzButton btn_Backup;
        private TzButton btn_Restore;
        private TzButton btn_Close;
        private TzLabel lbl_Status;

        public TzFormSQLRestore() : base(false, true)
        {
            InitForm();

            // Vorgaben aus den gespeicherten Datenbankeinstellungen (wie -backup/-restore mit -auto)
            TzDBSettings dbSettings = TzSettings.LoadSettings<TzDBSettings>(false, null, false);
            IxtaVik.DradeRen db = dbSettings.Databases.Count > 0 ? dbSettings.Databases[0] : new IxtaVik.DradeRen();

            tb_Instance.Text = db.Instance;
            tb_DataBase.Text = db.Database;
            chb_UseSSPI.Checked = db.SSPI;
            tb_Login.Text = db.Login;
            tb_Password.Text = db.Password;
            tb_Path.Text = "C:\\Obbenix.backup";
        }

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
        }

        private void chb_UseSSPI_CheckedChanged(object sender, EventArgs e)
        {
            tb_Login.Enabled = tb_Password.Enabled = !chb_UseSSPI.Checked;
        }

        private void btn_ChoicePath_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.FileName = tb_Path.Text;
                dlg.OverwritePrompt = false;

                if (dlg.ShowDialog() == DialogResult.OK)
                    tb_Path.Text = dlg.FileName;
            }
        }

        private void btn_Backup_Click(object sender, EventArgs e)
        {
            Run(sqlMan => sqlMan.BackupDB(tb_DataBase.Text.Trim(), tb_Path.Text.Trim(), null, true, false), "Backup finished successfully");
        }

        private void btn_Restore_Click(object sender, EventArgs e)
        {
            Run(sqlMan => sqlMan.RestoreDB(tb_DataBase.Text.Trim(), tb_Path.Text.Trim()), "Restore finished successfully");
        }

        /// <summary>Verbindet mit dem SQL Server, führt den Auftrag aus und zeigt den Fehler oder den Erfolg an</summary>
        private void Run(Func<TzSQLManager, string> action, string okText)
        {
            Cursor = Cursors.WaitCursor;
            btn_Backup.Enabled = btn_Restore.Enabled = false;
            try
            {
                using (TzSQLManager sqlMan = new TzSQLManager())
                {
                    string err = sqlMan.Connect(tb_Instance.Text.Trim(), chb_UseSSPI.Checked, tb_Login.Text.Trim(), tb_Password.Text, null);
                    if (err == null)
                    {
                        err = action(sqlMan);
                        sqlMan.Disconnect();
                    }

                    lbl_Status.ForeColor = err == null ? SystemColors.ControlText : Color.Red;
                    lbl_Status.Text = err ?? okText;
                }
            }
            catch (Exception ex)
            {
                lbl_Status.ForeColor = Color.Red;
                lbl_Status.Text = ex.Message;
            }
            finally
            {
                btn_Backup.Enabled = btn_Restore.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        #region Designer
        private static TzLabel Label(string name, string text, int y)
        {
            return new TzLabel { AutoEllipsis = true, Location = new Point(8, y), Name = name, Size = new Size(104, 19), Text = text, TextAlign = ContentAlignment.MiddleLeft, TextID = 0, TooltipText = "" };
        }

        private static TzTextBox TextBox(string name, int y, int width = 252)
        {
            return new TzTextBox { AllowPaste = true, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(120, y), Name = name, Size = new Size(width, 20) };
        }

        private static TzButton Button(string name, string text, int x, EventHandler click)
        {
            TzButton btn = new TzButton { Anchor = AnchorStyles.Bottom, BackColor = SystemColors.Control, Location = new Point(x, 196), Name = name, Size = new Size(112, 24), Text = text, TextID = 0, TooltipText = "", UseVisualStyleBackColor = false };
            if (click != null)
                btn.Click += click;
            return btn;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.lbl_Instance = Label("lbl_Instance", "SQL Server", 8);
            this.tb_Instance = TextBox("tb_Instance", 8);
            this.lbl_DataBase = Label("lbl_DataBase", "Database", 34);
            this.tb_DataBase = TextBox("tb_DataBase", 34);
            this.chb_UseSSPI = new TzCheckBox { AutoSize = true, Location = new Point(120, 60), Name = "chb_UseSSPI", Text = "Windows authentication", TextID = 0, UseVisualStyleBackColor = true };
            this.chb_UseSSPI.CheckedChanged += new EventHandler(this.chb_UseSSPI_CheckedChanged);
            this.lbl_Login = Label("lbl_Login", "Login", 84);
            this.tb_Login = TextBox("tb_Login", 84);
            this.lbl_Password = Label("lbl_Password", "Password", 110);
            this.tb_Password = TextBox("tb_Password", 110);
            this.tb_Password.PasswordChar = '*';
            this.lbl_Path = Label("lbl_Path", "Backup File", 136);
            this.tb_Path = TextBox("tb_Path", 136, 220);
            this.btn_ChoicePath = new TzButton { Anchor = AnchorStyles.Top | AnchorStyles.Right, BackColor = SystemColors.Control, Location = new Point(346, 136), Name = "btn_ChoicePath", Size = new Size(26, 19), Text = "...", TextID = 0, TooltipText = "", UseVisualStyleBackColor = false };
            this.btn_ChoicePath.Click += new EventHandler(this.btn_ChoicePath_Click);
            this.lbl_Status = new TzLabel { AutoEllipsis = true, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(8, 164), Name = "lbl_Status", Size = new Size(364, 24), Text = "", TextAlign = ContentAlignment.MiddleLeft, TextID = 0, TooltipText = "" };
            this.btn_Backup = Button("btn_Backup", "Backup", 8, this.btn_Backup_Click);
            this.btn_Restore = Button("btn_Restore", "Restore", 136, this.btn_Restore_Click);
            this.btn_Close = Button("btn_Close", "Close", 264, null);
            this.btn_Close.DialogResult = DialogResult.Cancel;
            this.btn_Close.Click += delegate { Close(); };

            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.btn_Close;
            this.ClientSize = new Size(384, 228);
            this.Controls.AddRange(new Control[] { lbl_Instance, tb_Instance, lbl_DataBase, tb_DataBase, chb_UseSSPI, lbl_Login, tb_Login, lbl_Password, tb_Password, lbl_Path, tb_Path, btn_ChoicePath, lbl_Status, btn_Backup, btn_Restore, btn_Close });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TzFormSQLRestore";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Obbenix SQL Restore";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
