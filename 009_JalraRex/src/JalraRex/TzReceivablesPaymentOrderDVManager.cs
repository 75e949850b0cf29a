/*
 * Payment data-view manager bound to the Receivable_Payment_Orders view, with HasStatic overridden
 * to true.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReceivablesPaymentOrderDVManager : TzPaymentDVManager // Page TzReceivablesPaymentOrderDataView
    {
        internal TzReceivablesPaymentOrderDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override bool HasStatic
        {
            get { return true; }
        }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Receivable_Payment_Orders; }
        }
    }
}
