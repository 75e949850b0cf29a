/*
 * Declares the bank connection settings table as attributed enums. TzBankConnectionSettingsFilter
 * lists the stored columns, of which settings and automationSettings are marked EncryptedField
 * with clientFID. TzBankConnectionSettingsFrnFilter adds publicSettings, which is supplied by a
 * TzCriteriaFilter rather than stored.
 */
using System;
using IxtaVik.Encryption;

namespace IxtaVik
{
    #region TzBankConnectionSettingsFilter
    [TzSetupTable(TzTable.BankConnectionSettings)]
    public enum TzBankConnectionSettingsFilter
    {
        [TzField("bankConnectionSettingsID", TzFieldType.Integer1m)]
        bankConnectionSettingsID,
        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID,
        [TzField("name", TzFieldType.String, 1, 64)]
        [TzCoincedenceField]
        name,
        [TzField("description", TzFieldType.String, 0, 512)]
        description,
        /// <summary>
        /// The EncryptedField argument is this same enum's clientFID member, so both encrypted
        /// columns are tied to the row's client link. TzBankAccountFrnFilter.bcSettings reads this
        /// column through a bank account.
        /// </summary>
        [TzDescription("Bank Connection settings", TzRequieredState.optional)]
        [TzField("settings", TzFieldType.String)]
        [EncryptedField(TzBankConnectionSettingsFilter.clientFID)]
        settings,
        [TzDescription("Bank Connection settings for automation", TzRequieredState.optional)]
        [TzField("automationSettings", TzFieldType.String)]
        [EncryptedField(TzBankConnectionSettingsFilter.clientFID)]
        automationSettings,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientID = clientFID,
        /// <summary>
        /// bbsColumn_Description and bbsColumn_Name share their values with description and name
        /// and, as aliases, carry no attributes.
        /// </summary>
        bbsColumn_Description = description,
        bbsColumn_Name = name,
        // verschlüsselte Einstellungen der Bankschnittstelle (015 BankCommunicator)
        bbsColumn_EBICSSettings_Encrypted = settings,
        // Schlüssel der Zeile, unter dem 009 OnBankConnectionSettings die Verbindungen liest und löscht
        GUID = bankConnectionSettingsID,
    }
    #endregion

    #region TzBankConnectionSettingsFrnFilter
    [TzSetupTable(TzTable.BankConnectionSettings, true)]
    public enum TzBankConnectionSettingsFrnFilter
    {
        /// <summary>
        /// Not the same column as TzBankAccountFilter.publicSettings: its value comes from
        /// TzCriteriaFilter.bankConnectionPublicSettings.
        /// </summary>
        [TzField("publicSettings", TzFieldType.String, TzCriteriaFilter.bankConnectionPublicSettings)]
        publicSettings,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        brfColumn_BankConnectionSettings_PublicSettings = publicSettings,
    }
    #endregion
}
