/*
 * Represents one row of the account-area table as a COM-visible object, with a name and a
 * balance-or-nominal flag read through the base row indexer. The explicit IAccountArea.ID forwards
 * to the base row's ID.
 */
using IxtaVik;

namespace DradaVel
{
    /// \cond private
    [System.Runtime.InteropServices.Guid("DF12EC69-7010-4d86-93D2-634E02AB94C3")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AccountArea : TzDataRow, IAccountArea
    {
        /// <summary>
        /// Binds the row to TzTable.AccArea, where the TzAccountAreaFilter ids below are looked up.
        /// </summary>
        public AccountArea() : base(TzTable.AccArea) { }
        public override string ToString()
        {
            // Shows only the name, because this row has no code column the way Account does.
            return Name;
        }

        //=====================================================================
        //===Field readers/writers==============================================

        public bool BalanceOrNominal
        {
            get { return this[TzAccountAreaFilter.IsBalanceOrNominal].BooleanValue; }
            set { this[TzAccountAreaFilter.IsBalanceOrNominal].Value = value; }
        }
        public string Name
        {
            // Reads StringTrimValue, whereas Account.Name reads StringValue.
            get { return this[TzAccountAreaFilter.Name].StringTrimValue; }
            set { this[TzAccountAreaFilter.Name].Value = value; }
        }
        #region IAccountArea Members

        /// <summary>
        /// Explicit implementation, reachable only through an IAccountArea reference, that passes
        /// ID through to the base row.
        /// </summary>
        int IAccountArea.ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        #endregion
    }
    /// \endcond
}
