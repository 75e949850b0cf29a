#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion //Using

namespace EvriFen
{
    /// <summary>
    /// Inhalt des Update-Fensters: Schritt, Zustand, die Dateien der Aktion, Fortschritt,
    /// Start (wenn die Aktion die Auswahl zeigt) und Abbrechen (Rücknahme).
    /// </summary>
    public class TzUpdateProviderControl : UserControl
    {
        private TzUpdateManager m_updateManager;
        private bool m_busy;
        private Label lb_Mode;
        private Label lb_Status;
        private ListView lv_Items;
        private ProgressBar pb_Progress;
        private TzButton btn_Start;
        private TzButton btn_Cancel;

        public event EventHandler OnUpdateManagerInited;
        public event EventHandler OnBeginProcess;
        public event EventHandler OnEndProcess;

        public TzUpdateProviderControl()
        {
            InitializeComponent();
        }

        /// <summary>Das Fenster darf schliessen, wenn weder Init noch Process läuft</summary>
        public bool CanClose
        {
            get { return !m_busy; }
        }

        public void SetUpdateManger(TzUpdateManager updateManager, bool init)
        {
            m_updateManager = updateManager;
            lb_Mode.Text = TzUpdateManager.GetModeMessage(updateManager.UpdateMode);
            btn_Start.Visible = updateManager.Action.ShowSelectActionPane;
            btn_Start.Enabled = false;
            updateManager.Action.OnActionStateChanged += Action_OnActionStateChanged;
            updateManager.Action.OnProgressChanged += Action_OnProgressChanged;

            if (OnUpdateManagerInited != null)
                OnUpdateManagerInited(updateManager, EventArgs.Empty);

            if (init && !updateManager.Init())
            {
                lb_Status.Text = TzLocalization.CreateText(275719, "Connection problem");
                TzUpdateManager.WriteLog("Not connected");
            }
        }

        public void RollBackManager()
        {
            if (m_updateManager != null)
                m_updateManager.RollbackCurrentAction();
        }

        private void Action_OnActionStateChanged(ActionStateEventsArgs e)
        {
            // Commit und Rollback enden mit Next (Application.Exit): nur Init und Process halten das Fenster
            m_busy = e.IsBegin && (e.State == TzUpdateState.Init || e.State == TzUpdateState.Process);
            lb_Status.Text = e.State.ToString() + (e.IsBegin ? " ..." : " OK");

            if (!e.IsBegin && e.State == TzUpdateState.Init)
                FillItems();

            btn_Start.Enabled = !m_busy && e.State == TzUpdateState.Init && m_updateManager.Action.Updatable;

            EventHandler handler = e.IsBegin ? OnBeginProcess : OnEndProcess;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void Action_OnProgressChanged(ActionProgressEventsArgs e)
        {
            pb_Progress.Value = Math.Max(0, Math.Min(100, e.ProcessPercent));
            if (e.ItemArgs != null && e.ItemArgs.Item != null)
                lb_Status.Text = e.ItemArgs.ActionKind.ToString() + ": " + e.ItemArgs.Item.FileName;
        }

        private void FillItems()
        {
            lv_Items.Items.Clear();
            if (m_updateManager.Action.Items == null)
                return;

            foreach (TzUpdateItem item in m_updateManager.Action.Items)
            {
                ListViewItem row = new ListViewItem(item.Name);
                row.SubItems.Add(item.FileName);
                row.SubItems.Add(item.FileVersion == null ? string.Empty : item.FileVersion.ToString());
                row.SubItems.Add(item.FileInfo.Size.ToString());
                lv_Items.Items.Add(row);
            }
        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            btn_Start.Enabled = false;
            m_updateManager.StartCurrentAction();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            RollBackManager();
        }

        private void InitializeComponent()
        {
            this.lb_Mode = new Label();
            this.lb_Status = new Label();
            this.lv_Items = new ListView();
            this.pb_Progress = new ProgressBar();
            this.btn_Start = new TzButton();
            this.btn_Cancel = new TzButton();
            this.SuspendLayout();
            // 
            // lb_Mode
            // 
            this.lb_Mode.Dock = DockStyle.Top;
            this.lb_Mode.Font = new Font(this.Font, FontStyle.Bold);
            this.lb_Mode.Height = 28;
            this.lb_Mode.Name = "lb_Mode";
            this.lb_Mode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lv_Items
            // 
            this.lv_Items.Columns.Add(TzLocalization.CreateText(275701, "Name"), 200);
            this.lv_Items.Columns.Add(TzLocalization.CreateText(275702, "File"), 250);
            this.lv_Items.Columns.Add(TzLocalization.CreateText(275703, "Version"), 120);
            this.lv_Items.Columns.Add(TzLocalization.CreateText(275704, "Size"), 100);
            this.lv_Items.Dock = DockStyle.Fill;
            this.lv_Items.FullRowSelect = true;
            this.lv_Items.Name = "lv_Items";
            this.lv_Items.View = View.Details;
            // 
            // lb_Status
            // 
            this.lb_Status.Dock = DockStyle.Bottom;
            this.lb_Status.Height = 24;
            this.lb_Status.Name = "lb_Status";
            this.lb_Status.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pb_Progress
            // 
            this.pb_Progress.Dock = DockStyle.Bottom;
            this.pb_Progress.Height = 20;
            this.pb_Progress.Name = "pb_Progress";
            // 
            // btn_Start
            // 
            this.btn_Start.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new Size(100, 26);
            this.btn_Start.Text = TzLocalization.CreateText(275705, "Start");
            this.btn_Start.Click += new EventHandler(this.btn_Start_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(100, 26);
            this.btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            // 
            // TzUpdateProviderControl
            // 
            Panel pn_Buttons = new Panel();
            pn_Buttons.Dock = DockStyle.Bottom;
            pn_Buttons.Height = 36;
            this.btn_Start.Location = new Point(pn_Buttons.Width - 212, 5);
            this.btn_Cancel.Location = new Point(pn_Buttons.Width - 106, 5);
            pn_Buttons.Controls.Add(this.btn_Start);
            pn_Buttons.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lv_Items);
            this.Controls.Add(this.lb_Mode);
            this.Controls.Add(this.lb_Status);
            this.Controls.Add(this.pb_Progress);
            this.Controls.Add(pn_Buttons);
            this.Name = "TzUpdateProviderControl";
            this.Size = new Size(792, 482);
            this.ResumeLayout(false);
        }
    }
}
