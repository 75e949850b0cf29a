using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Rückfrage vor dem Löschen von Mandanten (Mandantenliste TzGridClients): zeigt die Mandanten und fragt,
    /// ob auch ihre Ablage (DMS-Archiv) gelöscht werden soll.
    /// </summary>
    public class TzFormDeleteClient : TzForm
    {
        #region fields

        private readonly List<TzDataRow> clients = new List<TzDataRow>();

        private TzLabel lbl_Question;
        private TzListBox lb_Clients;
        private TzCheckBox chb_RemoveArchive;
        private TzButton btn_OK;
        private TzButton btn_Cancel;

        #endregion

        #region properties

        /// <summary>Die zu löschenden Mandanten (der Aufrufer füllt die Liste vor dem Anzeigen).</summary>
        public List<TzDataRow> Clients
        {
            get { return clients; }
        }

        /// <summary>True: auch die Ablage der Mandanten löschen.</summary>
        public bool RemoveArchive
        {
            get { return chb_RemoveArchive.Checked; }
        }

        #endregion

        #region Init

        protected override void InitForm()
        {
            base.InitForm();
            IsConfigActive = false;
            InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.CreateText(0, "Delete clients");
            lbl_Question.Text = TzLocalization.CreateText(0, "Delete the following clients with all their data?");
            chb_RemoveArchive.Text = TzLocalization.CreateText(0, "Delete the document archive of the clients too");
            btn_OK.TextID = 0x7EF40;
            btn_Cancel.TextID = 0x7EF41;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lb_Clients.Items.Clear();
            foreach (TzDataRow client in clients)
            {
                if (client == null)
                    continue;
                string code = client[TzClientFilter.code].StringTrimValue;
                string name = client[TzClientFilter.name].StringTrimValue;
                lb_Clients.Items.Add(String.IsNullOrEmpty(code) ? name : code + " - " + name);
            }
            btn_OK.Enabled = lb_Clients.Items.Count > 0;
        }

        private void InitializeComponent()
        {
            lbl_Question = new TzLabel();
            lb_Clients = new TzListBox();
            chb_RemoveArchive = new TzCheckBox();
            btn_OK = new TzButton();
            btn_Cancel = new TzButton();
            SuspendLayout();

            lbl_Question.Location = new System.Drawing.Point(12, 12);
            lbl_Question.Size = new System.Drawing.Size(360, 20);
            lbl_Question.Name = "lbl_Question";

            lb_Clients.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lb_Clients.Location = new System.Drawing.Point(12, 36);
            lb_Clients.Size = new System.Drawing.Size(360, 134);
            lb_Clients.Name = "lb_Clients";
            lb_Clients.TabIndex = 0;

            chb_RemoveArchive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chb_RemoveArchive.Location = new System.Drawing.Point(12, 178);
            chb_RemoveArchive.Size = new System.Drawing.Size(360, 20);
            chb_RemoveArchive.Name = "chb_RemoveArchive";
            chb_RemoveArchive.TabIndex = 1;

            btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Location = new System.Drawing.Point(216, 208);
            btn_OK.Size = new System.Drawing.Size(75, 23);
            btn_OK.Name = "btn_OK";
            btn_OK.TabIndex = 2;
            btn_OK.Text = "OK";

            btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(297, 208);
            btn_Cancel.Size = new System.Drawing.Size(75, 23);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.TabIndex = 3;
            btn_Cancel.Text = "Cancel";

            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(384, 243);
            Controls.Add(lbl_Question);
            Controls.Add(lb_Clients);
            Controls.Add(chb_RemoveArchive);
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TzFormDeleteClient";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        #endregion
    }
}
