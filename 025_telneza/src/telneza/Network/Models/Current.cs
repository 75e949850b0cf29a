/*
 * Groups the current client, fiscal-year and VAT-period FIDs, while each SetCurrent class holds
 * one of these under the Map name Current.
 */
using TelneZa.Network;

namespace TelneZa.Models
{
    internal class Current
    {
        public int currClientFID { get; set; }

        public int currFiscalYearFID { get; set; }

        public int currVatPeriodFID { get; set; }

        public Current() { }
    }
}
