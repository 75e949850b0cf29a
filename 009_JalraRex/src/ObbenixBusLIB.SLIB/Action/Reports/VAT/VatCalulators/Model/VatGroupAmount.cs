/*
 * Running Amount for one VAT group, starting at Amount.Empty unless an initial amount is given.
 */
namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatGroupAmount
    {
        public VatGroupAmount(VatGroup vatGroup)
        {
            VatGroup = vatGroup;
            Amount = Amount.Empty;
        }

        public VatGroupAmount(VatGroup vatGroup, Amount amount)
        {
            VatGroup = vatGroup;
            Amount = amount;
        }

        /// <summary>
        /// A credit adds and a debit subtracts, so crediting 100/8 and then debiting 30/2.4 leaves
        /// 70/5.6.
        /// </summary>
        public void AddAmount(Amount amount, bool isDebit)
        {
            if (isDebit)
            {
                Amount -= amount;
            }
            else
            {
                Amount += amount;
            }
        }

        /// <summary>
        /// Always subtracts, whatever side the posting is on.
        /// </summary>
        public void DeductAmount(Amount amount)
        {
            Amount -= amount;
        }

        public VatGroup VatGroup { get; }

        public Amount Amount { get; private set; }
    }
}
