namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Detail row for an invoice's pay term.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F2649DB9-410B-46DB-972F-BA59D3B45CE0")]
    [ComVisible(true)]
    public class PayTermDetail : TzDataRow, IPayTermDetail
    {
        /// <summary>
        ///   Initializes a new instance of the PayTermDetail class.
        /// </summary>
        public PayTermDetail()
            : base(TzTable.PayTermDetail)
        {
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return "PayTermDetail: " + this.WithinDays;
        }

        /// <summary>
        ///   Gets or sets the pay term this detail is connected to.
        /// </summary>
        public int PayTermFID
        {
            get { return this[TzPayTermDetailFilter.PayTermFID].IntValue; }
            set { this[TzPayTermDetailFilter.PayTermFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the discount days.
        /// </summary>
        public int WithinDays
        {
            get { return this[TzPayTermDetailFilter.WithinDays].IntValue; }
            set { this[TzPayTermDetailFilter.WithinDays].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the discount for the total amount.
        /// </summary>
        public decimal Discount
        {
            get { return this[TzPayTermDetailFilter.Discount].DecimalValue; }
            set { this[TzPayTermDetailFilter.Discount].Value = value; }
        }

        int IPayTermDetail.ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
    }
}
