/*
 * Navigation pane for the address book that switches one party list among three views: all
 * parties, debtors only and creditors only. The default state given to the constructor fixes the
 * action enum, the data view manager subclass and the set of speed links for the pane's lifetime.
 * Radio buttons and speed links both reach the data through two criteria fields on the manager:
 * debtor view sets IsHaveDebtorItem to true and clears IsHaveCreditorItem, creditor view does the
 * reverse, and standard view clears both. The DataViewChanged handler maps those criteria back
 * onto the radio buttons. InitDVManager, InitMode and GoToMode read the link fields that GetLinks
 * assigns, and those fields stay null until GetLinks has run.
 */
using System;
using System.Collections.Generic;

namespace PelvaTor
{
    public class TzPartyNavPane : TzNavPane
    {
        /// <summary>
        /// Built in InitializeComponent and registered in rbuttons by InitControl in the order
        /// standard, debtor, creditor.
        /// </summary>
        private PelriDor.TzRadioButton rb_StandartView;
        private PelriDor.TzRadioButton rb_DebtorView;
        private PelriDor.TzRadioButton rb_CreditorView;
        /// <summary>
        /// Fixed at construction; it selects the manager class in InitDVManager, the link set in
        /// GetLinks and the first mode in InitMode.
        /// </summary>
        private TzPartyViewDefaultState m_state;
        /// <summary>
        /// Assigned only by GetLinks, one per view; the fourth link that GetLinks adds for a new
        /// party is not kept in a field.
        /// </summary>
        private PelriDor.UIPaneItemSubMode partyMode, debtorMode, creditorMode;


        #region Constructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TzPartyNavPane(PelriDor.UI ui, TzPartyViewDefaultState state, IxtaVik.TzAccessArea area, IxtaVik.TzHelpTopic helpID) 
            : base(false, ui, IxtaVik.TzLicenseItemType.AddreessBook, area, helpID)
        {
            // Stored before anything else because InitControl and the later mode methods branch on
            // it.
            m_state = state;

            // A state outside the three cases leaves actionEnum as the base class set it.
            switch (state)
            {
                case TzPartyViewDefaultState.Party:
                    actionEnum = ModeActionEnum.PartyAddressMode;
                    break;
                case TzPartyViewDefaultState.Debtor:
                    actionEnum = ModeActionEnum.DebtorMode;
                    break;
                case TzPartyViewDefaultState.Creditor:
                    actionEnum = ModeActionEnum.CreditorMode;
                    break;
            }

            // Runs after m_state and actionEnum are set, so the overridden InitControl sees them.
            InitControl();
        }
        #endregion

        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            // Clearing first drops any entries already in rbuttons, so the list holds exactly
            // these three buttons.
            rbuttons.Clear();

            rbuttons.AddRange(new PelriDor.TzRadioButton[]{ rb_StandartView, rb_DebtorView, rb_CreditorView });
        }

        #region Localization
        /// <summary>
        /// Lokalizace.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            // The designer sets TextID to 0 on each button; these IDs replace that when the pane
            // is localized.
            rb_StandartView.TextID = 26001;
            rb_DebtorView.TextID = 26002;
            rb_CreditorView.TextID = 26003;
        }
        #endregion

        #region MODE
        protected override void InitMode()
        {
            base.InitMode();

            InitDVManager(IxtaVik.TzDVStateEnum.Multi);
            // The nested conditional sends Party to partyMode, Debtor to debtorMode and any other
            // value to creditorMode.
            GoToMode(m_state == TzPartyViewDefaultState.Party ? partyMode : (m_state == TzPartyViewDefaultState.Debtor ? debtorMode : creditorMode));
        }

        /// <summary>
        /// Inicializuje instanci manažeru databázového pohledu.
        /// </summary>
        /// <param name="initState"></param>
        protected override void InitDVManager(IxtaVik.TzDVStateEnum initState)
        {
            // Each branch also marks the matching speed link as selected, so the link bar agrees
            // with the opening view.
            switch (m_state)
            {
                case TzPartyViewDefaultState.Party:
                    dataViewManager = new TzPartyDVManager(ui, IxtaVik.TzDataViewMode.View);

                    Parent.SelectedLink = partyMode;
                    break;
                case TzPartyViewDefaultState.Debtor:
                    dataViewManager = new TzDebtorDVManager(ui, IxtaVik.TzDataViewMode.View);

                    Parent.SelectedLink = debtorMode;
                    break;
                case TzPartyViewDefaultState.Creditor:
                    dataViewManager = new TzCreditorDVManager(ui, IxtaVik.TzDataViewMode.View);

                    Parent.SelectedLink = creditorMode;
                    break;
            }

            // The cast throws InvalidCastException unless the chosen manager is a
            // TzPartyDVManager; ToolBar2 and both criteria items are reached through it.
            TzPartyDVManager manager = (TzPartyDVManager)dataViewManager;
            dataViewManager.DataViewChanged += new EventHandler(dvmParty_DataViewChanged);
            // Calling the handler once by hand syncs the radio buttons with the criteria the
            // manager starts with, before any change event fires.
            dvmParty_DataViewChanged(dataViewManager, EventArgs.Empty);

            // The grid fills the data pane and starts at the pane's origin and size.
            dataViewManager.GridPane.Dock = System.Windows.Forms.DockStyle.Fill;
            dataViewManager.GridPane.Location = new System.Drawing.Point(0, 0);
            dataViewManager.GridPane.Size = Parent.DataPaneSize;
            Parent.DataControlAdd(dataViewManager.GridPane);

            Parent.AddBar(manager.ToolBar2);

            // The base call runs last, after the grid and toolbar are in place.
            dataViewManager.Focus();
            base.InitDVManager(initState);
        }

        /// <summary>
        /// Dealokuje instanci DV managera
        /// </summary>
        protected override void DoneMode()
        {
            // Undoes InitDVManager step by step: toolbar, grid, event subscription, then the
            // manager itself.
            if (dataViewManager != null)
            {
                TzPartyDVManager manager = (TzPartyDVManager)dataViewManager;

                Parent.RemoveBar(manager.ToolBar2);

                Parent.DataControlRemove(manager.GridPane, false);

                // Removal works with a new delegate because delegate equality compares target and
                // method, not instance.
                dataViewManager.DataViewChanged -= new EventHandler(dvmParty_DataViewChanged);

                dataViewManager.Dispose();
                // Nulling the field makes OnClientChanged skip its work until a new manager is
                // created.
                dataViewManager = null;
            }

            base.DoneMode();
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Reaguje na zmìnu klienta v hlavním menu.
        /// </summary>
        protected override void OnClientChanged()
        {
            // Re-applies the criteria of whichever view is checked. After a client change it
            // reloads the view with GetDataView(false); otherwise it saves, as a temporary view
            // when the checked view differs from the manager's DefaultState. Example: default
            // state Party with debtor view checked goes to SaveTempDataView.
            if (dataViewManager != null)
            {
                TzPartyDVManager manager = (TzPartyDVManager)dataViewManager;

                if (rb_StandartView.Checked)
                {
                    manager.IsHaveDebtorItem.CriteriaField.SingleValue = null;
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue = null;

                    if (afterClientChanged)
                    {
                        dataViewManager.GetDataView(false);
                    }
                    else
                    {
                        if (manager.DefaultState != TzPartyViewDefaultState.Party)
                            SaveTempDataView();
                        else
                            dataViewManager.SaveDataView();
                    }
                }
                else if (rb_DebtorView.Checked)
                {
                    manager.IsHaveDebtorItem.CriteriaField.SingleValue = true;
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue = null;

                    if (afterClientChanged)
                    {
                        dataViewManager.GetDataView(false);
                    }
                    else
                    {
                        if (manager.DefaultState != TzPartyViewDefaultState.Debtor)
                            SaveTempDataView();
                        else
                            dataViewManager.SaveDataView();
                    }
                }
                else if (rb_CreditorView.Checked)
                {
                    Parent.SelectedLink = creditorMode;

                    manager.IsHaveDebtorItem.CriteriaField.SingleValue = null;
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue = true;

                    if (afterClientChanged)
                    {
                        dataViewManager.GetDataView(false);
                    }
                    else
                    {
                        if (manager.DefaultState != TzPartyViewDefaultState.Creditor)
                            SaveTempDataView();
                        else
                            dataViewManager.SaveDataView();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Vrací seznam úèelù pro speciální tlaèítka pro pøepínání
        /// mezi zobrazeními.
        /// </summary>
        protected override List<PelriDor.ISpeedLink> GetLinks()
        {
            // The three states build the same four links and differ only in their action enum
            // values; each of the first three is stored in its field inline.
            List<PelriDor.ISpeedLink> links = base.GetLinks();

            switch (m_state)
            {
                case TzPartyViewDefaultState.Party:
                    links.Add(partyMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.PartyMode));
                    links.Add(debtorMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.PartyDebtorMode));
                    links.Add(creditorMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.PartyCreditorMode));
                    // The new party link gets client.NewParty, unlike the three view links.
                    links.Add(new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.PartyNewParty, client.NewParty));
                    break;
                case TzPartyViewDefaultState.Debtor:
                    links.Add(partyMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.DebtorPartyMode));
                    links.Add(debtorMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.DebtorDebtorMode));
                    links.Add(creditorMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.DebtorCreditorMode));
                    links.Add(new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.DebtorNewParty, client.NewParty));
                    break;
                case TzPartyViewDefaultState.Creditor:
                    links.Add(partyMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.CreditorPartyMode));
                    links.Add(debtorMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.CreditorDebtorMode));
                    links.Add(creditorMode = new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.CreditorCreditorMode));
                    links.Add(new PelriDor.UIPaneItemSubMode(this, ModeActionEnum.CreditorNewParty, client.NewParty));
                    break;
            }
            
            return links;
        }

        /// <summary>
        /// Volána pro každé stisknutí libovolného RadioButton.
        /// </summary>
        protected override void RBMethod()
        {
            base.RBMethod();

            // The cast needs a live manager, so radio clicks are expected only while a mode is
            // initialized.
            TzPartyDVManager manager = (TzPartyDVManager)dataViewManager;

            if (rb_StandartView.Checked)
            {
                Parent.SelectedLink = partyMode;

                // True only when exactly one criterion is set, meaning the list is filtered to
                // debtors or creditors. If both are null, the view is already standard and nothing
                // is cleared or saved.
                if ((manager.IsHaveCreditorItem.CriteriaField.SingleValue != null && manager.IsHaveDebtorItem.CriteriaField.SingleValue == null) ||
                    (manager.IsHaveCreditorItem.CriteriaField.SingleValue == null && manager.IsHaveDebtorItem.CriteriaField.SingleValue != null))
                {
                    manager.IsHaveDebtorItem.CriteriaField.SingleValue = null;
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue = null;

                    if (manager.DefaultState != TzPartyViewDefaultState.Party)
                        SaveTempDataView();
                    else
                        dataViewManager.SaveDataView();
                }
            }
            else if (rb_DebtorView.Checked)
            {
                Parent.SelectedLink = debtorMode;

                // Acts unless the criteria already read debtor only. Example: debtor true and
                // creditor null skip the save; debtor null or creditor set rewrite both.
                if (manager.IsHaveCreditorItem.CriteriaField.SingleValue != null ||
                    manager.IsHaveDebtorItem.CriteriaField.SingleValue == null)
                {
                    manager.IsHaveDebtorItem.CriteriaField.SingleValue = true;
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue = null;

                    if (manager.DefaultState != TzPartyViewDefaultState.Debtor)
                        SaveTempDataView();
                    else
                        dataViewManager.SaveDataView();
                }
            }
            else if (rb_CreditorView.Checked)
            {
                Parent.SelectedLink = creditorMode;

                // Mirror of the debtor check: skips only when creditor is set and debtor is null.
                if (manager.IsHaveDebtorItem.CriteriaField.SingleValue != null ||
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue == null)
                {
                    manager.IsHaveDebtorItem.CriteriaField.SingleValue = null;
                    manager.IsHaveCreditorItem.CriteriaField.SingleValue = true;

                    if (manager.DefaultState != TzPartyViewDefaultState.Creditor)
                        SaveTempDataView();
                    else
                        dataViewManager.SaveDataView();
                }
            }
        }

        /// <summary>
        /// Pøepíná mezi jednotlivýmy módy dle speed linkù.
        /// </summary>
        /// <param name="subMode"></param>
        /// <returns></returns>
        public override bool GoToMode(PelriDor.UIPaneItemSubMode subMode)
        {
            // A false result from the base stops here, leaving the radio buttons untouched.
            if (!base.GoToMode(subMode))
                return false;

            // Each view has three action values, one per default state, and each of them checks
            // the same button. Unlisted values such as the new party actions change no button but
            // still return true.
            switch ((ModeActionEnum)subMode.ActionEnum)
            {
                case ModeActionEnum.PartyMode:
                case ModeActionEnum.DebtorPartyMode:
                case ModeActionEnum.CreditorPartyMode:
                    rb_StandartView.Checked = true;
                    break;
                case ModeActionEnum.PartyDebtorMode:
                case ModeActionEnum.DebtorDebtorMode:
                case ModeActionEnum.CreditorDebtorMode:
                    rb_DebtorView.Checked = true;
                    break;
                case ModeActionEnum.PartyCreditorMode:
                case ModeActionEnum.DebtorCreditorMode:
                case ModeActionEnum.CreditorCreditorMode:
                    rb_CreditorView.Checked = true;
                    break;
            }

            return true;
        }

        #region Private Methods

        /// <summary>
        /// Componenta má rozbitý DataView mechanismus, takže pokud máme již vypnutý DataView ve stavu View, uložíme jej jako Temp.
        /// </summary>
        private void SaveTempDataView()
        {
            // A view not yet in the Temp state is saved under Temp; one already there is saved
            // normally.
            if (dataViewManager.DataView.State != IxtaVik.TzDataViewState.Temp)
                dataViewManager.SaveDataViewByState(IxtaVik.TzDataViewState.Temp);
            else
                dataViewManager.SaveDataView();
        }

        /// <summary>
        /// Po zmìnì databázového pohledu dojde k synchronizaci radio buttonù.
        /// </summary>
        void dvmParty_DataViewChanged(object sender, EventArgs e)
        {
            TzPartyDVManager manager = (TzPartyDVManager)dataViewManager;

            // Only creditor set checks creditor, only debtor set checks debtor, and both null or
            // both set fall to standard. All three buttons are set explicitly each time.
            if (manager.IsHaveCreditorItem.CriteriaField.SingleValue != null && manager.IsHaveDebtorItem.CriteriaField.SingleValue == null)
            {
                rb_StandartView.Checked = false;
                rb_CreditorView.Checked = true;
                rb_DebtorView.Checked = false;
            }
            else if (manager.IsHaveDebtorItem.CriteriaField.SingleValue != null && manager.IsHaveCreditorItem.CriteriaField.SingleValue == null)
            {
                rb_StandartView.Checked = false;
                rb_CreditorView.Checked = false;
                rb_DebtorView.Checked = true;
            }
            else
            {
                rb_StandartView.Checked = true;
                rb_CreditorView.Checked = false;
                rb_DebtorView.Checked = false;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// All three buttons dock to the top, and they are added to m_Panel in reverse, so standard
        /// ends up at the top and creditor at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_StandartView = new PelriDor.TzRadioButton();
            this.rb_DebtorView = new PelriDor.TzRadioButton();
            this.rb_CreditorView = new PelriDor.TzRadioButton();
            this.m_Panel.SuspendLayout();
            // 
            // rb_StandartView
            // 
            this.rb_StandartView.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_StandartView.Location = new System.Drawing.Point(0, 0);
            this.rb_StandartView.Name = "rb_StandartView";
            this.rb_StandartView.Size = new System.Drawing.Size(216, 20);
            this.rb_StandartView.TabIndex = 0;
            this.rb_StandartView.TabStop = true;
            this.rb_StandartView.Text = "StandartView";
            this.rb_StandartView.TextID = 0;
            this.rb_StandartView.UseVisualStyleBackColor = true;
            // 
            // rb_DebtorView
            // 
            this.rb_DebtorView.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_DebtorView.Location = new System.Drawing.Point(0, 20);
            this.rb_DebtorView.Name = "rb_DebtorView";
            this.rb_DebtorView.Size = new System.Drawing.Size(216, 20);
            this.rb_DebtorView.TabIndex = 1;
            this.rb_DebtorView.TabStop = true;
            this.rb_DebtorView.Text = "Debtor View";
            this.rb_DebtorView.TextID = 0;
            this.rb_DebtorView.UseVisualStyleBackColor = true;
            // 
            // rb_CreditorView
            // 
            this.rb_CreditorView.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_CreditorView.Location = new System.Drawing.Point(0, 40);
            this.rb_CreditorView.Name = "rb_CreditorView";
            this.rb_CreditorView.Size = new System.Drawing.Size(216, 20);
            this.rb_CreditorView.TabIndex = 2;
            this.rb_CreditorView.TabStop = true;
            this.rb_CreditorView.Text = "Creditor View";
            this.rb_CreditorView.TextID = 0;
            this.rb_CreditorView.UseVisualStyleBackColor = true;
            // 
            // m_Panel
            // 
            this.m_Panel.Controls.Add(this.rb_CreditorView);
            this.m_Panel.Controls.Add(this.rb_DebtorView);
            this.m_Panel.Controls.Add(this.rb_StandartView);
            // 
            // TzPartyNavPane
            // 
            this.Name = "TzPartyNavPane";
            this.Size = new System.Drawing.Size(216, 336);
            this.m_Panel.ResumeLayout(false);
        }
        #endregion
    }
}
