using System;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    /// <summary>
    /// DMS-Einstellungen eines Mandanten (aus den Aufrufen in OnTransactionFileManager und SaveClientConfig)
    /// </summary>
    public partial class TzNetClient
    {
        #region DMS

        /// <summary>
        /// Die Anbieter und Profile der DMS-Einstellungen (DMSManagerSettings, wie sie in der Mandantenkonfiguration
        /// unter DMSManagerSettings stehen); ohne Einstellungen ein DMSManager ohne Anbieter
        /// </summary>
        public DMSManager GetDMSManager(string dmsSettings)
        {
            return new DMSManager(string.IsNullOrWhiteSpace(dmsSettings) ? null : dmsSettings);
        }

        #endregion

        #region Sitzung ausserhalb eines Befehls

        /// <summary>
        /// Führt eine Arbeit in der SQL-Sitzung des Mandanten aus, wie Execute es für einen Befehl tut: die Datenbank des
        /// Mandanten (ohne Mandant die des Benutzers) mit Transaktion; sie endet mit dem Ergebnis (Commit, bei Fehler
        /// Rollback). Für die Aktionen der Automatisierung mit InitSQL (RemoteAutomationAction), die ohne Befehl laufen.
        /// </summary>
        internal TzCommandError ExecuteInSession(Func<TzCommandError> work)
        {
            TzCommandError err = sqlHelper.InitSQL(sqlHelper.GetDB());
            if (err != TzCommandError.OK)
                return err;
            try
            {
                err = work();
            }
            catch
            {
                // die Arbeit ist abgebrochen: Rollback wie bei einem Fehler
                err = TzCommandError.INTERNAL_EXCEPTION;
                throw;
            }
            finally
            {
                err = sqlHelper.DoneSQL(err);
            }
            return err;
        }

        #endregion
    }
}
