/*
 * Data row for a payment type with its Map column names, exposed to COM only through IPayType.
 * PersonRole casts PersonRoleFID to and from TzPersonRole, so both properties read the same
 * integer. ToString returns Name.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [ComVisible(true), Guid("AA687438-1366-49BA-8ACA-4915917DF5C1"), ClassInterface(ClassInterfaceType.None)]
    [Map("PayType")]
    public class PayType : TzDataRow<int>, IPayType
    {
        [Map("payTypeID")]
        public override int ID { get => base.ID; set => base.ID = value; }
        [Map("personRoleFID")]
        public Int32 PersonRoleFID { get; set; }
        [Map("name")]
        public String Name { get; set; }
        [Map("isManual")]
        public bool IsManual { get; set; }
        [MapHide]
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)PersonRoleFID; }
            set { PersonRoleFID = (int)value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
