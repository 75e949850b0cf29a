/*
 * Runs the navigation pane for payment runs, serving receivables or payables according to the
 * enumItem given to the constructor. That value selects the action enum, the toolbar button, the
 * speed links and the data view manager type, and other values throw. Two radio buttons switch
 * between not-confirmed and all runs. RBMethod creates the manager lazily or rewrites its
 * criteria, then reloads or saves the view. OnDV_DataViewChanged syncs the buttons back from the
 * manager, with isDVchanging marking that path. InitMode and DoneMode pair the toolbar and the
 * TransactionSaved subscription, and DoneMode also disposes the manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;
using System.Drawing;

namespace PelvaTor
{
	public class TzPaymentRunNavPane : TzNavPane
	{
		private TzRadioButton rb_NotConfirmedPaymentRuns = null;
		private TzRadioButton rb_AllPaymentRuns = null;

		private TzDataViewEnum enumItem;

		private TzToolStrip toolbar = null;
		private TzToolStripButton tb_PaymentRun = null;

		private UIPaneItemSubMode notConfirmedPaymentRuns;
		private UIPaneItemSubMode allPaymentRuns;

		/// <summary>
		/// Set only while OnDV_DataViewChanged updates the buttons, so RBMethod can tell a
		/// manager-driven change from a user one.
		/// </summary>
		private bool isDVchanging;


		public TzPaymentRunNavPane(UI ui, TzDataViewEnum enumItem, TzLicenseItemType licenseItemType, TzAccessArea accessArea, TzHelpTopic helpID)
			: base(false, ui, licenseItemType, accessArea, helpID)
		{
			this.enumItem = enumItem;
			// Any other value leaves actionEnum untouched here, and InitMode, GetLinks and
			// InitDVManager throw for it later.
			switch (enumItem)
			{
				case TzDataViewEnum.PaymentRuns:
					this.actionEnum = ModeActionEnum.ReceivablesPaymentRunMode;
					break;
				case TzDataViewEnum.PayablesPaymentRuns:
					this.actionEnum = ModeActionEnum.PayablesPaymentRunMode;
					break;
			}

			this.InitControl();
		}

		protected override void InitControl()
		{
			base.InitControl();
			this.InitializeComponent();

			// rbuttons ends up holding exactly the two buttons built by InitializeComponent.
			this.rbuttons.Clear();
			this.rbuttons.AddRange(new TzRadioButton[] { this.rb_NotConfirmedPaymentRuns, this.rb_AllPaymentRuns });
		}

		protected override void Localization()
		{
			this.rb_AllPaymentRuns.TextID = (int)TzLblID.All;
			this.rb_NotConfirmedPaymentRuns.TextID = (int)TzLblID.NotConfirmedPaymentRuns;
		}

		protected override void InitMode()
		{
			// Both branches build the same button and toolbar, differing only in the text IDs and
			// the click handler (receivables or payables).
			switch (this.enumItem)
			{
				case TzDataViewEnum.PaymentRuns:
					this.tb_PaymentRun = new TzToolStripButton("New Payment Run");
					this.tb_PaymentRun.TextID = (int)TzLblID.NewPaymentRun;
					this.tb_PaymentRun.Click += new EventHandler(this.tb_NewDebtorPaymentRun_OnClick);
					this.toolbar = new TzToolStrip("Payment RUN");
					this.toolbar.TextID = (int)TzLblID.PaymentRuns;
					this.toolbar.Items.Add(this.tb_PaymentRun);
					this.Parent.AddBar(toolbar);
					break;

				case TzDataViewEnum.PayablesPaymentRuns:
					this.tb_PaymentRun = new TzToolStripButton("New Payment Run");
					this.tb_PaymentRun.TextID = (int)TzLblID.NewPayablesPaymentRun;
					this.tb_PaymentRun.Click += new EventHandler(this.tb_NewCreditorPaymentRun_OnClick);
					this.toolbar = new TzToolStrip("Payment RUN");
					this.toolbar.TextID = (int)TzLblID.PayablesPaymentRuns;
					this.toolbar.Items.Add(this.tb_PaymentRun);
					this.Parent.AddBar(toolbar);
					break;

				default:
					throw new Exception("Wrong enum");
			}

			// The static event is subscribed on each mode entry and unsubscribed in DoneMode with
			// an equal delegate, keeping one subscription per active mode.
			TzTransactionForm.TransactionSaved += new IxtaVik.QueryEventHandler(TransactionForm_TransactionSaved);
			base.InitMode();

			// Neither button is checked on the first entry or after DoneMode, so the not-confirmed
			// view is the default.
			if (!this.rb_NotConfirmedPaymentRuns.Checked && !this.rb_AllPaymentRuns.Checked)
			{
				this.rb_NotConfirmedPaymentRuns.Checked = true;
				this.rb_NotConfirmedPaymentRuns.Focus();
			}
			// A choice kept from an earlier visit gets the focus back instead of being reset.
			if (this.rb_NotConfirmedPaymentRuns.Checked)
			{
				this.rb_NotConfirmedPaymentRuns.Focus();
			}
			else if (this.rb_AllPaymentRuns.Checked)
			{
				this.rb_AllPaymentRuns.Focus();
			}
		}

		protected override void DoneMode()
		{
			// The grid is removed and the manager disposed before the toolbar and the base
			// teardown, so the next RBMethod builds a fresh manager.
			this.DoneDVManager();
			if (this.toolbar != null)
			{
				this.Parent.RemoveBar(toolbar);
				this.toolbar.Dispose();
				this.toolbar = null;
			}

			TzTransactionForm.TransactionSaved -= new IxtaVik.QueryEventHandler(TransactionForm_TransactionSaved);
			base.DoneMode();
			// Checking and then unchecking leaves both buttons clear, which sends the next
			// InitMode through the default branch.
			this.rb_NotConfirmedPaymentRuns.Checked = true;
			this.rb_NotConfirmedPaymentRuns.Checked = false;
		}

		protected override void OnClientChanged()
		{
			base.OnClientChanged();
		}
		protected override List<ISpeedLink> GetLinks()
		{
			// The first two links are kept in fields so RBMethod can set them as the parent's
			// selected link.
			List<ISpeedLink> cs_items = new List<ISpeedLink>();

			switch (this.enumItem)
			{
				case TzDataViewEnum.PaymentRuns:
					cs_items.Add(this.notConfirmedPaymentRuns = new UIPaneItemSubMode(this, ModeActionEnum.NotConfirmedReceivablesPaymentRuns));
					cs_items.Add(this.allPaymentRuns = new UIPaneItemSubMode(this, ModeActionEnum.AllReceivablesPaymentRuns));
					cs_items.Add(new UIPaneItemSubMode(this, ModeActionEnum.NewReceivablesPaymentRun, NewReceivablesPaymentRun));
					break;

				case TzDataViewEnum.PayablesPaymentRuns:
					cs_items.Add(this.notConfirmedPaymentRuns = new UIPaneItemSubMode(this, ModeActionEnum.NotConfirmedPayablesPaymentRuns));
					cs_items.Add(this.allPaymentRuns = new UIPaneItemSubMode(this, ModeActionEnum.AllPayablesPaymentRuns));
					cs_items.Add(new UIPaneItemSubMode(this, ModeActionEnum.NewPayablesPaymentRun, NewPayablesPaymentRun));
					break;

				default:
					throw new Exception("Wrong enum");
			}

			return cs_items;
		}

		protected override void RBMethod()
		{
			base.RBMethod();

			// With no manager yet, one is created with the matching initial state; otherwise the
			// existing manager's criteria are rewritten.
			if (this.rb_NotConfirmedPaymentRuns.Checked)
			{
				this.Parent.SelectedLink = this.notConfirmedPaymentRuns;
				if (this.dataViewManager == null)
				{
					this.InitDVManager(TzDVStateEnum.PaymentRunNotConfirmed);
				}
				else
				{
					(this.enumItem == TzDataViewEnum.PaymentRuns ? this.dataViewManager.DataView[TzReceivablesPaymentRunDataView.NotConfirmed] : this.dataViewManager.DataView[TzPayablesPaymentRunDataView.NotConfirmed]).CriteriaField.SingleValue = false;

					// Here the NotConfirmed criterion has just been set to false. After a client
					// change the view is reloaded, otherwise it is saved under the Paiment state.
					if (this.afterClientChanged)
					{
						this.dataViewManager.GetDataView();
					}
					else
					{
						this.dataViewManager.SaveDataViewByState(TzDataViewState.Paiment);
					}
				}
			}
			else if (this.rb_AllPaymentRuns.Checked)
			{
				this.Parent.SelectedLink = this.allPaymentRuns;
				if (this.dataViewManager == null)
				{
					this.InitDVManager(TzDVStateEnum.PaymentRunAll);
				}
				else
				{
					// The NotConfirmed criterion is cleared only on a user change. When
					// OnDV_DataViewChanged drove the switch, the filter the manager chose stays.
					TzDataViewItem DataViewScaRunsPayments = (this.enumItem == TzDataViewEnum.PaymentRuns ? this.dataViewManager.DataView[TzReceivablesPaymentRunDataView.NotConfirmed] : this.dataViewManager.DataView[TzPayablesPaymentRunDataView.NotConfirmed]);
					if (!this.isDVchanging)
					{
						DataViewScaRunsPayments.CriteriaField.SingleValue = null;
					}
					// The variable is reused for the ID criterion, which drops any single value
					// and gets the fixed first and last range bounds.
					DataViewScaRunsPayments = (this.enumItem == TzDataViewEnum.PaymentRuns ? this.dataViewManager.DataView[TzReceivablesPaymentRunDataView.ID] : this.dataViewManager.DataView[TzPayablesPaymentRunDataView.ID]);
					DataViewScaRunsPayments.CriteriaField.SingleValue = null;
					DataViewScaRunsPayments.CriteriaField.FirstValue = "</</<";
					DataViewScaRunsPayments.CriteriaField.LastValue = ">/>/>";

					if (this.afterClientChanged)
					{
						this.dataViewManager.GetDataView();
					}
					else
					{
						// This branch saves under the List state, while the not-confirmed branch
						// uses Paiment.
						this.dataViewManager.SaveDataViewByState(TzDataViewState.List);
					}
				}
			}
		}

		public override bool GoToMode(UIPaneItemSubMode subMode)
		{
			if (!base.GoToMode(subMode))
			{
				return false;
			}

            // The New… sub-modes change no button and still return true.
            switch ((ModeActionEnum)subMode.ActionEnum)
			{
				case ModeActionEnum.AllReceivablesPaymentRuns:
				case ModeActionEnum.AllPayablesPaymentRuns:
					this.rb_AllPaymentRuns.Checked = true;
					break;
				case ModeActionEnum.NotConfirmedReceivablesPaymentRuns:
				case ModeActionEnum.NotConfirmedPayablesPaymentRuns:
					this.rb_NotConfirmedPaymentRuns.Checked = true;
					break;
			}

			return true;
		}

		protected override void InitDVManager(TzDVStateEnum initState)
		{
			switch (enumItem)
			{
				case TzDataViewEnum.PaymentRuns:
					this.dataViewManager = new TzReceivablesPaymentRunDVManager(ui, TzDataViewMode.List, initState);
					break;

				case TzDataViewEnum.PayablesPaymentRuns:
					this.dataViewManager = new TzPayablesPaymentRunDVManager(ui, TzDataViewMode.List, initState);
					break;

				default:
					throw new Exception("Wrong enum");
			}

			// The grid is docked and sized, and DataViewChanged is hooked, before the grid joins
			// the parent; base.InitDVManager runs last, once dataViewManager is set.
			this.dataViewManager.GridPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataViewManager.GridPane.Location = new System.Drawing.Point(0, 0);
			this.dataViewManager.GridPane.Size = Parent.DataPaneSize;
			this.dataViewManager.DataViewChanged += new System.EventHandler(OnDV_DataViewChanged);
			Parent.DataControlAdd(this.dataViewManager.GridPane);
			base.InitDVManager(initState);
		}

		protected override void DoneDVManager()
		{
			// The base cleanup runs before this pane detaches and disposes the manager.
			base.DoneDVManager();
			if (this.dataViewManager != null)
			{
				switch (enumItem)
				{
					case TzDataViewEnum.PaymentRuns:
					case TzDataViewEnum.PayablesPaymentRuns:
						this.Parent.DataControlRemove(this.dataViewManager.GridPane, false);
						break;

					default:
						throw new Exception("Wrong enum");
				}
				// An equal delegate removes the handler added in InitDVManager before the manager
				// is disposed.
				this.dataViewManager.DataViewChanged -= new System.EventHandler(this.OnDV_DataViewChanged);
				this.dataViewManager.Dispose();
				this.dataViewManager = null;
			}
		}

		public void NewReceivablesPaymentRun()
		{
			this.client.FormTransaction.NewTransaction(TzTransactionEditorType.ReceivablesPaymentRunWithPayment, TzTransactionType.Transaction);
		}

		public void NewPayablesPaymentRun()
		{
			this.client.FormTransaction.NewTransaction(TzTransactionEditorType.PayablesPaymentRunWithPayment, TzTransactionType.Transaction);
		}

		private void OnDV_DataViewChanged(object sender, EventArgs e)
		{
			this.isDVchanging = true;
			// The cast requires the manager to derive from TzPaymentRunDVManager. IsConfirmed true
			// checks the not-confirmed button, false checks All.
			if (((TzPaymentRunDVManager)this.dataViewManager).IsConfirmed)
			{
				this.rb_NotConfirmedPaymentRuns.Checked = true;
			}
			else
			{
				this.rb_AllPaymentRuns.Checked = true;
			}
			// Cleared straight after the buttons are set, so later user clicks take the normal
			// path in RBMethod.
			this.isDVchanging = false;
		}
		private void TransactionForm_TransactionSaved(TzQuery query)
		{
		}
		private void tb_NewDebtorPaymentRun_OnClick(object sender, EventArgs e)
		{
			this.NewReceivablesPaymentRun();
		}
		private void tb_NewCreditorPaymentRun_OnClick(object sender, EventArgs e)
		{
			this.NewPayablesPaymentRun();
		}
		#region Windows часть
		/// <summary>
		/// Builds the two radio buttons docked to the top, with m_Panel's layout suspended. All is
		/// added before NotConfirmed because WinForms docks from the end of the Controls collection
		/// first, which places NotConfirmed above All.
		/// </summary>
		private void InitializeComponent()
		{
			this.rb_NotConfirmedPaymentRuns = new PelriDor.TzRadioButton();
			this.rb_AllPaymentRuns = new PelriDor.TzRadioButton();
			this.m_Panel.SuspendLayout();
			// 
			// rb_NotConfirmedPaymentRuns
			// 
			this.rb_NotConfirmedPaymentRuns.AutoEllipsis = false;
			this.rb_NotConfirmedPaymentRuns.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_NotConfirmedPaymentRuns.Location = new System.Drawing.Point(0, 40);
			this.rb_NotConfirmedPaymentRuns.Name = "rb_ConfirmedPaymentRuns";
			this.rb_NotConfirmedPaymentRuns.Size = new System.Drawing.Size(177, 20);
			this.rb_NotConfirmedPaymentRuns.TabIndex = 2;
			this.rb_NotConfirmedPaymentRuns.Text = "Not Confirmed Payment Runs";
			this.rb_NotConfirmedPaymentRuns.TextID = 0;
			// 
			// rb_AllPaymentRuns
			// 
			this.rb_AllPaymentRuns.AutoEllipsis = false;
			this.rb_AllPaymentRuns.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_AllPaymentRuns.Location = new System.Drawing.Point(0, 60);
			this.rb_AllPaymentRuns.Name = "rb_AllPaymentRuns";
			this.rb_AllPaymentRuns.Size = new System.Drawing.Size(177, 20);
			this.rb_AllPaymentRuns.TabIndex = 3;
			this.rb_AllPaymentRuns.Text = "All Payment Runs";
			this.rb_AllPaymentRuns.TextID = 0;
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.rb_AllPaymentRuns);
			this.m_Panel.Controls.Add(this.rb_NotConfirmedPaymentRuns);
			this.Name = "TzPaymentRunNavPane";
			this.Size = new System.Drawing.Size(177, 304);
			this.m_Panel.ResumeLayout(false);

		}

		#endregion
	}
}
