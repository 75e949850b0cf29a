/*
 * Drives a payment-order data view in one of two forms, receivables or payables, fixed by the enum
 * given to the constructor. That enum selects the mode action, the radio-button text IDs, the
 * toolbar buttons, the speed links and the concrete data-view manager class. InitMode builds the
 * toolbar, hands it to Parent, creates the manager if none exists and checks the pending radio
 * button; DoneMode releases the manager and then removes and disposes the toolbar. The radio
 * buttons and the manager's DataViewChanged event keep each other in step through saved view
 * states. The generate speed links and toolbar clicks both lead to GeneratePaymentOrder, and the
 * sync button calls the bank communicator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using DradeRia;
using SelviRel;

namespace PelvaTor
{
	public class TzPaymentOrderNavPane : TzNavPane
	{
		/// <summary>
		/// Decides receivables versus payables in every switch below; any other value makes
		/// InitMode, GetLinks and InitDVManager throw.
		/// </summary>
		TzDataViewEnum enumItem;

		TzToolStrip toolbar;
		TzToolStripButton tb_LSV;
		TzToolStripButton tb_DebitDirect;
		TzToolStripButton tb_PAIN_001;
		TzToolStripButton tb_PAIN_008;
		TzToolStripButton tb_Sync;
		TzRadioButton rb_PendingPaymentOrders;
		TzRadioButton rb_AllPaymentOrders;

		/// <summary>
		/// Set only in GetLinks and read by RBMethod to highlight the matching speed link in
		/// Parent, so both stay null until links are built.
		/// </summary>
		UIPaneItemSubMode pendingPaymentOrders;
		UIPaneItemSubMode allPaymentOrders;
		
		public TzPaymentOrderNavPane(UI ui, TzDataViewEnum enumItem, TzLicenseItemType licenseItemType, TzAccessArea accessArea, TzHelpTopic helpID)		:	
			base(false, ui, licenseItemType, accessArea, helpID)
		{
			this.enumItem = enumItem;

			// Only the two payment-order views set actionEnum; other values leave it as the base
			// class set it.
			switch (enumItem)
			{
				case TzDataViewEnum.TzReceivablesPaymentOrderDataView:
					actionEnum = ModeActionEnum.ReceivablesPaymentOrderMode;
					break;
				case TzDataViewEnum.TzPayablesPaymentOrderDataView:
					actionEnum = ModeActionEnum.PayablesPaymentOrderMode;
					break;
			}

			InitControl();
		}

		protected override void InitControl()
		{
			base.InitControl();

			InitializeComponent();

			// The inherited list is cleared first so it holds exactly these two buttons, in
			// pending-then-all order.
			this.rbuttons.Clear();
			this.rbuttons.AddRange(new TzRadioButton[]
				{
					rb_PendingPaymentOrders,
					rb_AllPaymentOrders
				}
			);
		}

		protected override void Localization()
		{
			rb_PendingPaymentOrders.Text = "Pending Payment Orders";
			// Both forms share the English text; only the localized text ID differs, the first ID
			// for receivables and the second for payables.
			rb_PendingPaymentOrders.TextID = (enumItem == TzDataViewEnum.TzReceivablesPaymentOrderDataView) ? 520132 : 520136;
			rb_AllPaymentOrders.Text = "All Payment Orders";
			rb_AllPaymentOrders.TextID = (enumItem == TzDataViewEnum.TzReceivablesPaymentOrderDataView) ? 520133 : 520137;
		}

		protected override void InitMode()
		{
			switch (enumItem)
			{
				case TzDataViewEnum.TzReceivablesPaymentOrderDataView:
					tb_LSV = new TzToolStripButton("Generate LSV");
					tb_LSV.TextID = 52902;
					tb_LSV.Click += new EventHandler(tb_LSV_OnClick);
					// LSV and Debit Direct appear only with the BankCommunication license, while
					// PAIN008 and sync are always visible.
					tb_LSV.Visible = TzLicenseManager.LicenseInstance.IsLicensed(TzLicenseItemType.BankCommunication);

					tb_DebitDirect = new TzToolStripButton("Generate Debit Direct");
					tb_DebitDirect.TextID = 52904;
					tb_DebitDirect.Click += new EventHandler(tb_DebitDirect_OnClick);
					tb_DebitDirect.Visible = TzLicenseManager.LicenseInstance.IsLicensed(TzLicenseItemType.BankCommunication);

					tb_PAIN_008 = new TzToolStripButton("Generate PAIN008");
					tb_PAIN_008.TextID = 47376;
					tb_PAIN_008.Click += new EventHandler(tb_PAIN_008_OnClick);

					tb_Sync = new TzToolStripButton("Synchronize Orders");
					tb_Sync.TextID = 62006;
					tb_Sync.Click += new EventHandler(tb_Synchronize_OnClick);

					toolbar = new TzToolStrip("Payment Order");
					toolbar.TextID = 52905;
					toolbar.Items.Add(tb_PAIN_008);
					// A "-" entry becomes a separator, so each button sits in its own group.
					toolbar.Items.Add("-");
					toolbar.Items.Add(tb_LSV);
					toolbar.Items.Add("-");
					toolbar.Items.Add(tb_DebitDirect);
					toolbar.Items.Add("-");
					toolbar.Items.Add(tb_Sync);

					// The same instance is removed and disposed in DoneMode, so the field must
					// still hold it then.
					Parent.AddBar(toolbar);
					break;
				case TzDataViewEnum.TzPayablesPaymentOrderDataView:
					tb_PAIN_001 = new TzToolStripButton("Generate PAIN001");
					tb_PAIN_001.TextID = 62005;
					tb_PAIN_001.Click += new EventHandler(tb_PAIN_001_OnClick);
					
					tb_Sync = new TzToolStripButton("Synchronize Orders");
					tb_Sync.TextID = 62006;
					tb_Sync.Click += new EventHandler(tb_Synchronize_OnClick);

					toolbar = new TzToolStrip("Payment Order");
					toolbar.TextID = 52905;
					toolbar.Items.Add(tb_PAIN_001);
					toolbar.Items.Add("-");
					toolbar.Items.Add(tb_Sync);

					Parent.AddBar(toolbar);
					break;
				default:
					throw new Exception("Wrong enum");
			}

			base.InitMode();

			// A manager left over from an earlier mode is reused; otherwise one is created in the
			// shown state.
			if (dataViewManager == null)
				InitDVManager(TzDVStateEnum.Show);

			// Every entry into the mode starts on pending orders.
			rb_PendingPaymentOrders.Checked = true;
			rb_PendingPaymentOrders.Focus();
		}

		protected override void DoneMode()
			{
				DoneDVManager();
				// Guards against a toolbar that was never built or was already released; nulling
				// it makes a second call harmless.
				if (toolbar != null)
				{
					Parent.RemoveBar(toolbar);
					toolbar.Dispose(); toolbar = null;
				}

				base.DoneMode();
			}

		protected override void OnClientChanged()
		{
			base.OnClientChanged();
		}

        /// <summary>
        /// Fills pendingPaymentOrders and allPaymentOrders as a side effect; receivables get three
        /// generate links, payables one.
        /// </summary>
        protected override List<ISpeedLink> GetLinks()
		{
			List<ISpeedLink> links = new List<ISpeedLink>();

			switch (enumItem)
			{
				case TzDataViewEnum.TzReceivablesPaymentOrderDataView:
					links.Add(pendingPaymentOrders = new UIPaneItemSubMode(this, ModeActionEnum.ReceivablesPendingPaymentOrders));
					links.Add(allPaymentOrders = new UIPaneItemSubMode(this, ModeActionEnum.AllReceivablesPaymentOrders));
					links.Add(new UIPaneItemSubMode(this, ModeActionEnum.GeneratePAIN008));
					links.Add(new UIPaneItemSubMode(this, ModeActionEnum.GenerateLSV));
					links.Add(new UIPaneItemSubMode(this, ModeActionEnum.GenerateDebitDirect));
					break;
				case TzDataViewEnum.TzPayablesPaymentOrderDataView:
					links.Add(pendingPaymentOrders = new UIPaneItemSubMode(this, ModeActionEnum.PayablesPendingPaymentOrders));
					links.Add(allPaymentOrders = new UIPaneItemSubMode(this, ModeActionEnum.AllPayablesPaymentOrders));
					links.Add(new UIPaneItemSubMode(this, ModeActionEnum.GeneratePAIN001));
					break;
				default:
					throw new Exception("Wrong enum");
			}

			return links;
		}

		protected override void RBMethod()
		{
			base.RBMethod();

			// The export-detail item carries the pending filter, and its key depends on the form.
			TzDataViewItem dvItem = (enumItem == TzDataViewEnum.TzReceivablesPaymentOrderDataView) ?
				dataViewManager.DataView[TzReceivablesPaymentOrderDataView.tzExportDetailDataView] : 
				dataViewManager.DataView[TzPayablesPaymentOrderDataView.tzExportDetailDataView];

			if (rb_PendingPaymentOrders.Checked)
			{
				Parent.SelectedLink = pendingPaymentOrders;
				// A single value of 1 on the detail criteria is what turns on the pending filter.
				dvItem.CriteriaField.SingleValue = 1;

				// Otherwise the view is saved under PendingPaymentOrderState, which
				// OnDV_DataViewChanged later recognizes.
				if (afterClientChanged)
					dataViewManager.GetDataView(false); // Without Requery while ClientChanged
				else
					dataViewManager.SaveDataViewByState(TzDataViewState.PendingPaymentOrderState);
			}
			else if (rb_AllPaymentOrders.Checked)
			{
				Parent.SelectedLink = allPaymentOrders;
				// On this path a hidden manager is created and no criteria are set.
				if (dataViewManager == null)
				{
					InitDVManager(TzDVStateEnum.Hidden);
				}
				else
				{
                    TzDataViewItem allDataViewPPOs = (enumItem == TzDataViewEnum.TzReceivablesPaymentOrderDataView) ?
					dataViewManager.DataView[TzReceivablesPaymentOrderDataView.tzAllReceivablesPaymentOrder] : 
					dataViewManager.DataView[TzPayablesPaymentOrderDataView.tzAllPayablesPaymentOrder];

					// The single value is cleared and replaced by first/last range bounds, so the
					// all-orders item filters by range instead.
					allDataViewPPOs.CriteriaField.SingleValue = null;
					allDataViewPPOs.CriteriaField.FirstValue = "</</<";
					allDataViewPPOs.CriteriaField.LastValue = ">/>/>";

					if (afterClientChanged)
						dataViewManager.GetDataView(false); // Without Requery while ClientChanged
					else
						if (dataViewManager.DataView.State == TzDataViewState.PendingPaymentOrderState)
							dataViewManager.SaveDataViewByState(TzDataViewState.AllPaymentOrderState);
						else
							dataViewManager.SaveDataView();
				}
			}
		}

		protected override void InitDVManager(TzDVStateEnum initState)
		{
			switch (enumItem)
			{
				case TzDataViewEnum.TzReceivablesPaymentOrderDataView:
					dataViewManager = new TzReceivablesPaymentOrderDVManager(ui, TzDataViewMode.T1_Single, initState);
					break;
				case TzDataViewEnum.TzPayablesPaymentOrderDataView:
					dataViewManager = new TzPayablesPaymentOrderDVManager(ui, TzDataViewMode.T1_Single, initState);
					break;
				default:
					throw new Exception("Wrong enum");
			}
			
			// The grid fills the parent's data pane, and the change handler is attached before the
			// base class finishes setup.
			dataViewManager.GridPane.Dock = DockStyle.Fill;
			dataViewManager.GridPane.Location = new Point(0, 0);
			dataViewManager.GridPane.Size = Parent.DataPaneSize;
			dataViewManager.DataViewChanged += new EventHandler(OnDV_DataViewChanged);

			Parent.DataControlAdd(dataViewManager.GridPane);

			base.InitDVManager(initState);
		}

		protected override void DoneDVManager()
		{
			// The base class runs first; the grid is then removed, the handler detached and the
			// field nulled, so the next InitMode creates a new manager.
			base.DoneDVManager();

			if (dataViewManager != null)
			{
				switch (enumItem)
				{
					case TzDataViewEnum.TzReceivablesPaymentOrderDataView:
					case TzDataViewEnum.TzPayablesPaymentOrderDataView:
						Parent.DataControlRemove(dataViewManager.GridPane, false);
						break;
					default:
						throw new Exception("Wrong enum");
				}

				// A new delegate for the same method and target compares equal, so this removes
				// the subscription made in InitDVManager.
				dataViewManager.DataViewChanged -= new EventHandler(OnDV_DataViewChanged);
				dataViewManager.Dispose(); dataViewManager = null;
			}
		}

		// Handler of Speed Link item
		public override bool GoToMode(UIPaneItemSubMode subMode)
		{
			// When the base class refuses the sub-mode, no button is clicked.
			if (!base.GoToMode(subMode))
				return false;

			// Generate links click the toolbar button so the same handler runs; other actions fall
			// through and still return true.
			switch ((ModeActionEnum)subMode.ActionEnum)
			{
				case ModeActionEnum.GenerateLSV:
					tb_LSV.PerformClick();
					break;
				case ModeActionEnum.GenerateDebitDirect:
					tb_DebitDirect.PerformClick();
					break;
				case ModeActionEnum.GeneratePAIN008:
					tb_PAIN_008.PerformClick();
					break;
				case ModeActionEnum.GeneratePAIN001:
					tb_PAIN_001.PerformClick();
					break;
				case ModeActionEnum.CreditorSynchronizeOrders:
					tb_Sync.PerformClick();
					break;
			}
			return true;
		}

		private void GeneratePaymentOrder(TzPaymentOrderType paymentOrderType)
		{
			// Does nothing without a manager; both concrete managers are used through
			// TzPaymentOrderDVManager, and any other type would throw InvalidCastException here.
			if (dataViewManager != null)
			{
				((TzPaymentOrderDVManager) dataViewManager).GeneratePaymentOrder(paymentOrderType);
			}
		}
 
		void OnDV_DataViewChanged(object sender, EventArgs e)
		{
			// When a save returns the view to the pending state, the pending button is re-checked.
			if (dataViewManager.DataView.State == TzDataViewState.PendingPaymentOrderState)
			{
				rb_PendingPaymentOrders.Checked = true;
			}
			else
			{
                TzDataViewItem ppo_details = (enumItem == TzDataViewEnum.TzReceivablesPaymentOrderDataView) ?
					dataViewManager.DataView[TzReceivablesPaymentOrderDataView.tzExportDetailDataView] : 
					dataViewManager.DataView[TzPayablesPaymentOrderDataView.tzExportDetailDataView];

				// Any other state clears the detail single value so the pending filter no longer
				// applies.
				ppo_details.CriteriaField.SingleValue = null;
			}
		}
		/// <summary>
		/// Designer layout: both buttons dock to the top, and all is added before pending so that
		/// pending shows above all.
		/// </summary>
		void InitializeComponent()
		{
			this.rb_PendingPaymentOrders = new PelriDor.TzRadioButton();
			this.rb_AllPaymentOrders = new PelriDor.TzRadioButton();
			this.m_Panel.SuspendLayout();
			// 
			// rb_PendingPaymentOrders
			// 
			this.rb_PendingPaymentOrders.AutoEllipsis = false;
			this.rb_PendingPaymentOrders.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_PendingPaymentOrders.Location = new System.Drawing.Point(0, 40);
			this.rb_PendingPaymentOrders.Name = "rb_PendingPaymentOrders";
			this.rb_PendingPaymentOrders.Size = new System.Drawing.Size(177, 20);
			this.rb_PendingPaymentOrders.TabIndex = 2;
			this.rb_PendingPaymentOrders.Text = "Pending Payment Orders";
			this.rb_PendingPaymentOrders.TextID = 0;
			// 
			// rb_AllPaymentOrders
			// 
			this.rb_AllPaymentOrders.AutoEllipsis = false;
			this.rb_AllPaymentOrders.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_AllPaymentOrders.Location = new System.Drawing.Point(0, 60);
			this.rb_AllPaymentOrders.Name = "rb_AllPaymentOrders";
			this.rb_AllPaymentOrders.Size = new System.Drawing.Size(177, 20);
			this.rb_AllPaymentOrders.TabIndex = 3;
			this.rb_AllPaymentOrders.Text = "All Payment Orders";
			this.rb_AllPaymentOrders.TextID = 0;
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.rb_AllPaymentOrders);
			this.m_Panel.Controls.Add(this.rb_PendingPaymentOrders);
			// 
			// TzPaymentOrderNavPane
			// 
			this.Name = "TzPaymentOrderNavPane";
			this.Size = new System.Drawing.Size(177, 304);
			this.m_Panel.ResumeLayout(false);
		}

		private void tb_PAIN_001_OnClick(object sender, EventArgs e)
		{
			// Each generate button maps to exactly one payment-order type and shares
			// GeneratePaymentOrder.
			GeneratePaymentOrder(TzPaymentOrderType.PAIN001);
		}

		private void tb_PAIN_008_OnClick(object sender, EventArgs e)
		{
            GeneratePaymentOrder(TzPaymentOrderType.PAIN008);
		}

		private void tb_LSV_OnClick(object sender, EventArgs e)
		{
            GeneratePaymentOrder(TzPaymentOrderType.LSV);
		}

		private void tb_DebitDirect_OnClick(object sender, EventArgs e)
		{
            GeneratePaymentOrder(TzPaymentOrderType.DebitDirect);
		}

		private async void tb_Synchronize_OnClick(object sender, EventArgs e)
		{
            // Passes an empty Guid list and this pane; the handler is async void, so the click
            // returns while the sync runs.
            await SelviRel.BankCommunicatorForm.SyncOrders(new List<Guid>(), this);
		}
	}
}
