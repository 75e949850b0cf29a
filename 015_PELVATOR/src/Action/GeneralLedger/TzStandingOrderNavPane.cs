/*
 * Lists standing orders in an upper grid, with a read-only grid below showing the invoices of the
 * order the manager last reported. The split container is built once in InitControl and reused.
 * Each InitMode creates the selector manager, the invoice grid and the toolbar, and fills the two
 * panels; DoneMode saves the invoice grid layout, empties the panels, and detaches the manager
 * before disposing it. The invoice panel collapses when no order is reported or the order has no
 * invoices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obbenix.Core.Common.DTO.StandingOrders;
using IxtaVik;
using PelriDor;

namespace PelvaTor.Action.GeneralLedger
{
    //---------------------------------------------------------------
    public class TzStandingOrderNavPane : TzNavPane
    {
        /// <summary>
        /// The panels are filled in InitMode and emptied in DoneMode; the container itself is not
        /// disposed here.
        /// </summary>
        private SplitContainer splitContainer;
        private StandingOrderInvoicesGrid gridInvoices;
        private TzToolStrip toolbar;
        private TzToolStripButton btn_New;
        private TzStandingOrderDVManager standingOrderDVManager;

        //---------------------------------------------------------------
        public virtual TzGridPane GridPane
        {
            get
            {
                // This works only between InitMode and DoneDVManager, because dataViewManager is
                // null outside that window.
                return dataViewManager.GridPane;
            }
        }

        //---------------------------------------------------------------
        public TzStandingOrderNavPane(UI ui)
            : base(ui, ModeActionEnum.StandingOrderMode,
                TzLicenseItemType.ModuleDTA,
                TzAccessArea.StandingOrders,
                TzHelpTopic.General_StandingOrders)
        {
        }

        //------------------------------------------------------------------
        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            splitContainer = new SplitContainer();
            splitContainer.Dock = DockStyle.Fill;
            // A horizontal orientation stacks Panel1, the orders, above Panel2, the invoices.
            splitContainer.Orientation = Orientation.Horizontal;
        }

        //---------------------------------------------------------------
        protected override void InitMode()
        {
            base.InitMode();

            // This clears the invoice view before a manager exists. On the first entry
            // gridInvoices is still null, hence the null-conditional calls, and Panel2 starts
            // collapsed until an order arrives.
            StandingOrderDVManager_StandingOrderReceived(null);

            standingOrderDVManager = new TzStandingOrderDVManager(ui, TzDataViewMode.Selector);
            // DoneDVManager removes this subscription before disposing the manager.
            standingOrderDVManager.StandingOrderReceived += StandingOrderDVManager_StandingOrderReceived;
            dataViewManager = standingOrderDVManager;
            dataViewManager.GridPane.Dock = DockStyle.Fill;
            dataViewManager.GridPane.Location = new Point(0, 0);
            dataViewManager.GridPane.Size = Parent.DataPaneSize;

            gridInvoices = new StandingOrderInvoicesGrid();
            gridInvoices.Name = "NavStandingOrderInvoicesGrid";
            gridInvoices.Dock = DockStyle.Fill;
            gridInvoices.BorderStyle = BorderStyle.FixedSingle;
            gridInvoices.ReadOnly = true;

            splitContainer.Panel1.Controls.Add(dataViewManager.GridPane);
            splitContainer.Panel2.Controls.Add(gridInvoices);
            // LoadConfig(false) pairs with SaveConfig(false) in DoneMode, so the grid layout is
            // restored and saved with the same argument.
            gridInvoices.LoadConfig(false);

            btn_New = new TzToolStripButton("New Standing Order");
            btn_New.TextID = 118410;
            btn_New.Click += btn_New_Click;

            toolbar = new TzToolStrip("Standing Order");
            toolbar.Name = "ToolBarStandingOrder";
            toolbar.Items.Add(btn_New);
            Parent.AddBar(toolbar);
            Parent.DataControlAdd(splitContainer);
        }

        //---------------------------------------------------------------
        protected override void DoneMode()
        {
            // The layout is saved while the grid still exists, before it is detached.
            gridInvoices.SaveConfig(false);
            splitContainer.Panel1.Controls.Remove(dataViewManager.GridPane);
            splitContainer.Panel2.Controls.Remove(gridInvoices);
            Parent.DataControlRemove(splitContainer, false);

            DoneDVManager();
            if (toolbar != null)
            {
                Parent.RemoveBar(toolbar);
                toolbar.Dispose();
                toolbar = null;
            }

            // The base teardown runs after this pane has removed its own controls and manager.
            base.DoneMode();
        }

        //---------------------------------------------------------------
        protected override void DoneDVManager()
        {
            if (dataViewManager != null)
            {
                // The handler is detached before disposal so the manager cannot call back into the
                // pane afterwards.
                standingOrderDVManager.StandingOrderReceived -= StandingOrderDVManager_StandingOrderReceived;
                dataViewManager.Dispose();
                dataViewManager = null;
            }
        }

        //------------------------------------------------------------------
        protected override List<ISpeedLink> GetLinks()
        {
            var links = base.GetLinks();
            links.Add(new UIPaneItemSubMode(this, ModeActionEnum.NewStandingOrder));
            return links;
        }

        //------------------------------------------------------------------
        public override bool GoToMode(UIPaneItemSubMode subMode)
        {
            if (!base.GoToMode(subMode)) return false;

            if ((ModeActionEnum)subMode.ActionEnum == ModeActionEnum.NewStandingOrder)
            {
                btn_New.PerformClick();
            }

            return true;
        }

        //------------------------------------------------------------------
        private void btn_New_Click(object sender, EventArgs e)
        {
            if (standingOrderDVManager != null)
                standingOrderDVManager.NewStandingOrder();
        }

        //------------------------------------------------------------------
        private void StandingOrderDVManager_StandingOrderReceived(StandingOrder standingOrder)
        {
            // The event can arrive after the pane is disposed, and touching the split container
            // then would fail.
            if (this.IsDisposed)
            {
                return;
            }

            if (standingOrder == null)
            {
                gridInvoices?.SetSource(new StandingOrderInvoice[0]);
                // With no order, only the order grid stays visible.
                splitContainer.Panel2Collapsed = true;

                return;
            }

            gridInvoices?.SetSource(standingOrder.Invoices);
            // For example, an order with three invoices shows the lower panel, while one with zero
            // invoices collapses it.
            splitContainer.Panel2Collapsed = standingOrder.Invoices.Length == 0;
        }

        //------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TzStandingOrderNavPane
            // 
            this.Name = "TzStandingOrderNavPane";
            this.Size = new System.Drawing.Size(180, 294);
            this.ResumeLayout(false);
        }
    }
}
