/*
 * Payment order view shared by the payables and receivables variants, which the constructor's
 * dvEnum selects. On switching to static values it sets the isPending criterion of the active
 * variant to 1. Other view enums get only the base handling.
 */
namespace IxtaVik {
    using System;

    public class TzDataViewPaymentOrder : TzDataView {
        public TzDataViewPaymentOrder(TzTable table, TzDataViewEnum dvEnum, Type enumType, TzHelpTopic helpID)
            : base(table, dvEnum, enumType, helpID) {
        }

        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {//static values
                if (DataViewEnum == TzDataViewEnum.PayablesPaymentOrder) {
                    this[TzPayablesPaymentOrderDataView.isPending].CriteriaField.SingleValue = 1;
                } else if (DataViewEnum == TzDataViewEnum.ReceivablesPaymentOrder) {
                    this[TzReceivablesPaymentOrderDataView.isPending].CriteriaField.SingleValue = 1;
                }
            }
        }
    }
}
