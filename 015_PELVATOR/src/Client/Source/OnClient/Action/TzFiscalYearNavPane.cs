/*
 * Provides the fiscal-year navigation pane: a link label that starts a new fiscal year, and
 * sub-mode links to create a fiscal year, open its properties or delete it. Entering the mode
 * builds a tree-style data view manager and adds its grid pane to the UI, where it fills the data
 * area. Leaving the mode removes that grid and disposes the manager. InitControl and DoneControl
 * attach and detach the label's click handler, and InitMode and DoneMode create and release the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Action.OnClient
{
    public class TzFiscalYearNavPane : TzNavPane
    {
        private TzFiscalYearDVManager dvmFiscalYear;

        /// <summary>
        /// Reads through dvmFiscalYear, which exists only between InitMode and DoneMode.
        /// </summary>
        public TzGridPane GridPane
        {
            get { return dvmFiscalYear.GridPane; }
        }

        public TzFiscalYearNavPane(UI ui)
            : base(ui, ModeActionEnum.FiscalYearMode, TzLicenseItemType.FiscalYear, TzAccessArea.FiscalYearList, TzHelpTopic.tzHelpFiscalYear)
        {
        }

        protected override void InitControl()
        {
            base.InitControl();

            // Must run before the click handler is attached, because it creates
            // link_FiscalYearWizard.
            InitializeComponent();

            link_FiscalYearWizard.Click += (link_FiscalYearWizard_Click);
        }

        protected override void DoneControl()
        {
            link_FiscalYearWizard.Click -= (link_FiscalYearWizard_Click);

            base.DoneControl();
        }

        protected override void Localization()
        {
            link_FiscalYearWizard.TextID = 3803;

            base.Localization();
        }

        protected override void InitMode()
        {
            base.InitMode();

            dvmFiscalYear = new TzFiscalYearDVManager(ui, TzDataViewMode.Tree, TzHelpTopic.tzHelpFiscalYearList);
            TzGridPane gridPane = dvmFiscalYear.GridPane;
            gridPane.Location = new System.Drawing.Point(0, 0);
            gridPane.Size = ui.DataPaneSize;
            gridPane.Dock = DockStyle.Fill;
            ui.DataControlAdd(gridPane);

            dvmFiscalYear.Focus();
        }

        protected override void DoneMode()
        {
            // Skips cleanup if the mode was never entered; the field is reset to null so a second
            // call also skips this block.
            if (dvmFiscalYear != null)
            {
                // The grid is taken out of the data area before the manager that owns it is
                // disposed.
                ui.DataControlRemove(dvmFiscalYear.GridPane, false);
                dvmFiscalYear.Dispose();
                dvmFiscalYear = null;
            }
            base.DoneMode();
        }

        protected override void OnClientChanged()
        {
            // empty
        }

        protected override List<ISpeedLink> GetLinks()
        {
            return new List<ISpeedLink>()
            {
                new UIPaneItemSubMode(this, ModeActionEnum.CreateNewFiscalYear, client.NewFiscalYear),
                new UIPaneItemSubMode(this, ModeActionEnum.FiscalYearProperties, client.FiscalYearProperties),
                new UIPaneItemSubMode(this, ModeActionEnum.DeleteFiscalYear, client.DeleteFiscalYear)
            };
        }

        /// <summary>
        /// Runs the same client.NewFiscalYear action as the first sub-mode link.
        /// </summary>
        private void link_FiscalYearWizard_Click(object sender, EventArgs e)
        {
            client.NewFiscalYear();
        }

        #region Initialize Part2
        private void InitializeComponent()
        {
            this.link_FiscalYearWizard = new TzLinkLabel();
            m_Panel.SuspendLayout();
            this.link_FiscalYearWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.link_FiscalYearWizard.FlatStyle = FlatStyle.System;
            this.link_FiscalYearWizard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.link_FiscalYearWizard.Location = new System.Drawing.Point(3, 0);
            this.link_FiscalYearWizard.Name = "link_FiscalYearWizard";
            this.link_FiscalYearWizard.Size = new System.Drawing.Size(210, 23);
            this.link_FiscalYearWizard.TabIndex = 0;
            this.link_FiscalYearWizard.TabStop = true;
            this.link_FiscalYearWizard.Text = "FiscalYear Wizard";
            this.link_FiscalYearWizard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_Panel.Controls.Add(this.link_FiscalYearWizard);
            this.Name = "TzFiscalYearNavPane";
            this.Size = new System.Drawing.Size(216, 336);
            m_Panel.ResumeLayout(false);
        }

        private TzLinkLabel link_FiscalYearWizard;
        #endregion
    }
}
