/*
 * Wraps a PayType row, with Name, IsManual and the person-role key stored as cells reached through
 * TzPayTypeFilter. PersonRole offers the same key as a TzPersonRole enum.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("34864B1C-1491-42e1-B75E-A3D568890F6F")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PayType : TzDataRow, IPayType
    {
        public PayType() : base(TzTable.PayType)
        {
        }
        public override string ToString()
        {
            return Name;
        }
        #region IPayType members

        public int PersonRoleFID
        {
            get { return this[TzPayTypeFilter.personRoleFID].IntValue; }
            set { this[TzPayTypeFilter.personRoleFID].Value = value;}
        }

        public TzPersonRole PersonRole
        {
            // No range check on the cast, so an integer not defined in the enum still comes back
            // as an unnamed TzPersonRole value; the setter stores the enum's integer in the same
            // personRoleFID cell.
            get { return (TzPersonRole)this.PersonRoleFID; }
            set { this.PersonRoleFID = (int)value; }
        }

        public string Name
        {
            get { return this[TzPayTypeFilter.name].StringValue; }
            set { this[TzPayTypeFilter.name].Value = value;}
        }

        public bool IsManual
        {
            get { return this[TzPayTypeFilter.isManual].BooleanValue; }
            set { this[TzPayTypeFilter.isManual].Value = value;}
        }
        #endregion
    }
}
