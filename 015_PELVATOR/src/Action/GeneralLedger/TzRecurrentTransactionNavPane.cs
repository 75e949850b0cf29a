/*
 * Lists recurring transactions and lets the user create or generate them. InitMode builds a
 * selector data-view manager from the options control's execution date and daily rounding, docks
 * its grid in the data pane, and adds a toolbar with New and Generate buttons; DoneMode tears
 * these down again. While the mode is active, option changes copy the current settings into the
 * manager and reload it, and saved transaction forms also trigger a reload. A fiscal year switch
 * locks the manager, moves the execution date to the new year, then unlocks it. The options
 * control is built once with the pane and is published on the client only while the mode is
 * active.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor.Action.GeneralLedger
{
    //---------------------------------------------------------------
    public class TzRecurrentTransactionNavPane : TzNavPane
    {
        TzToolStrip toolbar;
        TzToolStripButton btn_New;
        TzToolStripButton btn_Recurrent;
        /// <summary>
        /// Created once in InitializeComponent and kept for the pane's lifetime; the toolbar,
        /// buttons and manager are rebuilt on each mode entry.
        /// </summary>
        RecurrentOptionsControl recurrentOptions;
        /// <summary>
        /// The same object as the inherited dataViewManager, held with its concrete type so the
        /// manager-specific members can be reached.
        /// </summary>
        private TzRecurrentTransactionDVManager recurrentManager;

        //---------------------------------------------------------------
        public TzRecurrentTransactionNavPane(UI ui)
            : base(ui, ModeActionEnum.RecurrentTransactionMode,
                  TzLicenseItemType.ModuleRecurrentTransactions,
                  TzAccessArea.RecurrentTransactions,
                  TzHelpTopic.General_RecurringTransactions)
        {
        }

        //------------------------------------------------------------------
        protected override void InitControl()
        {
            base.InitControl();
            InitializeComponent();
        }

        //---------------------------------------------------------------
        protected override void InitMode()
        {
            base.InitMode();
            // The date is set before the manager is built, so the manager starts with the
            // execution date for the current fiscal year.
            recurrentOptions.SetExecutionDate(client.FiscalYear);
            // Both fields get the same instance: the base class works through dataViewManager,
            // while RefreshData and the fiscal year hooks use recurrentManager.
            dataViewManager = recurrentManager = new TzRecurrentTransactionDVManager(ui, TzDataViewMode.Selector,
                recurrentOptions.ExecutionDate, recurrentOptions.DailyRounding, TzPersonRoleFilterEnum.All);
            // With DockStyle.Fill the grid fills its parent, so the location and size below are
            // only starting values.
            dataViewManager.Grid.Dock = DockStyle.Fill;
            dataViewManager.Grid.Location = new Point(0, 0);
            dataViewManager.Grid.Size = Parent.DataPaneSize;

            btn_New = new TzToolStripButton("New Automatic Transaction");
            btn_New.TextID = 35751;
            btn_New.Click += btn_New_Click;

            btn_Recurrent = new TzToolStripButton("Generate Transactions");
            btn_Recurrent.TextID = 35752;
            btn_Recurrent.Click += btn_Recurrent_Click;

            toolbar = new TzToolStrip("Automatic Transactions");
            toolbar.Name = "ToolBarRecurrentTransactions";
            toolbar.TextID = 35750;
            toolbar.Items.Add(btn_New);
            toolbar.Items.Add(new ToolStripSeparator());
            toolbar.Items.Add(btn_Recurrent);
            Parent.AddBar(toolbar);
            Parent.DataControlAdd(dataViewManager.Grid);
            // The event is static, so it holds this pane until DoneMode detaches the handler; left
            // attached, it would keep reloading after the mode ends.
            TzTransactionForm.TransactionSaved += TransactionForm_TransactionSaved;
            recurrentOptions.OptionsChanged += recurrentOptions_OptionsChanged;
            client.RecurrentOptions = recurrentOptions;
        }

        //---------------------------------------------------------------
        protected override void DoneMode()
        {
            base.DoneMode();
            // Cleared first so the client no longer reaches the options control once the mode is
            // gone.
            client.RecurrentOptions = null;
            recurrentOptions.OptionsChanged -= recurrentOptions_OptionsChanged;
            TzTransactionForm.TransactionSaved -= TransactionForm_TransactionSaved;
            if (toolbar != null)
            {
                Parent.RemoveBar(toolbar);
                toolbar.Dispose();
                toolbar = null;
            }

            if (dataViewManager != null)
            {
                Parent.DataControlRemove(dataViewManager.Grid, false);
                dataViewManager.Dispose();
                dataViewManager = null;
            }
            // Nulling this makes RefreshData and the fiscal year lock and unlock skip work outside
            // the mode.
            recurrentManager = null;
        }

        //------------------------------------------------------------------
        protected override List<ISpeedLink> GetLinks()
        {
            var links = base.GetLinks();
            links.Add(new UIPaneItemSubMode(this, ModeActionEnum.NewRecurrentTransaction));
            links.Add(new UIPaneItemSubMode(this, ModeActionEnum.GenerateRecurrentTransactions));
            return links;
        }

        //---------------------------------------------------------------
        protected override void OnBeforeFiscalYearChanged()
        {
            base.OnBeforeFiscalYearChanged();

            if(recurrentManager != null)
            {
                // Stays locked until OnAfterFiscalYearChanged unlocks it; the null check skips
                // locking when the mode is not active.
                recurrentManager.GetLocker.Lock();
            }
        }

        //---------------------------------------------------------------
        protected override void OnFiscalYearChanged()
        {
            base.OnFiscalYearChanged();
            recurrentOptions.SetExecutionDate(client.FiscalYear);
        }

        //---------------------------------------------------------------
        protected override void OnAfterFiscalYearChanged()
        {
            base.OnAfterFiscalYearChanged();

            if (recurrentManager != null)
            {
                recurrentManager.GetLocker.Unlock();
            }
        }

        //------------------------------------------------------------------
        public override bool GoToMode(UIPaneItemSubMode subMode)
        {
            // A false result from the base stops here, and neither button is clicked.
            if (!base.GoToMode(subMode)) return false;

            switch ((ModeActionEnum)subMode.ActionEnum)
            {
                case ModeActionEnum.NewRecurrentTransaction:
                    // PerformClick runs the same handler as a user click, so speed links and the
                    // toolbar share one code path.
                    btn_New.PerformClick();
                    break;
                case ModeActionEnum.GenerateRecurrentTransactions:
                    btn_Recurrent.PerformClick();
                    break;
            }

            return true;
        }

        //---------------------------------------------------------------
        void RefreshData()
        {
            if(recurrentManager == null) return;

            // All three option values are copied before reloading, so the view always matches the
            // whole set of options and not just the one that changed.
            recurrentManager.ExecutionDate = recurrentOptions.ExecutionDate;
            recurrentManager.DailyRounding = recurrentOptions.DailyRounding;
            recurrentManager.SourceFilter = recurrentOptions.SourceFilter;
            recurrentManager.GetDataView(false);
        }

        //---------------------------------------------------------------
        void recurrentOptions_OptionsChanged()
        {
            RefreshData();
        }

        //------------------------------------------------------------------
        void btn_New_Click(object sender, EventArgs e)
        {
            // new Recurrent transaction
            if (dataViewManager != null)
            {
                (dataViewManager as TzRecurrentTransactionDVManager).NewTransaction();
            }
        }
        
        //------------------------------------------------------------------
        void btn_Recurrent_Click(object sender, EventArgs e)
        {
            // select Transactions
            if (dataViewManager != null)
            {
                // The IDs come from the manager and are handed to the client's dialog with the
                // current rounding and execution date.
                List<Guid> rtIDs = (dataViewManager as TzRecurrentTransactionDVManager).GetRecurrentTransactionsIDs();

                client.CreateRecurrentTransactionsDialog(recurrentOptions.DailyRounding, recurrentOptions.ExecutionDate, rtIDs, notifyChangesInThread: false);
            }
        }

        //---------------------------------------------------------------
        private void TransactionForm_TransactionSaved(TzQuery query)
        {
            if (dataViewManager != null)
            {
                // Any saved transaction form triggers a reload; the query argument is not used.
                dataViewManager.GetDataView(false);
            }
        }

        //---------------------------------------------------------------
        private void InitializeComponent()
        {
            this.recurrentOptions = new RecurrentOptionsControl();
            this.m_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.m_Panel.Controls.Add(this.recurrentOptions);
            this.m_Panel.Padding = new System.Windows.Forms.Padding(4);
            this.m_Panel.Size = new System.Drawing.Size(270, 450);
            // 
            // recurrentOptions
            // 
            this.recurrentOptions.DailyRounding = false;
            this.recurrentOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recurrentOptions.ExecutionDate = new System.DateTime(2018, 6, 15, 0, 0, 0, 0);
            this.recurrentOptions.Location = new System.Drawing.Point(4, 4);
            this.recurrentOptions.Name = "recurrentOptions";
            this.recurrentOptions.Size = new System.Drawing.Size(262, 442);
            this.recurrentOptions.TabIndex = 0;
            // 
            // TzRecurrentTransactionNavPane
            // 
            this.Name = "TzRecurrentTransactionNavPane";
            this.Size = new System.Drawing.Size(274, 472);
            this.Controls.SetChildIndex(this.m_Panel, 0);
            this.m_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
