namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Data for an invoice's pay term.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E5FA0008-7567-4EEE-8CD4-D4B388857D3F")]
    [ComVisible(true)]
    public class PayTerm : TzDataRow, IPayTerm
    {
        /// <summary>Pay term details (multiple payterms/invoice).</summary>
        private DataRowList<PayTermDetail> details = new DataRowList<PayTermDetail>();

        /// <summary>
        ///   Initializes a new instance of the PayTerm class.
        /// </summary>
        public PayTerm()
            : base(TzTable.PayTerm)
        {
        }

        /// <summary>
        ///   Sets the internal state of the TzObject to its default value.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.details.Clear();
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.Code + " - " + this.Description;
        }

        /// <summary>
        ///   Gets or sets the code of the pay term.
        /// </summary>
        public string Code
        {
            get { return this[TzPayTermFilter.Code].StringValue; }
            set { this[TzPayTermFilter.Code].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the description of the pay term.
        /// </summary>
        public string Description
        {
            get { return this[TzPayTermFilter.Description].StringValue; }
            set { this[TzPayTermFilter.Description].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the days due for this pay term.
        /// </summary>
        public int DueDays
        {
            get { return this[TzPayTermFilter.DueDays].IntValue; }
            set { this[TzPayTermFilter.DueDays].Value = value; }
        }

        /// <summary>
        ///   Gets the pay term detail object of this pay term.
        /// </summary>
        public DataRowList<PayTermDetail> Details
        {
            get { return this.details; }
        }

        /// <summary>
        ///   Gets the pay term detail object of this pay term.
        /// </summary>
        IData IPayTerm.Details
        {
            get { return this.details; }
        }

        int IPayTerm.ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
    }
}
