#region using directives

using System;
using System.Data;
using IxtaVik;

#endregion

namespace JalraRex
{
    /// <summary>
    /// Art einer Protokollmeldung des Imports (TzDataManager): ein Fehler, der den Import nicht abbricht
    /// </summary>
    internal static class TzLogMessageKind
    {
        internal const TzLogicalErrors Failure = TzLogicalErrors.Error;
    }

    /// <summary>
    /// Vorgaben eines Vorlagemandanten für einen neuen Mandanten (TzDataManager.Import mit templateClientGuid)
    /// </summary>
    internal static class TzDefaultsManagerExtensions
    {
        internal static TzCommandError PrepareDefaults(this TzDefaultsManager manager, bool createNonExisting, Guid sourceClientGuid,
            int destClientID, Guid destClientGuid, DataSet ds, TzDBManager dbm)
        {
            return manager.PrepareDefaults(sourceClientGuid, destClientGuid, createNonExisting, ds);
        }
    }

    partial class TzDataManager
    {
        #region Suche ohne Kriterien/Sortierung (Tabellenmanager)

        /// <summary>
        /// Suche mit optionalen Kriterien und Sortierung (die Tabellenmanager lassen beide weg oder geben null)
        /// </summary>
        internal TzCommandError FindData(ref DataTable dt, TzTable tableEnum, Enum enumClientFID, TzCriteria criteria = null, TzOrder order = null)
        {
            return FindData(ref dt, tableEnum, enumClientFID, criteria ?? new TzCriteria(), order, null, null, false);
        }

        #endregion
    }
}
