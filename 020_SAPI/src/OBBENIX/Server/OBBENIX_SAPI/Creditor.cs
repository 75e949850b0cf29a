namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("4332D95E-65B3-4075-ABCA-C8C422A926B1")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
  public class Creditor : TzDataRow
    , ICreditor
    {

    /// <summary>
    /// Returns the same Person object as the Person property.
    /// </summary>
    public Person PersonRow
    {
      get { return this.person; }
    }

		/// <summary>
		/// Each creditor owns one Person, created with the row and given the Creditor role in the
		/// constructor. Reset resets it in place instead of replacing it, so references taken from
		/// Person or PersonRow stay valid.
		/// </summary>
		private Person person = new Person();
    private DataRowList<PayMethod> payMethodList = new DataRowList<PayMethod>();

	  public Creditor()
      : base(TzTable.Creditor)
    {
      person.PersonRole = TzPersonRole.Creditor;
    }

    public override void Reset()
    {
      base.Reset();
      person.Reset();
      this.PayMethods.Clear();
    }

    /// <summary>
    /// Shows only the party key, for example "Creditor #42".
    /// </summary>
    public override string ToString()
    {
      return "Creditor #" + this.PartyFID.ToString();
    }

    #region Eigenschaften

    /// <summary>
    /// Primary Key to TZ_Person
    /// </summary>
    public int PartyFID
    {
      get { return this[TzCreditorFilter.PartyFID].IntValue; }
      // Mirrors the key into the owned Person so both rows point at the same party. Writing the
      // Person's PartyFID directly does not update this row.
      set
      {
        this[TzCreditorFilter.PartyFID].Value = value;
        person.PartyFID = value;
      }
    }
    /// <summary>
    /// Financial accounting Account (of Accounting Area CR)
    /// </summary>
    public int AccountFID
    {
      get { return this[TzCreditorFilter.AccountFID].IntValue; }
      set { this[TzCreditorFilter.AccountFID].Value = value; }
    }
    /// <summary>
    /// FID to PayMethod
    /// </summary>
    public int PayMethodFID
    {
      get { return this[TzCreditorFilter.PayMethodFID].IntValue; }
      set { this[TzCreditorFilter.PayMethodFID].Value = value; }
    }
    /// <summary>
    /// FID to Payment Term
    /// </summary>
    public int PayTermFID
    {
      get { return this[TzCreditorFilter.PayTermFID].IntValue; }
      set { this[TzCreditorFilter.PayTermFID].Value = value; }
    }
    /// <summary>
    /// free customer code which can be used as identification
    /// </summary>
    public string FreeCode
    {
      get { return this[TzCreditorFilter.FreeCode].StringValue; }
      set { this[TzCreditorFilter.FreeCode].Value = value; }
    }
    /// <summary>
    /// Our customer number with the creditor book keeping
    /// </summary>
    public string OurCustomerNum
    {
			get { return this[TzCreditorFilter.OurCustomerNum].StringValue; }
      set { this[TzCreditorFilter.OurCustomerNum].Value = value; }
    }
    /// <summary>
    /// Inactiv
    /// </summary>
    public bool IsInactiv
    {
      get { return this[TzCreditorFilter.IsInactiv].BooleanValue; }
      set { this[TzCreditorFilter.IsInactiv].Value = value; }
    }
    /// <summary>
    /// Credit line of this customer
    /// </summary>
    public decimal CreditLine
    {
      get { return this[TzCreditorFilter.CreditLine].DecimalValue; }
      set { this[TzCreditorFilter.CreditLine].Value = value; }
    }
    /// <summary>
    /// External biller number
    /// </summary>
    public string BillerID
    {
			get { return this[TzCreditorFilter.BillerID].StringTrimValue; }
      set { this[TzCreditorFilter.BillerID].Value = value; }
    }
    /// <summary>
    /// VAT number
    /// </summary>
    public string VatNumber
    {
			get { return this[TzCreditorFilter.VatNumber].StringTrimValue; }
      set { this[TzCreditorFilter.VatNumber].Value = value; }
    }
    /// <summary>
    /// If true no default VAT key
    /// </summary>
    public bool NoDefaultVAT
    {
      get { return this[TzCreditorFilter.NoDefaultVAT].BooleanValue; }
      set { this[TzCreditorFilter.NoDefaultVAT].Value = value; }
    }
    /// <summary>
    /// Reference class of TZ_Person
    /// </summary>
    public Person Person
    {
      get { return this.person; }
    }
    /// <summary>
    /// empty PayMethods list
    /// </summary>
    public DataRowList<PayMethod> PayMethods
    {
      get { return this.payMethodList; }
    }

		#endregion
		#region ICreditor Members

		IPerson ICreditor.Person
    {
      get { return this.person; }
    }

    IData ICreditor.PayMethods
    {
      get { return this.payMethodList; }
    }

		int ICreditor.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
