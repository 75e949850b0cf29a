/*
 * Holds one balance item's amount range, date ranges, sequence number, currency and document ID as
 * public fields.
 */
namespace PelvaTor
{
    #region Usings
    using System;
    

    #endregion


    public class TzBalanceItem
    {

        public decimal BalanceFrom;
        public decimal BalanceTo;

        /// <summary>
        /// By default dateFrom is later than dateTo until both are assigned.
        /// </summary>
        public DateTime dateFrom = DateTime. MaxValue;
        public DateTime dateTo = DateTime.MinValue;

        public DateTime creationDateFrom   = DateTime.MinValue ;
        public DateTime creationDateUntil  = DateTime.MinValue;

        public int      SequenceNumber = -1;
        public string   Currency       = "";
        public string   DocumentID     = "";

       }
}
