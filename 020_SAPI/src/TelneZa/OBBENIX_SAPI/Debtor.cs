/*
 * Represents a debtor row of the Debtor table, exposed to COM, that also owns a Person row and a
 * list of pay method rows. The Person is given the Debtor role at construction, and its PartyFID
 * follows the debtor's, so writing PartyFID through this class keeps both rows pointing at the
 * same party. Reset clears the debtor columns, the owned Person and the pay method list together,
 * so one object can be reused for another record.
 */
using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Debtor.
    /// </summary>
    [Guid("51EC4D6F-3CCC-4e6d-819D-99E057DE6E1E"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Debtor : TzDataRow, IDebtor
    {
        /// <summary>
        /// Owned for the life of this debtor; PersonRow, Person and IDebtor.Person all return this
        /// same instance.
        /// </summary>
        private Person person = new Person();
        private DataRowList<PayMethod> payMethodList = new DataRowList<PayMethod>();
        public Debtor() : base(TzTable.Debtor)
        {
            person.PersonRole = TzPersonRole.Debtor;
        }

        public override void Reset()
        {
            base.Reset();
            person.Reset();
            // Clears the list in place rather than replacing it, so references already taken from
            // PayMethods stay valid.
            PayMethods.Clear();
        }

        public Person PersonRow
        {
            get { return person; }
        }

        public override string ToString()
        {
            // For PartyFID 42 this gives "Debtor #42".
            return "Debtor #" + PartyFID.ToString();
        }
        
        public int PartyFID
        {
            get { return this[TzDebtorFilter.PartyFID].IntValue; }
            // Writes the value to the debtor column and to the Person; setting the Person's
            // PartyFID directly instead would let the two drift apart.
            set { this[TzDebtorFilter.PartyFID].Value = value; person.PartyFID = value; }
        }
        
        public int AccountFID
        {
            get { return this[TzDebtorFilter.AccountFID].IntValue; }
            set { this[TzDebtorFilter.AccountFID].Value = value; }
        }
        
        public int PayMethodFID
        {
            get { return this[TzDebtorFilter.PayMethodFID].IntValue; }
            set { this[TzDebtorFilter.PayMethodFID].Value = value; }
        }
        
        public int PayTermFID
        {
            get { return this[TzDebtorFilter.PayTermFID].IntValue; }
            set { this[TzDebtorFilter.PayTermFID].Value = value; }
        }
        
        public string FreeCode
        {
            get { return this[TzDebtorFilter.FreeCode].StringValue; }
            set { this[TzDebtorFilter.FreeCode].Value = value; }
        }

        public bool IsInactiv
        {
            get { return this[TzDebtorFilter.IsInactiv].BooleanValue; }
            set { this[TzDebtorFilter.IsInactiv].Value = value; }
        }
        
        public bool NoReminders
        {
            get { return this[TzDebtorFilter.NoReminders].BooleanValue; }
            set { this[TzDebtorFilter.NoReminders].Value = value; }
        }
        
        public bool NoRemindersFee
        {
            get { return this[TzDebtorFilter.NoRemindersFee].BooleanValue; }
            set { this[TzDebtorFilter.NoRemindersFee].Value = value; }
        }
        
        public decimal CreditLine
        {
            get { return this[TzDebtorFilter.CreditLine].DecimalValue; }
            set { this[TzDebtorFilter.CreditLine].Value = value; }
        }
        
        public Person Person
        {
            get { return person; }
        }
        
        public DataRowList<PayMethod> PayMethods
        {
            get { return payMethodList; }
        }
        
        public int MaxReminderLevel 
        {
            get { return this[TzDebtorFilter.MaxReminderLevel].IntValue; }
            set { this[TzDebtorFilter.MaxReminderLevel].Value = value; }
        }

        IPerson IDebtor.Person { get { return person; } }
        /// <summary>
        /// COM callers see the pay method list only through the IData interface.
        /// </summary>
        IData IDebtor.PayMethods { get { return payMethodList; } }
        int IDebtor.ID { get { return base.ID; } set { base.ID = value; } }
    }
}
