/*
 * Declares the bank table as attributed enums. TzBankFilter gives the stored columns with TzField
 * names and types, including the join from countryFID to TzCountryFilter.countryID.
 * TzBankFrnFilter adds countryCode, read through that join. Both enums end with alias members that
 * reuse existing values, so many spellings address one column.
 */
using System;
using System.Windows.Forms;

namespace IxtaVik
{
    #region TzBankFilter
    [TzSetupTable(TzTable.Bank)]
    public enum TzBankFilter
    {
        [TzDescription("Bank unique identifier", TzRequieredState.requiered)]
        [TzField("bankID", TzFieldType.Integer1m)]
        bankID,
        /// <summary>
        /// Joined to TzClientFilter.clientID with TzRemoveConstraint.Auto, whereas the countryFID
        /// join gives no removal constraint. clientFID and code are the members marked
        /// TzCoincedenceField.
        /// </summary>
        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID,
        /// <summary>
        /// Required and localized. Nine aliases below equal it: BankNo, BC, bkCode, ClearingNr,
        /// ftClearingNo, bfCode, Code, Norm and TADC_BK_CODE.
        /// </summary>
        [TzDescription("Bank code", TzRequieredState.requiered)]
        [TzField("code", TzFieldType.String, 1, 12)]
        [TzCoincedenceField]
        [TzLocalizationAttribute(7300, "code", null)]
        code,
        [TzDescription("Name of bank", TzRequieredState.optional)]
        [TzField("name", TzFieldType.String, 1, 64)]
        name,
        [TzDescription("Bank address", TzRequieredState.optional)]
        [TzField("address", TzFieldType.String, 0, 64)]
        address,
        [TzDescription("Bank post address", TzRequieredState.optional)]
        [TzField("postAddress", TzFieldType.String, 0, 64)]
        postAddress,
        [TzDescription("Bank city", TzRequieredState.optional)]
        [TzField("city", TzFieldType.String, 0, 64)]
        city,
        /// <summary>
        /// bankPC and zipCode are separate columns. BPostAddress is an alias of bankPC, not of
        /// postAddress.
        /// </summary>
        [TzDescription("Bank postal code", TzRequieredState.optional)]
        [TzField("bankPC", TzFieldType.String, 0, 22)]
        bankPC,
        [TzDescription("SWIFT", TzRequieredState.optional)]
        [TzField("swift", TzFieldType.String, 0, 12)]
        swift,
        [TzDescription("Bank zip code", TzRequieredState.optional)]
        [TzField("zipCode", TzFieldType.String, 0, 22)]
        zipCode,
        [TzDescription("Link to country", TzRequieredState.optional)]
        [TzField("countryFID", TzFieldType.Integer1m)]
        [TzJoin(TzCountryFilter.countryID)]
        countryFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        BankID = bankID,
        bkID = bankID,
        /// <summary>
        /// Because ID, FID, bkID and BankID all share the value of bankID, Enum.ToString on that
        /// value may return any of these names.
        /// </summary>
        ID = bankID,
        Client = clientFID,
        ClientFID = clientFID,
        clientID = clientFID,
        BankNo = code,
        BC = code,
        bkCode = code,
        ClearingNr = code,
        ftClearingNo = code,
        CountryFID = countryFID,
        tzCountry_ID = countryFID,
        BIC_SWIFT = swift,
        BICFI = swift,
        Address = address,
        bfStreet = address,
        TADC_BK_ADDRESS = address,
        FID = bankID,
        bfPostNo = bankPC,
        BPostAddress = bankPC,
        TADC_BK_PC = bankPC,
        bfPlace = city,
        City = city,
        TADC_BK_CITY = city,
        bfCode = code,
        Code = code,
        Norm = code,
        TADC_BK_CODE = code,
        CountryID = countryFID,
        TADC_BK_COUNTRY_FID = countryFID,
        bfName = name,
        Name = name,
        TADC_BK_NAME = name,
        PostAddress = postAddress,
        TADC_BK_POSTADDRESS = postAddress,
        bfSWIFT = swift,
        bic = swift,
        Swift = swift,
        TADC_BK_SWIFT = swift,
        bfZipCode = zipCode,
        TADC_BK_ZIP = zipCode,
        ZipCode = zipCode,

        // Bankkonten-Liste (015)
        Bank = name,
    }
    #endregion

    #region TzBankFrnFilter
    [TzSetupTable(TzTable.Bank, true)]
    public enum TzBankFrnFilter
    {
        /// <summary>
        /// TzBankAccountFrnFilter.bankCountryCode reads this member for a bank account, two links
        /// away. TzBankDataView.country reads it directly for a bank.
        /// </summary>
        [TzReference("countryCode", TzBankFilter.countryFID, TzCountryFilter.code)]
        [TzDescription("Code of linked country", TzRequieredState.optional)]
        countryCode,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        bfCountryCode = countryCode,
        CountryCode = countryCode,
        TADC_FTBK_COUNTRY_CODE = countryCode,
        // Land der Bank für die IBAN (015 TzGridPayMethod)
        ibanCountryCode = countryCode,
    }
    #endregion
}
