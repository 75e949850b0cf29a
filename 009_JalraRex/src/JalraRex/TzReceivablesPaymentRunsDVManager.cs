/*
 * Payment data-view manager for the Receivable_Payment_Runs view, with HasStatic set to false. It
 * decides whether a run is confirmed from the FinalDate criterion.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReceivablesPaymentRunsDVManager : TzPaymentDVManager // Page TzReceivablesPaymentRunDataView
    {
        internal TzReceivablesPaymentRunsDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override bool HasStatic
        {
            get { return false; }
        }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Receivable_Payment_Runs; }
        }

        public override bool IsConfirmed
        {
            get {
                // The null check comes first so an unset criterion yields false rather than
                // failing the bool cast.
                return m_dataView[TzReceivablesPaymentRunDataView.FinalDate].CriteriaField.SingleValue != null && (bool)m_dataView[TzReceivablesPaymentRunDataView.FinalDate].CriteriaField.SingleValue;
            }
        }
    }
}
