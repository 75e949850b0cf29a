/*
 * Data row with Map names for its ID, PayTermFID, WithinDays and Discount columns, reachable by
 * COM only through IPayTermDetail. ToString shows the days, e.g. "PayTermDetail: 10".
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true), Guid("70D98B6F-CAD3-48F0-BCC0-7CC93A2CCD8C"), ClassInterface(ClassInterfaceType.None)]
    [Map("PayTermDetail")]
    public class PayTermDetail : TzDataRow<int>, IPayTermDetail
    {
        [Map("payTermDetailID")]
        public override int ID { get => base.ID; set => base.ID = value; }
        [Map("payTermFID")]
        public int PayTermFID { get; set; }
        [Map("withinDays")]
        public int WithinDays { get; set; }
        [Map("discount")]
        public decimal Discount { get; set; }

        public override string ToString()
        {
            return "PayTermDetail: " + WithinDays.ToString();
        }
    }
}
