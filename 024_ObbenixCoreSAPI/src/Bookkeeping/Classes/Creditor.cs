using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  /// <summary>
  /// A creditor row that owns one Person and one PayMethod list. Both live outside the row columns
  /// and are reset together with it.
  /// </summary>
  [Guid("4332D95E-65B3-4075-ABCA-C8C422A926B1"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class Creditor : TzDataRow, ICreditor
  {
    Person person = new Person();
    /// <summary>
    /// Returns the same instance as Person; the two properties name one object.
    /// </summary>
    public Person PersonRow
    {
      get
      {
        return this.person;
      }
    }
    DataRowList<PayMethod> payMethodList = new DataRowList<PayMethod>();

    public Creditor()
      :
      base(TzTable.Creditor)
    {
      // Tags the owned person with the creditor role at construction, before any caller can reach
      // it through Person or PersonRow.
      person.PersonRole = TzPersonRole.CreditorPerson;
    }

    /// <summary>
    /// Sets all fields as NULL.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      // The owned person and the pay-method list are separate objects, so each is reset
      // explicitly. The Person instance itself is kept, not replaced.
      person.Reset();
      this.PayMethods.Clear();
    }
    public override string ToString()
    {
      // Shows only the party reference, so PartyFID 17 gives "Creditor #17".
      return "Creditor #" + this.PartyFID.ToString();
    }

    /// <summary>
    /// Returns or sets the marked unique creditor.
    /// </summary>
    public int PartyFID
    {
      get
      {
        return this[TzCreditorFilter.partyFID].IntValue;
      }
      set
      {
        this[TzCreditorFilter.partyFID].Value = value;
        // Mirrors the party reference onto the owned person so both rows carry the same PartyFID,
        // but only when it is set through this property.
        person.PartyFID = value;
      }
    }
    /// <summary>
    /// Returns or sets the marked unique account.
    /// </summary>
    public int AccountFID
    {
      get
      {
        return this[TzCreditorFilter.accountFID].IntValue;
      }
      set
      {
        this[TzCreditorFilter.accountFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the user- referenced marked unique payment method of the creditor.
    /// </summary>
    public int PayMethodFID
    {
      get
      {
        return this[TzCreditorFilter.payMethodFID].IntValue;
      }
      set
      {
        // Holds one chosen method; the PayMethods list is a separate collection and is not
        // narrowed by this value.
        this[TzCreditorFilter.payMethodFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the user- referenced marked unique payment term of the creditor.
    /// </summary>
    public int PayTermFID
    {
      get
      {
        return this[TzCreditorFilter.payTermFID].IntValue;
      }
      set
      {
        this[TzCreditorFilter.payTermFID].Value = value;
      }
    }

    public string FreeCode
    {
      get
      {
        return this[TzCreditorFilter.freeCode].StringValue;
      }
      set
      {
        this[TzCreditorFilter.freeCode].Value = value;
      }
    }
    public string OurCustomerNum
    {
      get
      {
        return this[TzCreditorFilter.ourCustomerNum].StringValue;
      }
      set
      {
        this[TzCreditorFilter.ourCustomerNum].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the inactiv attribute of the creditor.
    /// </summary>
    public bool IsInactiv
    {
      get
      {
        return this[TzCreditorFilter.isInactiv].BooleanValue;
      }
      set
      {
        this[TzCreditorFilter.isInactiv].Value = value;
      }
    }
    public decimal CreditLine
    {
      get
      {
        return this[TzCreditorFilter.creditLine].DecimalValue;
      }
      set
      {
        this[TzCreditorFilter.creditLine].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique billerID (codenumber or bankaccount reference).
    /// </summary>
    public string BillerID
    {
      get
      {
        return this[TzCreditorFilter.billerID].StringTrimValue;
      }
      set
      {
        this[TzCreditorFilter.billerID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the VAT number of the creditor.
    /// </summary>
    public string VatNumber
    {
      get
      {
        return this[TzCreditorFilter.vatNumber].StringTrimValue;
      }
      set
      {
        this[TzCreditorFilter.vatNumber].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the no default VAT attribute of creditor.
    /// </summary>
    public bool NoDefaultVAT
    {
      get
      {
        return this[TzCreditorFilter.noDefaultVAT].BooleanValue;
      }
      set
      {
        this[TzCreditorFilter.noDefaultVAT].Value = value;
      }
    }

    /// <summary>
    /// Returns the related person.
    /// </summary>
    public Person Person
    {
      get
      {
        return this.person;
      }
    }
    /// <summary>
    /// Returns the list of pay methods in the current language.
    /// </summary>
    public DataRowList<PayMethod> PayMethods
    {
      get
      {
        return this.payMethodList;
      }
    }
    #region COM FACADE
    IPerson ICreditor.Person
    {
      get
      {
        return this.person;
      }
    }
    IData ICreditor.PayMethods
    {
      get
      {
        return this.payMethodList;
      }
    }
    #endregion
  }
}
