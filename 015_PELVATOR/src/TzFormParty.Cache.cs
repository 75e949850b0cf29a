/*
 * Holds a disposable cache for the party form's dataset and filter, and fills the party form's
 * fields from a company record. SetCompanyUid takes either a UID or a settings object and loads
 * the settings by UID when only the UID is given. It then copies name, remarks, VAT and address
 * data into the text boxes. Finally it checks whether another party already carries that numeric
 * UID and offers to open it.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using PelvaTor.Classes;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor {
  public partial class TzFormParty : TzFormModify {
    /// <summary>
    /// Clear disposes and drops the dataset, sets isNeedData back to true and empties the filter;
    /// Dispose only calls Clear, so the object can still be used afterwards.
    /// </summary>
    public class Cache: IDisposable {
      public System.Data.DataSet DS;

      public void Clear() {
        if (DS != null) {
          DS.Dispose();
          DS = null;
        } // if
        isNeedData  = true;
        tableFilter = TzFilter.EmptyFilter;
      }

      public void Dispose() {
        Clear();
      } // Dispose

      public TzFilter tableFilter = TzFilter.EmptyFilter;
      public bool     isNeedData = true;
    } // Cache

    /// <summary>
    /// Being async void, callers cannot await it, and exceptions thrown after the first await are
    /// not returned to the caller.
    /// </summary>
    public async void SetCompanyUid(string companyUid, PelvaTor.Classes.CompanySettings companySettings) {
      if (companyUid == null && companySettings == null)
        throw new ArgumentNullException($"{nameof(companyUid)} and {nameof(companySettings)} are null");

      if (companySettings == null) {
        companySettings = await PelvaTor.Classes.MelroVikManager.GetCompanyByUid(
            companyUid, true, CancellationToken.None, this);

        // Nothing was found for the UID, so the form is left unchanged.
        if (companySettings == null)
          return;

        // In both branches the UID shown comes from the settings object, not from the argument.
        companyUid = companySettings.UID;
      } // if
      else
        companyUid = companySettings.UID;

      tb_PartyUID.Text          = companyUid;
      // Each ?? keeps the box's current text when any link in the chain is null.
      tb_PTitleSuffix.Text      = companySettings?.Address?.AddressMailInfo?.Person?.Type.ToString() ?? tb_PTitleSuffix.Text;
      tb_PJobTitle.Text         = companySettings?.Address?.AddressMailInfo?.Title ?? tb_PJobTitle.Text;
      tb_PFirstName.Text        = companySettings?.Address?.AddressMailInfo?.FirstName ?? tb_PFirstName.Text;
      tb_PLastName.Text         = companySettings?.Address?.AddressMailInfo?.LastName ?? tb_PLastName.Text;
      tb_PartyShortName.Text    = companySettings?.Address?.AddressMailInfo?.OrganisationName ?? tb_PartyShortName.Text;
      // Unlike the lines above, there is no fallback here, so a null Purpose clears the remarks
      // box.
      tb_PartyRemarks.Text      = companySettings?.Purpose;
      tb_CreditorVATNumber.Text = CompanySettingsHelper.GenerateVATNumber(companySettings);

      // A non-empty AddressLine1 fills only the address box; otherwise the structured country,
      // city, ZIP and street fields are used.
      if (!string.IsNullOrEmpty(companySettings?.Address?.AddressInformation?.AddressLine1))
        tb_PartyAddress.Text = companySettings?.Address?.AddressInformation?.AddressLine1;
      else {
        tb_PartyCountry.Text = companySettings?.Address?.AddressInformation?.Country;
        if (string.IsNullOrEmpty(tb_PartyCountry.Text)) {
          // If the settings give no country, the value falls back to column 3 of the row selected
          // in ce_PartyCountry, when such a row exists.
          TzCountryDataRow countryRow = ce_PartyCountry.SelectedItem as TzCountryDataRow;
          if (countryRow != null)
            tb_PartyCountry.Text = (string)countryRow[3];
        } // if

        cb_PartyCity.Text    = companySettings?.Address?.AddressInformation?.Town;
        tb_PartyZIPCode.Text = companySettings?.Address?.AddressInformation?.ZipCode;
        // Null parts join as empty strings, so a missing street and house number still produce "
        // ".
        tb_PartyAddress.Text =
            companySettings?.Address?.AddressInformation?.Street + " " + companySettings?.Address?.AddressInformation?.HouseNumber;
      } // if-else

      // A prompt appears only when the UID parses to a positive int, the lookup succeeds, and the
      // party found differs from the current one. For example, UID "123" found on party 45 while
      // m_PartyInfo.ID is 45 gives no prompt.
      if (int.TryParse(companyUid, out int uid) && uid > 0 && client.FindPartyByUID(uid, out Party party) == TzCommandError.None && party.ID > 0 &&
          party.ID != m_PartyInfo.ID) {
        var msg = string.Format(TzLocalization.Localize("ID_PARTY_UID_EXISTS_DO_OPEN"), party, uid);

        if (MessageBox.Show(this, msg, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
          // Loads the existing party into this form in place of the current one, then returns
          // focus to the UID box.
          await GetPartyAsync(party.ID);
          tb_PartyUID.Focus();
        } // if
      } // if
    } // SetCompanyUid
  }
}
