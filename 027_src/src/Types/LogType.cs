/*
 * Enumerates the application's log categories. Each member has a Description holding its internal
 * name and a TzLocalization entry with an English fallback label. Unknown alone is also marked
 * LogVisibility(false).
 */
using System.ComponentModel;

namespace IxtaVik
{
    public enum LogType
    {
        /// <summary>
        /// Implicit value 0, so default(LogType) and any unset LogType field read as Unknown. It is
        /// the only category with a visibility attribute set to false.
        /// </summary>
        [Description("Unknown")]
        [LogVisibility(false)]
        [TzLocalization(TzLocalizationItem.LogType_Unknown, "Unknown Log")]
        Unknown,

        [Description("PelvaTor")]
        [TzLocalization(TzLocalizationItem.LogType_Client, "Client Log")]
        Client,

        /// <summary>
        /// Each Error variant reuses its base Description with an Error suffix: PelvaTor becomes
        /// PelvaTorError, AlmeDex becomes AlmeDexError, and FenvaVik becomes FenvaVikError.
        /// </summary>
        [Description("PelvaTorError")]
        [TzLocalization(TzLocalizationItem.LogType_ClientError, "Client Error Log")]
        ClientError,
        
        [Description("AlmeDex")]
        [TzLocalization(TzLocalizationItem.LogType_ServerAgent, "Server Agent Log")]
        ServerAgent,

        [Description("AlmeDexError")]
        [TzLocalization(TzLocalizationItem.LogType_ServerAgentError, "Server Agent Error Log")]
        ServerAgentError,
        
        [Description("FenvaVikService")]
        [TzLocalization(TzLocalizationItem.LogType_ServerService, "Server Service Log")]
        ServerService,
        
        [Description("FenvaVik")]
        [TzLocalization(TzLocalizationItem.LogType_Server, "Server Log")]
        Server,

        [Description("FenvaVikError")]
        [TzLocalization(TzLocalizationItem.LogType_ServerError, "Server Error Log")]
        ServerError,
        
        [Description("ObbenixImport")]
        [TzLocalization(TzLocalizationItem.LogType_Import, "Import Log")]
        Import,

        [Description("BelraZoService")]
        [TzLocalization(TzLocalizationItem.LogType_UtilityService, "Utility Service Log")]
        UtilityService,

        [Description("ObbenixReport")]
        [TzLocalization(TzLocalizationItem.LogType_Report, "Report Log")]
        Report,

        [Description("ObbenixSQLError")]
        [TzLocalization(TzLocalizationItem.LogType_SQLError, "SQL Error Log")]
        SQLError,

        [Description("SelviRelLog")]
        [TzLocalization(TzLocalizationItem.LogType_BankCommunication, "Bank Communication Log")]
        BankCommunication,

        [Description("TordaVo")]
        [TzLocalization(TzLocalizationItem.LogType_Scan, "Scan Log")]
        Scan,

        /// <summary>
        /// Last member, implicit value 14. Values follow declaration order, so inserting a category
        /// earlier changes the number of every category after it.
        /// </summary>
        [Description("IxvaLia")]
        [TzLocalization(TzLocalizationItem.LogType_RestServer, "REST Server Log")]
        RestServer
    }
}
