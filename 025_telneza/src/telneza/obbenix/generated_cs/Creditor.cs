/*
 * Creditor is a record row keyed by an Int32 ID, with each stored value tied to the name in its
 * Map attribute. It also carries a Person and a list of PayMethod objects, which are marked
 * MapHide and are created in Reset. PartyFID is held in a private field and also copied onto that
 * Person, so Person must exist before PartyFID is assigned. COM clients see the class only through
 * ICreditor, because ClassInterfaceType.None generates no class interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [Guid("0C42EEAB-B7BC-4886-8F83-C625F5521BAC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("Creditor")]
    public class Creditor : TzDataRow<Int32>, ICreditor
    {
        #region PROPERTIES creditor

        /// <summary>
        /// Backing store for PartyFID, kept separate so the setter can also update Person.
        /// </summary>
        private Int32 partyFID;

        [Map("creditorID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        [Map("partyFID")]
        public Int32 PartyFID
        {
            get { return partyFID; }
            set
            {
                partyFID = value;
                // This dereferences Person, so assigning PartyFID on an instance whose Reset has
                // not yet run fails when Person is still null.
                Person.PartyFID = value;
            }
        }

        [Map("accountFID")]
        public Int32 AccountFID { get; set; }

        [Map("payMethodFID")]
        public Int32 PayMethodFID { get; set; }

        [Map("payTermFID")]
        public Int32 PayTermFID { get; set; }

        [Map("freeCode")]
        public String FreeCode { get; set; }

        [Map("ourCustomerNum")]
        public String OurCustomerNum { get; set; }

        [Map("isInactiv")]
        public Boolean IsInactiv { get; set; }

        [Map("creditLine")]
        public Decimal CreditLine { get; set; }

        #endregion

        #region PROPERTIES additional

        [MapHide]
        public Person Person { get; internal set; }

        /// <summary>
        /// This exposes the same Person object through the COM-facing interface, typed as IPerson.
        /// </summary>
        [MapHide]
        IPerson ICreditor.Person { get { return Person; } }

        [MapHide]
        public List<PayMethod> PayMethods { get; internal set; }

        /// <summary>
        /// This returns the same list as non-generic IList for the interface.
        /// </summary>
        [MapHide]
        IList ICreditor.PayMethods { get { return PayMethods; } }

        #endregion

        public override void Reset()
        {
            // Each Reset replaces Person and PayMethods with fresh objects rather than clearing
            // the old ones, so references taken earlier keep the previous contents.
            Person = new Person();
            Person.PersonRole = TzPersonRole.CreditorPerson;
            PayMethods = new List<PayMethod>();
            base.Reset();
        }

        #region METHODS 

        public override string ToString()
        {
            // The text uses PartyFID, not ID; a creditor with party 12 prints "Creditor #12".
            return "Creditor #" + PartyFID.ToString();
        }

        #endregion
    }
}
