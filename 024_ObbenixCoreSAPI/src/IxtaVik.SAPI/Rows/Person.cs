/*
 * Wraps a Person row as a COM-visible object: each property is a cell reached through
 * TzPersonFilter, with strings read via StringValue and IsMale via BooleanValue. PersonRole gives
 * the role key as a TzPersonRole enum, and PartyFID ties the person to a party by integer key.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("D734382E-3F4C-430a-B639-E0DC17254910")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Person : TzDataRow, IPerson
    {
        /// <summary>
        /// Binds the row to TzTable.Person and sets no default values, unlike PayMethod, which
        /// presets a pay type.
        /// </summary>
        public Person() : base(TzTable.Person)
        {
        }

        public override string ToString()
        {
            // Leaves out MiddleName, Title and TitleSuffix; first name "A" and last name "B" give
            // "A B", and two empty names give a single space.
            return FirstName + " " + LastName;
        }

        #region IPerson members

        public int PartyFID
        {
            get { return this[TzPersonFilter.partyFID].IntValue; }
            set { this[TzPersonFilter.partyFID].Value = value;}
        }

        /// <summary>
        /// Shares its cell with PersonRole below, so a write through either one shows up in both.
        /// </summary>
        public int PersonRoleFID
        {
            get { return this[TzPersonFilter.personRoleFID].IntValue; }
            set { this[TzPersonFilter.personRoleFID].Value = value;}
        }

        public TzPersonRole PersonRole
        {
            // Cast without a range check, so an undefined integer still comes back as an unnamed
            // enum value; the setter writes the enum's integer into the cell PersonRoleFID uses.
            get { return (TzPersonRole)this.PersonRoleFID; }
            set { this.PersonRoleFID = (int)value; }
        }

        public string FirstName
        {
            get { return this[TzPersonFilter.firstName].StringValue; }
            set { this[TzPersonFilter.firstName].Value = value;}
        }

        public string MiddleName
        {
            get { return this[TzPersonFilter.middleName].StringValue; }
            set { this[TzPersonFilter.middleName].Value = value;}
        }

        public string LastName
        {
            get { return this[TzPersonFilter.lastName].StringValue; }
            set { this[TzPersonFilter.lastName].Value = value;}
        }

        public string Email
        {
            get { return this[TzPersonFilter.email].StringValue; }
            set { this[TzPersonFilter.email].Value = value;}
        }

        public string JobTitle
        {
            get { return this[TzPersonFilter.jobTitle].StringValue; }
            set { this[TzPersonFilter.jobTitle].Value = value;}
        }

        public string Mobile
        {
            get { return this[TzPersonFilter.mobile].StringValue; }
            set { this[TzPersonFilter.mobile].Value = value;}
        }

        public string Salutation
        {
            get { return this[TzPersonFilter.salutation].StringValue; }
            set { this[TzPersonFilter.salutation].Value = value;}
        }

        public string Telephone
        {
            get { return this[TzPersonFilter.telephone].StringValue; }
            set { this[TzPersonFilter.telephone].Value = value;}
        }

        public string Title
        {
            get { return this[TzPersonFilter.title].StringValue; }
            set { this[TzPersonFilter.title].Value = value;}
        }

        public string TitleSuffix
        {
            get { return this[TzPersonFilter.titleSuffix].StringValue; }
            set { this[TzPersonFilter.titleSuffix].Value = value;}
        }

        public bool IsMale
        {
            get { return this[TzPersonFilter.isMale].BooleanValue; }
            set { this[TzPersonFilter.isMale].Value = value;}
        }
        #endregion
    }
}
