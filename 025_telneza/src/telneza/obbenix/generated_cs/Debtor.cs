/*
 * Debtor is a record row keyed by an Int32 ID. It holds a debtor's account, payment method and
 * terms, credit line and reminder settings, such as NoReminders, NoRemindersFee and
 * MaxReminderLevel. It works like Creditor: a Person and a PayMethod list are created in Reset and
 * marked MapHide, and PartyFID is stored locally and copied onto Person. That Person gets the
 * DebtorPerson role. Because the PartyFID setter dereferences Person, Reset must run before
 * PartyFID is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [Guid("FBBF9A50-95FD-46C2-B15C-2DAD735B756D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("Debtor")]
    public class Debtor : TzDataRow<Int32>, IDebtor
    {
        #region PROPERTIES debtor

        /// <summary>
        /// Backing store for PartyFID, kept separate so the setter can also update Person.
        /// </summary>
        private Int32 partyFID;

        [Map("debtorID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        
        [Map("accountFID")]
        public Int32 AccountFID { get; set; }

        [Map("payMethodFID")]
        public Int32 PayMethodFID { get; set; }

        [Map("payTermFID")]
        public Int32 PayTermFID { get; set; }

        [Map("freeCode")]
        public String FreeCode { get; set; }

        [Map("isInactiv")]
        public Boolean IsInactiv { get; set; }

        [Map("noReminders")]
        public Boolean NoReminders { get; set; }

        [Map("noRemindersFee")]
        public Boolean NoRemindersFee { get; set; }

        [Map("creditLine")]
        public Decimal CreditLine { get; set; }

        [Map("maxReminderLevel")]
        public Int32 MaxReminderLevel { get; set; }

        #endregion

        #region PROPERTIES party

        [Map("partyFID")]
        public Int32 PartyFID
        {
            get { return partyFID; }
            set
            {
                partyFID = value;
                // This keeps Person.PartyFID equal to the debtor's PartyFID; it throws if Person
                // is still null.
                Person.PartyFID = value;
            }
        }
        #endregion


        #region PROPERTIES additional

        [MapHide]
        public Person Person { get; internal set; }

        /// <summary>
        /// This exposes the same Person object through IDebtor, typed as IPerson.
        /// </summary>
        [MapHide]
        IPerson IDebtor.Person { get { return Person; } }

        [MapHide]
        public List<PayMethod> PayMethods { get; internal set; }

        /// <summary>
        /// This exposes the same list through IDebtor as non-generic IList.
        /// </summary>
        [MapHide]
        IList IDebtor.PayMethods { get { return PayMethods; } }

        #endregion

        public override void Reset()
        {
            // Each Reset builds a new Person with the DebtorPerson role and a new empty list, and
            // it does this before base.Reset.
            Person = new Person();
            Person.PersonRole = TzPersonRole.DebtorPerson;
            PayMethods = new List<PayMethod>();
            base.Reset();
        }

        #region METHODS 

        public override string ToString()
        {
            // The text shows PartyFID, not ID; for example, "Debtor #12".
            return "Debtor #" + PartyFID.ToString();
        }

        #endregion
    }
}
