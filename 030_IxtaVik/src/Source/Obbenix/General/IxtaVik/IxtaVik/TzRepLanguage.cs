using System;

namespace IxtaVik
{
    /// <summary>
    /// Enum with remove constraint types.
    /// </summary>
    public enum TzRemoveConstraint
    {
        Ignore = 0, // ignore constraint    
        Resolve = 1, // delete all linked contents
        Auto = 2, // ignore constraint if records are inserted later, no matter its status,            
        Abort = 3 // abort
    }

    /// <summary>
    /// Names of the standard report languages.
    /// </summary>
    public static class TzReportLanguagesNames
    {
        public const string French = "Français Standard";
        public const string English = "English Standard";
    }

    /// <summary>
    /// Database table filter for TzRepLanguageTable.
    /// </summary>
    [TzSetupTable(TzTable.RepLanguage)]
    public enum TzRepLanguageFilter
    {
        [TzField("repLanguageID", TzFieldType.Integer1m)]
        repLanguageID,

        [TzField("code", TzFieldType.String, 1, 10), TzCoincedenceField]
        code,

        [TzField("name", TzFieldType.String, 1, 32), TzCoincedenceField]
        name,

        [TzField("isSystem", TzFieldType.False)]
        isSystem,

        /// <summary>
        /// XML definitions:
        /// TzClientReportTreeNodeDefinition - node in the report tree
        /// TzReportTreeGroupDefinition - definition for new report tree group
        /// </summary>
        [TzField("reportTreeConfig", TzFieldType.String)]
        reportTreeConfig,

        [TzField("version", TzFieldType.Version, 1, 128)]
        version,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Name = name,
        RepLanguageID = repLanguageID,
        ID = repLanguageID,
        Version = version,
        ReportTreeConfig = reportTreeConfig,
        Code = code,
        REP_LANGUAGE_VERSION = version,
        REP_LANGUAGE_NAME = name,
        LanguageName = name,
        REP_LANGUAGE_ID = repLanguageID,
        REP_LANGUAGE_IS_SYSTEM = isSystem,
        REP_LANGUAGE_REP_CODEPAGE = reportTreeConfig,
        #endregion
    }

    /// <summary>
    /// Database table filter for TzRepLanguageFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.RepLanguage, true)]
    public enum TzRepLanguageFrnFilter
    {
        [TzField("dbID", TzFieldType.String, false)]
        dbID
    }
}
