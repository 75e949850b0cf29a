/*
 * Holds payment-run options as separate debtor and creditor fields with defaults from
 * initializers, plus SplitterDistance, a property over a private field that starts at 135 and is
 * the only member marked TzConfigItem.
 */
namespace PelvaTor
{
    using IxtaVik;

    [TzConfigClass]
    public class TzPaymentRunSettings
    {
        public int ToleranceDaysCreditor;
        public int ToleranceDaysDebtor;
        public bool WithoutManualPaymentsDebtor = true;
        public bool WithoutManualPaymentsCreditor = true;
        public int DiscountCreditor = 1;
        public int DiscountDebtor = 1;
        public int DueDateTypeDebtor = 1;
        public int DueDateTypeCreditor = 1;

        private int splitterDistance = 135;

        [TzConfigItem]
        public int SplitterDistance
        {
            get { return this.splitterDistance; }
            set { this.splitterDistance = value; }
        }

        public TzPaymentRunSettings()
        { }
    }

}
