/*
 * Runs the navigation pane for ESR receivable payments. Entering the mode checks the "last" radio
 * button and adds a toolbar whose button opens a new ESR payment-run transaction. Leaving the mode
 * removes and disposes that toolbar. RBMethod points the parent's selected link at the speed link
 * kept by GetLinks for the checked button, and GoToMode does the reverse by checking the button
 * for a sub-mode. The pane is reachable only with base access and when ESR is supported for the
 * client's fiscal-year start date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;
using System.Drawing;

using IxtaVik.Shared.Helpers;
using MediatR;
using DradeRia;


namespace PelvaTor
{
	public class TzESRPaymentNavPane : TzTransactionNavPane
	{
		TzToolStrip toolbar = null;
		TzToolStripButton tb_PaymentRunESR = null;
		private UIPaneItemSubMode lastPayments;
		private UIPaneItemSubMode allPayments;

		public TzESRPaymentNavPane(UI ui)
			: base(ui, ModeActionEnum.ReceivablesESRPayments, TzLicenseItemType.Receivables, TzAccessArea.Receivables_ESRPayments, TzHelpTopic.ReceivableESRPayment)
		{ 
			// rb_No is hidden here and left out of rbuttons in InitControl, so only two choices
			// are offered.
			this.rb_No.Visible = false;
		}

		protected override void InitControl()
		{
			base.InitControl();
			InitializeComponent();
			// The base list is replaced, so rbuttons holds exactly rb_Last and rb_Standart.
			this.rbuttons.Clear();
			this.rbuttons.AddRange(new TzRadioButton[] { this.rb_Last, this.rb_Standart });
		}

		protected override void Localization()
		{
			base.Localization();
            this.rb_No.Text = "No ESR Payments";
			this.rb_No.TextID = (int)TzLblID.Blank;
			
			this.rb_Last.TextID = (int)TzLblID.LastESRPayments;
			this.rb_Standart.TextID = (int)TzLblID.AllESRPayments;
		}

		protected override void InitMode()
		{
			base.InitMode();
			// Runs on every mode entry after base.InitMode, so the pane always reopens on the last
			// payments, whatever was chosen before.
			this.rb_Last.Checked = true;
			this.rb_Last.Focus();
			this.toolbar = new TzToolStrip("Payment RUN");
			this.toolbar.TextID = (int)TzLblID.PaymentRuns;
			this.tb_PaymentRunESR = new TzToolStripButton("New Payment Run ESR");
			this.tb_PaymentRunESR.TextID = (int)TzLblID.NewPaymentRunESR;
			this.tb_PaymentRunESR.Click += new EventHandler(tb_NewPaymentRunESR_OnClick);
			this.toolbar.Items.Add(this.tb_PaymentRunESR);
			this.Parent.AddBar(toolbar);
		}

		protected override void DoneMode()
		{
			// The null check lets DoneMode run when no toolbar exists, and nulling it makes a
			// repeated call skip the removal.
			if (this.toolbar != null)
			{
				this.Parent.RemoveBar(toolbar);
				this.toolbar.Dispose();
				this.toolbar = null;
			}

			base.DoneMode();
		}

		protected override void InitDVManager(TzDVStateEnum initState)
		{			
			// The manager is created in List mode, and its grid fills the parent's data pane.
			this.dataViewManager = new TzReceivablesESRPaymentDVManager(ui, TzDataViewMode.List, initState);
			this.dataViewManager.GridPane.Location = new System.Drawing.Point(0, 0);
			this.dataViewManager.GridPane.Size = Parent.DataPaneSize;
			this.dataViewManager.GridPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataViewManager.DataViewChanged += new System.EventHandler(OnDV_DataViewChanged);
			Parent.DataControlAdd(this.dataViewManager.GridPane);
		}

		protected override void DoneDVManager()
		{
			if (this.dataViewManager != null)
			{
				this.Parent.DataControlRemove(this.dataViewManager.GridPane, false);
				// A new delegate for the same target and method compares equal, so this removes
				// the handler added in InitDVManager.
				this.dataViewManager.DataViewChanged -= new System.EventHandler(this.OnDV_DataViewChanged);
				this.dataViewManager.Dispose();
				this.dataViewManager = null;
			}
		}

		protected override void RBMethod()
		{
			base.RBMethod();

			// lastPayments and allPayments are assigned only in GetLinks; before that call,
			// SelectedLink receives null.
			if (this.rb_Last.Checked)
			{
				this.Parent.SelectedLink = this.lastPayments;
			}
			else if (this.rb_Standart.Checked)
			{
				this.Parent.SelectedLink = this.allPayments;
			}
		}

		protected override List<ISpeedLink> GetLinks()
		{
			// The assignments inside the initializer keep the first two links for RBMethod, while
			// the third link runs NewESRPayment when chosen.
			return new List<ISpeedLink>() {
			   (this.lastPayments = new UIPaneItemSubMode(this, ModeActionEnum.LastReceivablesESRPayments)),
				(this.allPayments = new UIPaneItemSubMode(this, ModeActionEnum.AllReceivablesESRPayments)) ,
				new UIPaneItemSubMode(this, ModeActionEnum.NewReceivablesESRPayment, NewESRPayment)};
		}

		public override bool Accessed
		{
			get
			{
				if (base.Accessed)
				{
					// The null-conditional chain yields null when client or FiscalYear is null,
					// and the next line then passes DateTime.MinValue instead.
					var firstYearDay = this.client?.FiscalYear?.DateFrom;
					return PaymentTypeHelper.IsEsrPaymethodSupported((DateTime)(firstYearDay != null ? firstYearDay : DateTime.MinValue));
				}

				return false;
			}
		}

		public override bool GoToMode(UIPaneItemSubMode subMode)
		{
			if (!base.GoToMode(subMode))
			{
				return false;
			}

            // Other sub-modes, such as NewReceivablesESRPayment, change no button and still return
            // true.
            switch ((ModeActionEnum)subMode.ActionEnum)
			{
				case ModeActionEnum.LastReceivablesESRPayments:
					this.rb_Last.Checked = true;
					break;
				case ModeActionEnum.AllReceivablesESRPayments:
					this.rb_Standart.Checked = true;
					break;
			}

			return true;

		}

		public void NewESRPayment()
		{
			this.client.FormTransaction.NewTransaction(TzTransactionEditorType.ReceivablesESRPaymentRunWithPayment, TzTransactionType.Transaction);
		}

		private void tb_NewPaymentRunESR_OnClick(object sender, EventArgs e)
		{
			this.NewESRPayment();
		}

		private void InitializeComponent()
		{
		}
	}
}
