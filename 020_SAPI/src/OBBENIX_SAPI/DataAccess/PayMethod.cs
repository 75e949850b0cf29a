namespace DradaVel
{
    using System;
    using System.Data;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Represents a pay method in OBBENIX.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0DB43942-EF86-4DE9-A1D2-391771A64C22")]
    [ComVisible(true)]
    public class PayMethod : TzDataRow, IPayMethod
    {
        /// <summary>
        ///   Initializes a new instance of the PayMethod class.
        /// </summary>
        public PayMethod() : base(TzTable.PayMethod)
        {
            this.PayTypeFID = 6;
        }

        /// <summary>
        ///   Initializes a new instance of the PayMethod class from the
        ///   DataRow.
        /// </summary>
        /// <param name="dr">The data row to import.</param>
        public PayMethod(DataRow dr)
            : this()
        {
            this.Import(dr, false);
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        ///   Gets or sets the person role this pay method is for.
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)this.PersonRoleFID; }
            set { this.PersonRoleFID = (int)value; }
        }

        /// <summary>
        ///   Gets or sets the party related to this pay method.
        /// </summary>
        public int PartyFID
        {
            get { return this[TzPayMethodFilter.PartyFID].IntValue; }
            set { this[TzPayMethodFilter.PartyFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the Gl account to use with this pay method.
        /// </summary>
        public int AccountFID
        {
            get { return this[TzPayMethodFilter.AccountFID].IntValue; }
            set { this[TzPayMethodFilter.AccountFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the bank account to use with this pay method.
        /// </summary>
        public int BankAccountFID
        {
            get { return this[TzPayMethodFilter.BankAccountFID].IntValue; }
            set { this[TzPayMethodFilter.BankAccountFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the bank to use with this pay method.
        /// </summary>
        public int BankFID
        {
            get { return this[TzPayMethodFilter.BankFID].IntValue; }
            set { this[TzPayMethodFilter.BankFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the pay type this pay method is connected to.
        /// </summary>
        public int PayTypeFID
        {
            get { return this[TzPayMethodFilter.PayTypeFID].IntValue; }
            set { this[TzPayMethodFilter.PayTypeFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the account number for this pay method.
        /// </summary>
        public string AccountNum
        {
            get { return this[TzPayMethodFilter.AccountNum].StringValue; }
            set { this[TzPayMethodFilter.AccountNum].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the name of the pay method.
        /// </summary>
        public string Name
        {
            get { return this[TzPayMethodFilter.Name].StringValue; }
            set { this[TzPayMethodFilter.Name].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the payslip code.
        /// </summary>
        public string PayslipCode
        {
            get { return this[TzPayMethodFilter.PayslipCode].StringValue; }
            set { this[TzPayMethodFilter.PayslipCode].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the person role fid for this pay method.
        /// </summary>
        public int PersonRoleFID
        {
            get { return this[TzPayMethodFilter.PersonRoleFID].IntValue; }
            set { this[TzPayMethodFilter.PersonRoleFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the mandant Id of the sepa direct debit mandant.
        /// </summary>
        public string MandanteID
        {
            get { return this[TzPayMethodFilter.MandanteID].StringValue; }
            set { this[TzPayMethodFilter.MandanteID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the date of signing of the standing order.
        /// </summary>
        public DateTime DateOfSigning
        {
            get { return this[TzPayMethodFilter.DateOfSigning].DateValue; }
            set { this[TzPayMethodFilter.DateOfSigning].Value = value; }
        }

        int IPayMethod.ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
    }
}
