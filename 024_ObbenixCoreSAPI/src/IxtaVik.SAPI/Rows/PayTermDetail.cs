/*
 * Maps one PayTermDetail row: PayTermFID links it to a PayTerm by integer key, and WithinDays and
 * Discount are an integer and a decimal cell, all read and written through TzPayTermDetailFilter
 * keys.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("F2649DB9-410B-46db-972F-BA59D3B45CE0")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PayTermDetail : TzDataRow, IPayTermDetail
    {
        public PayTermDetail() : base(TzTable.PayTermDetail)
        {
        }

        public override string ToString()
        {
            // Shows only WithinDays; a value of 14 gives "PayTermDetail: 14".
            return "PayTermDetail: " + this.WithinDays.ToString();
        }

        #region IPayTermDetail members

        public int PayTermFID
        {
            get { return this[TzPayTermDetailFilter.payTermFID].IntValue; }
            set { this[TzPayTermDetailFilter.payTermFID].Value = value;}
        }

        public int WithinDays
        {
            get { return this[TzPayTermDetailFilter.withinDays].IntValue; }
            set { this[TzPayTermDetailFilter.withinDays].Value = value;}
        }

        public decimal Discount
        {
            get { return this[TzPayTermDetailFilter.discount].DecimalValue; }
            set { this[TzPayTermDetailFilter.discount].Value = value;}
        }
        #endregion
    }
}
