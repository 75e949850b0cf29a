/*
 * Wraps one PayMethod table row as a COM-visible object, mapping each property onto a cell reached
 * through the row indexer with a TzPayMethodFilter key. Getters read the cell through its
 * IntValue, StringValue or DateValue accessor, and setters store the value back into the same
 * cell, so all state lives in the row itself.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("0DB43942-EF86-4de9-A1D2-391771A64C22")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PayMethod : TzDataRow, IPayMethod
    {
        /// <summary>
        /// A freshly built row starts with PayTypeFID 6, and a caller who never assigns a pay type
        /// keeps that value.
        /// </summary>
        public PayMethod() : base(TzTable.PayMethod)
        {
            PayTypeFID = 6;
        }
        /// <summary>
        /// The display text is Name alone; no other column appears in it.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #region IPayMethod members

        public TzPersonRole PersonRole
        {
            // Casts the stored integer straight to the enum with no range check, so an integer not
            // defined in TzPersonRole comes back as an unnamed enum value; the setter writes
            // through PersonRoleFID and so shares its cell.
            get { return (TzPersonRole)this.PersonRoleFID; }
            set { this.PersonRoleFID = (int)value; }
        }

        public int PartyFID
        {
            get { return this[TzPayMethodFilter.partyFID].IntValue; }
            set { this[TzPayMethodFilter.partyFID].Value = value; }
        }

        public int AccountFID
        {
            get { return this[TzPayMethodFilter.accountFID].IntValue; }
            set { this[TzPayMethodFilter.accountFID].Value = value; }
        }

        public int BankAccountFID
        {
            get { return this[TzPayMethodFilter.bankAccountFID].IntValue; }
            set { this[TzPayMethodFilter.bankAccountFID].Value = value; }
        }

        public int BankFID
        {
            get { return this[TzPayMethodFilter.bankFID].IntValue; }
            set { this[TzPayMethodFilter.bankFID].Value = value; }
        }

        public int PayTypeFID
        {
            get { return this[TzPayMethodFilter.payTypeFID].IntValue; }
            set { this[TzPayMethodFilter.payTypeFID].Value = value; }
        }

        public string AccountNum
        {
            get { return this[TzPayMethodFilter.accountNum].StringValue; }
            set { this[TzPayMethodFilter.accountNum].Value = value; }
        }

        public string Name
        {
            get { return this[TzPayMethodFilter.name].StringValue; }
            set { this[TzPayMethodFilter.name].Value = value; }
        }

        public string PayslipCode
        {
            get { return this[TzPayMethodFilter.payslipCode].StringValue; }
            set { this[TzPayMethodFilter.payslipCode].Value = value; }
        }

        /// <summary>
        /// Reads the cell keyed personRole, not personRoleFID as the other rows here do, and
        /// PersonRole above is a typed view of this same cell.
        /// </summary>
        public int PersonRoleFID
        {
            get { return this[TzPayMethodFilter.personRole].IntValue; }
            set { this[TzPayMethodFilter.personRole].Value = value; }
        }

        public string MandanteID
        {
            get { return this[TzPayMethodFilter.mandanteID].StringValue; }
            set { this[TzPayMethodFilter.mandanteID].Value = value; }
        }

        public DateTime DateOfSigning
        {
            get { return this[TzPayMethodFilter.dateOfSigning].DateValue; }
            set { this[TzPayMethodFilter.dateOfSigning].Value = value; }
        }
        #endregion
    }
}
