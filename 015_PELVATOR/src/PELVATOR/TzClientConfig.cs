/*
 * Holds the settings for one client: nested settings objects, layout strings for the controls,
 * valuation and posting flags, and inbox paths. UpdateIfNeeded moves a stored config forward by
 * stepping UpdateVersion up to CurrentUpdateVersion, and each step applies the change for that
 * version using values read from the client row. A stored version above the current one is logged
 * and lowered, and no steps run. The DMSManager is built on first read from DMSManagerSettings and
 * then cached, and setting DMSManagerSettings drops the cached instance so the next read rebuilds
 * it. Reset clears the versioning, paths, integration strings and DMS state and resets the payment
 * order settings, but leaves the other fields as they are.
 */
using System;
using TelbeNix;
using IxtaVik;
using IxtaVik.ESR;

namespace PelvaTor
{
    [TzConfigClass]
    public class TzClientConfig
    {
        #region Versioning

        /// <summary>
        /// UpdateIfNeeded steps up to this value. Each loop pass handles the step for the current
        /// UpdateVersion, so raising this value needs a matching branch in that loop.
        /// </summary>
        private static int CurrentUpdateVersion = 1;
        public         int Version;
        public         int UpdateVersion;

        #endregion

        /// <summary>
        /// Filled in by UpdateIfNeeded and cleared by Reset.
        /// </summary>
        public string _CLIENT_ = string.Empty;

        public TzPaymentOrderSettings PaymentOrderSettings = new TzPaymentOrderSettings();

        public TzValuationSettings ValuationSettings = new TzValuationSettings();
        public TzBackPostingsSettings BackPostingsSettings = new TzBackPostingsSettings();
        public TzRecurrentTransactionSettings RecurrentTransactionSettings = new TzRecurrentTransactionSettings();
        public TzReminderFormSettings ReminderFormSettings = new TzReminderFormSettings();
        public TzConsolidationDataSettings ConsolidationSettings = new TzConsolidationDataSettings();

        public ESRSettings ESRSettings = new ESRSettings();
        public bool isTransactionTextMandatory;

        /// <summary>
        /// Backing store for DMSManagerSettings. Write it through the property so the cached
        /// DMSManager is dropped as well.
        /// </summary>
        [TzConfigIgnoreItem]
        private string _dmsManagerSettings; //keep for backwards compatibility

        //This setting in TzSettings (machinewide config) is more reasonable, but for commpatibility I keep it in client config
        public string SimpleControlSettings = string.Empty;

        public string                 CompoundControlSettings               = string.Empty;
        public string                 SalesInvoiceControlSettings           = string.Empty;
        public string                 PurchaseInvoiceControlSettings        = string.Empty;
        public string                 PartyControlSettings                  = string.Empty;
        public string                 DebtorControlSettings                 = string.Empty;
        public string                 CreditorControlSettings               = string.Empty;
        public string                 RecurrentControlSettings              = string.Empty;
        public string                 SalesPrePaymentControlSettings        = string.Empty;
        public string                 PurchasePrePaymentControlSettings     = string.Empty;
        public string                 eInvoiceSettings                      = string.Empty;
        public string                 docuwareSettings                      = string.Empty;
        public bool                   ValuationGLAccounts                   = true;
        public bool                   ValuationDebtorAccounts               = true;
        public bool                   ValuationCreditorAccounts             = true;
        public bool                   ValuationUseLowValueMethod            = true;
        public bool                   ValuationGLBackpostings               = false;
        public bool                   ValuationDebtorBackpostings           = false;
        public bool                   ValuationCreditorBackpostings         = false;
        public bool                   AutoDistributeBudgetAmounts           = true;
        public bool                   AskUserForControlISOCodes             = true;
        public bool                   CamtValueDateAsDocDate                = true;
        /// <summary>
        /// Nullable so that "not set" stays distinct from false. Reset puts it back to null.
        /// </summary>
        public bool?                  AccSyncAutoResolveVat                 = null;
        public bool                   ReconciliationWithoutSubledgers       = false;
        public string                 EInvoiceInboxPath                     = string.Empty;
        public string                 ScanInboxPath                         = string.Empty;
        public string                 DebtorScanInboxPath                   = string.Empty;
        [TzConfigIgnoreItem]
        public DMSManager             DMSManager
        {
            get
            {
                // Built on first use from the current DMSManagerSettings and reused until that
                // setting changes or Reset runs.
                if (_dmsManager == null)
                {
                    _dmsManager = new DMSManager(DMSManagerSettings);
                }
                return _dmsManager;
            }
        }

        #region Inbox

        public bool InboxActivated;

        #endregion

        /// <summary>
        /// Setting UpdateVersion to 0 makes the next UpdateIfNeeded run every step again. For
        /// example, InboxActivated is not cleared here, but step 0 then copies it from the client
        /// row again.
        /// </summary>
        public void Reset()
        {
            Version = 0;
            UpdateVersion = 0;
            AskUserForControlISOCodes = true;

            EInvoiceInboxPath = string.Empty;
            ScanInboxPath = string.Empty;
            DebtorScanInboxPath = string.Empty;

            eInvoiceSettings = string.Empty;
            docuwareSettings = string.Empty;
            DMSManagerSettings = string.Empty;
            _dmsManager = null;

            _CLIENT_ = string.Empty;

            AccSyncAutoResolveVat = null;

            PaymentOrderSettings.Reset();
        }

        public void UpdateIfNeeded(TzDataRow client)
        {
            // The trimmed designation is followed by a new GUID in N format (32 hex digits without
            // hyphens) inside brackets. For example, "Main" gives "Main [" + 32 hex digits + "]",
            // so two calls for the same client never give the same value.
            _CLIENT_ = client[TzClientFilter.Designation].StringTrimValue + string.Format(" [{0:N}]", Guid.NewGuid());

            // Example: a stored value of 3 with a current value of 1 is logged and set to 1, and
            // no update steps run.
            if (UpdateVersion > CurrentUpdateVersion)
            {
                TzTypesSettings.LogMessage("TzClientConfig.CheckForUpdates", String.Format("Reset client config update version. UpdateVersion: {0}, CurrentUpdateVersion: {1}", UpdateVersion, CurrentUpdateVersion)); 
                UpdateVersion = CurrentUpdateVersion;
            }
            else if (UpdateVersion < CurrentUpdateVersion)
            {
                // Example: starting at 0, the pass for 0 copies the client's Pop3InboxUsage flag
                // into InboxActivated and then increments to 1, which ends the loop.
                while (UpdateVersion < CurrentUpdateVersion)
                {
                    TzTypesSettings.LogMessage("TzClientConfig.CheckForUpdates", String.Format("Update client config. UpdateVersion: {0}, CurrentUpdateVersion: {1}", UpdateVersion, CurrentUpdateVersion));
                    if (UpdateVersion == 0)
                    {
                        TzTypesSettings.LogMessage("TzClientConfig.CheckForUpdates", "Update for InboxActivated");
                        InboxActivated = client[TzClientFrnFilter.Pop3InboxUsage].BooleanValue;
                    }
                    UpdateVersion++;
                }
            }
        }

        //***************************************
        //*     DMS Settings - 2 way binding    *
        //***************************************

        public string DMSManagerSettings
        {
            get => _dmsManagerSettings;
            set
            {
                // Setting the value also drops the cached manager, so the DMSManager getter builds
                // a new one from this value.
                _dmsManagerSettings = value;
                _dmsManager = null;
            }
        }

        [TzConfigIgnoreItem]
        private DMSManager _dmsManager;

    }
}
