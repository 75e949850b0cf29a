/*
 * Drives the party edit dialog across its party, debtor, creditor and two statistics tabs.
 * Selecting a tab refreshes its header info, and deselecting one auto-applies pending edits,
 * blocking the switch if that fails. After a switch, prefilled entries in the shared `values`
 * dictionary (QR bill, person role, biller ID, party data) are applied to the matching tab and
 * removed once they succeed. The lock objects (`m_LockCheckbox`, `m_LockPartyControls`,
 * `m_LockDebtorControls`, `m_LockZIP`, `m_LockTabControl`) stop change handlers from reacting to
 * programmatic updates. The `editing` flag tracks unsaved changes for the cancel and tab-switch
 * logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using TordaVo.Parsers.QrBillData;
using PelvaTor.Classes;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzFormParty : TzFormModify
	{
		/// <summary>
		/// Runs from `tab_Control_Selecting` for the page about to be shown. Existing records pass
		/// their uid and update date to the base header, and new ones get a blank header. The
		/// statistics tabs load figures only when the party is a debtor or creditor.
		/// </summary>
		private void FillInfo(TabPage page)
		{
			LoadControlSettings();
			helpProvider.SetShowHelp(this, false);
			if (page == tab_Party)
			{
				if (m_PartyInfo.IsNew)
				{
					base.FillModifyInfo();
				}
				else
				{
					base.FillModifyInfo(m_PartyInfo[TzPartyFrnFilter.pn_Uid].StringValue, m_PartyInfo[TzPartyFilter.date_Update].DateTimeValue);
				}
				helpProvider.SetHelpKeyword(tab_Control, TzHelpTopic.PARTY_PARTYDATA);
			}
			else if (page == tab_Debtor)
			{
				if (m_DebtorInfo.IsNew)
				{
					base.FillModifyInfo();
				}
				else
				{
					base.FillModifyInfo(m_DebtorInfo[TzDebtorFrnFilter.pn_Uid].StringValue, m_DebtorInfo[TzDebtorFilter.date_Update].DateTimeValue);
				}
				// Printing needs at least one report entry and a saved debtor; an ID of -1 means
				// the debtor has not been stored yet.
				btn_PrintDebtor.Enabled = btn_PrintDebtor.Items.Count > 0 && m_DebtorInfo.ID != -1;
				helpProvider.SetHelpKeyword(tab_Control, TzHelpTopic.PARTY_DEBTOR);
			}
			else if (page == tab_Creditor)
			{
				if (m_CreditorInfo.IsNew)
				{
					base.FillModifyInfo();
				}
				else
				{
					base.FillModifyInfo(m_CreditorInfo[TzCreditorFrnFilter.pn_Uid].StringValue, m_CreditorInfo[TzCreditorFilter.date_Update].DateTimeValue);
				}
				btn_PrintCreditor.Enabled = btn_PrintCreditor.Items.Count > 0 && m_CreditorInfo.ID != -1;
				helpProvider.SetHelpKeyword(tab_Control, TzHelpTopic.PARTY_CREDITOR);
			}
			else if (page == tab_DebtorDetails)
			{
				base.FillModifyInfo();
				if (HaveDebtor)
				{
					GetStatistics(true);
				}
				helpProvider.SetHelpKeyword(tab_Control, TzHelpTopic.PARTY_STATISTICS);
			}
			else if (page == tab_CreditorDetails)
			{
				base.FillModifyInfo();
				if (HaveCreditor)
				{
					GetStatistics(false);
				}
				helpProvider.SetHelpKeyword(tab_Control, TzHelpTopic.PARTY_STATISTICS);
			}
			else
			{
				base.FillModifyInfo();
			}
		}

		/// <summary>
		/// Asks for confirmation only when an existing party's number is changed to a positive
		/// value. For example, with 100 stored and 105 typed, answering No restores 100 and returns
		/// false. New parties, and values of zero or below, are written straight into `m_PartyInfo`
		/// without a prompt.
		/// </summary>
		private bool CheckPartyNum()
		{
			int intValue = edit_PartyNum.IntValue;
			if (!m_PartyInfo.IsNew && intValue > 0 && intValue != m_PartyInfo[TzPartyFilter.in_PartyNum].IntValue && MessageBox.Show(this, TzLocalization.CreateToolTipText(27534, "Do you really want to change party number?"), TzLocalization.CreateText(27534, "Party number has been changed"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				edit_PartyNum.IntValue = m_PartyInfo[TzPartyFilter.in_PartyNum].IntValue;
				return false;
			}
			m_PartyInfo[TzPartyFilter.in_PartyNum].Value = intValue;
			return true;
		}

		/// <summary>
		/// The party name is applied and removed from `values` at once, with an info marker saying
		/// whether it was inserted into an empty field or replaced a different text. The QR bill
		/// and role stay in `values` for the tab-level processing. The role defaults to Creditor
		/// when absent.
		/// </summary>
		private void ProcessValues()
		{
			string partyName = values.ContainsKey(PartyValue.partyName) ? ((string)values[PartyValue.partyName]) : null;
			if (partyName != null)
			{
				if (string.IsNullOrEmpty(tb_PartyName.Text))
				{
					infoProvider.SetError(tb_PartyName, TzLocalization.Localize("ID_PARTY_INSERTED_AUTOMATICALLY"));
				}
				else if (tb_PartyName.Text != partyName)
				{
					infoProvider.SetError(tb_PartyName, TzLocalization.Localize("ID_PARTY_CHANGED_AUTOMATICALLY"));
				}
				tb_PartyName.Text = partyName;
				values.Remove(PartyValue.partyName);
			}
			QrBill qrBill = (values.ContainsKey(PartyValue.qrBill) ? ((QrBill)values[PartyValue.qrBill]) : null);
			TzPersonRole tzPersonRole = (values.ContainsKey(PartyValue.personRole) ? ((TzPersonRole)values[PartyValue.personRole]) : TzPersonRole.Creditor);
			if (m_IsNewParty)
			{
				if (qrBill != null)
				{
					// The address is copied only when the name field is empty and the side of the
					// bill chosen by the role carries an address.
					if (string.IsNullOrEmpty(tb_PartyName.Text))
					{
						Address address = ((tzPersonRole == TzPersonRole.Creditor) ? qrBill.Creditor?.Address : qrBill.UltimateDebtor?.Address);
						if (address != null)
						{
							tb_PartyName.Text = (tb_PartyShortName.Text = ((tzPersonRole == TzPersonRole.Creditor) ? qrBill.Creditor?.Name : qrBill.UltimateDebtor?.Name));
							tb_PartyCountry.Text = address.Country;
							tb_PartyZIPCode.Text = address.PostalCode;
							cb_PartyCity.Text = address.City;
							// Example: with AddressLine1 empty, Street "Main" and HouseNumber "5"
							// give "Main 5".
							tb_PartyAddress.Text = (string.IsNullOrEmpty(address.AddressLine1) ? (address.Street + " " + address.HouseNumber) : address.AddressLine1);
							tb_PartyAddress2.Text = address.AddressLine2;
						}
					}
					// The VAT number is taken from the bill only for the creditor role.
					// `ProcessUID` runs either way and does a company lookup only if the field
					// then holds a valid UID.
					if (string.IsNullOrEmpty(tb_PartyUID.Text))
					{
						if (tzPersonRole == TzPersonRole.Creditor)
						{
							tb_PartyUID.Text = qrBill.BillingInformation?.VatNumber;
						}
						ProcessUID();
					}
				}
			}
			else
			{
				// For an existing party, moving to the tab that matches the role raises
				// `SelectedIndexChanged`, which applies the pending values for that tab.
				string billerID = (values.ContainsKey(PartyValue.creditorBillerID) ? ((string)values[PartyValue.creditorBillerID]) : null);
				if (qrBill != null || !string.IsNullOrEmpty(billerID) || (PartyAction & PartyAction.FocusCreditorContraAccount) != 0)
				{
					if (tzPersonRole == TzPersonRole.Creditor && tab_Control.SelectedTab != tab_Creditor)
					{
						tab_Control.SelectedTab = tab_Creditor;
					}
					if (tzPersonRole == TzPersonRole.Debitor && tab_Control.SelectedTab != tab_Debtor)
					{
						tab_Control.SelectedTab = tab_Debtor;
					}
				}
			}
		}

		/// <summary>
		/// The checkbox is set under `m_LockCheckbox`, so `chb_Debtor_CheckedChanged` still shows
		/// the panel but skips adding a row and moving focus. It returns false when a QR bill is
		/// present but there is no payment-method table, or the grid rejects the bill; the caller
		/// then leaves the values pending.
		/// </summary>
		private bool ProcessDebtorValues()
		{
			if (!chb_Debtor.Checked)
			{
				m_LockCheckbox.Lock();
				chb_Debtor.Checked = true;
				m_LockCheckbox.Unlock();
			}
			if (values.TryGetValue(PartyValue.qrBill, out var value))
			{
				QrBill qrBill = value as QrBill;
				if (qrBill != null && (TablePaymethods == null || !grid_Debtor.SetQrBill(qrBill, TablePaymethods)))
				{
					return false;
				}
			}
			if ((PartyAction & PartyAction.FocusDebtorContraAccount) != 0)
			{
				be_DebtorContraAccount.Focus();
				be_DebtorContraAccount.ShowEditForm();
			}
			return true;
		}

		/// <summary>
		/// Same pattern as `ProcessDebtorValues`, plus filling the VAT number and the biller ID.
		/// Any false return leaves the pending values in place, so the tab switch away is later
		/// cancelled.
		/// </summary>
		private bool ProcessCreditorValues()
		{
			if (!chb_Creditor.Checked)
			{
				m_LockCheckbox.Lock();
				chb_Creditor.Checked = true;
				m_LockCheckbox.Unlock();
			}
			if (values.TryGetValue(PartyValue.qrBill, out var value))
			{
				QrBill qrBill = value as QrBill;
				if (qrBill != null)
				{
					// The VAT field is filled only when empty. A valid UID is formatted through
					// `GenerateVATNumber`; anything else is copied unchanged.
					if (qrBill.BillingInformation != null && string.IsNullOrEmpty(tb_CreditorVATNumber.Text))
					{
						string text = qrBill.BillingInformation?.VatNumber;
						if (!string.IsNullOrEmpty(text) && PartyHelper.IsValidUID(text))
						{
							CompanySettings companySettings = new CompanySettings
							{
								UID = text
							};
							tb_CreditorVATNumber.Text = CompanySettingsHelper.GenerateVATNumber(companySettings);
						}
						else
						{
							tb_CreditorVATNumber.Text = qrBill.BillingInformation.VatNumber;
						}
					}
					if (TablePaymethods == null || !grid_Creditor.SetQrBill(qrBill, TablePaymethods))
					{
						return false;
					}
				}
			}
			// A non-empty biller ID always overwrites the field, with an info marker for inserted
			// versus replaced. An e-invoice payment method is created only when party data
			// accompanies that biller ID.
			if (values.TryGetValue(PartyValue.creditorBillerID, out var billerIDValue))
			{
				string billerID = billerIDValue as string;
				if (!string.IsNullOrEmpty(billerID))
				{
					if (string.IsNullOrEmpty(tb_CreditorBillerID.Text))
					{
						infoProvider.SetError(tb_CreditorBillerID, TzLocalization.CreateText(27540, "BillerID inserted automatically"));
					}
					else if (tb_CreditorBillerID.Text != billerID)
					{
						infoProvider.SetError(tb_CreditorBillerID, TzLocalization.CreateText(27541, "BillerID replaced automatically"));
					}
					tb_CreditorBillerID.Text = billerID;
					if (values.TryGetValue(PartyValue.partyData, out var partyDataValue))
					{
						PartyData partyData = partyDataValue as PartyData;
						if (partyData != null && !grid_Creditor.CreateEInvoicePaymethod(partyData))
						{
							return false;
						}
					}
				}
			}
			// Reached only when every earlier step succeeded, since each failure returns before
			// this point.
			if ((PartyAction & PartyAction.FocusCreditorContraAccount) != 0)
			{
				be_CreditorContraAccount.Focus();
				be_CreditorContraAccount.ShowEditForm();
			}
			return true;
		}

		/// <summary>
		/// Runs as async void, so callers continue before the lookup finishes and cannot observe
		/// its failures. In WinForms the code after the await resumes on the UI thread, where it
		/// overwrites the party name and fills the company fields. The lookup runs only for a valid
		/// UID while the service reports it is available.
		/// </summary>
		private async void ProcessUID()
		{
			string uid = tb_PartyUID.Text;
			if (!string.IsNullOrEmpty(uid) && PartyHelper.IsValidUID(uid) && MelroVikManager.IsAvailable)
			{
				CompanySettings companySettings = await MelroVikManager.GetCompanyByUid(uid, false, default(CancellationToken), this);
				if (companySettings != null)
				{
					tb_PartyName.Text = companySettings.Name;
					FillByCompany(null, companySettings);
				}
			}
		}

		private void loc_Caption_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			UpdateCaption();
		}

		/// <summary>
		/// Ignored while the tab lock is held, while the form is hidden, or for actions other than
		/// deselecting. For the current tab, `cmdResult` is preset to OK and the Apply click
		/// handler may change it. The switch is cancelled when applying fails or prefilled values
		/// are still unconsumed. With nothing to apply but unsaved edits pending, the user is told
		/// to fill mandatory fields.
		/// </summary>
		private void tab_Control_Deselecting(object sender, TabControlCancelEventArgs args)
		{
			if (m_LockTabControl.Locked || !base.Visible || args.TabPage == null || args.Action != TabControlAction.Deselecting)
			{
				return;
			}
			SaveControlSettings();
			bool applyEnabled = false;
			bool cancelEnabled = false;
			if (tab_Control.SelectedTab == tab_Party)
			{
				applyEnabled = btn_PartyApply.Enabled;
				cancelEnabled = btn_PartyCancel.Enabled;
				if (applyEnabled)
				{
					cmdResult = TzCommandError.OK;
					btn_PartyApply.PerformClick();
				}
			}
			else if (tab_Control.SelectedTab == tab_Debtor)
			{
				applyEnabled = btn_DebtorApply.Enabled;
				cancelEnabled = btn_DebtorCancel.Enabled;
				// An unchecked debtor tab no longer counts as being edited.
				editing &= chb_Debtor.Checked;
				if (applyEnabled)
				{
					cmdResult = TzCommandError.OK;
					btn_DebtorApply.PerformClick();
				}
			}
			else if (tab_Control.SelectedTab == tab_Creditor)
			{
				applyEnabled = btn_CreditorApply.Enabled;
				cancelEnabled = btn_CreditorCancel.Enabled;
				editing &= chb_Creditor.Checked;
				if (applyEnabled)
				{
					cmdResult = TzCommandError.OK;
					btn_CreditorApply.PerformClick();
				}
			}
			if (applyEnabled)
			{
				// Pending entries in `values` keep the user on the tab until they have been
				// applied.
				if (cmdResult != TzCommandError.OK || values.Count > 0)
				{
					args.Cancel = true;
				}
			}
			else if (cancelEnabled && editing)
			{
				MessageBox.Show(this, TzLocalization.CreateToolTipText(27530, "You should enter mandatory field(s)"), TzLocalization.CreateText(27530, "Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				args.Cancel = true;
			}
		}

		/// <summary>
		/// Fills the page before it is shown, so header info and statistics are current.
		/// </summary>
		private void tab_Control_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.Action == TabControlAction.Selecting)
			{
				FillInfo(e.TabPage);
			}
		}

		private void tab_Control_SelectedIndexChanged(object sender, EventArgs e)
		{
			csc.ResetFocus();
			// When the role in `values` matches the new tab, the pending values are processed and
			// their keys removed only on success; otherwise the tab's grid is validated and its
			// errors are shown.
			ExecuteAction(delegate
			{
				if (tab_Control.SelectedTab == tab_Debtor)
				{
					if (values.ContainsKey(PartyValue.personRole) && (TzPersonRole)values[PartyValue.personRole] == TzPersonRole.Debitor)
					{
						if (ProcessDebtorValues() && values.ContainsKey(PartyValue.personRole))
						{
							values.Remove(PartyValue.personRole);
							values.Remove(PartyValue.qrBill);
						}
					}
					else if (!grid_Debtor.Check())
					{
						grid_Debtor.ShowErrorMessage(this, 27039, "Transaction Methods");
					}
				}
				else if (tab_Control.SelectedTab == tab_Creditor)
				{
					if (values.ContainsKey(PartyValue.personRole) && (TzPersonRole)values[PartyValue.personRole] == TzPersonRole.Creditor)
					{
						if (ProcessCreditorValues() && values.ContainsKey(PartyValue.personRole))
						{
							values.Remove(PartyValue.personRole);
							values.Remove(PartyValue.qrBill);
							values.Remove(PartyValue.creditorBillerID);
							values.Remove(PartyValue.partyData);
						}
					}
					else if (!grid_Creditor.Check())
					{
						grid_Creditor.ShowErrorMessage(this, 27276, "Transaction Methods");
					}
				}
			});
		}

		private void tbtn_NewParty_OnClick(object sender, EventArgs e)
		{
			NewParty();
		}

		/// <summary>
		/// Reads the report id, type and properties flag from the clicked item's tag. It passes a
		/// one-row ReportSettings table holding the party ID, with `isTyped` defaulting to true.
		/// </summary>
		private void btn_Print_ItemClicked(ToolStripItem item)
		{
			TzInfo tzInfo = (TzInfo)(item.Tag as TzReportInfo);
			Guid guidValue = tzInfo["reportID"].GuidValue;
			TzReportType intValue = (TzReportType)tzInfo["reportType"].IntValue;
			bool booleanValue = tzInfo["isShowProperties"].BooleanValue;
			DataTable dataTable = new DataTable("ReportSettings");
			dataTable.Columns.Add("partyFID", typeof(int));
			dataTable.Columns.Add("isTyped", typeof(bool)).DefaultValue = true;
			DataRow dataRow = dataTable.NewRow();
			dataRow["partyFID"] = m_PartyInfo.ID;
			dataTable.Rows.Add(dataRow);
			TzClient.ReportManager.PrintReport(guidValue, -1, null, null, false, dataTable, null, false, booleanValue, intValue, TzReportPrintFromSource.PartyForm);
		}

		/// <summary>
		/// Reloads the debtor invoice list; false in the creditor handler selects the creditor
		/// list.
		/// </summary>
		private void chb_DebtorAllInvoices_CheckedChanged(object sender, EventArgs e)
		{
			GetInvoices(true);
		}

		private void chb_CreditorAllInvoices_CheckedChanged(object sender, EventArgs e)
		{
			GetInvoices(false);
		}

		/// <summary>
		/// Loads the postings of the selected invoice by its `invoiceID`; a cleared selection
		/// leaves the postings as they were.
		/// </summary>
		private void grid_DebtorPartyInvoices_SelectedIndexChanged(TzRow row)
		{
			if (grid_DebtorPartyInvoices.SelectedRow != null)
			{
				Guid guidValue = (grid_DebtorPartyInvoices.SelectedRow.Tag as TzInvoiceDataRow)["invoiceID"].GuidValue;
				grid_DebtorPostings.GetPostings(guidValue);
			}
		}

		private void grid_CreditorPartyInvoices_SelectedIndexChanged(TzRow row)
		{
			if (grid_CreditorPartyInvoices.SelectedRow != null)
			{
				Guid guidValue = (grid_CreditorPartyInvoices.SelectedRow.Tag as TzInvoiceDataRow)["invoiceID"].GuidValue;
				grid_CreditorPostings.GetPostings(guidValue);
			}
		}

		/// <summary>
		/// The result is not used here; a declined change has already been reverted inside
		/// `CheckPartyNum`.
		/// </summary>
		private void edit_PartyNum_Leave(object sender, EventArgs e)
		{
			CheckPartyNum();
		}

		/// <summary>
		/// Mirrors the trimmed country code into the text box, or clears it when nothing is
		/// selected.
		/// </summary>
		private void ce_PartyCountry_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (ce_PartyCountry.SelectedIndex != -1)
			{
				TzCountryDataRow tzCountryDataRow = ce_PartyCountry.SelectedItem as TzCountryDataRow;
				tb_PartyCountry.Text = tzCountryDataRow[TzCountryFilter.ts_Code].StringTrimValue;
			}
			else
			{
				tb_PartyCountry.Text = "";
			}
		}

		/// <summary>
		/// The comparison uses the language field case-insensitively, while the text box shows the
		/// code field. EN, DE and FR select their title lists, and any other language or no
		/// selection falls back to `Titles.Default`. The sorted list refills all three title combo
		/// boxes, and the party is then marked as changed.
		/// </summary>
		private void ce_PartyLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			List<string> list = new List<string>();
			if (ce_PartyLanguage.SelectedIndex != -1)
			{
				TzLanguageDataRow tzLanguageDataRow = ce_PartyLanguage.SelectedItem as TzLanguageDataRow;
				tb_PartyLanguage.Text = tzLanguageDataRow[TzLanguageFilter.ts_Code].StringTrimValue;
				if (TzIxtaVikHelper.EqualNoCase(tzLanguageDataRow[TzLanguageFilter.ts_Language].StringTrimValue, "EN"))
				{
					list.AddRange(Titles.English);
				}
				else if (TzIxtaVikHelper.EqualNoCase(tzLanguageDataRow[TzLanguageFilter.ts_Language].StringTrimValue, "DE"))
				{
					list.AddRange(Titles.German);
				}
				else if (TzIxtaVikHelper.EqualNoCase(tzLanguageDataRow[TzLanguageFilter.ts_Language].StringTrimValue, "FR"))
				{
					list.AddRange(Titles.French);
				}
			}
			else
			{
				tb_PartyLanguage.Text = "";
			}
			if (list.Count == 0)
			{
				list.AddRange(Titles.Default);
			}
			list.Sort();
			string[] array = list.ToArray();
			cb_PTitle.Items.Clear();
			cb_DTitle.Items.Clear();
			cb_CTitle.Items.Clear();
			cb_PTitle.Items.AddRange(array);
			cb_DTitle.Items.AddRange(array);
			cb_CTitle.Items.AddRange(array);
			PartyControls_OnChanged(sender, e);
		}

		/// <summary>
		/// Without settings, the company is looked up by its UID; otherwise the settings supplied
		/// with the selection are used directly.
		/// </summary>
		private void tb_PartyName_SelectedCompanyChanged(CompanyDescription company, CompanySettings companySettings)
		{
			if (companySettings == null)
			{
				FillByCompany(company.Uid);
			}
			else
			{
				FillByCompany(null, companySettings);
			}
		}

		private void tb_PartyName_TextChanged(object sender, EventArgs e)
		{
			CheckParty();
		}

		/// <summary>
		/// No lookup starts when focus moves to Save, Apply or Cancel, so the async fill cannot
		/// change fields during that action.
		/// </summary>
		private void tb_PartyUID_LostFocus(object sender, EventArgs e)
		{
			if (!btn_PartySave.Focused && !btn_PartyApply.Focused && !btn_PartyCancel.Focused)
			{
				ProcessUID();
			}
		}

		/// <summary>
		/// The error provider is created on first need and kept in the text box's Tag. It is
		/// cleared for an empty or valid UID, and the error is shown on the label rather than the
		/// box.
		/// </summary>
		private void tb_PartyUID_TextChanged(object sender, EventArgs e)
		{
			PartyControls_OnChanged(sender, e);
			ErrorProvider errorProvider = null;
			if (tb_PartyUID.Tag != null)
			{
				errorProvider = (ErrorProvider)tb_PartyUID.Tag;
			}
			string text = tb_PartyUID.Text;
			if (string.IsNullOrEmpty(text) || PartyHelper.IsValidUID(text))
			{
				errorProvider?.SetError(lbl_PartyUID, null);
				return;
			}
			if (errorProvider == null)
			{
				errorProvider = new ErrorProvider();
			}
			tb_PartyUID.Tag = errorProvider;
			errorProvider.SetError(lbl_PartyUID, TzLocalization.Localize("ID_INVALID_UID"));
		}

		/// <summary>
		/// Skipped without a selected country, under `m_LockZIP`, or when the text equals the
		/// stored ZIP. The stored value is compared untrimmed, so " 8000" against a stored "8000"
		/// queries again.
		/// </summary>
		private void tb_PartyZIPCode_Leave(object sender, EventArgs e)
		{
			if (ce_PartyCountry.SelectedItem == null || m_LockZIP.Locked || m_PartyInfo[TzPartyFilter.ts_Zip].StringValue == tb_PartyZIPCode.Text)
			{
				return;
			}
			string countryCode = (ce_PartyCountry.SelectedItem as TzCountryDataRow)[TzCountryFilter.ts_CountryCode].StringTrimValue;
			string zip = tb_PartyZIPCode.Text.Trim();
			using (TzQuery tzQuery = new TzQuery(this, TzCommand.Get_PartyCities_ByZip))
			{
				DataTable dataTable = tzQuery.DS.Tables.Add("City");
				dataTable.Columns.Add("country", typeof(string));
				dataTable.Columns.Add("zip", typeof(string));
				DataRow dataRow = dataTable.NewRow();
				dataRow["country"] = countryCode;
				dataRow["zip"] = zip;
				dataTable.Rows.Add(dataRow);
				using (TzQuery answer = ((TzBaseClientManager)client).ProcessQuery(tzQuery))
				{
					// On a failed query the ZIP is not stored and the city is left as it was.
					if (answer.Result != TzCommandError.OK)
					{
						return;
					}
					string city = cb_PartyCity.Text;
					DataTable cities = answer.DS.Tables["City"];
					// Storing the trimmed ZIP means leaving the field again unchanged does not
					// repeat the query.
					m_PartyInfo[TzPartyFilter.ts_Zip].Value = zip;
					// One match sets the city directly. Zero matches clear the list but keep the
					// typed city. Several matches fill the list, select the first and open the
					// dropdown for the user to choose.
					switch (cities.Rows.Count)
					{
					case 1:
						cb_PartyCity.Text = Convert.ToString(cities.Rows[0]["city"]).Trim();
						break;
					case 0:
						cb_PartyCity.Items.Clear();
						cb_PartyCity.Text = city;
						break;
					default:
					{
						cb_PartyCity.Items.Clear();
						foreach (DataRow row in cities.Rows)
						{
							city = Convert.ToString(row["city"]).Trim();
							cb_PartyCity.Items.Add(city);
						}
						cb_PartyCity.SelectedIndex = 0;
						cb_PartyCity.Focus();
						cb_PartyCity.DroppedDown = true;
						break;
					}
					}
				}
			}
		}

		/// <summary>
		/// DialogResult None keeps the form open through the save. Apply leaves it open afterwards
		/// (`m_AutoClose` false), while Save sets `m_AutoClose` true.
		/// </summary>
		private void btn_PartyApply_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.None;
			m_AutoClose = false;
			SaveParty();
		}

		private void btn_PartySave_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.None;
			m_AutoClose = true;
			SaveParty();
		}

		/// <summary>
		/// Closes directly when nothing was edited; otherwise `IsDiscardData(true)` takes over.
		/// </summary>
		private void btn_PartyCancel_Click(object sender, EventArgs e)
		{
			if (!editing)
			{
				base.DialogResult = DialogResult.Cancel;
				Close();
			}
			else
			{
				IsDiscardData(true);
			}
		}

		/// <summary>
		/// Ignored while `m_LockPartyControls` is held. Otherwise it revalidates, marks the form as
		/// edited and enables Cancel.
		/// </summary>
		private void PartyControls_OnChanged(object sender, EventArgs e)
		{
			if (m_LockPartyControls.Unlocked)
			{
				CheckParty();
				editing = true;
				btn_PartyCancel.Enabled = true;
			}
		}

		private void btn_PartyNew_Click(object sender, EventArgs e)
		{
			bool flag = true;
			// When `IsDiscardData(false)` returns false, the party is saved and no new party is
			// started by this click.
			if (btn_PartySave.Enabled && !IsDiscardData(false))
			{
				flag = false;
				SaveParty();
			}
			if (flag)
			{
				NewParty();
			}
		}

		private void be_DebtorContraAccount_SelectedItemChanged(object sender, EventArgs e)
		{
			TzDataRow tzDataRow = null;
			// With no selection, a blank Account row clears the name and balance. The balance uses
			// the CT line when the account is restricted to CT, and the BOOK line otherwise.
			tzDataRow = ((be_DebtorContraAccount.SelectedItem == null) ? new TzDataRow(TzTable.Account) : be_DebtorContraAccount.SelectedItem);
			tb_DebtorAccountName.Text = tzDataRow[TzAccountFrnFilter.ts_Name].StringTrimValue;
			de_DebtorAccountBalance.Text = TzFormat.ConvertCurrencyToString(tzDataRow[TzAccountFrnFilter.bo_RestrictedToCT].BooleanValue ? tzDataRow[TzAccountFrnFilter.de_DebLineCT].DecimalValue : tzDataRow[TzAccountFrnFilter.de_DebLineBOOK].DecimalValue);
		}

		/// <summary>
		/// Checked saves the debtor, and unchecked deletes it only if the party is stored as a
		/// debtor. With nothing to do, `cmdResult` is reset to OK so tab deselection is not
		/// blocked.
		/// </summary>
		private void btn_DebtorApply_Click(object sender, EventArgs e)
		{
			m_AutoClose = false;
			if (chb_Debtor.Checked)
			{
				SaveDebtor();
			}
			else if (m_PartyInfo[TzPartyFrnFilter.bo_IsDebitor].BooleanValue)
			{
				DeleteDebtor(m_PartyInfo.ID);
			}
			else
			{
				if (cmdResult != 0)
				{
					cmdResult = TzCommandError.OK;
				}
			}
		}

		/// <summary>
		/// Unlike Apply, Save always deletes when the box is unchecked, even if the party was never
		/// stored as a debtor.
		/// </summary>
		private void btn_DebtorSave_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.None;
			m_AutoClose = true;
			if (chb_Debtor.Checked)
			{
				SaveDebtor();
			}
			else
			{
				DeleteDebtor(m_PartyInfo.ID);
			}
		}

		private void btn_DebtorCancel_Click(object sender, EventArgs e)
		{
			if (!editing)
			{
				base.DialogResult = DialogResult.Cancel;
				Close();
			}
			else
			{
				IsDiscardData(true);
			}
		}

		private void chb_Debtor_CheckedChanged(object sender, EventArgs e)
		{
			// Panel visibility always follows the checkbox, even under the lock.
			panel_DebtorControls.Visible = chb_Debtor.Checked;
			if (!m_LockCheckbox.Locked)
			{
				// A new debtor with an empty grid gets one row added, and `AutoCreated` is then
				// set to false.
				if (chb_Debtor.Checked && m_IsNewDebtor && ((CollectionBase)grid_Debtor.Rows).Count == 0)
				{
					grid_Debtor.RaiseNewRow();
					grid_Debtor.AutoCreated = false;
				}
				if (panel_DebtorControls.Visible)
				{
					edit_DebtorCreditLine.Focus();
				}
			}
		}

		/// <summary>
		/// Unchecking a new debtor disables Apply and Save and clears `editing`, since nothing is
		/// left to store. Other changes revalidate, mark the form as edited and enable Cancel.
		/// </summary>
		private void DebtorControls_OnChanged(object sender, EventArgs e)
		{
			if (m_LockDebtorControls.Unlocked)
			{
				if (sender == chb_Debtor && !chb_Debtor.Checked && m_IsNewDebtor)
				{
					btn_DebtorApply.Enabled = false;
					btn_DebtorSave.Enabled = false;
					editing = false;
					return;
				}
				CheckDebtor();
				editing = true;
				btn_DebtorCancel.Enabled = true;
			}
		}
	}
}
