/*
 * Data row for a payment method, tagged with Map names for its table and columns. ComVisible with
 * ClassInterfaceType.None, so COM clients reach it only through IPayMethod. PersonRole is an enum
 * view over the stored PersonRoleFID integer.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [ComVisible(true), Guid("0E13D702-761A-4982-85D5-E8063CE9E77E"), ClassInterface(ClassInterfaceType.None)]
    [Map("PayMethod")]
    public class PayMethod : TzDataRow<int>, IPayMethod
    {
        /// <summary>
        /// Overridden only to attach its own column name; the value is still stored in
        /// TzDataRow&lt;int&gt;.
        /// </summary>
        [Map("payMethodID")]
        public override int ID { get => base.ID; set => base.ID = value; }
        [Map("partyFID")]
        public Int32 PartyFID { get; set; }
        [Map("accountFID")]
        public Int32 AccountFID { get; set; }
        [Map("bankAccountFID")]
        public Int32 BankAccountFID { get; set; }
        [Map("bankFID")]
        public Int32 BankFID { get; set; }
        [Map("payTypeFID")]
        public Int32 PayTypeFID { get; set; }
        [Map("accountNum")]
        public String AccountNum { get; set; }
        [Map("name")]
        public String Name { get; set; }
        [Map("payslipCode")]
        public String PayslipCode { get; set; }
        [Map("personRole")]
        public Int32 PersonRoleFID { get; set; }
        [MapHide]
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)PersonRoleFID; }
            set { PersonRoleFID = (int)value; }
        }

        public override void Reset()
        {
            base.Reset();
            // Set after base.Reset, so 6 is the value a reset row holds.
            PayTypeFID = 6;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
