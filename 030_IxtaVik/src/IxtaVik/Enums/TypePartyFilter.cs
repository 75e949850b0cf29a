/*
 * Declares enums whose members stand for the columns of the party, partner, party-turnover,
 * party-product and pay-method tables, plus "Frn" column sets and a data view that build on them.
 * Attributes on each member carry the column name and type, and point at members of other enums,
 * such as client, country, language, debtor and creditor columns. TzPartyDataView picks its
 * columns from TzPartyFilter and TzPartyFrnFilter. Most enums end with alias members that reuse an
 * existing value under another name, so a column can be addressed under any of those names.
 * Aliases add no new values, but they move the counter for implicit numbering, which matters when
 * members are appended.
 */
using System;

namespace IxtaVik
{
    #region Party filters

    /// <summary>
    /// Table partner filter columns
    /// </summary>
    [TzSetupTable(TzTable.Partner)]
    public enum TzPartnerFilter
    {
        /// <summary>
        /// Only partnerID has an explicit 0; the rest count up from it: clientFID 1, name 2,
        /// description 3, participation 4, partType 5. Aliases below bind to members by name, so
        /// reordering these members renumbers the columns, and the aliases follow their targets.
        /// </summary>
        [TzDescription("Partner unique identifier", TzRequieredState.requiered), TzField("partnerID", TzFieldType.Integer1m)] partnerID = 0,

        /// <summary>
        /// Carries the same attribute list as TzPartyFilter.clientFID: a TzJoin to
        /// TzClientFilter.clientID with TzRemoveConstraint.Auto, plus TzCoincedenceField.
        /// </summary>
        [TzDescription("Link to Client", TzRequieredState.optional), TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto), TzCoincedenceField] clientFID,

        [TzDescription("Partner name", TzRequieredState.optional), TzField("name", TzFieldType.String, 1, 22), TzCoincedenceField] name,

        [TzDescription("Partner description", TzRequieredState.optional), TzField("description", TzFieldType.String, 0, 50)] description,

        [TzDescription("Partner participation in percent", TzRequieredState.requiered), TzField("participation", TzFieldType.Decimal0)] participation,

        /// <summary>
        /// partType is the only partner column without a TzDescription. Its value is 5, and the
        /// alias PartnerType reaches it.
        /// </summary>
        [TzField("partType", TzFieldType.Integer1m)] partType,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		CompanyFID = clientFID,
		/// <summary>
		/// Each alias takes its target's value, so Enum.Parse of "VATName" yields the same value as
		/// name (2). Enum.ToString on a value that several names share may return any of those
		/// names, so code that turns these values back into text cannot count on getting the
		/// lowercase column name.
		/// </summary>
		Description = description,
		Participation = participation,
		PartnerID = partnerID,
		VATName = name,
		/// <summary>
		/// ID and FID both equal partnerID (0), and both come out as that column.
		/// </summary>
		ID = partnerID,
		fid_Client = clientFID,
		source_client_fid = clientFID,
		/// <summary>
		/// The alias field has no attributes of its own: reflecting on the FieldInfo of ADUserFID,
		/// ClientID or fid_Client finds no TzField or TzJoin. Those attributes sit only on the
		/// clientFID field.
		/// </summary>
		ADUserFID = clientFID,
		ClientFID = clientFID,
		ClientID = clientFID,
		FID = partnerID,
		PartnerName = name,
		/// <summary>
		/// The enum ends with PartnerDescription = description (3), and that moves the implicit
		/// counter. A member appended after it without an explicit value would get 4 and share its
		/// value with participation.
		/// </summary>
		PartnerType = partType,
		#endregion

		// Namen aus den Stammdaten-Listen und dem Parteifenster (015)
		PartnerDescription = description,
    }

    /// <summary>
    /// Table party filter columns
    /// </summary>
    [TzSetupTable(TzTable.Party)]
    public enum TzPartyFilter
    {
        /// <summary>
        /// partyID is the only explicit value here; implicit numbering runs up to lei = 25. Its
        /// TzJoin lists three targets at once, the partyFID columns of the creditor, debtor and
        /// person enums. TzJoin on clientFID lists one target.
        /// </summary>
        [TzDescription("Party unique identifier", TzRequieredState.requiered), TzField("partyID", TzFieldType.Integer1m), TzJoin(TzCreditorFilter.partyFID, TzDebtorFilter.partyFID, TzPersonFilter.partyFID)] partyID = 0,

        [TzDescription("Link to Client", TzRequieredState.optional), TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto), TzCoincedenceField] clientFID,

        /// <summary>
        /// languageFID and countryFID are the only party columns marked TzRequieredState.both. Both
        /// join to the id column of their lookup enum.
        /// </summary>
        [TzDescription("Link to language. If not defined client language used", TzRequieredState.both), TzField("languageFID", TzFieldType.Integer1m), TzJoin(TzLanguageFilter.languageID)] languageFID,

        [TzDescription("Link to country. If not defined client country used", TzRequieredState.both), TzField("countryFID", TzFieldType.Integer1m), TzJoin(TzCountryFilter.countryID)] countryFID,

        /// <summary>
        /// partyNum, freePartyNum and clientFID are the only party columns with TzCoincedenceField.
        /// partyNum and freePartyNum are also the only ones with TzLocalization.
        /// </summary>
        [TzDescription("Party number (handled by server) unique within client", TzRequieredState.requiered), TzField("partyNum", TzFieldType.Integer1m), TzLocalization(26800, "Party#", null), TzCoincedenceField]  partyNum,

        [TzDescription("Whether is private person or not (f.ex. company)", TzRequieredState.optional), TzField("isPrivate", TzFieldType.False)] isPrivate,

        [TzDescription("Party short name", TzRequieredState.requiered), TzField("shortName", TzFieldType.String, 1, 22), TzAnonymizedField] shortName,

        [TzDescription("Party name", TzRequieredState.requiered), TzField("name", TzFieldType.String, 1, 70), TzAnonymizedField] name,

        [TzDescription("Party zip", TzRequieredState.optional), TzField("zip", TzFieldType.String, 0, 16), TzAnonymizedField] zip,

        [TzDescription("Party city", TzRequieredState.optional), TzField("city", TzFieldType.String, 0, 35), TzAnonymizedField] city,

        [TzDescription("Party telephone", TzRequieredState.optional), TzField("telephone", TzFieldType.String, 0, 24), TzAnonymizedField] telephone,

        [TzDescription("Party telefax", TzRequieredState.optional), TzField("telefax", TzFieldType.String, 0, 24), TzAnonymizedField] telefax,

        [TzDescription("Party address line 1", TzRequieredState.optional), TzField("address1", TzFieldType.String, 0, 36), TzAnonymizedField] address1,

        [TzDescription("Party address line 2", TzRequieredState.optional), TzField("address2", TzFieldType.String, 0, 36)] address2,

        [TzDescription("Party email", TzRequieredState.optional), TzField("email", TzFieldType.String, 0, 60), TzAnonymizedField] email,

        [TzDescription("Party web link", TzRequieredState.optional), TzField("web", TzFieldType.String, 0, 60), TzAnonymizedField] web,

        [TzDescription("Remarks to party", TzRequieredState.optional), TzField("remarks", TzFieldType.String, 0, 4000), TzAnonymizedField] remarks,

        [TzDescription("Address block", TzRequieredState.optional), TzField("addressBlock", TzFieldType.String, 0, 128), TzAnonymizedField] addressBlock,

        [TzDescription("Name line 1", TzRequieredState.optional), TzField("line1", TzFieldType.String, 0, 60), TzAnonymizedField] line1,

        [TzDescription("Name line 2", TzRequieredState.optional), TzField("line2", TzFieldType.String, 0, 60), TzAnonymizedField] line2,

        [TzDescription("Free number - defined by user", TzRequieredState.optional), TzField("freePartyNum", TzFieldType.String, 0, 64), TzLocalization(26840, "Free#", null), TzCoincedenceField, TzAnonymizedField] freePartyNum,

        /// <summary>
        /// userFID joins with TzRemoveConstraint.Resolve, whereas clientFID uses
        /// TzRemoveConstraint.Auto.
        /// </summary>
        [TzDescription("Link to user which edit instance last time", TzRequieredState.optional), TzField("userFID", TzFieldType.Integer1m), TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)] userFID,

        /// <summary>
        /// modifyDate is the only DateTime column of the party table and the only one with
        /// TzDateFieldIncrease. date_Update and UserTstamp alias to it.
        /// </summary>
        [TzDescription("Date of last instance modifying", TzRequieredState.optional), TzField("modifyDate", TzFieldType.DateTime), TzDateFieldIncrease(false)] modifyDate,

        /// <summary>
        /// uid is typed Integer0, while the id and link columns use Integer1m. Several aliases
        /// reach it: UID, companyRegistrationNum, ExternalVatCode, identificationID and VATNumber.
        /// </summary>
        [TzDescription("UID", TzRequieredState.optional), TzField("uid", TzFieldType.Integer0)] uid,

        /// <summary>
        /// normalName and lei are the two party columns marked TzRequieredState.none.
        /// NormalizedFullName and SearchMat alias to normalName.
        /// </summary>
        [TzDescription("Party normalized name (handled by system)", TzRequieredState.none), TzField("normalName", TzFieldType.String, 1, 70), TzAnonymizedField] normalName,

        [TzDescription("Party LEI", TzRequieredState.none), TzField("lei", TzFieldType.String, 0, 20), TzAnonymizedField] lei,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        Address1 = address1,
        /// <summary>
        /// Several aliases differ only in case, such as Street/street, ID/Id/id, Phone/phone and
        /// ZipCode/zipCode/ZIPCode. In this enum every such group maps to one member, so Enum.Parse
        /// with ignoreCase true still lands on the intended column. A new alias should keep that
        /// property.
        /// </summary>
        ptAddress = address1,
        Street = address1,
        street = address1,
        Address2 = address2,
        City = city,
        ptCity = city,
        /// <summary>
        /// agencyFID, ClientFID, ClientID, DefCompanyFID, OwnerClientID and TzClientID all equal
        /// clientFID (1).
        /// </summary>
        agencyFID = clientFID,
        ClientFID = clientFID,
        ClientID = clientFID,
        DefCompanyFID = clientFID,
        OwnerClientID = clientFID,
        TzClientID = clientFID,
        CountryNo = countryFID,
        ptCountryFID = countryFID,
        EMail = email,
        partyFreeNum = freePartyNum,
        LanguageNo = languageFID,
        /// <summary>
        /// In this enum the NameN aliases are shifted by one against the lineN columns: Name1 is
        /// name, Name2 is line1 and Name3 is line2. TzPartyDataView binds Name1 to line1 and Name2
        /// to line2 instead.
        /// </summary>
        Name2 = line1,
        TzName2 = line1,
        Name3 = line2,
        CompanyName = name,
        Nam1 = name,
        Name = name,
        Name1 = name,
        partyName = name,
        ptName = name,
        TzName1 = name,
        NormalizedFullName = normalName,
        SearchMat = normalName,
        ID = partyID,
        Id = partyID,
        id = partyID,
        ObbenixID = partyID,
        PartyID = partyID,
        ptID = partyID,
        TzPartyID = partyID,
        AddressNo = partyNum,
        Num = partyNum,
        PartyNum = partyNum,
        Remark = remarks,
        /// <summary>
        /// CodeAlfa, ShortName, Description, SEARCH_NAME, Sort and CName all resolve to shortName
        /// (6).
        /// </summary>
        CodeAlfa = shortName,
        ShortName = shortName,
        Fax = telefax,
        TzFaxNr = telefax,
        Phone = telephone,
        phone = telephone,
        TzPhoneNr = telephone,
        companyRegistrationNum = uid,
        UID = uid,
        Homepage = web,
        Postcode = zip,
        ptZip = zip,
        ZipCode = zip,
        /// <summary>
        /// The LINE_ADDRESSn names are split between two column pairs. LINE_ADDRESS1 and
        /// LINE_ADDRESS2 give address1 and address2, while LINE_ADDRESS3 and LINE_ADDRESS4 give
        /// line1 and line2.
        /// </summary>
        address = address1,
        LINE_ADDRESS1 = address1,
        LINE_ADDRESS2 = address2,
        // BizBus (AddressMsgDto.AdrInfo1/AdrInfo2): die Adresszeilen
        AdrInfo1 = address1,
        AdrInfo2 = address2,
        Street2 = address2,
        ADDRESS_LABEL = addressBlock,
        AddressBlock = addressBlock,
        PostalAddress = addressBlock,
        LINE_CITY = city,
        COUNTRY_ID = countryFID,
        CountryFID = countryFID,
        CountryId = countryFID,
        CountryID = countryFID,
        Email = email,
        LINE_EMAIL = email,
        customNo = freePartyNum,
        ExternalId = freePartyNum,
        FreePartyNum = freePartyNum,
        /// <summary>
        /// PARTY_NUMBER resolves to freePartyNum (20), not partyNum (4). PartyNum, Code, code,
        /// in_PartyNum and PartyCode give partyNum. Go by the right-hand member when matching an
        /// incoming name.
        /// </summary>
        PARTY_NUMBER = freePartyNum,
        UserDefinedPartyNum = freePartyNum,
        IS_PRIVATE_PARTY = isPrivate,
        IsPrivate = isPrivate,
        IsPrivateAccount = isPrivate,
        Private = isPrivate,
        PrivateFlag = isPrivate,
        LANGUAGE_ID = languageFID,
        LanguageFID = languageFID,
        LanguageId = languageFID,
        LanguageID = languageFID,
        LegalEntityIdentifier = lei,
        Lei = lei,
        Line1 = line1,
        LINE_ADDRESS3 = line1,
        PostalLine1 = line1,
        Line2 = line2,
        LINE_ADDRESS4 = line2,
        PostalLine2 = line2,
        /// <summary>
        /// Both names give modifyDate (22).
        /// </summary>
        date_Update = modifyDate,
        UserTstamp = modifyDate,
        LINE_NAME = name,
        PartyName = name,
        PartyFID = partyID,
        PartyId = partyID,
        Code = partyNum,
        code = partyNum,
        in_PartyNum = partyNum,
        PartyCode = partyNum,
        Comment = remarks,
        NOTE = remarks,
        Remarks = remarks,
        // Name, unter dem die manuelle Zahlung (015 TzManualPaymentEditor) die Bemerkungen zur Partei zeigt (bis 4000 Zeichen)
        PartyInfo = remarks,
        /// <summary>
        /// Description here gives shortName (6), while TzPartnerFilter.Description gives that
        /// table's description column.
        /// </summary>
        Description = shortName,
        SEARCH_NAME = shortName,
        fax = telefax,
        LINE_FAX = telefax,
        Telefax = telefax,
        LINE_TEL = telephone,
        tel = telephone,
        Telephone = telephone,
        ExternalVatCode = uid,
        identificationID = uid,
        VATNumber = uid,
        HomePage = web,
        LINE_WEB = web,
        Web = web,
        LINE_POSTCODE = zip,
        ts_Zip = zip,
        Zip = zip,
        zipCode = zip,
        ZIPCode = zip,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Road = address1,
        Road2 = address2,
        /// <summary>
        /// Corp gives name.
        /// </summary>
        Corp = name,
        Sort = shortName,
        TelB = telephone,
        TelF = telefax,
        /// <summary>
        /// FirstName gives the party table's line1 column, not TzPartyFrnFilter.personFirstName.
        /// </summary>
        FirstName = line1,
        #endregion
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Kurzname der Partei)
        CName = shortName,
        // Import des Servers (009 TzPersonManager.ErrorProcessing): Land der Partei
        ISO2 = countryFID,
        /// <summary>
        /// ISO2 and ISO3 give the numeric countryFID column (3), not a code; the country code lives
        /// in TzPartyFrnFilter as country or countryCode. ISO3 is the last member, so a member
        /// appended without an explicit value would get 4 and share its value with partyNum.
        /// </summary>
        ISO3 = countryFID,
    }

    /// <summary>
    /// Qview of table party with dependent (with creditor and debtor data)
    /// </summary>
    [TzSetupTable(TzTable.Party, true)]
    public enum TzPartyFrnFilter
    {
        /// <summary>
        /// Numbering starts at 0 here with no explicit value and runs to partyNum String = 47. The
        /// values overlap with TzPartyFilter's, so only the enum type tells them apart. Each
        /// TzReference gives a name that matches the member name, a TzPartyFilter column to start
        /// from, and a column of another enum to reach. clientGUID starts from clientFID.
        /// </summary>
        [TzReference("clientGUID", TzPartyFilter.clientFID, TzClientFilter.GUID)] clientGUID,

        /// <summary>
        /// The debtor and creditor references all start from partyID. country, language and
        /// userName start from countryFID, languageFID and userFID instead.
        /// </summary>
        [TzReference("ourCustomerNum", TzPartyFilter.partyID, TzCreditorFilter.ourCustomerNum)] ourCustomerNum,

        [TzReference("isInactivDebtor", TzPartyFilter.partyID, TzDebtorFilter.isInactiv)] isInactivDebtor,

        [TzReference("isInactivCreditor", TzPartyFilter.partyID, TzCreditorFilter.isInactiv)] isInactivCreditor,

        [TzReference("debtorAccountFID", TzPartyFilter.partyID, TzDebtorFilter.accountFID)] debtorAccountFID,

        [TzReference("creditorAccountFID", TzPartyFilter.partyID, TzCreditorFilter.accountFID)] creditorAccountFID,

        [TzReference("debtorPaymethodFID", TzPartyFilter.partyID, TzDebtorFilter.payMethodFID)] debtorPaymethodFID,

        [TzReference("creditorPaymethodFID", TzPartyFilter.partyID, TzCreditorFilter.payMethodFID)] creditorPaymethodFID,

        [TzReference("debtorPayTermFID", TzPartyFilter.partyID, TzDebtorFilter.payTermFID)] debtorPayTermFID,

        [TzReference("creditorPayTermFID", TzPartyFilter.partyID, TzCreditorFilter.payTermFID)] creditorPayTermFID,

        /// <summary>
        /// These four point at TzDebtorFrnFilter and TzCreditorFrnFilter rather than the base
        /// debtor and creditor filters, so they reach through a second Frn level.
        /// </summary>
        [TzReference("debtorPartyFreeNum", TzPartyFilter.partyID, TzDebtorFrnFilter.freePartyNum), TzValidationField] debtorPartyFreeNum,

        [TzReference("debtorPartyNum", TzPartyFilter.partyID, TzDebtorFrnFilter.partyNum), TzValidationField] debtorPartyNum,

        [TzReference("creditorPartyFreeNum", TzPartyFilter.partyID, TzCreditorFrnFilter.freePartyNum), TzValidationField] creditorPartyFreeNum,

        [TzReference("creditorPartyNum", TzPartyFilter.partyID, TzCreditorFrnFilter.partyNum), TzValidationField] creditorPartyNum,

        [TzReference("creditorBillerID", TzPartyFilter.partyID, TzCreditorFilter.billerID), TzValidationField] creditorBillerID,

        /// <summary>
        /// noReminders (15) and debtorNoReminders (44) carry identical reference arguments but are
        /// separate values. The same holds for country (16) and countryCode (45), and for language
        /// (17) and languageCode (46).
        /// </summary>
        [TzReference("noReminders", TzPartyFilter.partyID, TzDebtorFilter.noReminders)] noReminders,

        [TzReference("country", TzPartyFilter.countryFID, TzCountryFilter.code), TzValidationField, TzDescription("code of linked country", TzRequieredState.optional)] country,

        [TzReference("language", TzPartyFilter.languageFID, TzLanguageFilter.code), TzValidationField, TzDescription("code of linked language", TzRequieredState.optional)] language,

        [TzReference("userName", TzPartyFilter.userFID, TzUserAccountFilter.name), TzValidationField, TzDescription("Name of linked user", TzRequieredState.optional)] userName,

        /// <summary>
        /// Critera fids
        /// </summary>
        [TzField("isHaveDebtor", TzFieldType.False, TzCriteriaFilter.partyIsHaveDebtor)] isHaveDebtor,

        /// <summary>
        /// From isHaveDebtor to hasWarning, each TzField takes a TzCriteriaFilter member as its
        /// third argument instead of a TzReference. isHaveDebtor is 19, isHaveCreditor 20 and
        /// isHavePerson 21.
        /// </summary>
        [TzField("isHaveCreditor", TzFieldType.False, TzCriteriaFilter.partyIsHaveCreditor)] isHaveCreditor,

        [TzField("isHavePerson", TzFieldType.False, TzCriteriaFilter.partyIsHavePerson)] isHavePerson,

        [TzField("personTitle", TzFieldType.String, TzCriteriaFilter.personTitle), TzValidationField] personTitle,

        [TzField("personFirstName", TzFieldType.String, TzCriteriaFilter.personFirstName)] personFirstName,

        [TzField("personMiddleName", TzFieldType.String, TzCriteriaFilter.personMiddleName)] personMiddleName,

        [TzField("personLastName", TzFieldType.String, TzCriteriaFilter.personLastName)] personLastName,

        [TzField("personTitleSuffix", TzFieldType.String, TzCriteriaFilter.personTitleSuffix)] personTitleSuffix,

        [TzField("personJobTitle", TzFieldType.String, TzCriteriaFilter.personJobTitle)] personJobTitle,

        [TzField("personTelephone", TzFieldType.String, TzCriteriaFilter.personTelephone)] personTelephone,

        [TzField("personMobile", TzFieldType.String, TzCriteriaFilter.personMobile)] personMobile,

        [TzField("personEmail", TzFieldType.String, TzCriteriaFilter.personEmail)] personEmail,

        [TzField("personSalutation", TzFieldType.String, TzCriteriaFilter.personSalutation), TzValidationField] personSalutation,

        [TzField("hasWarning", TzFieldType.False, TzCriteriaFilter.partyHasWarning)] hasWarning,

        /// <summary>
        /// contraAccFID, payMethodFID, payTermFID, error and noDefaultVAT pass false as the third
        /// TzField argument and carry neither a criteria member nor a reference.
        /// </summary>
        [TzField("contraAccFID", TzFieldType.Integer1m, false)] contraAccFID,

        [TzField("payMethodFID", TzFieldType.Integer1m, false)] payMethodFID,

        [TzField("payTermFID", TzFieldType.Integer1m, false)] payTermFID,

        [TzField("error", TzFieldType.Integer0, false)] error,

        [TzField("noDefaultVAT", TzFieldType.False, false)] noDefaultVAT,
        
        /// <summary>
        /// creditorNoDefaultVAT (38) reaches the creditor column. The alias IsInvoiceNotTaxable
        /// binds to the plain noDefaultVAT field (37).
        /// </summary>
        [TzReference("creditorNoDefaultVAT", TzPartyFilter.partyID, TzCreditorFilter.noDefaultVAT), TzValidationField] creditorNoDefaultVAT,
        [TzReference("creditorNoPaymentRun", TzPartyFilter.partyID, TzCreditorFilter.noPaymentRun)]  creditorNoPaymentRun,

        [TzReference("debtorCreditLine", TzPartyFilter.partyID, TzDebtorFilter.creditLine)] debtorCreditLine,
        [TzReference("creditorCreditLine", TzPartyFilter.partyID, TzCreditorFilter.creditLine)] creditorCreditLine,

        [TzReference("debtorFreeCode", TzPartyFilter.partyID, TzDebtorFilter.freeCode)] debtorFreeCode,
        [TzReference("creditorFreeCode", TzPartyFilter.partyID, TzCreditorFilter.freeCode)] creditorFreeCode,

        [TzReference("debtorNoReminders", TzPartyFilter.partyID, TzDebtorFilter.noReminders)] debtorNoReminders,
        [TzReference("countryCode", TzPartyFilter.countryFID, TzCountryFilter.code), TzValidationField, TzDescription("code of linked country", TzRequieredState.optional)] countryCode,
        [TzReference("languageCode", TzPartyFilter.languageFID, TzLanguageFilter.code), TzValidationField, TzDescription("code of linked language", TzRequieredState.optional)] languageCode,

        /// <summary>
        /// partyNumString is the last real member, with value 47.
        /// </summary>
        [TzField("partyNumString", TzFieldType.String, TzCriteriaFilter.partyNumString)] partyNumString,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        IsoCountry = countryCode,
        /// <summary>
        /// The debtor and creditor aliases spell PayMethod with a capital M. With ignoreCase they
        /// still match creditorPaymethodFID and debtorPaymethodFID.
        /// </summary>
        CreditorAccountFID = creditorAccountFID,
        CreditorPayMethodFID = creditorPaymethodFID,
        DebtorAccountFID = debtorAccountFID,
        DebtorPayMethodFID = debtorPaymethodFID,
        /// <summary>
        /// Creditor, IsCredit, IsSupplier and the other creditor names give isHaveCreditor (20).
        /// The debtor names below, including isCustomer and IsPayer, give isHaveDebtor (19).
        /// </summary>
        Creditor = isHaveCreditor,
        IsCredit = isHaveCreditor,
        IsCreditor = isHaveCreditor,
        isCreditor = isHaveCreditor,
        IsSupplier = isHaveCreditor,
        Debitor = isHaveDebtor,
        isCustomer = isHaveDebtor,
        IsDebit = isHaveDebtor,
        IsDebtor = isHaveDebtor,
        isDebtor = isHaveDebtor,
        IsPayer = isHaveDebtor,
        payTermID = payTermFID,
        Country = country,
        /// <summary>
        /// CountryID here gives the country-code reference country (16), while
        /// TzPartyFilter.CountryID gives the numeric countryFID column. LanguageID below likewise
        /// gives language, not languageFID.
        /// </summary>
        CountryID = country,
        CountryCode = countryCode,
        HasPMWarning = hasWarning,
        HaveCreditor = isHaveCreditor,
        IsHaveCreditor = isHaveCreditor,
        ptHaveCreditor = isHaveCreditor,
        RC_IsCreditor = isHaveCreditor,
        bo_IsDebitor = isHaveDebtor,
        HaveDebtor = isHaveDebtor,
        IsHaveDebtor = isHaveDebtor,
        ptHaveDebtor = isHaveDebtor,
        Language = language,
        LanguageID = language,
        LanguageCode = languageCode,
        /// <summary>
        /// NoReminders gives noReminders (15), not debtorNoReminders (44).
        /// </summary>
        NoReminders = noReminders,
        /// <summary>
        /// PayMethodFID gives the unlinked payMethodFID field (34), not the debtor or creditor
        /// pay-method references.
        /// </summary>
        PayMethodFID = payMethodFID,
        TermID = payTermFID,
        PersonEmail = personEmail,
        PersonFirstName = personFirstName,
        PersonJobTitle = personJobTitle,
        PersonLastName = personLastName,
        PersonMiddleName = personMiddleName,
        PersonMobile = personMobile,
        PersonSalutation = personSalutation,
        PersonTelephone = personTelephone,
        PersonTitle = personTitle,
        Title = personTitle,
        PersonTitleSuffix = personTitleSuffix,
        UserName = userName,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Salut = personSalutation,
        TelN = personMobile,
        TelP = personTelephone,
        #endregion

        // Parteifenster (015): letzter Bearbeiter, freie Nummer
        pn_Uid = userName,
        /// <summary>
        /// In this enum freePartyNum is an alias for creditorPartyFreeNum (12), while
        /// TzPartyFilter.freePartyNum is a real member with value 20. The enum ends with
        /// PersonDefault = isHavePerson (21), so a member appended without an explicit value would
        /// get 22 and share its value with personTitle.
        /// </summary>
        freePartyNum = creditorPartyFreeNum,
        // Rechnungsmaske (015): die Partei hat keine Vorgabe-MWST (MWST nicht automatisch vorschlagen)
        IsInvoiceNotTaxable = noDefaultVAT,
        // Import des Servers (009 TzPersonManager): Partei mit Person
        PersonDefault = isHavePerson,
    }

    #endregion Party filters 

    #region Party views and related filters

    /// <summary>
    /// Party type selector
    /// </summary>
    public enum TzPartyTypeFilter { All = 0, Creditors, Debtors }

    /// <summary>
    /// Party data view for Detail and browse page. 
    /// </summary>
    public enum TzPartyDataView
    {
        #region Party key

        /// <summary>
        /// Each member maps through TzItem to a column of TzPartyFilter or TzPartyFrnFilter. The
        /// view's own numbers, partyID 0 through hasWarning 51, do not follow the target's numbers:
        /// name is 4 here but 7 in TzPartyFilter.
        /// </summary>
        [TzItem(TzPartyFilter.partyID), TzSelectField(true, false), TzCriteriaField(TzFilterDependentType.Client)] partyID = 0,

        #endregion Party key

        #region Party data

        /// <summary>
        /// The second TzSelectField argument is either an integer or false. The integers run 0 to
        /// 17 in declaration order from partyNum to userName; after that, the person fields take 18
        /// to 27 in a different order.
        /// </summary>
        [TzItem(TzPartyFilter.partyNum), TzSelectField(true, 0), TzOrderField, TzCriteriaField(TzFilterDependentType.Client)] partyNum,

        [TzItem(TzPartyFilter.freePartyNum), TzSelectField(true, 1), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] freePartyNum,

        /// <summary>
        /// shortName is the only column whose TzOrderField takes arguments (true, true).
        /// </summary>
        [TzItem(TzPartyFilter.shortName), TzSelectField(true, 2), TzOrderField(true, true), TzTextCriteria(TzFilterDependentType.Client)] shortName,

        [TzItem(TzPartyFilter.name), TzSelectField(true, 3), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] name,

        [TzItem(TzPartyFilter.address1), TzSelectField(true, 4), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] address1,

        [TzItem(TzPartyFrnFilter.country), TzSelectField(true, 5), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] country,

        [TzItem(TzPartyFilter.zip), TzSelectField(true, 6), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] zip,

        [TzItem(TzPartyFilter.city), TzSelectField(true, 7), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] city,

        /// <summary>
        /// partyID, partyNum, isHaveDebtor, isHaveCreditor, isPrivate, language, the free codes,
        /// the inactive flags and hasWarning use TzCriteriaField. The text columns use
        /// TzTextCriteria, including country.
        /// </summary>
        [TzItem(TzPartyFrnFilter.isHaveDebtor), TzSelectField(false, 8), TzOrderField, TzCriteriaField(TzFilterDependentType.Client)] isHaveDebtor,

        [TzItem(TzPartyFrnFilter.isHaveCreditor), TzSelectField(false, 9), TzOrderField, TzCriteriaField(TzFilterDependentType.Client)] isHaveCreditor,

        [TzItem(TzPartyFilter.isPrivate), TzSelectField(false, 10), TzOrderField, TzCriteriaField(TzFilterDependentType.Client)] isPrivate,

        [TzItem(TzPartyFrnFilter.language), TzSelectField(true, 11), TzOrderField, TzCriteriaField(TzFilterDependentType.Client)] language,

        [TzItem(TzPartyFilter.telephone), TzSelectField(true, 12), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] telephone,

        [TzItem(TzPartyFilter.telefax), TzSelectField(false, 13), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] telefax,

        [TzItem(TzPartyFilter.email), TzSelectField(true, 14), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] email,

        [TzItem(TzPartyFilter.remarks), TzSelectField(false, 15), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] remarks,

        /// <summary>
        /// From address2 on, most TzSelectField attributes pass false as the second argument
        /// instead of a position.
        /// </summary>
        [TzItem(TzPartyFilter.address2), TzSelectField(false, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] address2,

        [TzItem(TzPartyFilter.web), TzSelectField(true, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] web,

        [TzItem(TzPartyFilter.addressBlock), TzSelectField(true, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] addressBlock,

        [TzItem(TzPartyFilter.line1), TzSelectField(false, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] line1,

        [TzItem(TzPartyFilter.line2), TzSelectField(false, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] line2,

        [TzItem(TzPartyFrnFilter.ourCustomerNum), TzSelectField(true, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] ourCustomerNum,

        [TzItem(TzPartyFilter.modifyDate), TzSelectField(false, 16), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] modifyDate,

        [TzItem(TzPartyFrnFilter.userName), TzSelectField(false, 17), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] userName,

        [TzItem(TzPartyFrnFilter.personFirstName), TzSelectField(false, 19), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personFirstName,

        [TzItem(TzPartyFrnFilter.personMiddleName), TzSelectField(false, 20), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personMiddleName,

        [TzItem(TzPartyFrnFilter.personLastName), TzSelectField(false, 21), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personLastName,

        [TzItem(TzPartyFrnFilter.personJobTitle), TzSelectField(false, 23), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personJobTitle,

        [TzItem(TzPartyFrnFilter.personTelephone), TzSelectField(false, 24), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personTelephone,

        [TzItem(TzPartyFrnFilter.personMobile), TzSelectField(false, 25), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personMobile,

        [TzItem(TzPartyFrnFilter.personEmail), TzSelectField(false, 26), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personEmail,

        [TzItem(TzPartyFrnFilter.personSalutation), TzSelectField(false, 27), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personSalutation,

        /// <summary>
        /// personTitle carries 18 although it is declared after personSalutation (27), and
        /// personTitleSuffix carries 22. The numbers, not the declaration order, give the sequence
        /// 18 to 27.
        /// </summary>
        [TzItem(TzPartyFrnFilter.personTitle), TzSelectField(false, 18), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personTitle,

        [TzItem(TzPartyFrnFilter.personTitleSuffix), TzSelectField(false, 22), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] personTitleSuffix,

        #endregion Party data

        #region Import key

        /// <summary>
        /// countryFID and languageFID carry only TzSelectField(true, false), with no order or
        /// criteria attribute.
        /// </summary>
        [TzItem(TzPartyFilter.countryFID), TzSelectField(true, false)] countryFID,

        [TzItem(TzPartyFilter.languageFID), TzSelectField(true, false)] languageFID,

        #endregion Import key

        #region Criteria

        /// <summary>
        /// The free codes carry no TzSelectField. The aliases Comman1 and Comman2 reach them.
        /// </summary>
        [TzItem(TzPartyFrnFilter.debtorFreeCode), TzCriteriaField(TzFilterDependentType.Client)] debtorFreeCode,

        [TzItem(TzPartyFrnFilter.creditorFreeCode), TzCriteriaField(TzFilterDependentType.Client)] creditorFreeCode,

        [TzItem(TzPartyFilter.uid), TzSelectField(false, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] uid,

        #endregion Criteria

        // party edit details
        [TzItem(TzPartyFrnFilter.debtorPaymethodFID), TzSelectField(false, false)] debtorPaymethodFID,

        /// <summary>
        /// Like debtorPaymethodFID above, the pay-method, pay-term and account references pass
        /// TzSelectField(false, false) and carry no order or criteria attribute.
        /// </summary>
        [TzItem(TzPartyFrnFilter.debtorPayTermFID), TzSelectField(false, false)] debtorPayTermFID,

        [TzItem(TzPartyFrnFilter.creditorPaymethodFID), TzSelectField(false, false)] creditorPaymethodFID,

        [TzItem(TzPartyFrnFilter.creditorPayTermFID), TzSelectField(false, false)] creditorPayTermFID,

        /// <summary>
        /// partyNumString has only TzTextCriteria and no TzSelectField.
        /// </summary>
        [TzItem(TzPartyFrnFilter.partyNumString), TzTextCriteria(TzFilterDependentType.Client)] partyNumString,

        [TzItem(TzPartyFrnFilter.debtorAccountFID), TzSelectField(false, false)] debtorAccountFID,

        [TzItem(TzPartyFrnFilter.creditorAccountFID), TzSelectField(false, false)] creditorAccountFID,
        
        [TzItem(TzPartyFrnFilter.creditorNoDefaultVAT), TzSelectField(false, false)] creditorNoDefaultVAT,

        [TzItem(TzPartyFilter.lei), TzSelectField(false, false), TzOrderField, TzTextCriteria(TzFilterDependentType.Client)] lei,

        /// <summary>
        /// The inactive flags carry only TzCriteriaField.
        /// </summary>
        [TzItem(TzPartyFrnFilter.isInactivDebtor), TzCriteriaField(TzFilterDependentType.Client)] isInactivDebtor,
        [TzItem(TzPartyFrnFilter.isInactivCreditor), TzCriteriaField(TzFilterDependentType.Client)] isInactivCreditor,
        [TzItem(TzPartyFrnFilter.hasWarning), TzSelectField(false, false), TzOrderField, TzCriteriaField(TzFilterDependentType.Client)] hasWarning,
        // Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
        Address1 = address1,
        Address2 = address2,
        City = city,
        Country = country,
        Email = email,
        FreePartyNum = freePartyNum,
        IsHaveCreditor = isHaveCreditor,
        IsHaveDebtor = isHaveDebtor,
        IsPrivate = isPrivate,
        Language = language,
        Lei = lei,
        ModifyDate = modifyDate,
        Name = name,
        PersonEmail = personEmail,
        PersonFirstName = personFirstName,
        PersonJobTitle = personJobTitle,
        PersonLastName = personLastName,
        PersonMiddleName = personMiddleName,
        PersonMobile = personMobile,
        PersonSalutation = personSalutation,
        PersonTelephone = personTelephone,
        PersonTitle = personTitle,
        PersonTitleSuffix = personTitleSuffix,
        Remarks = remarks,
        ShortName = shortName,
        Telephone = telephone,
        Uid = uid,
        UserName = userName,
        Zip = zip,
        // Namen, unter denen die Parteiansicht des Clients (015 TzPartyDVManager) die Spalten anspricht; Comman1/2: freier Code Debitor/Kreditor
        PartyNum = partyNum,
        Fax = telefax,
        WebAddress = web,
        /// <summary>
        /// Here Name1 and Name2 give line1 and line2, unlike TzPartyFilter, where Name1 gives name
        /// and Name2 gives line1.
        /// </summary>
        Name1 = line1,
        Name2 = line2,
        Comman1 = debtorFreeCode,
        Comman2 = creditorFreeCode,
        /// <summary>
        /// The last member is FreeNum = freePartyNum (2). A member appended without an explicit
        /// value would get 3 and share its value with shortName.
        /// </summary>
        HasPMWarnings = hasWarning,
        // Personenkontoauszug (015 TzReportPartyStatementPropertiesControl): Bereich der freien Nummer
        FreeNum = freePartyNum,
    }

    /// <summary>
    /// Party turnover table filter.
    /// </summary>
    [TzSetupTable(TzTable.PartyTurnover)]
    public enum TzPartyTurnoverFilter
    {
        /// <summary>
        /// The values run from invoiceCountCY = 0 to currentBalance = 12, with no aliases, so
        /// appending a member gives a fresh value. The count and day columns are Integer0; the
        /// turnover and balance columns are Decimal0.
        /// </summary>
        [TzField("invoiceCountCY", TzFieldType.Integer0)] 
        invoiceCountCY = 0,

        [TzField("invoiceCountPY", TzFieldType.Integer0)] 
        invoiceCountPY,

        [TzField("invoiceCountPPY", TzFieldType.Integer0)] 
        invoiceCountPPY,

        [TzField("invoiceCountAY", TzFieldType.Integer0)] 
        invoiceCountAY,

        [TzField("averagePaymentDaysAY", TzFieldType.Integer0)] 
        averagePaymentDaysAY,

        [TzField("averagePaymentDaysCY", TzFieldType.Integer0)] 
        averagePaymentDaysCY,

        [TzField("closeInvoiceCountCY", TzFieldType.Integer0)] 
        closeInvoiceCountCY,

        [TzField("closeInvoiceCountAY", TzFieldType.Integer0)] 
        closeInvoiceCountAY,

        [TzField("turnoverCY", TzFieldType.Decimal0)] 
        turnoverCY,

        [TzField("turnoverPY", TzFieldType.Decimal0)] 
        turnoverPY,

        [TzField("turnoverPPY", TzFieldType.Decimal0)] 
        turnoverPPY,

        [TzField("turnoverAY", TzFieldType.Decimal0)] 
        turnoverAY,

        [TzField("currentBalance", TzFieldType.Decimal0)] 
        currentBalance
    }

    /// <summary>
    /// Table partyProduct filter attributes. Mapping table with product.
    /// </summary>
    [TzSetupTable(TzTable.PartyProduct)]
    public enum TzPartyProductFilter
    {
        /// <summary>
        /// The values are partyProductID 0, accountFID 1, partyFID 2 and productCode 3. accountFID,
        /// partyFID and productCode carry TzCoincedenceField. Only the partyFID join passes
        /// TzRemoveConstraint.Auto.
        /// </summary>
        [TzField("partyProductID", TzFieldType.Integer1m)]
        partyProductID = 0,

        [TzField("accountFID", TzFieldType.Integer1m), TzJoin(TzAccountFilter.accountID), TzCoincedenceField]
        accountFID,

        [TzField("partyFID", TzFieldType.Integer1m), TzJoin(TzPartyFilter.partyID, TzRemoveConstraint.Auto), TzCoincedenceField]
        partyFID,

        [TzField("productCode", TzFieldType.String, 0, 128), TzCoincedenceField]
        productCode,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        defaultAccountFID = accountFID,
        PartyFID = partyFID,
        /// <summary>
        /// The last alias, flt_ProductCategory, gives productCode (3), so an appended member would
        /// get 4, which is still unused.
        /// </summary>
        ID = partyProductID,
        // Rechnungsmaske (015): Produktcode der Zuordnung Partei-Produkt-Konto
        flt_ProductCategory = productCode,
    }

    /// <summary>
    /// TzPartyProduct frn filter
    /// </summary>
    [TzSetupTable(TzTable.PartyProduct, true)]
    public enum TzPartyProductFrnFilter
    {
        /// <summary>
        /// accountCode reaches TzAccountFrnFilter.code through accountFID. clientFID and partyNum
        /// reach columns of TzPartyFilter through partyFID, so each step goes from party-product to
        /// party.
        /// </summary>
        [TzReference("accountCode", TzPartyProductFilter.accountFID, TzAccountFrnFilter.code), TzValidationField]
        accountCode,

        [TzReference("clientFID", TzPartyProductFilter.partyFID, TzPartyFilter.clientFID)]
        clientFID,

        [TzReference("partyNum", TzPartyProductFilter.partyFID, TzPartyFilter.partyNum), TzValidationField]
        partyNum
    }

    /// <summary>
    /// Table payMethod filter columns
    /// </summary>
    [TzSetupTable(TzTable.PayMethod)]
    public enum TzPayMethodFilter
    {
        /// <summary>
        /// The values run from payMethodID = 0 to dateOfSigning = 11.
        /// </summary>
        [TzDescription("PayMethod unique identifier", TzRequieredState.requiered), TzField("payMethodID", TzFieldType.Integer1m)] payMethodID = 0,

        [TzDescription("Link to party", TzRequieredState.requiered), TzField("partyFID", TzFieldType.Integer1m), TzJoin(TzPartyFilter.partyID, TzRemoveConstraint.Auto), TzCoincedenceField] partyFID,

        /// <summary>
        /// payTypeFID is the only member with TzPaytypePaymethodValidationInfo.
        /// </summary>
        [TzDescription("Link to payType", TzRequieredState.requiered), TzField("payTypeFID", TzFieldType.Integer1m), TzJoin(TzPayTypeFilter.payTypeID), TzPaytypePaymethodValidationInfo, TzCoincedenceField] payTypeFID,

        [TzDescription("Link to account", TzRequieredState.requiered), TzField("accountFID", TzFieldType.Integer1m), TzJoin(TzAccountFilter.accountID), TzCoincedenceField] accountFID,

        /// <summary>
        /// bankFID is the only pay-method column marked TzRequieredState.both.
        /// </summary>
        [TzDescription("Link to bank", TzRequieredState.both), TzField("bankFID", TzFieldType.Integer1m), TzJoin(TzBankFilter.bankID), TzCoincedenceField] bankFID,

        [TzDescription("Link to Bank Account", TzRequieredState.requiered), TzField("bankAccountFID", TzFieldType.Integer1m), TzJoin(TzBankAccountFilter.bankAccountID), TzCoincedenceField] bankAccountFID,

        /// <summary>
        /// PartyType, PersonType, TP05_AccountType, TransactionMethodNumber and Seriennummer are
        /// among the aliases that give this column (6).
        /// </summary>
        [TzDescription("Shows to which type of party paymenthod linked (1 = Debtor, 2 = Creditor)", TzRequieredState.requiered), TzField("personRole", TzFieldType.Integer1m), TzCoincedenceField] personRole,

        [TzDescription("PayMethod accountNum", TzRequieredState.optional), TzField("accountNum", TzFieldType.String, 0, 36), TzCoincedenceField] accountNum,

        [TzDescription("PayMethod name", TzRequieredState.optional), TzField("name", TzFieldType.String, 1, 52), TzLocalization(29500, "name", null)] name,

        [TzDescription("PayMethod Payslip Code", TzRequieredState.optional), TzField("payslipCode", TzFieldType.String, 0, 36), TzCoincedenceField] payslipCode,

        [TzDescription("SEPA MndtId", TzRequieredState.optional), TzField("mandanteID", TzFieldType.String, 0, 35), TzCoincedenceField] mandanteID,

        /// <summary>
        /// dateOfSigning is typed SqlDateMin, and its TzXmlDateReplaceField names this same member.
        /// </summary>
        [TzDescription("SEPA DtOfSgntr", TzRequieredState.optional), TzField("dateOfSigning", TzFieldType.SqlDateMin), TzXmlDateReplaceField(TzPayMethodFilter.dateOfSigning), TzCoincedenceField] dateOfSigning,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        AccountFID = accountFID,
        AccountNrFID = accountFID,
        FKAccount = accountFID,
        AccountNumber = accountNum,
        iban = accountNum,
        IBAN_Identifier = accountNum,
        BankAccountFID = bankAccountFID,
        BankFID = bankFID,
        N_PayMethod = name,
        Name = name,
        PaymentName = name,
        PayMethodName = name,
        HolderPersonFID = partyFID,
        PA02_FID = partyFID,
        PartyFID = partyFID,
        PartyId = partyFID,
        ID = payMethodID,
        Id = payMethodID,
        PayMethodID = payMethodID,
        pmID = payMethodID,
        paymentType = payTypeFID,
        PayMethodType = payTypeFID,
        PayType = payTypeFID,
        PayTypeFID = payTypeFID,
        TypeFID = payTypeFID,
        PartyType = personRole,
        PayMethodPersonRole = personRole,
        PersonRoleEnum = personRole,
        PersonRoleFID = personRole,
        PersonType = personRole,
        TP05_AccountType = personRole,
        TzPayMethodKind = personRole,
        AccountID = accountFID,
        /// <summary>
        /// Bankverbindung gives accountFID (3), while Kontoverbindung gives bankAccountFID (5).
        /// </summary>
        Bankverbindung = accountFID,
        CPerId = accountFID,
        FK_AccountFID = accountFID,
        AccountNum = accountNum,
        /// <summary>
        /// Go by the right-hand member rather than the alias's wording: BANK_ID gives
        /// bankAccountFID (5) and ACCOUNT_ID gives bankFID (4).
        /// </summary>
        BANK_ID = bankAccountFID,
        ACCOUNT_ID = bankFID,
        BankkontoNr = bankFID,
        DateOfSigning = dateOfSigning,
        MandanteID = mandanteID,
        BankName = name,
        NAME = name,
        /// <summary>
        /// Debitor here gives partyFID (1), while TzPartyFrnFilter.Debitor gives isHaveDebtor.
        /// </summary>
        Debitor = partyFID,
        PARTY_ID = partyFID,
        PAY_METHOD_ID = payMethodID,
        /// <summary>
        /// PayMethodFID gives this table's own id, payMethodID (0).
        /// </summary>
        PayMethodFID = payMethodID,
        ESRID = payslipCode,
        PayslipCode = payslipCode,
        Bezahlart = payTypeFID,
        // BizBus-Mapper: Zahlungsweg eines Debitors oder Kreditors (mit TzPosttype.Debit/Credit verglichen)
        TransactionMethodNumber = personRole,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        BankAc = accountNum,
        Kontoverbindung = bankAccountFID,
        iBeznKontoverbdg = name,
        /// <summary>
        /// The last alias is TzPayTermID = partyFID (1). A member appended without an explicit
        /// value would get 2 and share its value with payTypeFID.
        /// </summary>
        Seriennummer = personRole,
        #endregion
        // Import des Servers (009 TzDebtorManager, TzCreditorManager): Zahlungsverbindungen der Partei
        TzPayTermID = partyFID,
    }

    #endregion Party views and related filters
}
