/*
 * Represents a payment-term row whose Code, Description and DueDays live in TzPayTermFilter cells.
 * It also carries PayTermDetail rows in a list that the row owns, exposed typed through Details
 * and as IData for COM callers.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("E5FA0008-7567-4eee-8CD4-D4B388857D3F")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PayTerm : TzDataRow, IPayTerm
    {
        #region members
        /// <summary>
        /// Created once with the row and never replaced; Reset empties it in place, so references
        /// already handed out through Details keep pointing at the live list.
        /// </summary>
        DataRowList<PayTermDetail> details = new DataRowList<PayTermDetail>();
        #endregion

        public PayTerm() : base(TzTable.PayTerm)
        {
        }

        public override void Reset()
        {
            base.Reset();
            details.Clear();
        }

        public override string ToString()
        {
            // With Code "A" and Description "B" this yields "A - B".
            return Code + " - " + Description;
        }
        #region IPayTerm members

        public string Code
        {
            get { return this[TzPayTermFilter.code].StringValue; }
            set { this[TzPayTermFilter.code].Value = value;}
        }

        public string Description
        {
            get { return this[TzPayTermFilter.description].StringValue; }
            set { this[TzPayTermFilter.description].Value = value;}
        }

        public int DueDays
        {
            get { return this[TzPayTermFilter.dueDays].IntValue; }
            set { this[TzPayTermFilter.dueDays].Value = value;}
        }

        public DataRowList<PayTermDetail> Details
        {
            get { return this.details; }
        }

        IData IPayTerm.Details
        {
            get { return this.details;}
        }
        #endregion
    }
}
