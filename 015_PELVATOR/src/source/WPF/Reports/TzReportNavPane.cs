/*
 * Shows a report tree in a navigation pane and, for the Total report group, a report collection
 * editor in the data pane. InitMode builds the tree, sends each report list it returns to a
 * language tool strip and, in Total mode, adds the collection control and hooks navigation events
 * so unsaved collection changes can be saved before leaving. DoneMode detaches those handlers,
 * disposes the tree and language strip, and restores the data view toolbar that InitMode removed.
 * Client and fiscal year changes reload the reports only while the pane is selected.
 */
namespace PelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public class TzReportNavPane : TzNavPane
    {
        private TzReportTotalControl reportControl;
        private TzReportTree reportTree;
        private TzReportLanguageToolStrip toolStripReportLanguages;
        private TzReportGroup reportGroup;
        private TzReportType reportType;
        /// <summary>
        /// Gates the save prompt in ReportControlCheckChanges. InitMode sets it to true, and it
        /// goes false after a prompt that is declined or not needed, or in DoneMode, so later
        /// navigation events pass without asking again.
        /// </summary>
        private bool isSaveChanges = true;
        
        public TzReportNavPane(UI ui, ModeActionEnum actionEnum, Enum enumLicense, Enum enumAccess, TzReportGroup reportGroup, TzReportType reportType, TzHelpTopic helpID) : base(false, ui, enumLicense, enumAccess, helpID)
        {
            this.actionEnum = actionEnum;
            this.reportGroup = reportGroup;
            this.reportType = reportType;
            this.InitControl();
        }
        
        /// <summary>
        /// True for the same group that gets reportControl in InitMode.
        /// </summary>
        public bool IsFullMode
        {
            get
            {
                return this.reportGroup == TzReportGroup.Total;
            }
        }
        
        protected override void InitControl()
        {
            base.InitControl();
            this.InitializeComponent();
        }

        protected override void InitMode()
        {
            base.InitMode();
            this.reportTree = new TzReportTree();

            this.reportTree.Dock = DockStyle.Fill;
            this.reportTree.Location = new Point(0, 0);
            this.reportTree.Name = "reportTree";
            this.reportTree.Size = new Size(0xd8, 0x150);
            this.m_Panel.Controls.Add(this.reportTree);
            this.reportTree.OnGetReportList += new DataSetEventHandler(this.reportTree_OnGetReportList);
            TzReportTree.Instance = reportTree;
            this.reportTree.NavPane = this;
            this.reportTree.Setup(this.ui, this.reportGroup, this.reportType);
            // The check uses the group the tree holds after Setup. DoneMode keys its collection
            // teardown on reportControl being non-null.
            if (this.reportTree.ReportGroup == TzReportGroup.Total)
            {
                this.isSaveChanges = true;
                this.reportControl = new TzReportTotalControl(this.reportTree);
                this.reportControl.Location = Point.Empty;
                this.reportControl.Size = new Size(this.Parent.DataPaneSize.Width, this.Parent.DataPaneSize.Height);
                this.reportControl.Dock = DockStyle.Fill;
                this.Parent.DataControlAdd(this.reportControl);
                this.Parent.NavigationPane.OnButtonPressed += new UINavigationButtonPressedEventHandler(this.NavigationPane_OnButtonPressed);
                this.Parent.NavigationPane.Pane.BeforeSelectedIndexChanged += new UIPane.CancelEventHandler(this.Pane_BeforeSelectedIndexChanged);
            }
            // The print diff button and the data view toolbar are hidden while reports are shown;
            // DoneMode adds the toolbar back as the last bar and re-enables the button.
            TzClient.Instance.DataViewToolBar.m_PrintDiff.Enabled = false;
            TzClient.MainForm.UI.RemoveBar(TzClient.Instance.DataViewToolBar);
            // The loaded list comes back through OnGetReportList, which fills the language strip.
            this.reportTree.GetReports();
        }

        protected override void DoneMode()
        {
            if (this.reportControl != null)
            {
                // Cleared first so the navigation handlers stop prompting while the pane is torn
                // down.
                this.isSaveChanges = false;
                this.reportControl.AbortPrinting();
                this.Parent.DataControlRemove(this.reportControl, true);
                this.Parent.NavigationPane.OnButtonPressed -= new UINavigationButtonPressedEventHandler(this.NavigationPane_OnButtonPressed);
                this.Parent.NavigationPane.Pane.BeforeSelectedIndexChanged -= new UIPane.CancelEventHandler(this.Pane_BeforeSelectedIndexChanged);
            }
            if (reportTree != null)
            {
                reportTree.OnGetReportList -= new DataSetEventHandler(this.reportTree_OnGetReportList);
                this.m_Panel.Controls.Remove(this.reportTree);
                this.reportTree.Dispose();
                this.reportTree = null;
            }
            if (this.toolStripReportLanguages != null)
            {
                this.Parent.RemoveBar(this.toolStripReportLanguages);
                this.toolStripReportLanguages.Dispose();
                this.toolStripReportLanguages = null;
            }
            TzClient.MainForm.UI.AddLastBar(TzClient.Instance.DataViewToolBar);
            TzClient.Instance.DataViewToolBar.m_PrintDiff.Enabled = true;
            base.DoneMode();
        }

        protected override void OnClientChanged()
        {
            // Reports are not reloaded while the pane is not selected.
            if (this.Selected)
                this.reportTree.GetReports();
        }

        protected override void OnFiscalYearChanged()
        {
            if (this.Selected)
                this.reportTree.GetReports();
        }
        
        private bool ReportControlCheckChanges()
        {
            if (!isSaveChanges)
            {
                return false;
            }
            
            // The prompt appears only when the collection has unsaved changes and its control is
            // visible.
            if (reportControl.WasChanged && reportControl.Visible)
            {
                if (MessageBox.Show(TzLocalization.CreateText(97211, "Report collection was changed. Save changes?"),
                        TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)

                {
                    reportControl.TrySave();
                    // Returning true cancels the pending button press or pane switch, so the user
                    // stays on the saved collection.
                    return true;
                }
            }

            // Reached on No or when nothing changed; navigation goes on and prompting stops until
            // the next InitMode.
            isSaveChanges = false;
            return false;
        }

        public void GetReportCollections()
        {
            if (this.reportControl != null)
            {
                this.reportControl.GetCollectionList();
            }
        }
        
        private void NavigationPane_OnButtonPressed(object sender, UINavigationButtonPressedEventArgs args)
        {
            // Cancel is true only when the user chose to save.
            args.Cancel = ReportControlCheckChanges();
        }

        private void Pane_BeforeSelectedIndexChanged(object sender, UIPane.CancelEventArgs args)
        {
            args.Cancel = ReportControlCheckChanges();
        }

        /// <summary>
        /// The strip is created and added on the first list only, 0xa0 (160) pixels wide; each
        /// later list just reloads its languages from the "RepLanguage" table.
        /// </summary>
        private void reportTree_OnGetReportList(DataSet ds)
        {
            DataTable table = ds.Tables["RepLanguage"];
            if (this.toolStripReportLanguages == null)
            {
                this.toolStripReportLanguages = new TzReportLanguageToolStrip(this.reportTree);
                this.toolStripReportLanguages.Width = 0xa0;
                this.Parent.AddBar(this.toolStripReportLanguages);
            }
            this.toolStripReportLanguages.LoadLanguages(table);
        }

        /// <summary>
        /// Sets the pane's name and its 0xd8 by 0x150 (216 by 336) size, the same size InitMode
        /// gives the tree before it docks to fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Panel.SuspendLayout();
            this.Name = "TzReportNavPane";
            this.Size = new Size(0xd8, 0x150);
            this.m_Panel.ResumeLayout(false);
        }
    }
}
