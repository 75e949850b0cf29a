/*
 * Edits the filter of a transaction-list report: a transaction-type drop-down and a from/to date
 * range, added to the base report properties. Fill reads the stored filter table into the
 * controls, mapping the stored type ID to a combo index. FillReportFilter maps the controls back,
 * and GetTableReportFilter packages them as a table. Fill needs the constructor's localized items,
 * and the item order it adds must match the index mapping in both switches.
 */
namespace PelvaTor
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Drawing;

	using IxtaVik;
	using PelriDor;


	public class TzReportTransactionPropertiesControl : TzBaseReportPropertiesControl
	{
		#region Controls

		private TzLabel lbl_Transaction;
		private TzComboBox cmb_TransactionType;
		private TzLocalizationString locAllTransactions;
		private TzLocalizationString locCompaundTransactions;
		private TzLocalizationString locInvoiceTransactions;
		private TzDatesFromTo dates_FyscalYear;
		private TzLocalizationString locPaymentTransactions;

		#endregion


		#region C'tor / D'tor

		/// <summary>
		/// Initializes a new instance of the <see cref="TzReportTransactionPropertiesControl"/> class.
		/// </summary>
		/// <param name="reportSettings">The report settings.</param>
		public TzReportTransactionPropertiesControl(TzReportSettingsType reportSettings): base(reportSettings)
		{	
			InitializeComponent();
	
			cmb_TransactionType.SelectedIndexChanged += new EventHandler(control_ValueChanged);

			Localization();
			
			this.Size = new Size(475, 250);
					
			// These items are created only here and added to the combo box in Fill, so Fill must
			// run after construction.
			locAllTransactions = new TzLocalizationString(93058, "All Transactions", null);
			locCompaundTransactions = new TzLocalizationString(93059, "Compound Transactions", null);
			locInvoiceTransactions = new TzLocalizationString(93060, "Invoice Transactions", null);
			locPaymentTransactions = new TzLocalizationString(93061, "Payment Transactions", null);
			
			// Replaces the designer's wide date limits with the base class's fiscal-year bounds.
			dates_FyscalYear.MinValue = this.dtFYFrom;
			dates_FyscalYear.MaxValue = this.dtFYTo;
		}

		/// <summary>
		/// The localized item strings are not child controls, so they are disposed here; nulling
		/// them makes a repeated Dispose call skip them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (locAllTransactions != null)
			{
				locAllTransactions.Dispose();
				locAllTransactions = null;
			}
			if (locCompaundTransactions != null)
			{
				locCompaundTransactions.Dispose();
				locCompaundTransactions = null;
			}
			if (locInvoiceTransactions != null)
			{
				locInvoiceTransactions.Dispose();
				locInvoiceTransactions = null;
			}
			if (locPaymentTransactions != null)
			{
				locPaymentTransactions.Dispose();
				locPaymentTransactions = null;
			}
			base.Dispose (disposing);
		}

		#endregion


		
		public override void Fill(DataSet ds)
		{
			base.Fill(ds);

			TzReportFilter_TransactionList rf = new TzReportFilter_TransactionList(this.ReportFilterID, this.filterName);
			rf.SetReportFilter(this.dtFilter);
			
			this.cmb_TransactionType.Items.Clear();
			this.cmb_TransactionType.Items.Add(locAllTransactions);
			this.cmb_TransactionType.Items.Add(locCompaundTransactions);
			this.cmb_TransactionType.Items.Add(locInvoiceTransactions);
			this.cmb_TransactionType.Items.Add(locPaymentTransactions);
			
			// Maps the stored ID to a combo index: -1 gives 0, and 2, 3 and 4 give 1, 2 and 3. Any
			// other ID sets nothing, so no item stays selected after the Clear above.
			switch (rf.TransactionTypeFID)
			{
				case -1 :
					this.cmb_TransactionType.SelectedIndex = 0;
					break;
				
				case 2 :
					this.cmb_TransactionType.SelectedIndex = 1;
					break;
				
				case 3 :
					this.cmb_TransactionType.SelectedIndex = 2;
					break;
				
				case 4 :
					this.cmb_TransactionType.SelectedIndex = 3;
					break;
			}

			dates_FyscalYear.DateTo = rf.DateUntil;
			dates_FyscalYear.DateFrom = rf.DateFrom;

			// Setting SelectedIndex above raises SelectedIndexChanged, which is wired to
			// control_ValueChanged, so the flag is reset after loading.
			this.changed = false;
		}
	
		/// <summary>
		/// Builds a fresh filter, fills it from the current control values and returns it as a
		/// table.
		/// </summary>
		protected override DataTable GetTableReportFilter()
		{
			TzReportFilter_TransactionList reportFilter = new TzReportFilter_TransactionList(this.ReportFilterID, this.filterName);
			this.FillReportFilter(reportFilter);

			return reportFilter.GetReportFilter();
		}


		protected override void FillReportFilter(TzReportFilter_Base reportFilter)
		{ 
			base.FillReportFilter (reportFilter);
            TzReportFilter_TransactionList rf = (TzReportFilter_TransactionList)reportFilter;

			// This is the inverse of the mapping in Fill. With no selection (index -1), no case
			// matches and the type stays -1.
			int tt = -1;

			switch (this.cmb_TransactionType.SelectedIndex)
			{
				case 0 :
					tt = -1;
					break;
				
				case 1 :
					tt = 2;
					break;

				case 2 :
					tt = 3;
					break;

				case 3 :
					tt = 4;
					break;
			}

			rf.TransactionTypeFID = tt;
			rf.DateFrom = dates_FyscalYear.DateFrom;
			rf.DateUntil = dates_FyscalYear.DateTo;
		}

		
		public override void Localization()
		{
			base.Localization();
			
			lbl_Transaction.TextID = 93034;

			dates_FyscalYear.DateFromLabelID = 93049;
			dates_FyscalYear.DateToLabelID = 93050;
			dates_FyscalYear.CheckBoxLabelID = 93051;
		}


		private void InitializeComponent()
		{
			this.lbl_Transaction = new PelriDor.TzLabel();
			this.cmb_TransactionType = new PelriDor.TzComboBox();
			this.dates_FyscalYear = new PelriDor.TzDatesFromTo();
			this.pnl_Fill.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Fill
			// 
			this.pnl_Fill.Controls.Add(this.dates_FyscalYear);
			this.pnl_Fill.Controls.Add(this.lbl_Transaction);
			this.pnl_Fill.Controls.Add(this.cmb_TransactionType);
			this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
			this.pnl_Fill.Size = new System.Drawing.Size(496, 142);
			// 
			// de_StartPageNumber
			// 
			this.de_StartPageNumber.Location = new System.Drawing.Point(432, 8);
			// 
			// lbl_StartPageNumber
			// 
			this.lbl_StartPageNumber.Location = new System.Drawing.Point(315, 10);
			// 
			// lbl_Transaction
			// 
			this.lbl_Transaction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_Transaction.AutoEllipsis = false;
			this.lbl_Transaction.Location = new System.Drawing.Point(3, 10);
			this.lbl_Transaction.Name = "lbl_Transaction";
			this.lbl_Transaction.Size = new System.Drawing.Size(475, 23);
			this.lbl_Transaction.TabIndex = 7;
			this.lbl_Transaction.Text = "Transaction Type";
			this.lbl_Transaction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Transaction.TextID = 0;
			this.lbl_Transaction.TooltipText = "";
			// 
			// cmb_TransactionType
			// 
			this.cmb_TransactionType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmb_TransactionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_TransactionType.IsLocalizableItems = true;
			this.cmb_TransactionType.Location = new System.Drawing.Point(3, 36);
			this.cmb_TransactionType.Name = "cmb_TransactionType";
			this.cmb_TransactionType.Size = new System.Drawing.Size(472, 21);
			this.cmb_TransactionType.TabIndex = 8;
			// 
			// dates_FyscalYear
			// 
			this.dates_FyscalYear.BackColor = System.Drawing.SystemColors.Control;
			this.dates_FyscalYear.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
			this.dates_FyscalYear.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
			this.dates_FyscalYear.Label = "Whole Fiscal Year";
			this.dates_FyscalYear.Location = new System.Drawing.Point(3, 65);
			this.dates_FyscalYear.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dates_FyscalYear.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dates_FyscalYear.Name = "dates_FyscalYear";
			this.dates_FyscalYear.Size = new System.Drawing.Size(570, 64);
			this.dates_FyscalYear.TabIndex = 43;
			// 
			// TzReportTransactionPropertiesControl
			// 
			this.Name = "TzReportTransactionPropertiesControl";
			this.Size = new System.Drawing.Size(496, 175);
			this.pnl_Fill.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
