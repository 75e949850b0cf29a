/*
 * Shows the payment figures for one invoice (text, rate, pay amount, discount, write-off and
 * difference) beside the discount and write-off account pickers and the tolerance days. Each edit
 * the user makes raises OnInvoiceUpdate with the kind of value that changed, so the owner can
 * recalculate and push results back through FillCalcControls or Difference. Programmatic updates
 * set m_LockPayControls first so the change handlers stay silent. Account choices are compared
 * with the default account IDs, and OnSave offers to store any changed one as the new default for
 * the current person role.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;

namespace PelvaTor.Controls
{
	public class TzPaymentInvoiceDetails : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Tells an OnInvoiceUpdate subscriber which value the user changed.
		/// </summary>
		public enum TzPaymentInvoicePropertyType
		{
			Text,
			Discount,
			ToPay,
			WriteOff,
			Difference
		}

		public delegate void InvoiceUpdateHandler( TzPaymentInvoicePropertyType propertyType);
		public event InvoiceUpdateHandler OnInvoiceUpdate;

		#region internal variables
		/// <summary>
		/// While true, account selection changes made by FillAccounts are not counted as user
		/// changes of the default account.
		/// </summary>
		private bool m_LockDefaultAccounts = false;
		/// <summary>
		/// While true, every TextChanged handler returns at once, so values written by code raise
		/// no OnInvoiceUpdate and cause no rounding loop.
		/// </summary>
		private bool m_LockPayControls;
		private bool m_PayDiffEnabled;
		/// <summary>
		/// Passed to TzFormat.CalcConvertion whenever a discount is entered; it stays false unless
		/// the client setting is read in the constructor.
		/// </summary>
		private bool toRoundDiscount;

		/// <summary>
		/// Default account IDs are -1 until the owner sets them, which matches the -1 the pickers
		/// report when nothing is selected.
		/// </summary>
		private int defWriteOffAccountFID = -1;
		private int defDiscountAccountFID = -1;
		private bool isWriteOffAccountChanged;
		private bool isDiscountAccountChanged;
		/// <summary>
		/// Enabling also unlocks the two buttons that move the difference into discount or
		/// write-off, so they can only be used while a difference is allowed.
		/// </summary>
		public bool PayDifferenceEnabled
		{
			get { return m_PayDiffEnabled; }
			set 
			{
				m_PayDiffEnabled = value; 
				de_PayDiff.Enabled = value; 
				btn_Discount.Enabled = value; 
				btn_WriteOff.Enabled = value;
			}
		}

		public int ToleranceDays
		{
			// The NumericUpDown holds a decimal, so any fraction is cut off by the cast.
			get { return (int)this.de_Tolerance.Value; }
			set { this.de_Tolerance.Value = value; }
		}

		public string PayText
		{
			get { return tb_PayText.Text.Trim(); }
		}

		public string DifferencePercent
		{
			get { return lbl_PayDiffPercent.Text.Trim(); }
			set { lbl_PayDiffPercent.Text = value; }
		}

		public string LabelInvoiceCurrency
		{
			get { return lbl_Invoice_ToPay_InvoiceCurrency.Text.Trim(); }
			set { lbl_Invoice_ToPay_InvoiceCurrency.Text = value;}
		}

		public decimal Discount
		{
			get { return de_Disc.DecimalValue; }
		}

		public decimal WriteOff
		{
			get { return de_WriteOff.DecimalValue; }
		}

		public decimal Rate
		{
			get { return de_Invoice_Rate.DecimalValue; }
		}

		public decimal ToPay
		{
			get { return de_Invoice_ToPay_InvoiceCurrency.DecimalValue; }
		}

		public decimal Difference
		{
			get { return de_PayDiff.DecimalValue; }
			set { de_PayDiff.DecimalValue = value; }
		}

		public int DefWriteOffAccountFID
		{
			get { return defWriteOffAccountFID; }
			set { defWriteOffAccountFID = value; }
		}

		public int DefDiscountAccountFID
		{
			get { return defDiscountAccountFID; }
			set { defDiscountAccountFID = value; }
		}

		public bool IsWriteOffAccountChanged
		{
			get { return isWriteOffAccountChanged; }
			set { isWriteOffAccountChanged = value; }
		}

		public bool IsDiscountAccountChanged
		{
			get { return isDiscountAccountChanged; }
			set { isDiscountAccountChanged = value; }
		}

		public int WriteOffAccountID
		{
			// Returns -1 when no row is selected rather than reading SelectedID.
			get { return be_WriteOff.SelectedIndex == -1 ? -1 : (int)be_WriteOff.SelectedID; }
		}

		public int DiscountAccountID
		{
			get { return be_Discount.SelectedIndex == -1 ? -1 : (int)be_Discount.SelectedID; }
		}

		private TzPersonRole personRole = TzPersonRole.Supplier;
		public TzPersonRole PersonRole
		{
			get { return personRole; }
			set { personRole = value; }
		}
		#endregion

		public TzPaymentInvoiceDetails()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The client setting is only read at run time with a live client instance; otherwise
			// discount rounding stays off.
			if (!DesignMode && TzClient.Instance != null)
			{
				toRoundDiscount = TzClient.Instance.Client[TzClientFilter.ClientCustomerInvoiceToBaseRound].BooleanValue;
			}

			// Runs before the handlers below are attached, and sets the lock itself, so the
			// initial resets raise no events.
			SetPayControls(false);

			be_Discount.SelectedItemChanged += new EventHandler(be_Discount_SelectedItemChanged);
			be_WriteOff.SelectedItemChanged += new EventHandler(be_WriteOff_SelectedItemChanged);
			tb_PayText.TextChanged += new System.EventHandler(this.tb_PayText_TextChanged);
			de_WriteOff.TextChanged += new System.EventHandler(this.de_WriteOff_TextChanged);
			de_Disc.TextChanged += new System.EventHandler(this.de_Disc_TextChanged);
			de_Invoice_ToPay_InvoiceCurrency.TextChanged += new System.EventHandler(this.de_Pay_TextChanged);
			de_PayDiff.TextChanged += new System.EventHandler(this.de_PayDiff_TextChanged);
			btn_WriteOff.Click += new System.EventHandler(this.btn_WriteOff_Click);
			btn_Discount.Click += new System.EventHandler(this.btn_Discount_Click);
		}


		public void Localization()
		{
			// accounts
			be_WriteOff.CaptionID = 113001;
			be_WriteOff.ButtonTextID = 113000;
			be_Discount.CaptionID = 113201;
			be_Discount.ButtonTextID = 113200;

			lbl_Tolerance.TextID = 113405;
			lbl_Invoice_Rate.TextID = 113406;
			gb_PaymentDetails.TextID = 113407;
			gb_InvoiceDetails.TextID = 113408;
			btn_WriteOff.TextID = 113410;
			btn_Discount.TextID = 113411;
			lbl_PayDiff.TextID = 113412;
			lbl_Text.TextID = 113413;
			lbl_Write.TextID = 113414;
			lbl_Disc.TextID = 113415;
		}


		/// <summary>
		/// Resets all pay values under the lock, so the owner is not notified of the zeros; the
		/// difference field and its two buttons are disabled too.
		/// </summary>
		public void Clear()
		{
			m_LockPayControls = true;
			PayDifferenceEnabled = false;
			this.de_Invoice_ToPay_InvoiceCurrency.DecimalValue = 0;
			this.de_PayDiff.DecimalValue = 0;
			this.lbl_PayDiffPercent.Text = string.Empty;
			this.de_Disc.DecimalValue = 0;
			this.de_WriteOff.DecimalValue = 0;
			this.tb_PayText.Text = "";
			m_LockPayControls = false;
		}

		#region fill
		/// <summary>
		/// Each picker gets its own copy of the account table, so sorting or selection in one does
		/// not touch the other. The lock keeps the default selections from setting the changed
		/// flags.
		/// </summary>
		public void FillAccounts(DataTable dt_Account)
		{
			// accounts
			m_LockDefaultAccounts = true;
			be_Discount.DataTable = dt_Account.Copy();
			be_Discount.SelectedID = DefDiscountAccountFID;
			be_WriteOff.DataTable = dt_Account.Copy();
			be_WriteOff.SelectedID = DefWriteOffAccountFID;
			m_LockDefaultAccounts = false;
		}
		#endregion

		#region Actions
		/// <summary>
		/// For each account flagged as changed, asks whether to save the current selection as the
		/// default for the person role; Customer uses the customer default, any other role the
		/// supplier default. The flag is cleared whatever the answer, so the question is asked once
		/// per change.
		/// </summary>
		public void OnSave()
		{
			if (this.isWriteOffAccountChanged)
			{
				// With no selection, -1 is saved as the default and the caption in the question is
				// empty.
				int woAccccountFID = be_WriteOff.SelectedIndex == -1 ? -1 : (int)be_WriteOff.SelectedID;
				string accCaption = be_WriteOff.SelectedIndex == -1 ? string.Empty : be_WriteOff.SelectedItem[TzAccountFrnFilter.FrnAccountDescription].StringTrimValue;

				if (MessageBox.Show(TzLocalization.CreateText(109334, "Write off account has been changed to {0}. To save this account as default write off account?", accCaption),
					TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					if (this.PersonRole == TzPersonRole.Customer)
					{
						SetDefault(TzIsDefaultFilter.IsDefaultCustomerWriteOffAFID, woAccccountFID);
					}
					else
					{
						SetDefault(TzIsDefaultFilter.IsDefaultSupplierWriteOffAFID, woAccccountFID);
					}
				}

				this.isWriteOffAccountChanged = false;
			}

			if (this.isDiscountAccountChanged)
			{
				int disAccccountFID = be_Discount.SelectedIndex == -1 ? -1 : (int)be_Discount.SelectedID;
				string accCaption = be_Discount.SelectedIndex == -1 ? string.Empty : be_Discount.SelectedItem[TzAccountFrnFilter.FrnAccountDescription].StringTrimValue;

				if (MessageBox.Show(TzLocalization.CreateText(109335, "Discount account has been changed to {0}. To save this account as default discount account?", accCaption),
					TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					if (this.PersonRole == TzPersonRole.Customer)
					{
						SetDefault(TzIsDefaultFilter.IsDefaultCustomerDiscountAFID, disAccccountFID);
					}
					else
					{
						SetDefault(TzIsDefaultFilter.IsDefaultSupplierDiscountAFID, disAccccountFID);
					}
				}

				this.isDiscountAccountChanged = false;
			}
		}
		#endregion

		#region Routines
		/// <summary>
		/// Disabling resets the invoice values under the lock: rate back to 1, everything else to 0
		/// and the pay amount locked. Enabling only enables the group box; the values are left for
		/// FillCalcControls.
		/// </summary>
		public void SetPayControls(bool enabled)
		{
			gb_InvoiceDetails.Enabled = enabled;
			if (!enabled)
			{
				m_LockPayControls = true;
				de_Invoice_Rate.DecimalValue = 1;
				de_Invoice_ToPay_InvoiceCurrency.Enabled = false;
				de_Invoice_ToPay_InvoiceCurrency.DecimalValue = 0;
				de_Disc.DecimalValue = 0;
				de_WriteOff.DecimalValue = 0;
				de_PayDiff.DecimalValue = 0;
				lbl_PayDiffPercent.Text = string.Empty;
				m_LockPayControls = false;
			}
		}

		/// <summary>
		/// Writes all values under the lock, then sets the difference after unlocking, so only the
		/// difference handler runs: it raises a Difference update and enables the difference
		/// controls only when the value is non-zero.
		/// </summary>
		public void FillCalcControls(string text, decimal exchangeRate, decimal toPay, decimal discount, decimal writeOff, decimal difference, decimal balance, bool isNewTransaction)
		{
			SetPayControls(true);

			m_LockPayControls = true;

			tb_PayText.Text = text;
			de_Invoice_Rate.DecimalValue = exchangeRate;
			de_Invoice_ToPay_InvoiceCurrency.DecimalValue = toPay;
			de_Invoice_ToPay_InvoiceCurrency.Enabled = true;
			de_Disc.DecimalValue = discount;
			de_WriteOff.DecimalValue = writeOff;

			m_LockPayControls = false;

			de_PayDiff.DecimalValue = difference;
			// The text box is disabled only for a new transaction with a zero balance; for example
			// isNewTransaction true and balance 0 gives false, while balance 5 or an existing
			// transaction gives true.
			var isEnabled = isNewTransaction && balance == 0 ? false : true;
			tb_PayText.Enabled = isEnabled;
		}

		/// <summary>
		/// Sends one row to the server with the SetDefault command: the account table, which
		/// default setting to change and the account ID to store. The query is disposed once Query
		/// returns.
		/// </summary>
		private void SetDefault(TzIsDefaultFilter filter, int value)
		{
			TzQuery _Query = new TzQuery(this, TzCommand.SetDefault);
			DataTable dt = _Query.DS.Tables.Add("IsDefault");
			dt.Columns.Add("defEnum", typeof(int));
			dt.Columns.Add("defTable", typeof(int));
			dt.Columns.Add("defValue", typeof(int));

			DataRow row = dt.NewRow();
			row["defTable"] = (int)TzTable.Account;
			row["defEnum"] = (int)filter;
			row["defValue"] = value;

			dt.Rows.Add(row);

			TzClient.Manager.Query(_Query);
			_Query.Dispose();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Detaches the handlers attached in the constructor before the designer components are
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.be_Discount != null)
			{
				be_Discount.SelectedItemChanged -= new EventHandler(be_Discount_SelectedItemChanged);
			}
			if (this.be_WriteOff != null)
			{
				be_WriteOff.SelectedItemChanged -= new EventHandler(be_WriteOff_SelectedItemChanged);
			}
			if (this.tb_PayText != null)
			{
				tb_PayText.TextChanged -= new System.EventHandler(this.tb_PayText_TextChanged);
			}
			if (this.de_WriteOff != null)
			{
				de_WriteOff.TextChanged -= new System.EventHandler(this.de_WriteOff_TextChanged);
			}
			if (this.de_Disc != null)
			{
				de_Disc.TextChanged -= new System.EventHandler(this.de_Disc_TextChanged);
			}
			if (this.de_Invoice_ToPay_InvoiceCurrency != null)
			{
				de_Invoice_ToPay_InvoiceCurrency.TextChanged -= new System.EventHandler(this.de_Pay_TextChanged);
			}
			if (this.de_PayDiff != null)
			{
				de_PayDiff.TextChanged -= new System.EventHandler(this.de_PayDiff_TextChanged);
			}
			if (this.btn_WriteOff != null)
			{
				btn_WriteOff.Click -= new System.EventHandler(this.btn_WriteOff_Click);
			}
			if (this.btn_Discount != null)
			{
				btn_Discount.Click -= new System.EventHandler(this.btn_Discount_Click);
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Only sets the flag, and only when the selection differs from the default; choosing the
		/// default again does not clear it, which is left to OnSave or the property setter.
		/// </summary>
		private void be_Discount_SelectedItemChanged(object sender, EventArgs e)
		{
			if (m_LockDefaultAccounts)
			{
				return;
			}
			int disAccccountFID = be_Discount.SelectedIndex == -1 ? -1 : (int)be_Discount.SelectedID;
			if (this.defDiscountAccountFID != disAccccountFID)
			{
				this.isDiscountAccountChanged = true;
			}
		}

		private void be_WriteOff_SelectedItemChanged(object sender, EventArgs e)
		{
			if (m_LockDefaultAccounts)
			{
				return;
			}
			int woAccccountFID = be_WriteOff.SelectedIndex == -1 ? -1 : (int)be_WriteOff.SelectedID;
			if (this.defWriteOffAccountFID != woAccccountFID)
			{
				this.isWriteOffAccountChanged = true;
			}
		}

		private void de_Pay_TextChanged(object sender, System.EventArgs e)
		{
			if (m_LockPayControls)
			{
				return;
			}
			if (OnInvoiceUpdate != null)
			{
				OnInvoiceUpdate(TzPaymentInvoicePropertyType.ToPay);
			}
		}

		/// <summary>
		/// Rounds the entered discount with TzFormat.CalcConvertion and writes it back under the
		/// lock, so the write-back does not re-enter this handler; the owner is told after the
		/// value is final.
		/// </summary>
		private void de_Disc_TextChanged(object sender, System.EventArgs e)
		{
			if (m_LockPayControls)
			{
				return;
			}
			m_LockPayControls = true;
			decimal newValue = TzFormat.CalcConvertion(de_Disc.DecimalValue, toRoundDiscount);
			if (newValue != de_Disc.DecimalValue)
			{
				de_Disc.DecimalValue = newValue;
			} // if
			m_LockPayControls = false;

			if (OnInvoiceUpdate != null)
			{
				OnInvoiceUpdate(TzPaymentInvoicePropertyType.Discount);
			}
		}

		private void de_WriteOff_TextChanged(object sender, System.EventArgs e)
		{
			if (m_LockPayControls)
			{
				return;
			}
			if (OnInvoiceUpdate != null)
			{
				OnInvoiceUpdate(TzPaymentInvoicePropertyType.WriteOff);
			}
		}


		/// <summary>
		/// Besides notifying the owner, a non-zero difference enables the buttons that absorb it,
		/// and zero disables them again.
		/// </summary>
		private void de_PayDiff_TextChanged(object sender, System.EventArgs e)
		{
			if (m_LockPayControls)
			{
				return;
			}
			if (OnInvoiceUpdate != null)
			{
				OnInvoiceUpdate(TzPaymentInvoicePropertyType.Difference);
			}

			PayDifferenceEnabled = Difference != 0;
		}

		private void tb_PayText_TextChanged(object sender, System.EventArgs e)
		{
			if (m_LockPayControls)
			{
				return;
			}
			if (OnInvoiceUpdate != null)
			{
				OnInvoiceUpdate(TzPaymentInvoicePropertyType.Text);
			}
		}
		/// <summary>
		/// Adds the whole difference to the discount; that change goes through rounding and raises
		/// a Discount update. If the difference field no longer holds the value read first, its new
		/// value is added to the pay amount; for example difference 10, discount 40 becomes 50, and
		/// if the difference then reads 2 the pay amount rises by 2. Setting the difference to 0
		/// raises a Difference update and disables the buttons.
		/// </summary>
		private void btn_Discount_Click(object sender, EventArgs e)
		{
			decimal payDiff = de_PayDiff.DecimalValue;
			de_Disc.DecimalValue += payDiff;
			if (payDiff != de_PayDiff.DecimalValue)
			{
				de_Invoice_ToPay_InvoiceCurrency.DecimalValue += de_PayDiff.DecimalValue;
			}
			de_PayDiff.DecimalValue = 0;
			PayDifferenceEnabled = false;
		}

		/// <summary>
		/// Moves the whole difference into the write-off with no rounding; the write-off change
		/// raises a WriteOff update and the reset to 0 raises a Difference update.
		/// </summary>
		private void btn_WriteOff_Click(object sender, EventArgs e)
		{
			de_WriteOff.DecimalValue += de_PayDiff.DecimalValue;
			de_PayDiff.DecimalValue = 0;
			PayDifferenceEnabled = false;
		}
		#endregion

		#region Designer Utilities

		#region Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private PelriDor.TzGroupBox gb_InvoiceDetails;
		private PelriDor.TzGroupBox gb_PaymentDetails;
		private System.Windows.Forms.NumericUpDown de_Tolerance;
		private PelriDor.TzLabel lbl_Tolerance;
		/// <summary>
		/// Account pickers whose SelectedID is read as an int account ID and whose descriptions
		/// appear in the OnSave questions.
		/// </summary>
		private AccountButtonEdit be_WriteOff;
		private AccountButtonEdit be_Discount;
		private PelriDor.TzLabel lbl_PayDiffPercent;
		private PelriDor.TzTextBox de_Invoice_Rate;
		private PelriDor.TzLabel lbl_Invoice_Rate;
		private PelriDor.TzTextBox de_Invoice_ToPay_InvoiceCurrency;
		/// <summary>
		/// Read-only for the user; its value is set only by code, through Difference,
		/// FillCalcControls and the buttons.
		/// </summary>
		private PelriDor.TzTextBox de_PayDiff;
		private PelriDor.TzTextBox de_Disc;
		private PelriDor.TzTextBox de_WriteOff;
		private PelriDor.TzLabel lbl_Invoice_ToPay_InvoiceCurrency;
		private PelriDor.TzButton btn_WriteOff;
		private PelriDor.TzButton btn_Discount;
		private PelriDor.TzLabel lbl_PayDiff;
		private PelriDor.TzLabel lbl_Text;
		private PelriDor.TzTextBox tb_PayText;
		private PelriDor.TzLabel lbl_Write;
		private PelriDor.TzLabel lbl_Disc;


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gb_InvoiceDetails = new PelriDor.TzGroupBox();
			this.lbl_PayDiffPercent = new PelriDor.TzLabel();
			this.de_Invoice_Rate = new PelriDor.TzTextBox();
			this.lbl_Invoice_Rate = new PelriDor.TzLabel();
			this.de_Invoice_ToPay_InvoiceCurrency = new PelriDor.TzTextBox();
			this.de_PayDiff = new PelriDor.TzTextBox();
			this.de_Disc = new PelriDor.TzTextBox();
			this.de_WriteOff = new PelriDor.TzTextBox();
			this.lbl_Invoice_ToPay_InvoiceCurrency = new PelriDor.TzLabel();
			this.btn_WriteOff = new PelriDor.TzButton();
			this.btn_Discount = new PelriDor.TzButton();
			this.lbl_PayDiff = new PelriDor.TzLabel();
			this.lbl_Text = new PelriDor.TzLabel();
			this.tb_PayText = new PelriDor.TzTextBox();
			this.lbl_Write = new PelriDor.TzLabel();
			this.lbl_Disc = new PelriDor.TzLabel();
			this.gb_PaymentDetails = new PelriDor.TzGroupBox();
			this.de_Tolerance = new System.Windows.Forms.NumericUpDown();
			this.lbl_Tolerance = new PelriDor.TzLabel();
			this.be_WriteOff = new AccountButtonEdit();
			this.be_Discount = new AccountButtonEdit();
			this.gb_InvoiceDetails.SuspendLayout();
			this.gb_PaymentDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.de_Tolerance)).BeginInit();
			this.SuspendLayout();
			// 
			// gb_InvoiceDetails
			// 
			this.gb_InvoiceDetails.Controls.Add(this.lbl_PayDiffPercent);
			this.gb_InvoiceDetails.Controls.Add(this.de_Invoice_Rate);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Invoice_Rate);
			this.gb_InvoiceDetails.Controls.Add(this.de_Invoice_ToPay_InvoiceCurrency);
			this.gb_InvoiceDetails.Controls.Add(this.de_PayDiff);
			this.gb_InvoiceDetails.Controls.Add(this.de_Disc);
			this.gb_InvoiceDetails.Controls.Add(this.de_WriteOff);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Invoice_ToPay_InvoiceCurrency);
			this.gb_InvoiceDetails.Controls.Add(this.btn_WriteOff);
			this.gb_InvoiceDetails.Controls.Add(this.btn_Discount);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_PayDiff);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Text);
			this.gb_InvoiceDetails.Controls.Add(this.tb_PayText);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Write);
			this.gb_InvoiceDetails.Controls.Add(this.lbl_Disc);
			this.gb_InvoiceDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_InvoiceDetails.Location = new System.Drawing.Point(0, 0);
			this.gb_InvoiceDetails.Name = "gb_InvoiceDetails";
			this.gb_InvoiceDetails.Size = new System.Drawing.Size(520, 91);
			this.gb_InvoiceDetails.TabIndex = 0;
			this.gb_InvoiceDetails.TabStop = false;
			this.gb_InvoiceDetails.Text = "Invoice Details";
			// 
			// lbl_PayDiffPercent
			// 
			this.lbl_PayDiffPercent.AutoEllipsis = true;
			this.lbl_PayDiffPercent.Location = new System.Drawing.Point(178, 68);
			this.lbl_PayDiffPercent.Name = "lbl_PayDiffPercent";
			this.lbl_PayDiffPercent.Size = new System.Drawing.Size(46, 13);
			this.lbl_PayDiffPercent.TabIndex = 32;
			this.lbl_PayDiffPercent.Text = "XXX";
			this.lbl_PayDiffPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_PayDiffPercent.TextID = 0;
			this.lbl_PayDiffPercent.TooltipText = "";
			// 
			// de_Invoice_Rate
			// 
			this.de_Invoice_Rate.AllowPaste = true;
			this.de_Invoice_Rate.InputType = PelriDor.TzInputType.Decimal;
			this.de_Invoice_Rate.Location = new System.Drawing.Point(120, 40);
			this.de_Invoice_Rate.Name = "de_Invoice_Rate";
			this.de_Invoice_Rate.ReadOnly = true;
			this.de_Invoice_Rate.Size = new System.Drawing.Size(56, 20);
			this.de_Invoice_Rate.TabIndex = 21;
			this.de_Invoice_Rate.TabStop = false;
			this.de_Invoice_Rate.Text = "0,00";
			this.de_Invoice_Rate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbl_Invoice_Rate
			// 
			this.lbl_Invoice_Rate.AutoEllipsis = true;
			this.lbl_Invoice_Rate.Location = new System.Drawing.Point(8, 40);
			this.lbl_Invoice_Rate.Name = "lbl_Invoice_Rate";
			this.lbl_Invoice_Rate.Size = new System.Drawing.Size(104, 18);
			this.lbl_Invoice_Rate.TabIndex = 20;
			this.lbl_Invoice_Rate.Text = "Rate";
			this.lbl_Invoice_Rate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Invoice_Rate.TextID = 0;
			this.lbl_Invoice_Rate.TooltipText = "";
			// 
			// de_Invoice_ToPay_InvoiceCurrency
			// 
			this.de_Invoice_ToPay_InvoiceCurrency.AllowPaste = true;
			this.de_Invoice_ToPay_InvoiceCurrency.Enabled = false;
			this.de_Invoice_ToPay_InvoiceCurrency.InputType = PelriDor.TzInputType.Decimal;
			this.de_Invoice_ToPay_InvoiceCurrency.Location = new System.Drawing.Point(120, 64);
			this.de_Invoice_ToPay_InvoiceCurrency.Name = "de_Invoice_ToPay_InvoiceCurrency";
			this.de_Invoice_ToPay_InvoiceCurrency.Size = new System.Drawing.Size(56, 20);
			this.de_Invoice_ToPay_InvoiceCurrency.TabIndex = 23;
			this.de_Invoice_ToPay_InvoiceCurrency.Text = "0,00";
			this.de_Invoice_ToPay_InvoiceCurrency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// de_PayDiff
			// 
			this.de_PayDiff.AllowPaste = true;
			this.de_PayDiff.Enabled = false;
			this.de_PayDiff.InputType = PelriDor.TzInputType.Decimal;
			this.de_PayDiff.Location = new System.Drawing.Point(224, 64);
			this.de_PayDiff.Name = "de_PayDiff";
			this.de_PayDiff.ReadOnly = true;
			this.de_PayDiff.Size = new System.Drawing.Size(56, 20);
			this.de_PayDiff.TabIndex = 28;
			this.de_PayDiff.TabStop = false;
			this.de_PayDiff.Text = "0,00";
			this.de_PayDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.de_PayDiff.TextChanged += new System.EventHandler(this.de_PayDiff_TextChanged);
			// 
			// de_Disc
			// 
			this.de_Disc.AllowPaste = true;
			this.de_Disc.InputType = PelriDor.TzInputType.Decimal;
			this.de_Disc.Location = new System.Drawing.Point(432, 40);
			this.de_Disc.Name = "de_Disc";
			this.de_Disc.Size = new System.Drawing.Size(80, 20);
			this.de_Disc.TabIndex = 27;
			this.de_Disc.Text = "0,00";
			this.de_Disc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// de_WriteOff
			// 
			this.de_WriteOff.AllowPaste = true;
			this.de_WriteOff.InputType = PelriDor.TzInputType.Decimal;
			this.de_WriteOff.Location = new System.Drawing.Point(432, 64);
			this.de_WriteOff.Name = "de_WriteOff";
			this.de_WriteOff.Size = new System.Drawing.Size(80, 20);
			this.de_WriteOff.TabIndex = 31;
			this.de_WriteOff.Text = "0,00";
			this.de_WriteOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbl_Invoice_ToPay_InvoiceCurrency
			// 
			this.lbl_Invoice_ToPay_InvoiceCurrency.AutoEllipsis = true;
			this.lbl_Invoice_ToPay_InvoiceCurrency.Location = new System.Drawing.Point(8, 64);
			this.lbl_Invoice_ToPay_InvoiceCurrency.Name = "lbl_Invoice_ToPay_InvoiceCurrency";
			this.lbl_Invoice_ToPay_InvoiceCurrency.Size = new System.Drawing.Size(104, 18);
			this.lbl_Invoice_ToPay_InvoiceCurrency.TabIndex = 22;
			this.lbl_Invoice_ToPay_InvoiceCurrency.Text = "Pay Amount";
			this.lbl_Invoice_ToPay_InvoiceCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Invoice_ToPay_InvoiceCurrency.TextID = 0;
			this.lbl_Invoice_ToPay_InvoiceCurrency.TooltipText = "";
			// 
			// btn_WriteOff
			// 
			this.btn_WriteOff.BackColor = System.Drawing.SystemColors.Control;
			this.btn_WriteOff.Enabled = false;
			this.btn_WriteOff.Location = new System.Drawing.Point(288, 63);
			this.btn_WriteOff.Name = "btn_WriteOff";
			this.btn_WriteOff.Size = new System.Drawing.Size(36, 22);
			this.btn_WriteOff.TabIndex = 29;
			this.btn_WriteOff.TabStop = false;
			this.btn_WriteOff.Text = ">>>";
			this.btn_WriteOff.TextID = 0;
			this.btn_WriteOff.TooltipText = "";
			this.btn_WriteOff.UseVisualStyleBackColor = false;
			// 
			// btn_Discount
			// 
			this.btn_Discount.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Discount.Enabled = false;
			this.btn_Discount.Location = new System.Drawing.Point(288, 39);
			this.btn_Discount.Name = "btn_Discount";
			this.btn_Discount.Size = new System.Drawing.Size(36, 22);
			this.btn_Discount.TabIndex = 25;
			this.btn_Discount.TabStop = false;
			this.btn_Discount.Text = ">>>";
			this.btn_Discount.TextID = 0;
			this.btn_Discount.TooltipText = "";
			this.btn_Discount.UseVisualStyleBackColor = false;
			// 
			// lbl_PayDiff
			// 
			this.lbl_PayDiff.AutoEllipsis = true;
			this.lbl_PayDiff.Location = new System.Drawing.Point(208, 40);
			this.lbl_PayDiff.Name = "lbl_PayDiff";
			this.lbl_PayDiff.Size = new System.Drawing.Size(72, 18);
			this.lbl_PayDiff.TabIndex = 24;
			this.lbl_PayDiff.Text = "Difference";
			this.lbl_PayDiff.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_PayDiff.TextID = 0;
			this.lbl_PayDiff.TooltipText = "";
			// 
			// lbl_Text
			// 
			this.lbl_Text.AutoEllipsis = true;
			this.lbl_Text.Location = new System.Drawing.Point(8, 16);
			this.lbl_Text.Name = "lbl_Text";
			this.lbl_Text.Size = new System.Drawing.Size(104, 20);
			this.lbl_Text.TabIndex = 18;
			this.lbl_Text.Text = "Payment Text";
			this.lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Text.TextID = 0;
			this.lbl_Text.TooltipText = "";
			// 
			// tb_PayText
			// 
			this.tb_PayText.AllowPaste = true;
			this.tb_PayText.Location = new System.Drawing.Point(120, 16);
			this.tb_PayText.MaxLength = 255;
			this.tb_PayText.Multiline = true;
			this.tb_PayText.Name = "tb_PayText";
			this.tb_PayText.Size = new System.Drawing.Size(392, 20);
			this.tb_PayText.TabIndex = 19;
			// 
			// lbl_Write
			// 
			this.lbl_Write.AutoEllipsis = true;
			this.lbl_Write.Location = new System.Drawing.Point(336, 64);
			this.lbl_Write.Name = "lbl_Write";
			this.lbl_Write.Size = new System.Drawing.Size(88, 18);
			this.lbl_Write.TabIndex = 30;
			this.lbl_Write.Text = "Write Off";
			this.lbl_Write.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Write.TextID = 0;
			this.lbl_Write.TooltipText = "";
			// 
			// lbl_Disc
			// 
			this.lbl_Disc.AutoEllipsis = true;
			this.lbl_Disc.Location = new System.Drawing.Point(336, 40);
			this.lbl_Disc.Name = "lbl_Disc";
			this.lbl_Disc.Size = new System.Drawing.Size(88, 18);
			this.lbl_Disc.TabIndex = 26;
			this.lbl_Disc.Text = "Discount";
			this.lbl_Disc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_Disc.TextID = 0;
			this.lbl_Disc.TooltipText = "";
			// 
			// gb_PaymentDetails
			// 
			this.gb_PaymentDetails.Controls.Add(this.de_Tolerance);
			this.gb_PaymentDetails.Controls.Add(this.lbl_Tolerance);
			this.gb_PaymentDetails.Controls.Add(this.be_WriteOff);
			this.gb_PaymentDetails.Controls.Add(this.be_Discount);
			this.gb_PaymentDetails.Dock = System.Windows.Forms.DockStyle.Right;
			this.gb_PaymentDetails.Location = new System.Drawing.Point(520, 0);
			this.gb_PaymentDetails.Name = "gb_PaymentDetails";
			this.gb_PaymentDetails.Size = new System.Drawing.Size(259, 91);
			this.gb_PaymentDetails.TabIndex = 1;
			this.gb_PaymentDetails.TabStop = false;
			this.gb_PaymentDetails.Text = "Payment Details";
			// 
			// de_Tolerance
			// 
			this.de_Tolerance.Location = new System.Drawing.Point(208, 16);
			this.de_Tolerance.Name = "de_Tolerance";
			this.de_Tolerance.Size = new System.Drawing.Size(45, 20);
			this.de_Tolerance.TabIndex = 5;
			// 
			// lbl_Tolerance
			// 
			this.lbl_Tolerance.AutoEllipsis = true;
			this.lbl_Tolerance.Location = new System.Drawing.Point(16, 16);
			this.lbl_Tolerance.Name = "lbl_Tolerance";
			this.lbl_Tolerance.Size = new System.Drawing.Size(168, 20);
			this.lbl_Tolerance.TabIndex = 4;
			this.lbl_Tolerance.Text = "Tolerance Days";
			this.lbl_Tolerance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Tolerance.TextID = 0;
			this.lbl_Tolerance.TooltipText = "";
			// 
			// be_WriteOff
			// 
			this.be_WriteOff.ButtonText = "Accounts...";
			this.be_WriteOff.ButtonWidth = 113;
			this.be_WriteOff.ButtonWidthPercent = 48;
			this.be_WriteOff.Caption = "Accounts";
			this.be_WriteOff.DefaultDrawingText = null;
			this.be_WriteOff.EditStyle = PelriDor.TableButtonEditStyle.Default;
			this.be_WriteOff.EditText = "";
			this.be_WriteOff.FixedButton = false;
			this.be_WriteOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_WriteOff.Location = new System.Drawing.Point(16, 63);
			this.be_WriteOff.Name = "be_WriteOff";
			this.be_WriteOff.ReadOnly = false;
			this.be_WriteOff.ShowUpDown = true;
			this.be_WriteOff.Size = new System.Drawing.Size(237, 22);
			this.be_WriteOff.SortedColumn = "code";
			this.be_WriteOff.TabIndex = 7;
			this.be_WriteOff.Value = null;
			// 
			// be_Discount
			// 
			this.be_Discount.ButtonText = "Accounts...";
			this.be_Discount.ButtonWidth = 113;
			this.be_Discount.ButtonWidthPercent = 48;
			this.be_Discount.Caption = "Accounts";
			this.be_Discount.DefaultDrawingText = null;
			this.be_Discount.EditStyle = PelriDor.TableButtonEditStyle.Default;
			this.be_Discount.EditText = "";
			this.be_Discount.FixedButton = false;
			this.be_Discount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_Discount.Location = new System.Drawing.Point(16, 39);
			this.be_Discount.Name = "be_Discount";
			this.be_Discount.ReadOnly = false;
			this.be_Discount.ShowUpDown = true;
			this.be_Discount.Size = new System.Drawing.Size(237, 22);
			this.be_Discount.SortedColumn = "code";
			this.be_Discount.TabIndex = 6;
			this.be_Discount.Value = null;
			// 
			// TzPaymentInvoiceDetails
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gb_InvoiceDetails);
			this.Controls.Add(this.gb_PaymentDetails);
			this.MinimumSize = new System.Drawing.Size(779, 91);
			this.Name = "TzPaymentInvoiceDetails";
			this.Size = new System.Drawing.Size(779, 91);
			this.gb_InvoiceDetails.ResumeLayout(false);
			this.gb_InvoiceDetails.PerformLayout();
			this.gb_PaymentDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.de_Tolerance)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
