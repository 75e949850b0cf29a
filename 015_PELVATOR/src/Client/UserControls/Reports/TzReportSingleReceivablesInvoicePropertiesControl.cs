/*
 * Edits the texts and default flags of a single receivables invoice report, with one set of texts
 * per language. Fill copies the "ReportTitle" table, loads the language combo from "Language"
 * rows, and sets the check boxes and radio buttons from the first "IsDefault" row. Picking a
 * language writes the text boxes into the previous language's row and then loads the new
 * language's row. Save writes the current language's texts, then adds the title table and a
 * one-row "IsDefault" table to the base data set. Fill must run before a language change or Save,
 * because both use the copied title table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzReportSingleReceivablesInvoicePropertiesControl : TzBaseReportPropertiesControl
	{
		TzPanel pnl_Top;
		TzLabel lbl_Language;
		TzGroupBox gb_Texts;
		TzGroupBox gb_ColumnTitles;
		TzGroupBox gb_RowTitles;
		TzCheckBox chb_UseVAT;
		TzTextBox tb_Footer;
		TzLabel lbl_Footer;
		TzTextBox tb_Body;
		TzLabel lbl_Body;
		TzTextBox tb_Remarks;
		TzLabel lbl_Remarks;
		TzTextBox tb_BankInfo;
		TzLabel lbl_BankInfo;
		TzTextBox tb_CreditNoteTitle;
		TzLabel lbl_CreditNoteTitle;
		TzTextBox tb_InvoiceTitle;
		TzLabel lbl_InvoiceTitle;
		TzTextBox tb_PaymentConditionRow;
		TzLabel lbl_PaymentConditionRow;
		TzTextBox tb_TotalRowTwo;
		TzLabel lbl_TotalRow_Two;
		TzTextBox tb_TotalRowOne;
		TzLabel lbl_TotalRow_One;
		TzTextBox tb_VATAmountRow;
		TzLabel lbl_VATAmountRow;
		TzTextBox tb_SubtotalRow;
		TzLabel lbl_SubtotalRow;
		TzTextBox tb_VATNumRow;
		TzLabel lbl_VATNumRow;
		TzTextBox tb_CustomerNumRow;
		TzLabel lbl_CustomerNumRow;
		TzTextBox tb_Amount;
		TzLabel lbl_Amount;
		TzTextBox tb_Description;
		TzLabel lbl_Description;
		TzLabel lbl_AddressPosition;
		TzRadioButton rb_Left;
		TzRadioButton rb_Right;
		TzCheckBox chb_VatIncluded;
		TzCheckBox chb_IncludeSenderAddress;
		TzLabel lbl_UseForVatSimplified;
		TzRadioButton rb_TotalRow1;
		TzRadioButton rb_TotalRow2;
		TzComboBox cmb_language;
		TzPanel pnl_UseForVatSimplified;
		TzPanel pnl_AddressPosition;

		/// <summary>
		/// Working copy of the report titles, keyed by the languageFID column. Save adds this same
		/// table to its result.
		/// </summary>
		DataTable dtReportTitle;

		/// <summary>
		/// Language whose row the text boxes now show. The value -1 means none, and both
		/// per-language helpers return at once for it.
		/// </summary>
		int languageFID = -1;

		public TzReportSingleReceivablesInvoicePropertiesControl(TzReportSettingsType reportSettings)
			: base(reportSettings)
		{
			InitializeComponent();
			Localization();

			// Runs after InitializeComponent, so this size replaces the 589x635 set there.
			Size = new Size(595, 715);
		}

		public override void Fill(DataSet ds)
		{
			base.Fill(ds);

			// Copy keeps edits off the caller's table until Save. The copy also belongs to no
			// DataSet, which lets Save add it to another one.
			dtReportTitle = ds.Tables["ReportTitle"].Copy();

			DataTable dtLanguage = ds.Tables["Language"];
			cmb_language.Items.Clear();
			// Each combo item carries a language row whose ID later becomes languageFID.
			foreach (DataRow dr in dtLanguage.Rows)
			{
				TzLanguageDataRow language = new TzLanguageDataRow();
				language.Import(dr, false);
				cmb_language.Items.Add(language);
			}

			// Only the first row is read. A DBNull flag makes Convert.ToBoolean throw.
			DataRow drIsDefault = ds.Tables["IsDefault"].Rows[0];
			chb_UseVAT.Checked = Convert.ToBoolean(drIsDefault["useVATIR"]);
			chb_VatIncluded.Checked = Convert.ToBoolean(drIsDefault["isVATIncludedIR"]);
			chb_IncludeSenderAddress.Checked = Convert.ToBoolean(drIsDefault["inclSenderAddressIR"]);
			bool isLeft = Convert.ToBoolean(drIsDefault["isLeftPositionIR"]);
			bool isTotalRow1 = Convert.ToBoolean(drIsDefault["useTotalRow1IR"]);
			// The two radio buttons share a panel, so checking one clears the other.
			if (isLeft)
				rb_Left.Checked = true;
			else
				rb_Right.Checked = true;
			if (isTotalRow1)
				rb_TotalRow1.Checked = true;
			else
				rb_TotalRow2.Checked = true;

			// Items were cleared above, so the index is -1 here. Setting it to 0 raises
			// SelectedIndexChanged, which enables the text boxes and loads the first language's
			// texts.
			if (cmb_language.SelectedIndex == -1 && cmb_language.Items.Count > 0)
				cmb_language.SelectedIndex = 0;
		}

		public override DataSet Save()
		{
			DataSet ds = base.Save();

			// Must run before the table is added, or edits to the language now shown would not be
			// saved.
			SaveCurrentLanguageProperties();
			ds.Tables.Add(dtReportTitle);

			// Uses the same five column names that Fill reads, so a saved data set can be passed
			// back to Fill.
			DataTable dtIsDefault = ds.Tables.Add("IsDefault");
			dtIsDefault.Columns.Add("useVATIR", typeof(bool));
			dtIsDefault.Columns.Add("isVATIncludedIR", typeof(bool));
			dtIsDefault.Columns.Add("inclSenderAddressIR", typeof(bool));
			dtIsDefault.Columns.Add("isLeftPositionIR", typeof(bool));
			dtIsDefault.Columns.Add("useTotalRow1IR", typeof(bool));

			DataRow dr = dtIsDefault.NewRow();
			dr["useVATIR"] = chb_UseVAT.Checked;
			dr["isVATIncludedIR"] = chb_VatIncluded.Checked;
			dr["inclSenderAddressIR"] = chb_IncludeSenderAddress.Checked;
			dr["isLeftPositionIR"] = rb_Left.Checked;
			dr["useTotalRow1IR"] = rb_TotalRow1.Checked;
			dtIsDefault.Rows.Add(dr);

			return ds;
		}

		public override void Localization()
		{
			base.Localization();

			gb_ColumnTitles.TextID = 93246;
			gb_RowTitles.TextID = 93245;
			gb_Texts.TextID = 93244;
			lbl_Language.TextID = 93247;


			chb_IncludeSenderAddress.TextID = 93220;
			chb_UseVAT.TextID = 93221;
			chb_VatIncluded.TextID = 93222;
			rb_Left.TextID = 93223;
			rb_Right.TextID = 93224;
			rb_TotalRow1.TextID = 93225;
			rb_TotalRow2.TextID = 93226;

			lbl_AddressPosition.TextID = 93227;
			lbl_UseForVatSimplified.TextID = 93228;
			lbl_InvoiceTitle.TextID = 93229;
			lbl_CreditNoteTitle.TextID = 93230;
			lbl_BankInfo.TextID = 93231;
			lbl_Remarks.TextID = 93232;
			lbl_Body.TextID = 93233;
			lbl_Footer.TextID = 93234;
			lbl_Description.TextID = 93235;
			lbl_Amount.TextID = 93236;
			lbl_CustomerNumRow.TextID = 93237;
			lbl_VATNumRow.TextID = 93238;
			lbl_SubtotalRow.TextID = 93239;
			lbl_VATAmountRow.TextID = 93240;
			lbl_TotalRow_One.TextID = 93241;
			lbl_TotalRow_Two.TextID = 93242;
			lbl_PaymentConditionRow.TextID = 93243;
		}

		/// <summary>
		/// Copies the 15 text boxes into the single row for languageFID. It throws if no row or
		/// more than one row matches.
		/// </summary>
		void SaveCurrentLanguageProperties()
		{
			if (languageFID == -1)
				return;

			// The filter is built from the integer. For example, languageFID 3 gives "languageFID
			// = 3".
			DataRow[] rows = dtReportTitle.Select("languageFID = " + languageFID);
			if (rows.Length != 1)
				throw new Exception("TzReportSingleReceivablesInvoicePropertiesControl.FillCurrentLanguageProperties : rows.count != 1");

			DataRow dr = (DataRow)rows.GetValue(0);
			dr["amount"] = tb_Amount.Text;
			dr["bankInfo"] = tb_BankInfo.Text;
			dr["body"] = tb_Body.Text;
			dr["creditNoteTitle"] = tb_CreditNoteTitle.Text;
			dr["customerNum"] = tb_CustomerNumRow.Text;
			dr["description"] = tb_Description.Text;
			dr["footer"] = tb_Footer.Text;
			dr["invoiceTitle"] = tb_InvoiceTitle.Text;
			dr["paymentConditionRow"] = tb_PaymentConditionRow.Text;
			dr["remarks"] = tb_Remarks.Text;
			dr["subtotal"] = tb_SubtotalRow.Text;
			dr["totalRow1"] = tb_TotalRowOne.Text;
			dr["totalRow2"] = tb_TotalRowTwo.Text;
			dr["VATAmount"] = tb_VATAmountRow.Text;
			dr["VATNum"] = tb_VATNumRow.Text;
		}

		/// <summary>
		/// Loads a language's row into the text boxes. On duplicate rows it warns and goes on with
		/// the first row. When no row exists it adds a blank one, so a later save finds exactly one
		/// row. Blank columns are DBNull, which Convert.ToString turns into an empty string.
		/// </summary>
		void FillCurrentLanguageProperties()
		{
			if (languageFID == -1)
				return;

			DataRow[] rows = dtReportTitle.Select("languageFID = " + languageFID);
			if (rows.Length > 1)
				MessageBox.Show(TzLocalization.CreateText(93265, "Incorrect language data .Please verify client"),
								TzLocalization.CreateText(520040, "Warning"),
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error);

			if (rows.Length == 0)
			{
				DataRow dr = dtReportTitle.NewRow();
				dr["languageFID"] = languageFID;
				dtReportTitle.Rows.Add(dr);
				// Selects again so that rows holds the row just added.
				rows = dtReportTitle.Select("languageFID = " + languageFID);
			}

			DataRow ddr = (DataRow)rows.GetValue(0);
			tb_Amount.Text = Convert.ToString(ddr["amount"]).Trim();
			tb_BankInfo.Text = Convert.ToString(ddr["bankInfo"]).Trim();
			tb_Body.Text = Convert.ToString(ddr["body"]).Trim();
			tb_CreditNoteTitle.Text = Convert.ToString(ddr["creditNoteTitle"]).Trim();
			tb_CustomerNumRow.Text = Convert.ToString(ddr["customerNum"]).Trim();
			tb_Description.Text = Convert.ToString(ddr["description"]).Trim();
			tb_Footer.Text = Convert.ToString(ddr["footer"]).Trim();
			tb_InvoiceTitle.Text = Convert.ToString(ddr["invoiceTitle"]).Trim();
			tb_PaymentConditionRow.Text = Convert.ToString(ddr["paymentConditionRow"]).Trim();
			tb_Remarks.Text = Convert.ToString(ddr["remarks"]).Trim();
			tb_SubtotalRow.Text = Convert.ToString(ddr["subtotal"]).Trim();
			tb_TotalRowOne.Text = Convert.ToString(ddr["totalRow1"]).Trim();
			tb_TotalRowTwo.Text = Convert.ToString(ddr["totalRow2"]).Trim();
			tb_VATAmountRow.Text = Convert.ToString(ddr["VATAmount"]).Trim();
			tb_VATNumRow.Text = Convert.ToString(ddr["VATNum"]).Trim();
		}

		private void cmb_language_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Must run while languageFID still names the old language. If it ran after the
			// reassignment below, the old edits would be written into the new language's row.
			SaveCurrentLanguageProperties();

			bool isEditable = cmb_language.SelectedIndex != -1;
			// Reaches only text boxes placed directly in group boxes on pnl_Fill. They start
			// disabled in the designer and stay locked while no language is chosen.
			foreach (Control control in pnl_Fill.Controls)
				if (control is TzGroupBox)
					foreach (Control c in control.Controls)
						if (c is TzTextBox)
							c.Enabled = isEditable;

			if (cmb_language.SelectedIndex == -1)
				languageFID = -1;
			else
				languageFID = ((TzDataRow)(TzLanguageDataRow)cmb_language.SelectedItem).ID;

			FillCurrentLanguageProperties();
		}

		/// <summary>
		/// The group boxes are docked Top, and the last one added docks highest: pnl_Top at 0,
		/// gb_Texts at 40, gb_ColumnTitles at 224, gb_RowTitles at 285. Each radio pair sits on its
		/// own panel, so the two pairs act as separate groups.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnl_Top = new PelriDor.TzPanel();
			this.lbl_Language = new PelriDor.TzLabel();
			this.cmb_language = new PelriDor.TzComboBox();
			this.gb_Texts = new PelriDor.TzGroupBox();
			this.tb_Footer = new PelriDor.TzTextBox();
			this.lbl_Footer = new PelriDor.TzLabel();
			this.tb_Body = new PelriDor.TzTextBox();
			this.lbl_Body = new PelriDor.TzLabel();
			this.tb_Remarks = new PelriDor.TzTextBox();
			this.lbl_Remarks = new PelriDor.TzLabel();
			this.tb_BankInfo = new PelriDor.TzTextBox();
			this.lbl_BankInfo = new PelriDor.TzLabel();
			this.tb_CreditNoteTitle = new PelriDor.TzTextBox();
			this.lbl_CreditNoteTitle = new PelriDor.TzLabel();
			this.tb_InvoiceTitle = new PelriDor.TzTextBox();
			this.lbl_InvoiceTitle = new PelriDor.TzLabel();
			this.gb_ColumnTitles = new PelriDor.TzGroupBox();
			this.tb_Amount = new PelriDor.TzTextBox();
			this.lbl_Amount = new PelriDor.TzLabel();
			this.tb_Description = new PelriDor.TzTextBox();
			this.lbl_Description = new PelriDor.TzLabel();
			this.gb_RowTitles = new PelriDor.TzGroupBox();
			this.tb_PaymentConditionRow = new PelriDor.TzTextBox();
			this.lbl_PaymentConditionRow = new PelriDor.TzLabel();
			this.tb_TotalRowTwo = new PelriDor.TzTextBox();
			this.lbl_TotalRow_Two = new PelriDor.TzLabel();
			this.tb_TotalRowOne = new PelriDor.TzTextBox();
			this.lbl_TotalRow_One = new PelriDor.TzLabel();
			this.tb_VATAmountRow = new PelriDor.TzTextBox();
			this.lbl_VATAmountRow = new PelriDor.TzLabel();
			this.tb_SubtotalRow = new PelriDor.TzTextBox();
			this.lbl_SubtotalRow = new PelriDor.TzLabel();
			this.tb_VATNumRow = new PelriDor.TzTextBox();
			this.lbl_VATNumRow = new PelriDor.TzLabel();
			this.tb_CustomerNumRow = new PelriDor.TzTextBox();
			this.lbl_CustomerNumRow = new PelriDor.TzLabel();
			this.chb_UseVAT = new PelriDor.TzCheckBox();
			this.lbl_AddressPosition = new PelriDor.TzLabel();
			this.rb_Left = new PelriDor.TzRadioButton();
			this.rb_Right = new PelriDor.TzRadioButton();
			this.chb_IncludeSenderAddress = new PelriDor.TzCheckBox();
			this.chb_VatIncluded = new PelriDor.TzCheckBox();
			this.lbl_UseForVatSimplified = new PelriDor.TzLabel();
			this.rb_TotalRow1 = new PelriDor.TzRadioButton();
			this.rb_TotalRow2 = new PelriDor.TzRadioButton();
			this.pnl_AddressPosition = new PelriDor.TzPanel();
			this.pnl_UseForVatSimplified = new PelriDor.TzPanel();
			this.pnl_Fill.SuspendLayout();
			this.pnl_Top.SuspendLayout();
			this.gb_Texts.SuspendLayout();
			this.gb_ColumnTitles.SuspendLayout();
			this.gb_RowTitles.SuspendLayout();
			this.pnl_AddressPosition.SuspendLayout();
			this.pnl_UseForVatSimplified.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Fill
			// 
			this.pnl_Fill.Controls.Add(this.pnl_UseForVatSimplified);
			this.pnl_Fill.Controls.Add(this.pnl_AddressPosition);
			this.pnl_Fill.Controls.Add(this.lbl_UseForVatSimplified);
			this.pnl_Fill.Controls.Add(this.chb_VatIncluded);
			this.pnl_Fill.Controls.Add(this.chb_IncludeSenderAddress);
			this.pnl_Fill.Controls.Add(this.lbl_AddressPosition);
			this.pnl_Fill.Controls.Add(this.chb_UseVAT);
			this.pnl_Fill.Controls.Add(this.gb_RowTitles);
			this.pnl_Fill.Controls.Add(this.gb_ColumnTitles);
			this.pnl_Fill.Controls.Add(this.gb_Texts);
			this.pnl_Fill.Controls.Add(this.pnl_Top);
			this.pnl_Fill.Size = new System.Drawing.Size(589, 600);
			// 
			// de_StartPageNumber
			// 
			this.de_StartPageNumber.Location = new System.Drawing.Point(531, 8);
			// 
			// lbl_StartPageNumber
			// 
			this.lbl_StartPageNumber.Location = new System.Drawing.Point(414, 10);
			// 
			// pnl_Top
			// 
			this.pnl_Top.Controls.Add(this.lbl_Language);
			this.pnl_Top.Controls.Add(this.cmb_language);
			this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Top.Location = new System.Drawing.Point(0, 0);
			this.pnl_Top.Name = "pnl_Top";
			this.pnl_Top.Size = new System.Drawing.Size(589, 40);
			this.pnl_Top.TabIndex = 1;
			// 
			// lbl_Language
			// 
			this.lbl_Language.AutoEllipsis = false;
			this.lbl_Language.Location = new System.Drawing.Point(8, 12);
			this.lbl_Language.Name = "lbl_Language";
			this.lbl_Language.Size = new System.Drawing.Size(125, 18);
			this.lbl_Language.TabIndex = 0;
			this.lbl_Language.Text = "Language";
			this.lbl_Language.TextID = 0;
			this.lbl_Language.TooltipText = "";
			// 
			// cmb_language
			// 
			this.cmb_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_language.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmb_language.FormattingEnabled = true;
			this.cmb_language.IsLocalizableItems = true;
			this.cmb_language.Location = new System.Drawing.Point(139, 9);
			this.cmb_language.Name = "cmb_language";
			this.cmb_language.Size = new System.Drawing.Size(142, 21);
			this.cmb_language.TabIndex = 1;
			this.cmb_language.SelectedIndexChanged += new System.EventHandler(this.cmb_language_SelectedIndexChanged);
			// 
			// gb_Texts
			// 
			this.gb_Texts.Controls.Add(this.tb_Footer);
			this.gb_Texts.Controls.Add(this.lbl_Footer);
			this.gb_Texts.Controls.Add(this.tb_Body);
			this.gb_Texts.Controls.Add(this.lbl_Body);
			this.gb_Texts.Controls.Add(this.tb_Remarks);
			this.gb_Texts.Controls.Add(this.lbl_Remarks);
			this.gb_Texts.Controls.Add(this.tb_BankInfo);
			this.gb_Texts.Controls.Add(this.lbl_BankInfo);
			this.gb_Texts.Controls.Add(this.tb_CreditNoteTitle);
			this.gb_Texts.Controls.Add(this.lbl_CreditNoteTitle);
			this.gb_Texts.Controls.Add(this.tb_InvoiceTitle);
			this.gb_Texts.Controls.Add(this.lbl_InvoiceTitle);
			this.gb_Texts.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_Texts.Location = new System.Drawing.Point(0, 40);
			this.gb_Texts.Name = "gb_Texts";
			this.gb_Texts.Size = new System.Drawing.Size(589, 184);
			this.gb_Texts.TabIndex = 2;
			this.gb_Texts.TabStop = false;
			this.gb_Texts.Text = "Texts";
			// 
			// tb_Footer
			// 
			this.tb_Footer.AllowPaste = true;
			this.tb_Footer.Enabled = false;
			this.tb_Footer.Location = new System.Drawing.Point(296, 116);
			this.tb_Footer.Multiline = true;
			this.tb_Footer.Name = "tb_Footer";
			this.tb_Footer.Size = new System.Drawing.Size(275, 60);
			this.tb_Footer.TabIndex = 13;
			// 
			// lbl_Footer
			// 
			this.lbl_Footer.AutoEllipsis = false;
			this.lbl_Footer.AutoSize = true;
			this.lbl_Footer.Location = new System.Drawing.Point(299, 99);
			this.lbl_Footer.Name = "lbl_Footer";
			this.lbl_Footer.Size = new System.Drawing.Size(37, 13);
			this.lbl_Footer.TabIndex = 12;
			this.lbl_Footer.Text = "Footer";
			this.lbl_Footer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Footer.TextID = 0;
			this.lbl_Footer.TooltipText = "";
			// 
			// tb_Body
			// 
			this.tb_Body.AllowPaste = true;
			this.tb_Body.Enabled = false;
			this.tb_Body.Location = new System.Drawing.Point(6, 116);
			this.tb_Body.Multiline = true;
			this.tb_Body.Name = "tb_Body";
			this.tb_Body.Size = new System.Drawing.Size(275, 60);
			this.tb_Body.TabIndex = 11;
			// 
			// lbl_Body
			// 
			this.lbl_Body.AutoEllipsis = false;
			this.lbl_Body.AutoSize = true;
			this.lbl_Body.Location = new System.Drawing.Point(9, 99);
			this.lbl_Body.Name = "lbl_Body";
			this.lbl_Body.Size = new System.Drawing.Size(31, 13);
			this.lbl_Body.TabIndex = 10;
			this.lbl_Body.Text = "Body";
			this.lbl_Body.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Body.TextID = 0;
			this.lbl_Body.TooltipText = "";
			// 
			// tb_Remarks
			// 
			this.tb_Remarks.AllowPaste = true;
			this.tb_Remarks.Enabled = false;
			this.tb_Remarks.Location = new System.Drawing.Point(296, 75);
			this.tb_Remarks.Name = "tb_Remarks";
			this.tb_Remarks.Size = new System.Drawing.Size(275, 20);
			this.tb_Remarks.TabIndex = 9;
			// 
			// lbl_Remarks
			// 
			this.lbl_Remarks.AutoEllipsis = false;
			this.lbl_Remarks.AutoSize = true;
			this.lbl_Remarks.Location = new System.Drawing.Point(299, 58);
			this.lbl_Remarks.Name = "lbl_Remarks";
			this.lbl_Remarks.Size = new System.Drawing.Size(49, 13);
			this.lbl_Remarks.TabIndex = 8;
			this.lbl_Remarks.Text = "Remarks";
			this.lbl_Remarks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Remarks.TextID = 0;
			this.lbl_Remarks.TooltipText = "";
			// 
			// tb_BankInfo
			// 
			this.tb_BankInfo.AllowPaste = true;
			this.tb_BankInfo.Enabled = false;
			this.tb_BankInfo.Location = new System.Drawing.Point(6, 75);
			this.tb_BankInfo.Name = "tb_BankInfo";
			this.tb_BankInfo.Size = new System.Drawing.Size(275, 20);
			this.tb_BankInfo.TabIndex = 7;
			// 
			// lbl_BankInfo
			// 
			this.lbl_BankInfo.AutoEllipsis = false;
			this.lbl_BankInfo.AutoSize = true;
			this.lbl_BankInfo.Location = new System.Drawing.Point(9, 58);
			this.lbl_BankInfo.Name = "lbl_BankInfo";
			this.lbl_BankInfo.Size = new System.Drawing.Size(53, 13);
			this.lbl_BankInfo.TabIndex = 6;
			this.lbl_BankInfo.Text = "Bank Info";
			this.lbl_BankInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_BankInfo.TextID = 0;
			this.lbl_BankInfo.TooltipText = "";
			// 
			// tb_CreditNoteTitle
			// 
			this.tb_CreditNoteTitle.AllowPaste = true;
			this.tb_CreditNoteTitle.Enabled = false;
			this.tb_CreditNoteTitle.Location = new System.Drawing.Point(296, 34);
			this.tb_CreditNoteTitle.Name = "tb_CreditNoteTitle";
			this.tb_CreditNoteTitle.Size = new System.Drawing.Size(275, 20);
			this.tb_CreditNoteTitle.TabIndex = 5;
			// 
			// lbl_CreditNoteTitle
			// 
			this.lbl_CreditNoteTitle.AutoEllipsis = false;
			this.lbl_CreditNoteTitle.AutoSize = true;
			this.lbl_CreditNoteTitle.Location = new System.Drawing.Point(299, 17);
			this.lbl_CreditNoteTitle.Name = "lbl_CreditNoteTitle";
			this.lbl_CreditNoteTitle.Size = new System.Drawing.Size(83, 13);
			this.lbl_CreditNoteTitle.TabIndex = 4;
			this.lbl_CreditNoteTitle.Text = "Credit Note Title";
			this.lbl_CreditNoteTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_CreditNoteTitle.TextID = 0;
			this.lbl_CreditNoteTitle.TooltipText = "";
			// 
			// tb_InvoiceTitle
			// 
			this.tb_InvoiceTitle.AllowPaste = true;
			this.tb_InvoiceTitle.Enabled = false;
			this.tb_InvoiceTitle.Location = new System.Drawing.Point(6, 34);
			this.tb_InvoiceTitle.Name = "tb_InvoiceTitle";
			this.tb_InvoiceTitle.Size = new System.Drawing.Size(275, 20);
			this.tb_InvoiceTitle.TabIndex = 3;
			// 
			// lbl_InvoiceTitle
			// 
			this.lbl_InvoiceTitle.AutoEllipsis = false;
			this.lbl_InvoiceTitle.AutoSize = true;
			this.lbl_InvoiceTitle.Location = new System.Drawing.Point(9, 17);
			this.lbl_InvoiceTitle.Name = "lbl_InvoiceTitle";
			this.lbl_InvoiceTitle.Size = new System.Drawing.Size(65, 13);
			this.lbl_InvoiceTitle.TabIndex = 2;
			this.lbl_InvoiceTitle.Text = "Invoice Title";
			this.lbl_InvoiceTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_InvoiceTitle.TextID = 0;
			this.lbl_InvoiceTitle.TooltipText = "";
			// 
			// gb_ColumnTitles
			// 
			this.gb_ColumnTitles.Controls.Add(this.tb_Amount);
			this.gb_ColumnTitles.Controls.Add(this.lbl_Amount);
			this.gb_ColumnTitles.Controls.Add(this.tb_Description);
			this.gb_ColumnTitles.Controls.Add(this.lbl_Description);
			this.gb_ColumnTitles.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_ColumnTitles.Location = new System.Drawing.Point(0, 224);
			this.gb_ColumnTitles.Name = "gb_ColumnTitles";
			this.gb_ColumnTitles.Size = new System.Drawing.Size(589, 61);
			this.gb_ColumnTitles.TabIndex = 3;
			this.gb_ColumnTitles.TabStop = false;
			this.gb_ColumnTitles.Text = "Column titles";
			// 
			// tb_Amount
			// 
			this.tb_Amount.AllowPaste = true;
			this.tb_Amount.Enabled = false;
			this.tb_Amount.Location = new System.Drawing.Point(296, 32);
			this.tb_Amount.Name = "tb_Amount";
			this.tb_Amount.Size = new System.Drawing.Size(275, 20);
			this.tb_Amount.TabIndex = 9;
			// 
			// lbl_Amount
			// 
			this.lbl_Amount.AutoEllipsis = false;
			this.lbl_Amount.AutoSize = true;
			this.lbl_Amount.Location = new System.Drawing.Point(299, 15);
			this.lbl_Amount.Name = "lbl_Amount";
			this.lbl_Amount.Size = new System.Drawing.Size(43, 13);
			this.lbl_Amount.TabIndex = 8;
			this.lbl_Amount.Text = "Amount";
			this.lbl_Amount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Amount.TextID = 0;
			this.lbl_Amount.TooltipText = "";
			// 
			// tb_Description
			// 
			this.tb_Description.AllowPaste = true;
			this.tb_Description.Enabled = false;
			this.tb_Description.Location = new System.Drawing.Point(6, 32);
			this.tb_Description.Name = "tb_Description";
			this.tb_Description.Size = new System.Drawing.Size(275, 20);
			this.tb_Description.TabIndex = 7;
			// 
			// lbl_Description
			// 
			this.lbl_Description.AutoEllipsis = false;
			this.lbl_Description.AutoSize = true;
			this.lbl_Description.Location = new System.Drawing.Point(9, 15);
			this.lbl_Description.Name = "lbl_Description";
			this.lbl_Description.Size = new System.Drawing.Size(60, 13);
			this.lbl_Description.TabIndex = 6;
			this.lbl_Description.Text = "Description";
			this.lbl_Description.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Description.TextID = 0;
			this.lbl_Description.TooltipText = "";
			// 
			// gb_RowTitles
			// 
			this.gb_RowTitles.Controls.Add(this.tb_PaymentConditionRow);
			this.gb_RowTitles.Controls.Add(this.lbl_PaymentConditionRow);
			this.gb_RowTitles.Controls.Add(this.tb_TotalRowTwo);
			this.gb_RowTitles.Controls.Add(this.lbl_TotalRow_Two);
			this.gb_RowTitles.Controls.Add(this.tb_TotalRowOne);
			this.gb_RowTitles.Controls.Add(this.lbl_TotalRow_One);
			this.gb_RowTitles.Controls.Add(this.tb_VATAmountRow);
			this.gb_RowTitles.Controls.Add(this.lbl_VATAmountRow);
			this.gb_RowTitles.Controls.Add(this.tb_SubtotalRow);
			this.gb_RowTitles.Controls.Add(this.lbl_SubtotalRow);
			this.gb_RowTitles.Controls.Add(this.tb_VATNumRow);
			this.gb_RowTitles.Controls.Add(this.lbl_VATNumRow);
			this.gb_RowTitles.Controls.Add(this.tb_CustomerNumRow);
			this.gb_RowTitles.Controls.Add(this.lbl_CustomerNumRow);
			this.gb_RowTitles.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_RowTitles.Location = new System.Drawing.Point(0, 285);
			this.gb_RowTitles.Name = "gb_RowTitles";
			this.gb_RowTitles.Size = new System.Drawing.Size(589, 186);
			this.gb_RowTitles.TabIndex = 4;
			this.gb_RowTitles.TabStop = false;
			this.gb_RowTitles.Text = "Row titles";
			// 
			// tb_PaymentConditionRow
			// 
			this.tb_PaymentConditionRow.AllowPaste = true;
			this.tb_PaymentConditionRow.Enabled = false;
			this.tb_PaymentConditionRow.Location = new System.Drawing.Point(6, 158);
			this.tb_PaymentConditionRow.Name = "tb_PaymentConditionRow";
			this.tb_PaymentConditionRow.Size = new System.Drawing.Size(275, 20);
			this.tb_PaymentConditionRow.TabIndex = 19;
			// 
			// lbl_PaymentConditionRow
			// 
			this.lbl_PaymentConditionRow.AutoEllipsis = false;
			this.lbl_PaymentConditionRow.AutoSize = true;
			this.lbl_PaymentConditionRow.Location = new System.Drawing.Point(9, 141);
			this.lbl_PaymentConditionRow.Name = "lbl_PaymentConditionRow";
			this.lbl_PaymentConditionRow.Size = new System.Drawing.Size(114, 13);
			this.lbl_PaymentConditionRow.TabIndex = 18;
			this.lbl_PaymentConditionRow.Text = "Payment condition row";
			this.lbl_PaymentConditionRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_PaymentConditionRow.TextID = 0;
			this.lbl_PaymentConditionRow.TooltipText = "";
			// 
			// tb_TotalRowTwo
			// 
			this.tb_TotalRowTwo.AllowPaste = true;
			this.tb_TotalRowTwo.Enabled = false;
			this.tb_TotalRowTwo.Location = new System.Drawing.Point(296, 117);
			this.tb_TotalRowTwo.Name = "tb_TotalRowTwo";
			this.tb_TotalRowTwo.Size = new System.Drawing.Size(275, 20);
			this.tb_TotalRowTwo.TabIndex = 17;
			// 
			// lbl_TotalRow_Two
			// 
			this.lbl_TotalRow_Two.AutoEllipsis = false;
			this.lbl_TotalRow_Two.AutoSize = true;
			this.lbl_TotalRow_Two.Location = new System.Drawing.Point(299, 100);
			this.lbl_TotalRow_Two.Name = "lbl_TotalRow_Two";
			this.lbl_TotalRow_Two.Size = new System.Drawing.Size(68, 13);
			this.lbl_TotalRow_Two.TabIndex = 16;
			this.lbl_TotalRow_Two.Text = "Total Row 2 ";
			this.lbl_TotalRow_Two.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_TotalRow_Two.TextID = 0;
			this.lbl_TotalRow_Two.TooltipText = "";
			// 
			// tb_TotalRowOne
			// 
			this.tb_TotalRowOne.AllowPaste = true;
			this.tb_TotalRowOne.Enabled = false;
			this.tb_TotalRowOne.Location = new System.Drawing.Point(6, 117);
			this.tb_TotalRowOne.Name = "tb_TotalRowOne";
			this.tb_TotalRowOne.Size = new System.Drawing.Size(275, 20);
			this.tb_TotalRowOne.TabIndex = 15;
			// 
			// lbl_TotalRow_One
			// 
			this.lbl_TotalRow_One.AutoEllipsis = false;
			this.lbl_TotalRow_One.AutoSize = true;
			this.lbl_TotalRow_One.Location = new System.Drawing.Point(9, 100);
			this.lbl_TotalRow_One.Name = "lbl_TotalRow_One";
			this.lbl_TotalRow_One.Size = new System.Drawing.Size(68, 13);
			this.lbl_TotalRow_One.TabIndex = 14;
			this.lbl_TotalRow_One.Text = "Total Row 1 ";
			this.lbl_TotalRow_One.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_TotalRow_One.TextID = 0;
			this.lbl_TotalRow_One.TooltipText = "";
			// 
			// tb_VATAmountRow
			// 
			this.tb_VATAmountRow.AllowPaste = true;
			this.tb_VATAmountRow.Enabled = false;
			this.tb_VATAmountRow.Location = new System.Drawing.Point(296, 76);
			this.tb_VATAmountRow.Name = "tb_VATAmountRow";
			this.tb_VATAmountRow.Size = new System.Drawing.Size(275, 20);
			this.tb_VATAmountRow.TabIndex = 13;
			// 
			// lbl_VATAmountRow
			// 
			this.lbl_VATAmountRow.AutoEllipsis = false;
			this.lbl_VATAmountRow.AutoSize = true;
			this.lbl_VATAmountRow.Location = new System.Drawing.Point(299, 59);
			this.lbl_VATAmountRow.Name = "lbl_VATAmountRow";
			this.lbl_VATAmountRow.Size = new System.Drawing.Size(86, 13);
			this.lbl_VATAmountRow.TabIndex = 12;
			this.lbl_VATAmountRow.Text = "VAT amount row";
			this.lbl_VATAmountRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_VATAmountRow.TextID = 0;
			this.lbl_VATAmountRow.TooltipText = "";
			// 
			// tb_SubtotalRow
			// 
			this.tb_SubtotalRow.AllowPaste = true;
			this.tb_SubtotalRow.Enabled = false;
			this.tb_SubtotalRow.Location = new System.Drawing.Point(6, 76);
			this.tb_SubtotalRow.Name = "tb_SubtotalRow";
			this.tb_SubtotalRow.Size = new System.Drawing.Size(275, 20);
			this.tb_SubtotalRow.TabIndex = 11;
			// 
			// lbl_SubtotalRow
			// 
			this.lbl_SubtotalRow.AutoEllipsis = false;
			this.lbl_SubtotalRow.AutoSize = true;
			this.lbl_SubtotalRow.Location = new System.Drawing.Point(9, 59);
			this.lbl_SubtotalRow.Name = "lbl_SubtotalRow";
			this.lbl_SubtotalRow.Size = new System.Drawing.Size(66, 13);
			this.lbl_SubtotalRow.TabIndex = 10;
			this.lbl_SubtotalRow.Text = "Subtotal row";
			this.lbl_SubtotalRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_SubtotalRow.TextID = 0;
			this.lbl_SubtotalRow.TooltipText = "";
			// 
			// tb_VATNumRow
			// 
			this.tb_VATNumRow.AllowPaste = true;
			this.tb_VATNumRow.Enabled = false;
			this.tb_VATNumRow.Location = new System.Drawing.Point(296, 35);
			this.tb_VATNumRow.Name = "tb_VATNumRow";
			this.tb_VATNumRow.Size = new System.Drawing.Size(275, 20);
			this.tb_VATNumRow.TabIndex = 9;
			// 
			// lbl_VATNumRow
			// 
			this.lbl_VATNumRow.AutoEllipsis = false;
			this.lbl_VATNumRow.AutoSize = true;
			this.lbl_VATNumRow.Location = new System.Drawing.Point(299, 18);
			this.lbl_VATNumRow.Name = "lbl_VATNumRow";
			this.lbl_VATNumRow.Size = new System.Drawing.Size(55, 13);
			this.lbl_VATNumRow.TabIndex = 8;
			this.lbl_VATNumRow.Text = "VAT# row";
			this.lbl_VATNumRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_VATNumRow.TextID = 0;
			this.lbl_VATNumRow.TooltipText = "";
			// 
			// tb_CustomerNumRow
			// 
			this.tb_CustomerNumRow.AllowPaste = true;
			this.tb_CustomerNumRow.Enabled = false;
			this.tb_CustomerNumRow.Location = new System.Drawing.Point(6, 35);
			this.tb_CustomerNumRow.Name = "tb_CustomerNumRow";
			this.tb_CustomerNumRow.Size = new System.Drawing.Size(275, 20);
			this.tb_CustomerNumRow.TabIndex = 7;
			// 
			// lbl_CustomerNumRow
			// 
			this.lbl_CustomerNumRow.AutoEllipsis = false;
			this.lbl_CustomerNumRow.AutoSize = true;
			this.lbl_CustomerNumRow.Location = new System.Drawing.Point(9, 18);
			this.lbl_CustomerNumRow.Name = "lbl_CustomerNumRow";
			this.lbl_CustomerNumRow.Size = new System.Drawing.Size(78, 13);
			this.lbl_CustomerNumRow.TabIndex = 6;
			this.lbl_CustomerNumRow.Text = "Customer# row";
			this.lbl_CustomerNumRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_CustomerNumRow.TextID = 0;
			this.lbl_CustomerNumRow.TooltipText = "";
			// 
			// chb_UseVAT
			// 
			this.chb_UseVAT.AutoSize = true;
			this.chb_UseVAT.Location = new System.Drawing.Point(6, 512);
			this.chb_UseVAT.Name = "chb_UseVAT";
			this.chb_UseVAT.Size = new System.Drawing.Size(69, 17);
			this.chb_UseVAT.TabIndex = 5;
			this.chb_UseVAT.TabStop = false;
			this.chb_UseVAT.Text = "Use VAT";
			this.chb_UseVAT.TextID = 0;
			this.chb_UseVAT.UseVisualStyleBackColor = true;
			// 
			// lbl_AddressPosition
			// 
			this.lbl_AddressPosition.AutoEllipsis = false;
			this.lbl_AddressPosition.AutoSize = true;
			this.lbl_AddressPosition.Location = new System.Drawing.Point(9, 539);
			this.lbl_AddressPosition.Name = "lbl_AddressPosition";
			this.lbl_AddressPosition.Size = new System.Drawing.Size(85, 13);
			this.lbl_AddressPosition.TabIndex = 9;
			this.lbl_AddressPosition.Text = "Address Position";
			this.lbl_AddressPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_AddressPosition.TextID = 0;
			this.lbl_AddressPosition.TooltipText = "";
			// 
			// rb_Left
			// 
			this.rb_Left.AutoSize = true;
			this.rb_Left.Checked = true;
			this.rb_Left.Location = new System.Drawing.Point(3, 3);
			this.rb_Left.Name = "rb_Left";
			this.rb_Left.Size = new System.Drawing.Size(43, 18);
			this.rb_Left.TabIndex = 10;
			this.rb_Left.Text = "Left";
			this.rb_Left.TextID = 0;
			this.rb_Left.UseVisualStyleBackColor = true;
			// 
			// rb_Right
			// 
			this.rb_Right.AutoSize = true;
			this.rb_Right.Location = new System.Drawing.Point(3, 25);
			this.rb_Right.Name = "rb_Right";
			this.rb_Right.Size = new System.Drawing.Size(50, 18);
			this.rb_Right.TabIndex = 11;
			this.rb_Right.Text = "Right";
			this.rb_Right.TextID = 0;
			this.rb_Right.UseVisualStyleBackColor = true;
			// 
			// chb_IncludeSenderAddress
			// 
			this.chb_IncludeSenderAddress.AutoSize = true;
			this.chb_IncludeSenderAddress.Location = new System.Drawing.Point(6, 487);
			this.chb_IncludeSenderAddress.Name = "chb_IncludeSenderAddress";
			this.chb_IncludeSenderAddress.Size = new System.Drawing.Size(139, 17);
			this.chb_IncludeSenderAddress.TabIndex = 12;
			this.chb_IncludeSenderAddress.TabStop = false;
			this.chb_IncludeSenderAddress.Text = "Include Sender Address";
			this.chb_IncludeSenderAddress.TextID = 0;
			this.chb_IncludeSenderAddress.UseVisualStyleBackColor = true;
			// 
			// chb_VatIncluded
			// 
			this.chb_VatIncluded.AutoSize = true;
			this.chb_VatIncluded.Location = new System.Drawing.Point(296, 487);
			this.chb_VatIncluded.Name = "chb_VatIncluded";
			this.chb_VatIncluded.Size = new System.Drawing.Size(90, 17);
			this.chb_VatIncluded.TabIndex = 13;
			this.chb_VatIncluded.TabStop = false;
			this.chb_VatIncluded.Text = "VAT included";
			this.chb_VatIncluded.TextID = 0;
			this.chb_VatIncluded.UseVisualStyleBackColor = true;
			// 
			// lbl_UseForVatSimplified
			// 
			this.lbl_UseForVatSimplified.AutoEllipsis = false;
			this.lbl_UseForVatSimplified.AutoSize = true;
			this.lbl_UseForVatSimplified.Location = new System.Drawing.Point(299, 539);
			this.lbl_UseForVatSimplified.Name = "lbl_UseForVatSimplified";
			this.lbl_UseForVatSimplified.Size = new System.Drawing.Size(110, 13);
			this.lbl_UseForVatSimplified.TabIndex = 15;
			this.lbl_UseForVatSimplified.Text = "Use for VAT simplified";
			this.lbl_UseForVatSimplified.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_UseForVatSimplified.TextID = 0;
			this.lbl_UseForVatSimplified.TooltipText = "";
			// 
			// rb_TotalRow1
			// 
			this.rb_TotalRow1.AutoSize = true;
			this.rb_TotalRow1.Checked = true;
			this.rb_TotalRow1.Location = new System.Drawing.Point(3, 3);
			this.rb_TotalRow1.Name = "rb_TotalRow1";
			this.rb_TotalRow1.Size = new System.Drawing.Size(83, 18);
			this.rb_TotalRow1.TabIndex = 16;
			this.rb_TotalRow1.Text = "Total Row 1";
			this.rb_TotalRow1.TextID = 0;
			this.rb_TotalRow1.UseVisualStyleBackColor = true;
			// 
			// rb_TotalRow2
			// 
			this.rb_TotalRow2.AutoSize = true;
			this.rb_TotalRow2.Location = new System.Drawing.Point(3, 25);
			this.rb_TotalRow2.Name = "rb_TotalRow2";
			this.rb_TotalRow2.Size = new System.Drawing.Size(83, 18);
			this.rb_TotalRow2.TabIndex = 17;
			this.rb_TotalRow2.Text = "Total Row 2";
			this.rb_TotalRow2.TextID = 0;
			this.rb_TotalRow2.UseVisualStyleBackColor = true;
			// 
			// pnl_AddressPosition
			// 
			this.pnl_AddressPosition.Controls.Add(this.rb_Right);
			this.pnl_AddressPosition.Controls.Add(this.rb_Left);
			this.pnl_AddressPosition.Location = new System.Drawing.Point(23, 551);
			this.pnl_AddressPosition.Name = "pnl_AddressPosition";
			this.pnl_AddressPosition.Size = new System.Drawing.Size(200, 43);
			this.pnl_AddressPosition.TabIndex = 18;
			// 
			// pnl_UseForVatSimplified
			// 
			this.pnl_UseForVatSimplified.Controls.Add(this.rb_TotalRow2);
			this.pnl_UseForVatSimplified.Controls.Add(this.rb_TotalRow1);
			this.pnl_UseForVatSimplified.Location = new System.Drawing.Point(308, 551);
			this.pnl_UseForVatSimplified.Name = "pnl_UseForVatSimplified";
			this.pnl_UseForVatSimplified.Size = new System.Drawing.Size(200, 43);
			this.pnl_UseForVatSimplified.TabIndex = 19;
			// 
			// TzReportSingleReceivablesInvoicePropertiesControl
			// 
			this.Name = "TzReportSingleReceivablesInvoicePropertiesControl";
			this.Size = new System.Drawing.Size(589, 635);
			this.pnl_Fill.ResumeLayout(false);
			this.pnl_Fill.PerformLayout();
			this.pnl_Top.ResumeLayout(false);
			this.gb_Texts.ResumeLayout(false);
			this.gb_Texts.PerformLayout();
			this.gb_ColumnTitles.ResumeLayout(false);
			this.gb_ColumnTitles.PerformLayout();
			this.gb_RowTitles.ResumeLayout(false);
			this.gb_RowTitles.PerformLayout();
			this.pnl_AddressPosition.ResumeLayout(false);
			this.pnl_AddressPosition.PerformLayout();
			this.pnl_UseForVatSimplified.ResumeLayout(false);
			this.pnl_UseForVatSimplified.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
