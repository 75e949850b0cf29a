/*
 * Payment term of one client (ClientFID) with DueDays and its PayTermDetail rows, which link back
 * through PayTermFID.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Data.Model
{
    public class PayTerm
    {
        public int PayTermID { get; set; }
        public int ClientFID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int DueDays { get; set; }
        public ICollection<PayTermDetail> PayTermDetails { get; set; }
    }
}
