/*
 * Prepares the party form, which edits a party's address and contact together with its debtor and
 * creditor details and their invoice lists. InitForm sets up the localized caption and the base
 * form, then builds the designer controls. It then creates the data cache, event lockers and empty
 * data rows, and gives both invoice grids the same read-only column layout. Every input is wired
 * to one of three change handlers, one each for party, debtor and creditor, and the form also
 * subscribes to client-level events. It finishes by loading grid and form configuration and hiding
 * the address block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using PelvaTor.Controls;


namespace PelvaTor
{
	public partial class TzFormParty : TzFormModify
	{
		#region protected methods

		/// <summary>
		/// Runs once while the form is being set up. The order matters: the caption string and base
		/// initialization come first, the controls are built next, and LoadConfig runs only after
		/// every control, column and handler is in place.
		/// </summary>
		protected override void InitForm()
		{
			// The client is taken from the shared instance and may be null. Both blocks that
			// subscribe to client events check for null, so the form can still be set up without a
			// client.
			client = TzClient.Instance;
			// Caption text id 27000 has an English fallback. Its LocalizeString handler is
			// attached here so that the UpdateCaption call further down can use it.
			loc_Caption = new TzLocalizationString(27000, "Party Address Details");
            loc_Caption.LocalizeString += new TzLocalizeStringEventHandler(loc_Caption_LocalizeString);

            // The base form is initialized before InitializeComponent. Every statement below that
            // touches a control runs after InitializeComponent, so any new control code should
            // also go after it.
            base.InitForm();
			InitializeComponent();

			// do some additional initalisation
			this.cb_PTitle.Sorted = true;
			// All three title combos, for the party, debtor and creditor person, are sorted alike.
			this.cb_DTitle.Sorted = true;
			this.cb_CTitle.Sorted = true;
            // Each setup gets a fresh, empty DataSet for the cache.
            this.cache.DS = new DataSet();

            // The filter starts from EmptyFilter and ORs in each table flag, so adding or removing
            // a table means editing this one expression.
            this.cache.tableFilter = TzFilter.EmptyFilter | TzTable.cc | TzTable.cp | TzTable.co | TzTable.LP | TzTable.ZU | TzTable.dy | TzTable.sn;
            // Each control area has its own locker object, so suppressing events in one area
            // leaves the others alone. All five are created with the same constructor argument.
            this.m_LockZIP = new TzEventLocker(true);
			this.m_LockTabControl = new TzEventLocker(true);
			this.m_LockPartyControls = new TzEventLocker(true);
			this.m_LockDebtorControls = new TzEventLocker(true);
			this.m_LockCreditorControls = new TzEventLocker(true);

			// The two payment grids share a type and differ only in the role set here, which must
			// stay the same for the form's debtor and creditor sides.
			grid_Debtor.PersonRole = TzPersonRole.Debtor;
			grid_Creditor.PersonRole = TzPersonRole.Creditor;
			
			// Six empty row holders are created. The party, debtor and creditor rows each use
			// their own table, while all three person rows use the same TzTable.cnq table.
			this.m_PartyInfo = new TzDataRow(TzTable.cns);
			this.m_PartyPersonInfo = new TzDataRow(TzTable.cnq);
			this.m_DebtorInfo = new TzDataRow(TzTable.dors);
			this.m_DebtorPersonInfo = new TzDataRow(TzTable.cnq);
			this.m_CreditorInfo = new TzDataRow(TzTable.cors);
			this.m_CreditorPersonInfo = new TzDataRow(TzTable.cnq);

			//configuration of invoice list at debtor party
			this.grid_DebtorPartyInvoices.BeginUpdate();
			// The columns are cleared first so that the layout below is the only one, whatever the
			// grid held before.
			this.grid_DebtorPartyInvoices.Columns.Clear();
			// Every column is created with AllowEdit set to false, which makes the invoice list
			// display-only. Each caption is localized through its CaptionID, and the text given
			// here is the fallback.
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("invoiceNum", "Invoice#") { EditControl = new TzGridNumberEdit { InputType = TzInputType.Integer }, Width = 50, AllowEdit = false, TextAlign = HorizontalAlignment.Right, CaptionID = 46500 }, -1);
			// The free invoice number column exists but starts hidden.
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("freeInvoiceNum", "Free #") { Width = 50, AllowEdit = false, Visible = false, CaptionID = 46515 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("invoiceDate", "Date") { AllowEdit = false, Width = 70, EditControl = new TzGridDatePicker(), CaptionID = 46503 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("dueDate", "DueDate") { Width = 70, AllowEdit = false, EditControl = new TzGridDatePicker(), CaptionID = 46504 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("text", "Text") { Width = 115, AllowEdit = false, CaptionID = 46507 }, -1);
			// The amount and open balance columns, in both base and foreign currency, all use the
			// calculator number editor and are right-aligned.
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("totalAmount", "Amount") { Width = 85, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46509 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("balance", "Open") { Width = 73, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46511 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("currencyCode", "Curr.") { Width = 34, AllowEdit = false, CaptionID = 46508 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("totalAmountFC", "AmountFC") { Width = 65, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46510 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("balanceFC", "OpenFC") { Width = 60, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46512 }, -1);
			this.grid_DebtorPartyInvoices.Columns.Add(new TzColumn("exchangeRate", "Exch. Rate") { Width = 40, AllowEdit = false, EditControl = new TzGridNumberEdit { InputType = TzInputType.Number }, CaptionID = 46513 }, -1);
			this.grid_DebtorPartyInvoices.EndUpdate();

			//configuration of invoice list at creditor party
			this.grid_CreditorPartyInvoices.BeginUpdate();
			this.grid_CreditorPartyInvoices.Columns.Clear();
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("invoiceNum", "Invoice#") { EditControl = new TzGridNumberEdit { InputType = TzInputType.Integer }, Width = 50, AllowEdit = false, TextAlign = HorizontalAlignment.Right, CaptionID = 46500 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("freeInvoiceNum", "Free #") { Width = 50, AllowEdit = false, Visible = false, CaptionID = 46515 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("invoiceDate", "Date") { AllowEdit = false, Width = 70, EditControl = new TzGridDatePicker(), CaptionID = 46503 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("dueDate", "DueDate") { Width = 70, AllowEdit = false, EditControl = new TzGridDatePicker(), CaptionID = 46504 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("text", "Text") { Width = 115, AllowEdit = false, CaptionID = 46507 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("totalAmount", "Amount") { Width = 85, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46509 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("balance", "Open") { Width = 73, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46511 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("currencyCode", "Curr.") { Width = 34, AllowEdit = false, CaptionID = 46508 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("totalAmountFC", "AmountFC") { Width = 65, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46510 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("balanceFC", "OpenFC") { Width = 60, AllowEdit = false, TextAlign = HorizontalAlignment.Right, EditControl = new TzGridNumberEdit { InputType = TzInputType.Calculator }, CaptionID = 46512 }, -1);
			this.grid_CreditorPartyInvoices.Columns.Add(new TzColumn("exchangeRate", "Exch. Rate") { Width = 40, AllowEdit = false, EditControl = new TzGridNumberEdit { InputType = TzInputType.Number }, CaptionID = 46513 }, -1);
			this.grid_CreditorPartyInvoices.EndUpdate();

			// Invoice selection and the "all invoices" checkboxes get dedicated handlers, not the
			// group change handlers below.
			this.grid_CreditorPartyInvoices.SelectedIndexChanged +=new RowEventHandler(grid_CreditorPartyInvoices_SelectedIndexChanged);
			this.grid_DebtorPartyInvoices.SelectedIndexChanged +=new RowEventHandler(grid_DebtorPartyInvoices_SelectedIndexChanged);
			this.chb_CreditorAllInvoices.CheckedChanged +=new EventHandler(chb_CreditorAllInvoices_CheckedChanged);
			this.chb_DebtorAllInvoices.CheckedChanged +=new EventHandler(chb_DebtorAllInvoices_CheckedChanged);

		    // The UID box reacts both while typing and when it loses focus.
		    this.tb_PartyUID.TextChanged += new EventHandler(tb_PartyUID_TextChanged);
		    this.tb_PartyUID.LostFocus += new EventHandler(this.tb_PartyUID_LostFocus);
			#region event handler registration / PartyControls
			// Nearly every party input, covering address, contact, numbers and person fields,
			// shares PartyControls_OnChanged. The language combo is the exception and has its own
			// handler.
			ce_PartyCountry.SelectedIndexChanged += new EventHandler(PartyControls_OnChanged);
			ce_PartyLanguage.SelectedIndexChanged += new EventHandler(ce_PartyLanguage_SelectedIndexChanged);
			tb_PartyAddress.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyAddress2.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyAddressBlock.TextChanged += new EventHandler(PartyControls_OnChanged);
			cb_PartyCity.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyEMail.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyFax.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyLine1.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyLine2.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyName.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyRemarks.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyShortName.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyTel.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyWeb.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PartyZIPCode.TextChanged += new EventHandler(PartyControls_OnChanged);
			edit_PartyNum.TextChanged += new EventHandler(PartyControls_OnChanged);
            tb_FreePartyNum.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PEMail.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PFirstName.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PJobTitle.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PLastName.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PMiddleName.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PMobileTel.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PSalutation.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PTel.TextChanged += new EventHandler(PartyControls_OnChanged);
			tb_PTitleSuffix.TextChanged += new EventHandler(PartyControls_OnChanged);
			cb_PTitle.TextChanged += new EventHandler(PartyControls_OnChanged);
			chb_PartyPrivate.CheckedChanged += new EventHandler(PartyControls_OnChanged);
			#endregion
			#region event handler registration / DebtorControls
			// The debtor group also listens to grid_Debtor.DataChanged, so edits in the payment
			// grid count as debtor changes, just as typed fields do.
			ce_DebtorTerms.SelectedIndexChanged += new EventHandler(DebtorControls_OnChanged);
			be_DebtorContraAccount.SelectedItemChanged +=new EventHandler(DebtorControls_OnChanged);		
			tb_DebtorFree.TextChanged += new EventHandler(DebtorControls_OnChanged);
			cmb_ReminderLevel.SelectedIndexChanged +=new EventHandler(DebtorControls_OnChanged);
			tb_DEMail.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DFirstName.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DJobTitle.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DLastName.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DMiddleName.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DMobilTel.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DSalutation.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DTel.TextChanged += new EventHandler(DebtorControls_OnChanged);
			tb_DTitleSuffix.TextChanged += new EventHandler(DebtorControls_OnChanged);
			cb_DTitle.TextChanged += new EventHandler(DebtorControls_OnChanged);
			chb_DebtorNoReminderFee.CheckedChanged +=new EventHandler(DebtorControls_OnChanged);
			chb_DebtorNoReminders.CheckedChanged +=new EventHandler(DebtorControls_OnChanged);
			chb_Debtor.CheckedChanged +=new EventHandler(DebtorControls_OnChanged);
			edit_DebtorCreditLine.TextChanged += new EventHandler(DebtorControls_OnChanged);
			grid_Debtor.DataChanged +=new EventHandler(DebtorControls_OnChanged);
			chb_IsDebtorInactiv.CheckedChanged +=new EventHandler(DebtorControls_OnChanged);
			#endregion
			#region event handler registration / CreditorControls
			// The creditor handlers mirror the debtor ones and also cover the creditor-only VAT
			// number, biller ID, our-customer number and the VAT and payment-run checkboxes.
			ce_CreditorTerms.SelectedIndexChanged += new EventHandler(CreditorControls_OnChanged);
			be_CreditorContraAccount.SelectedItemChanged +=new EventHandler(CreditorControls_OnChanged);
			this.tb_CreditorVATNumber.TextChanged +=new EventHandler(CreditorControls_OnChanged);
			tb_CreditorFree.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CEMail.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CFirstName.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CJobTitle.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CLastName.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CMiddleName.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CMobilTel.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CSalutation.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CTel.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CTitleSuffix.TextChanged += new EventHandler(CreditorControls_OnChanged);
			tb_CreditorOurCustomNum.TextChanged += new EventHandler(CreditorControls_OnChanged);
			cb_CTitle.TextChanged += new EventHandler(CreditorControls_OnChanged);
			chb_Creditor.CheckedChanged +=new EventHandler(CreditorControls_OnChanged);
			edit_CreditorCreditLine.TextChanged += new EventHandler(CreditorControls_OnChanged);
			grid_Creditor.DataChanged +=new EventHandler(CreditorControls_OnChanged);
			chb_IsCreditorInactiv.CheckedChanged +=new EventHandler(CreditorControls_OnChanged);
			this.chb_NoDefaultVAT.CheckedChanged +=new EventHandler(CreditorControls_OnChanged);
			this.chb_NoPaymentRun.CheckedChanged +=new EventHandler(CreditorControls_OnChanged);
			this.tb_CreditorBillerID.TextChanged +=new EventHandler(CreditorControls_OnChanged);
			#endregion

			// BeforeChangeClient and FiscalYearChanged are static events on TzClient, unlike
			// OnDeleteParty below, which is subscribed on the instance.
			if (client != null)
			{
				TzClient.BeforeChangeClient +=new EventHandler(TzClient_BeforeChangeClient);
				TzClient.FiscalYearChanged +=new EventHandler(TzClient_FiscalYearChanged);
			}

			// grid_Creditor receives the form's infoProvider before its LoadConfig. grid_Debtor
			// gets none here.
			this.grid_Debtor.LoadConfig(false);
			this.grid_Creditor.infoProvider = this.infoProvider;
			this.grid_Creditor.LoadConfig(false);
			this.grid_CreditorPartyInvoices.LoadConfig(false);
			this.grid_CreditorPostings.LoadConfig(false);
			this.grid_DebtorPartyInvoices.LoadConfig(false);
			this.grid_DebtorPostings.LoadConfig(false);

			// set MenuItems
			TzMenuItem prodMi = new TzMenuItem("Edit Products");
			// The menu text id is 520113, with "Edit Products" as the fallback text.
			prodMi.TextID = 520113;
			prodMi.Click += new EventHandler(mi_PartyProducts_Click);
			// The separator is inserted at position 0 and the menu item is then also inserted at
			// 0. As a result the item ends up first, the separator second, and the existing
			// dropdown entries follow.
			this.be_CreditorContraAccount.DropDownItems.Insert(0, new ToolStripSeparator());
			this.be_CreditorContraAccount.DropDownItems.Insert(0, prodMi);


			// UpdateCaption runs after the localization handler is attached.
			UpdateCaption();
			// The control-settings component is named here, and tabbing is switched off without
			// letting the user turn it on.
			csc = new TzControlSettingsComponent(this);
			csc.Name = "ControlSettings";
			csc.UseTabing = false;
			csc.AllowUseTabing = false;
			if (client != null)
			{
				// The delete-party notification is subscribed only when a client instance exists.
				client.OnDeleteParty +=new QueryEventHandler(manager_OnDeleteParty);
			}
			// The form, the debtor payment grid and the creditor payment grid each get a help
			// keyword. The two grids share the same payment-method topic.
			this.helpProvider.SetHelpKeyword(this, TzHelpTopic.asitop_info_party_main);
			this.helpProvider.SetHelpKeyword(this.grid_Debtor, TzHelpTopic.asitop_info_party_paymethod);
			this.helpProvider.SetHelpKeyword(this.grid_Creditor, TzHelpTopic.asitop_info_party_paymethod);

			// Choosing a company in the name box raises its own event, which is handled separately
			// from the text change above.
			this.tb_PartyName.SelectedCompanyChanged += tb_PartyName_SelectedCompanyChanged;
			
			//hide
			this.line_PartyAddressBlock.Visible = false;
			// Row 3 is collapsed to an absolute height of 0 so that the hidden separator leaves no
			// gap.
			this.tlp_PartyContact.RowStyles[3].SizeType = SizeType.Absolute;
			this.tlp_PartyContact.RowStyles[3].Height = 0;
			// The address block box stays wired to PartyControls_OnChanged but is hidden, and row
			// 4 is collapsed to height 0 in the same way as row 3.
			this.tb_PartyAddressBlock.Visible = false;
			this.tlp_PartyContact.RowStyles[4].SizeType = SizeType.Absolute;
			this.tlp_PartyContact.RowStyles[4].Height = 0;

			// The UID box accepts alphanumeric input of at most 9 characters.
			this.tb_PartyUID.InputType = TzInputType.AlphaNum;
			this.tb_PartyUID.MaxLength = 9;

            // Both payment-terms dropdowns open 240 pixels wide, independent of the combo width.
            this.ce_DebtorTerms.DropDownWidth = 240;
            this.ce_CreditorTerms.DropDownWidth = 240;

            // Form configuration is loaded last, after every control and grid above has been set
            // up.
            this.LoadConfig();
		}
		
		#endregion
	}
}
