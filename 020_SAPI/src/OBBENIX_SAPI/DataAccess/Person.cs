namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Represents a person in OBBENIX.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D734382E-3F4C-430A-B639-E0DC17254910")]
    [ComVisible(true)]
    public class Person : TzDataRow, IPerson
    {
        /// <summary>
        ///   Initializes a new instance of the Person class.
        /// </summary>
        public Person()
            : base(TzTable.Person)
        {
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.FirstName + " " + this.LastName;
        }

        /// <summary>
        ///   Gets or sets the party this person belongs to.
        /// </summary>
        public int PartyFID
        {
            get { return this[TzPersonFilter.PartyFID].IntValue; }
            set { this[TzPersonFilter.PartyFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the person role fid for this person. 
        /// </summary>
        public int PersonRoleFID
        {
            get { return this[TzPersonFilter.PersonRoleFID].IntValue; }
            set { this[TzPersonFilter.PersonRoleFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the person role for this person. 
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)this.PersonRoleFID; }
            set { this.PersonRoleFID = (int)value; }
        }

        /// <summary>
        ///   Gets or sets the first name of the person.
        /// </summary>
        public string FirstName
        {
            get { return this[TzPersonFilter.FirstName].StringValue; }
            set { this[TzPersonFilter.FirstName].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the middle name of the person.
        /// </summary>
        public string MiddleName
        {
            get { return this[TzPersonFilter.MiddleName].StringValue; }
            set { this[TzPersonFilter.MiddleName].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the last name of the person.
        /// </summary>
        public string LastName
        {
            get { return this[TzPersonFilter.LastName].StringValue; }
            set { this[TzPersonFilter.LastName].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the email address of the person.
        /// </summary>
        public string Email
        {
            get { return this[TzPersonFilter.Email].StringValue; }
            set { this[TzPersonFilter.Email].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the job title of the person.
        /// </summary>
        public string JobTitle
        {
            get { return this[TzPersonFilter.JobTitle].StringValue; }
            set { this[TzPersonFilter.JobTitle].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the mobile phone number the person.
        /// </summary>
        public string Mobile
        {
            get { return this[TzPersonFilter.Mobile].StringValue; }
            set { this[TzPersonFilter.Mobile].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the personal salutation (Mr. Mrs. Dr. etc) of the
        ///   person.
        /// </summary>
        public string Salutation
        {
            get { return this[TzPersonFilter.Salutation].StringValue; }
            set { this[TzPersonFilter.Salutation].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the telephone number the person.
        /// </summary>
        public string Telephone
        {
            get { return this[TzPersonFilter.Telephone].StringValue; }
            set { this[TzPersonFilter.Telephone].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the title of the person.
        /// </summary>
        public string Title
        {
            get { return this[TzPersonFilter.Title].StringValue; }
            set { this[TzPersonFilter.Title].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the title suffix.
        /// </summary>
        /// <value>Title suffix.</value>
        public string TitleSuffix
        {
            get { return this[TzPersonFilter.TitleSuffix].StringValue; }
            set { this[TzPersonFilter.TitleSuffix].Value = value; }
        }

        /// <summary>
        ///   Gets or sets a value indicating the sex of the person.
        /// </summary>
        [Obsolete]
        public bool IsMale
        {
            get { return false; }
            set { }
        }

        int IPerson.ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
    }
}
