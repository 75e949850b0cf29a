using System;

using PelvaTor;
using TelbeNix;
using IxtaVik;

namespace AccountingSynchronization
{
    public class AccountingContext
    {
        private readonly TzClient _client;

        /// <summary>
        /// Initialisiert ein neues AccountingContext, das alle benötigten Objekte und Informationen enthält,
        /// die vom UnifiedJournalManager benötigt werden
        /// </summary>
        /// <param name="mode">Zeigt, ob der SyncManagerMode im Development- oder Production-Modus ist</param>
        public AccountingContext(SyncManagerMode mode)
        {
            Mode = mode;
            _client = TzClient.Instance;
        }

        /// <summary>
        /// Der Schlüsselwährungscode
        /// </summary>
        public string KeyCurrencyCode
        {
            get { return _client.Client[TzClientFrnFilter.KeyCurrencyCode].StringTrimValue; }
        }

        /// <summary>
        /// Ob die Schlüsselwährung nach Schweizer Art gerundet wird
        /// </summary>
        public bool IsKCSwissRounded
        {
            get { return _client.Client[TzClientFilter.IsKCSwissRounded].BooleanValue; }
        }

        /// <summary>
        /// Ob die Liste live sein soll oder nicht
        /// </summary>
        public SyncManagerMode Mode { get; private set; }

        /// <summary>
        /// Ob mit Nebenbücher gearbeitet wird.
        /// </summary>
        public bool WithSubLedgers
        {
            get { return _client.SaR.Access(TzAccessArea.ARAPRunningAddressAccountJournalFilter) || _client.SaR.Access(TzAccessArea.ARAPRunningProductJournalFilter); }
        }

        public void OpenTransaction(Guid transactionId)
        {
            var transactionType = TzTransactionType.ciJournal;
            var editorType = TzTransactionEditorType.btCreditDebit;
            _client.FormTransaction.GetTransaction(editorType, transactionType, transactionId, null, FillAction.None);
        }
    }
}
