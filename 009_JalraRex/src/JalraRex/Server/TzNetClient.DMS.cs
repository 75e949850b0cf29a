using System;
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
    }
}
