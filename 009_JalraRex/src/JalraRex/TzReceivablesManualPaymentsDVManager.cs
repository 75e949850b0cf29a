/*
 * Payment data-view manager for the Receivable_Manual_Payments view. It adds helpers that clear
 * the payment-type and from-date criteria and exposes the Confirmed criterion.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReceivablesManualPaymentsDVManager : TzPaymentDVManager // Page TzReceivablesManualPaymentDataView
    {
        internal TzReceivablesManualPaymentsDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Receivable_Manual_Payments; }
        }

        /// <summary>
        /// Nulls the single value and both range bounds, so none of the three still restricts by
        /// payment type.
        /// </summary>
        internal void ResetPaymentType()
        {
            m_dataView[TzReceivablesManualPaymentDataView.PaymentType].CriteriaField.SingleValue = null;
            m_dataView[TzReceivablesManualPaymentDataView.PaymentType].CriteriaField.FirstValue = null;
            m_dataView[TzReceivablesManualPaymentDataView.PaymentType].CriteriaField.LastValue = null;
        }

        /// <summary>
        /// Clears only the DateFrom criterion, in its single-value and range forms.
        /// </summary>
        internal void ResetDates()
        {
            m_dataView[TzReceivablesManualPaymentDataView.DateFrom].CriteriaField.SingleValue = null;
            m_dataView[TzReceivablesManualPaymentDataView.DateFrom].CriteriaField.FirstValue = null;
            m_dataView[TzReceivablesManualPaymentDataView.DateFrom].CriteriaField.LastValue = null;
        }

        /// <summary>
        /// The criterion object is returned itself, so callers set its values directly on the data
        /// view.
        /// </summary>
        public TzCriteriaFieldAttribute Confirmed
        {
            get { return m_dataView[TzReceivablesManualPaymentDataView.Confirmed].CriteriaField;}
        }
    }
}
