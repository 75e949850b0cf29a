using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Fragt ein Passwort ab (Master-Passwort der verschlüsselten Einstellungen, Passwort einer Schlüsseldatei).
    /// </summary>
    public class FormPassword : TzForm
    {
        protected TzLabel lbl_Password;
        protected TzTextBox tb_Password;
        protected TzButton btn_OK;
        protected TzButton btn_Cancel;

        /// <summary>Das eingegebene Passwort.</summary>
        public string Password
        {
            get { return tb_Password.Text; }
        }

        protected override void InitForm()
        {
            base.InitForm();
            IsConfigActive = false;
            InitializeComponent();
            tb_Password.TextChanged += (s, e) => UpdateState();
            UpdateState();
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.CreateText(0, "Password");
            lbl_Password.TextID = 0x4D395;
            btn_OK.TextID = 0x7EF40;
            btn_Cancel.TextID = 0x7EF41;
        }

        /// <summary>OK erst, wenn die Eingabe gilt (hier: ein Passwort ist eingegeben).</summary>
        protected virtual void UpdateState()
        {
            btn_OK.Enabled = tb_Password.Text.Length > 0;
        }

        /// <summary>Legt ein Paar Beschriftung/Passwortfeld in der Zeile row an.</summary>
        protected void AddPasswordField(TzLabel label, TzTextBox textBox, int row)
        {
            label.Location = new System.Drawing.Point(12, 15 + row * 26);
            label.Size = new System.Drawing.Size(120, 20);
            textBox.Location = new System.Drawing.Point(138, 12 + row * 26);
            textBox.Size = new System.Drawing.Size(180, 20);
            textBox.UseSystemPasswordChar = true;
            textBox.TabIndex = row;
            Controls.Add(label);
            Controls.Add(textBox);
        }

        /// <summary>Die Anzahl Zeilen mit Passwortfeldern (die Ableitung mit Bestätigung hat zwei).</summary>
        protected virtual int FieldRows
        {
            get { return 1; }
        }

        protected virtual void AddFields()
        {
            AddPasswordField(lbl_Password, tb_Password, 0);
        }

        private void InitializeComponent()
        {
            lbl_Password = new TzLabel();
            tb_Password = new TzTextBox();
            btn_OK = new TzButton();
            btn_Cancel = new TzButton();
            SuspendLayout();

            AddFields();
            int top = 20 + FieldRows * 26;

            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Location = new System.Drawing.Point(162, top);
            btn_OK.Size = new System.Drawing.Size(75, 23);
            btn_OK.TabIndex = 10;
            btn_OK.Text = "OK";

            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(243, top);
            btn_Cancel.Size = new System.Drawing.Size(75, 23);
            btn_Cancel.TabIndex = 11;
            btn_Cancel.Text = "Cancel";

            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(330, top + 35);
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = GetType().Name;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Fragt ein neues Passwort zweimal ab (Passwort einer neuen Schlüsseldatei); OK erst, wenn beide gleich sind.
    /// </summary>
    public class FormPasswordWithConfirmation : FormPassword
    {
        private TzLabel lbl_Confirmation;
        private TzTextBox tb_Confirmation;

        protected override void InitForm()
        {
            base.InitForm();
            tb_Confirmation.TextChanged += (s, e) => UpdateState();
            UpdateState();
        }

        protected override void Localization()
        {
            base.Localization();
            lbl_Confirmation.TextID = 0x4D396;
        }

        protected override int FieldRows
        {
            get { return 2; }
        }

        protected override void AddFields()
        {
            base.AddFields();
            lbl_Confirmation = new TzLabel();
            tb_Confirmation = new TzTextBox();
            AddPasswordField(lbl_Confirmation, tb_Confirmation, 1);
        }

        protected override void UpdateState()
        {
            base.UpdateState();
            if (tb_Confirmation != null)
                btn_OK.Enabled = btn_OK.Enabled && tb_Password.Text == tb_Confirmation.Text;
        }
    }
}
