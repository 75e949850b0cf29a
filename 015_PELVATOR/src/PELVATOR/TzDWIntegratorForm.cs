using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Einstellungen der DocuWare-Anbindung (TzDWIntegrationManager.ShowSettings): die gespeicherten Angaben
    /// ([TzConfigItem]: Server, Organisation, Archiv, Anmeldung, Suchfeld, Aktion, Feld der Maske) werden direkt im
    /// Manager bearbeitet; OK übernimmt sie, Abbrechen lässt den Aufrufer die alten Werte zurückladen.
    /// </summary>
    public class TzDWIntegratorForm : Form
    {
        private readonly TzDWIntegrationManager manager;
        private PropertyGrid pg_Settings;
        private Button btn_OK;
        private Button btn_Cancel;

        public TzDWIntegratorForm(TzDWIntegrationManager manager)
        {
            this.manager = manager;
            InitializeComponent();

            Text = TzLocalization.CreateText(299806, "DocuWare Settings");
            btn_OK.Text = TzLocalization.CreateText(520000, "OK");
            btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");

            // nur die gespeicherten Einstellungen zeigen, nicht den Zustand des Managers
            pg_Settings.BrowsableAttributes = new AttributeCollection(new TzConfigItemAttribute());
            pg_Settings.SelectedObject = manager;
        }

        private void InitializeComponent()
        {
            pg_Settings = new PropertyGrid();
            btn_OK = new Button();
            btn_Cancel = new Button();
            SuspendLayout();

            pg_Settings.Location = new Point(8, 8);
            pg_Settings.Size = new Size(416, 300);
            pg_Settings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pg_Settings.ToolbarVisible = false;
            pg_Settings.PropertySort = PropertySort.NoSort;

            btn_OK.Location = new Point(268, 316);
            btn_OK.Size = new Size(75, 23);
            btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_OK.DialogResult = DialogResult.OK;

            btn_Cancel.Location = new Point(349, 316);
            btn_Cancel.Size = new Size(75, 23);
            btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_Cancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new Size(432, 347);
            Controls.Add(pg_Settings);
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
