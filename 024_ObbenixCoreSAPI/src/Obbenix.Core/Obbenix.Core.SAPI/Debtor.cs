/*
 * Wraps a debtor row for COM and keeps a companion Person row and a list of PayMethod rows
 * alongside it. Setting PartyFID writes the key to both the debtor row and the person, which keeps
 * the two linked. Reset resets the row, the person and the pay methods together. PersonRow, Person
 * and IDebtor.Person all return the one person created with the debtor.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    [
        ComVisible(true),
        Guid("51EC4D6F-3CCC-4e6d-819D-99E057DE6E1E"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class Debtor : TzDataRow, IDebtor
    {
        public Person PersonRow
        {
            get { return person; }
        }
        /// <summary>
        /// Created with the debtor and never replaced, so every getter returns the same instance;
        /// Reset calls its Reset rather than making a new one.
        /// </summary>
        private Person person = new Person();
        /// <summary>
        /// PayMethods hands this list out as the typed list and IDebtor.PayMethods hands it out as
        /// IData; both return this one list.
        /// </summary>
        private DataRowList<PayMethod> payMethodList = new DataRowList<PayMethod>();

        public Debtor()
            : base(TzTable.Debtor)
        {
            // Sets the role before any caller can reach the person, so the person always starts
            // out with the debtor role.
            person.PersonRole = TzPersonRole.DebtorPerson;
        }

        public override void Reset()
        {
            base.Reset();
            person.Reset();
            // Clears the list in place, so references already taken through PayMethods see the
            // empty list.
            PayMethods.Clear();
        }

        public override string ToString()
        {
            return "Debtor #" + PartyFID;
        }

        public int PartyFID
        {
            get { return this[TzDebtorFilter.partyFID].IntValue; }
            set
            {
                this[TzDebtorFilter.partyFID].Value = value;
                // Mirrors the key into the person; writing the column directly would skip this and
                // leave the person on the old party.
                person.PartyFID = value;
            }
        }

        public int AccountFID
        {
            get { return this[TzDebtorFilter.accountFID].IntValue; }
            set { this[TzDebtorFilter.accountFID].Value = value; }
        }

        public int PayMethodFID
        {
            get { return this[TzDebtorFilter.payMethodFID].IntValue; }
            set { this[TzDebtorFilter.payMethodFID].Value = value; }
        }

        public int PayTermFID
        {
            get { return this[TzDebtorFilter.payTermFID].IntValue; }
            set { this[TzDebtorFilter.payTermFID].Value = value; }
        }

        public string FreeCode
        {
            get { return this[TzDebtorFilter.freeCode].StringValue; }
            set { this[TzDebtorFilter.freeCode].Value = value; }
        }

        public bool IsInactiv
        {
            get { return this[TzDebtorFilter.isInactiv].BooleanValue; }
            set { this[TzDebtorFilter.isInactiv].Value = value; }
        }

        public bool NoReminders
        {
            get { return this[TzDebtorFilter.noReminders].BooleanValue; }
            set { this[TzDebtorFilter.noReminders].Value = value; }
        }

        public bool NoRemindersFee
        {
            get { return this[TzDebtorFilter.noRemindersFee].BooleanValue; }
            set { this[TzDebtorFilter.noRemindersFee].Value = value; }
        }

        public decimal CreditLine
        {
            get { return this[TzDebtorFilter.creditLine].DecimalValue; }
            set { this[TzDebtorFilter.creditLine].Value = value; }
        }

        public Person Person
        {
            get { return this.person; }
        }

        public DataRowList<PayMethod> PayMethods
        {
            get { return this.payMethodList; }
        }
        IPerson IDebtor.Person
        {
            get { return this.person; }
        }

        IData IDebtor.PayMethods
        {
            get { return this.payMethodList; }
        }

        public int MaxReminderLevel
        {
            get { return this[TzDebtorFilter.maxReminderLevel].IntValue; }
            set { this[TzDebtorFilter.maxReminderLevel].Value = value; }
        }
    }
}
