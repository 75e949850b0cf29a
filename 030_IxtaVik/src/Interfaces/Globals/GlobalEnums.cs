using System;

namespace IxtaVik
{
    #region TzLanguageDataView
    ///<summary>DataView Enumerator for getting data from specified database table(s).</summary>
    public enum TzLanguageDataView
    {
        #region TzFilter clause
        [TzItem(TzLanguageFilter.languageID)]
        [TzSelectField(true, false, -1)]
        countryID,

        [TzItem(TzLanguageFilter.clientFID)]
        clientFID,

        [TzItem(TzLanguageFilter.code)]
        [TzSelectField(true, 0)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        code,

        [TzItem(TzLanguageFilter.name)]
        [TzSelectField(true, 1)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        name,

        [TzItem(TzLanguageFrnFilter.isDefault)]
        [TzSelectField(true, 2)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        isDefault,
        #endregion

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        Code = code,
        Name = name,
        Default = isDefault,
    }
    #endregion

    #region TzLanguageFilter
    ///<summary>Filter Enumerator for Language database table setup.</summary>
    [TzSetupTable(TzTable.Language)]
    public enum TzLanguageFilter
    {
        [TzDescription("Language unique identifier", TzRequieredState.requiered)]
        [TzField("languageID", TzFieldType.Integer1m)]
        languageID,

        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)] 
        [TzJoin(TzClientFilter.clientID)]
        [TzCoincedenceField]
        clientFID,

        [TzDescription("Language code", TzRequieredState.requiered)]
        [TzField("code", TzFieldType.String, 1, 3)]
        [TzCoincedenceField]
        [TzLocalization(7000, "code")]
        code,

        [TzDescription("Language name", TzRequieredState.requiered)]
        [TzField("name", TzFieldType.String, 1, 35)]
        name,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        LanguageID = languageID,
        // der Schlüssel der Sprache ist ihr Code: OnReminder vergleicht ihn mit dem Sprachcode der Mahntexte
        LanguageKey = code,
        ClientGUID = clientFID,
        Key = languageID,
        fid_Client = clientFID,
        ClientID = clientFID,
        Code = code,
        ID = languageID,
        ISOCode = code,
        LanguageText = name,
        OrgID = clientFID,
        Text = name,
        clubFID = clientFID,
        #endregion

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Catalog = code,
        LangId = code,
        #endregion

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        Name = name,
        ts_Code = code,
        ts_Language = code,
    }
    #endregion

    #region TzLanguageFrnFilter
    ///<summary>Foreign Filter Enumerator for Language database table setup.</summary>
    [TzSetupTable(TzTable.Language, true)]
    public enum TzLanguageFrnFilter
    {
        #region State management filters

        [TzField("defLanguageFID", TzFieldType.Integer1m,TzCriteriaFilter.defLanguageFID)]
        defLanguageFID,

        [TzField("isDefault",TzFieldType.False,TzCriteriaFilter.isDefaultLanguage)]
        isDefault,
        #endregion

        [TzField("convertedCode",TzFieldType.String,1,3,false)]
        [TzLocalization(533113, "Code before convertion")]
        convertedCode,

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        IsDefault = isDefault,

        // TzLanguageManager (009): der Code vor der Umwandlung
        Code = convertedCode,
    }
    #endregion

}
