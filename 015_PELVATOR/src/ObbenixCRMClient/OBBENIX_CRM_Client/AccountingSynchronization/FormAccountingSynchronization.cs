using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace AccountingSynchronization
{
    /// <summary>
    /// Fenster der Kontensynchronisation eines Geldkontos aus einer Datei (TzMoneyNavPane): zeigt das
    /// AccountingSynchronizationControl und liest beim Öffnen die Datei (ohne Datei wählt der Benutzer eine).
    /// </summary>
    public class FormAccountingSynchronization : TzForm
    {
        private AccountingSynchronizationControl accSyncControl;

        /// <summary>Die Buchungen sind gebucht</summary>
        public event Action Synchronized;

        public FormAccountingSynchronization()
            : base()
        {
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            accSyncControl.Synchronized += () => Synchronized?.Invoke();
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.Localize("ID_ACC_SYNC");
        }

        /// <summary>Datei mit den Bewegungen; null: der Benutzer wählt sie beim Öffnen</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilePath
        {
            get { return accSyncControl.FilePath; }
            set { accSyncControl.FilePath = value; }
        }

        /// <summary>Code des Geldkontos</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AccountCode
        {
            get { return accSyncControl.AccountCode; }
            set { accSyncControl.AccountCode = value; }
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await SyncFromFile();
        }

        /// <summary>Liest die Datei (wieder) ein; ohne Datei wählt sie der Benutzer</summary>
        public System.Threading.Tasks.Task SyncFromFile()
        {
            return accSyncControl.SyncFromFile();
        }

        private void InitializeComponent()
        {
            this.accSyncControl = new AccountingSynchronizationControl();
            this.SuspendLayout();
            //
            // accSyncControl
            //
            this.accSyncControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accSyncControl.Location = new System.Drawing.Point(0, 0);
            this.accSyncControl.Name = "accSyncControl";
            this.accSyncControl.Size = new System.Drawing.Size(1000, 650);
            this.accSyncControl.TabIndex = 0;
            //
            // FormAccountingSynchronization
            //
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.accSyncControl);
            this.Name = "FormAccountingSynchronization";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Accounting synchronization";
            this.ResumeLayout(false);
        }
    }
}
