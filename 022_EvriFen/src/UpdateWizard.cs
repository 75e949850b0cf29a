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
    /// Assistent zu einer Aktion: liest die Update-Konfiguration (Init), zeigt die Gruppen
    /// (TzUpdateConfig.GenerateGroupList) und startet die Aktion.
    /// </summary>
    public class TzUpdateWizard : UserControl
    {
        private readonly TzUpdateAction m_action;
        private ListView lv_Groups;
        private TzButton btn_Start;

        public TzUpdateWizard(TzUpdateAction action)
        {
            m_action = action;
            InitializeComponent();
            m_action.OnActionStateChanged += Action_OnActionStateChanged;
            m_action.Init();
        }

        private void Action_OnActionStateChanged(ActionStateEventsArgs e)
        {
            if (e.IsBegin || e.State != TzUpdateState.Init || m_action.Config == null)
                return;

            lv_Groups.Items.Clear();
            foreach (TzUpdateGroup group in m_action.Config.GenerateGroupList())
            {
                if (group.Count == 0)
                    continue;
                ListViewItem row = new ListViewItem(group.Name);
                row.SubItems.Add(group.Count.ToString());
                row.SubItems.Add(group.FileVersion == null ? string.Empty : group.FileVersion.ToString());
                row.SubItems.Add(group.Size.ToString());
                row.ToolTipText = group.ToolTipTex;
                lv_Groups.Items.Add(row);
            }
            btn_Start.Enabled = m_action.Updatable;
        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            btn_Start.Enabled = false;
            m_action.Begin();
        }

        private void InitializeComponent()
        {
            this.lv_Groups = new ListView();
            this.btn_Start = new TzButton();
            this.SuspendLayout();
            this.lv_Groups.Columns.Add(TzLocalization.CreateText(275701, "Name"), 250);
            this.lv_Groups.Columns.Add(TzLocalization.CreateText(275711, "Files"), 80);
            this.lv_Groups.Columns.Add(TzLocalization.CreateText(275703, "Version"), 120);
            this.lv_Groups.Columns.Add(TzLocalization.CreateText(275704, "Size"), 100);
            this.lv_Groups.Dock = DockStyle.Fill;
            this.lv_Groups.ShowItemToolTips = true;
            this.lv_Groups.View = View.Details;
            this.btn_Start.Dock = DockStyle.Bottom;
            this.btn_Start.Enabled = false;
            this.btn_Start.Height = 30;
            this.btn_Start.Text = TzLocalization.CreateText(275705, "Start");
            this.btn_Start.Click += new EventHandler(this.btn_Start_Click);
            this.Controls.Add(this.lv_Groups);
            this.Controls.Add(this.btn_Start);
            this.Name = "TzUpdateWizard";
            this.ResumeLayout(false);
        }
    }
}
