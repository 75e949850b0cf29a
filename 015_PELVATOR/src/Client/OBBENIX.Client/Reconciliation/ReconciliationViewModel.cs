/*
 * Holds reconciliation screen state for data binding: the two flag properties raise
 * PropertyChanged only when their value actually changes, while the period, view, filter, account
 * code and type are plain auto-properties that notify no listener when reassigned.
 */
using System.ComponentModel;
using IxtaVik;

namespace PelvaTor.Reconciliation
{
    public class ReconciliationViewModel : INotifyPropertyChanged
    {
        private bool _autoResolveButtonVisible;
        private bool _showBalanceErrors;

        public event PropertyChangedEventHandler PropertyChanged;


        public bool AutoResolveButtonVisible
        {
            get => _autoResolveButtonVisible;
            set
            {
                // Comparing first means assigning the current value raises no event;
                // ShowBalanceErrors follows the same pattern.
                if (_autoResolveButtonVisible != value)
                {
                    _autoResolveButtonVisible = value;
                    RaisePropertyChanged(nameof(AutoResolveButtonVisible));
                }
            }
        }

        public bool ShowBalanceErrors
        {
            get => _showBalanceErrors;
            set
            {
                if (_showBalanceErrors != value)
                {
                    _showBalanceErrors = value;
                    RaisePropertyChanged(nameof(ShowBalanceErrors));
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when nothing has subscribed, and reads the
            // delegate only once for the check and the call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ReconciliationPeriod ReconciliationPeriod { get; set; }

        public ReconciliationView ReconciliationView { get; set; }

        public bool OnlyUnprocessed { get; set; } = true;

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string AccountCode { get; set; } = string.Empty;

        public ReconciliationTypeEnum ReconciliationType { get; set; } = ReconciliationTypeEnum.Unknown;
    }
}
