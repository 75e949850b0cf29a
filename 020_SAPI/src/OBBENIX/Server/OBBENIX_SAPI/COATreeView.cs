namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;

	/// <summary>
  /// remoting object class COATreeView
  /// </summary>
	[Guid("70D667D8-8FBF-4fab-9799-19C6D11258C6")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class COATreeView 
		: TzDataRow
	  , ICOATreeView
	{
		internal COATreeView parent;
		internal COATreeView next;
    internal COATreeView group;
    internal COATreeView compare;
    internal COA coa;
    internal AccountArea accArea;
    internal Account account;
    internal DataRowList<COATreeView> nodeList = new DataRowList<COATreeView>();
    internal DataRowList<CounterDetail> details = new DataRowList<CounterDetail>();
		
    /// <summary>
    /// The area is kept only as an in-memory reference; AccAreaFID is not written from it.
    /// </summary>
    public COATreeView(AccountArea accArea = null)
			: base(TzTable.COATreeView)
		{
      if (accArea != null)
      {
        this.accArea = accArea; 
      }
		}

    /// <summary>
    /// Clears the tree links, child nodes, counter details and the remembered original code, so a
    /// reused row does not keep the previous row's tree position or report its InitKey.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      this.parent = null;
      this.next = null;
      this.group = null;
      this.compare = null;
			this.nodeList.Clear();
      details.Clear();
      this._initCode = string.Empty;
    }

    /// <summary>
    /// For example, Code "4000" and Name "Cash" give "4000 - Cash".
    /// </summary>
    public override string ToString()
    {
      return Code + " - " + Name;
    }

    #region Eigenschaften

    /// <summary>
    /// COA Primary Key
    /// </summary>
    public int CoaFID
    {
      get { return this[TzCOATreeViewFilter.CoaFID].IntValue; }
      set { this[TzCOATreeViewFilter.CoaFID].Value = value; }
    }
    /// <summary>
    /// Account Area Primary Key
    /// </summary>
    public int AccAreaFID
    {
      get { return this[TzCOATreeViewFilter.AccAreaFID].IntValue; }
      set { this[TzCOATreeViewFilter.AccAreaFID].Value = value; }
    }
    /// <summary>
    /// CounterDetail Account Primary Key
    /// </summary>
    public int AccountFID
    {
      get { return this[TzCOATreeViewFilter.AccountFID].IntValue; }
      set { this[TzCOATreeViewFilter.AccountFID].Value = value; }
    }
    /// <summary>
    /// CounterDetail-Account Dim<1>(C) : If TZ_True then only Balance accounts else Nominal Accounts are displayed; 
    /// Dim<2>(V Balance) : If TZ_true then Balance Period else Acc Balance; 
    /// Dim<3>(V Nominal) : If TZ_true then Nominal Period else Acc Nominal;
    /// </summary>
    public bool BalanceOrNominal
    {
      get { return this[TzCOATreeViewFrnFilter.BalanceOrNominal].BooleanValue; }
      set { this[TzCOATreeViewFrnFilter.BalanceOrNominal].Value = value; }
    }
    /// <summary>
    /// Group (Array{Sorting})
    /// </summary>
    public int ParentID
    {
      get { return this[TzCOATreeViewFilter.ParentID].IntValue; }
      set { this[TzCOATreeViewFilter.ParentID].Value = value; }
    }
    /// <summary>
    /// Self reference to parent (Group Index)
    /// </summary>
    public int GroupID
    {
      get { return this[TzCOATreeViewFilter.GroupID].IntValue; }
      set { this[TzCOATreeViewFilter.GroupID].Value = value; }
    }
    /// <summary>
    /// Primary Key zu Compared Accounts
    /// </summary>
    public int CompareFID
    {
      get { return this[TzCOATreeViewFilter.CompareFID].IntValue; }
      set { this[TzCOATreeViewFilter.CompareFID].Value = value; }
    }
    /// <summary>
    /// Node type
    /// </summary>
    public int Type
    {
      get { return this[TzCOATreeViewFilter.Type].IntValue; }
      set { this[TzCOATreeViewFilter.Type].Value = value; }
    }
    /// <summary>
    /// <para>AccAreaCode&lt;1&gt; + Account.Nr&lt;2&gt;
    ///  otherwise
    ///  COA.Nr + "." + CounterNr + "."
    ///</para>
    /// </summary>
    public string Code
    {
			get { return this[TzCOATreeViewFilter.Code].StringTrimValue; }
      // Before the first change, remembers the code that is held, so InitKey can still find the
      // node under its old key. A stored "0" is never remembered. Once a non-empty code is kept,
      // later sets do not replace it.
      set { 
      	if (this[TzCOATreeViewFilter.Code].StringTrimValue != "0" && string.IsNullOrEmpty(_initCode)) 
        {
          _initCode = this[TzCOATreeViewFilter.Code].StringTrimValue;
        }
        this[TzCOATreeViewFilter.Code].Value = value; 
			}
    }
    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
      get { return this[TzCOATreeViewFilter.Name].StringTrimValue; }
      set { this[TzCOATreeViewFilter.Name].Value = value; }
    }
    /// <summary>
    /// further declaration, e.g. VAT
    /// </summary>
    public string Name2
    {
      get { return this[TzCOATreeViewFilter.Name2].StringTrimValue; }
      set { this[TzCOATreeViewFilter.Name2].Value = value; }
    }
    /// <summary>
    /// Remarks
    /// </summary>
    public string Remarks
    {
			get { return this[TzCOATreeViewFilter.Remarks].StringTrimValue; }
      set { this[TzCOATreeViewFilter.Remarks].Value = value; }
    }

    /// <summary>
    /// COA Tree (Reference)
    /// </summary>
    public COATreeView Parent
    {
      get { return this.parent; }
      set { this.parent = value; }
    }
    /// <summary>
    /// COA Tree (Reference)
    /// </summary>
    public COATreeView Next
    {
      get { return this.next; }
      set { this.next = value; }
    }
    /// <summary>
    /// COA Tree (Reference)
    /// </summary>
    public COATreeView Group
    {
      get { return this.group; }
      set { this.group = value; }
    }
    /// <summary>
    /// COA Tree (Reference)
    /// </summary>
    public COATreeView Compare
    {
      get { return this.compare; }
    }
    /// <summary>
    /// Empty <see cref="DataRowList{COATreeView}"/>, which can be filled by a IxtaVik.Data component.
    /// </summary>
    public DataRowList<COATreeView> Nodes
    {
      get { return this.nodeList; }
    }
    /// <summary>
    /// COA (Reference)
    /// </summary>
    public COA COA
    {
      get { return this.coa; }
    }
    /// <summary>
    /// Account Area (Reference)
    /// </summary>
    public AccountArea AccountArea
    {
      get { return this.accArea; }
    }
    /// <summary>
    /// Account (Reference)
    /// </summary>
    public Account Account
    {
      get { return this.account; }
      set { this.account = value; }
    }

    /// <summary>
    /// Balance
    /// </summary>
    public decimal Balance
    {
      get { return this[TzCOATreeViewFrnFilter.Balance].DecimalValue; }
    }

    /// <summary>
    /// Set only from inside the assembly and kept outside the row's columns, unlike
    /// UnsignedPrevBalance.
    /// </summary>
    public decimal PrevBalance
    {
      get;
      internal set;
    }

    /// <summary>
    /// Unsigned Balance
    /// </summary>
    public decimal UnsignedBalance
    {
      get { return this[TzCOATreeViewFrnFilter.UnsignedBalance].DecimalValue; }
    }

    public decimal UnsignedPrevBalance
    {
      get { return this[TzCOATreeViewFrnFilter.UnsignedPrevBalance].DecimalValue; }
    }

    public decimal BalanceCF
    {
      get { return this[TzCOATreeViewFrnFilter.BalanceCF].DecimalValue; }
    }
    /// <summary>
    /// Budget
    /// </summary>
    public decimal Budget
    {
      get { return this[TzCOATreeViewFrnFilter.Budget].DecimalValue; }
    }
    /// <summary>
    /// Default Budget (Like Defaultbudget table)
    /// </summary>
    public decimal DefaultBudget
    {
      get { return this[TzCOATreeViewFrnFilter.DefaultBudget].DecimalValue; }
    }

    /// <summary>
    /// Invisible flag
    /// </summary>
    public bool IsInvisible
    {
      get { return this[TzCOATreeViewFilter.IsInvisible].BooleanValue; }
      set { this[TzCOATreeViewFilter.IsInvisible].Value = value; }
    }
    /// <summary>
    /// When printing this node new page is started
    /// </summary>
    public bool PageBefore
    {
      get { return this[TzCOATreeViewFilter.PageBefore].BooleanValue; }
      set { this[TzCOATreeViewFilter.PageBefore].Value = value; }
    }
    /// <summary>
    /// number of lines before node
    /// </summary>
    public int LinesBefore
    {
      get { return this[TzCOATreeViewFilter.LinesBefore].IntValue; }
      set { this[TzCOATreeViewFilter.LinesBefore].Value = value; }
    }

    /// <summary>
    /// Credit flag
    /// </summary>
    public bool IsCredit
    {
      get { return this[TzCOATreeViewFilter.IsCredit].BooleanValue; }
      set { this[TzCOATreeViewFilter.IsCredit].Value = value; }
    }

    #region COA-Extension

    /// <summary>
    /// FID COA-S-Interest Calculating Group {which Fields}
    /// </summary>
    public int InterestFID
    {
      get { return this[TzCOATreeViewFrnFilter.InterestFID].IntValue; }
      set { this[TzCOATreeViewFrnFilter.InterestFID].Value = value; }
    }
    /// <summary>
    /// FID COA-S-Lquidity Grouping (Which Liquid.Group)
    /// </summary>
    public int LiquidityGroupFID
    {
      get { return this[TzCOATreeViewFrnFilter.LiquidityGroupFID].IntValue; }
      set { this[TzCOATreeViewFrnFilter.LiquidityGroupFID].Value = value; }
    }
    /// <summary>
    /// FID COA-S-Depreciation RowFID (wich LAGE row)
    /// </summary>
    public int DepreciationFID
    {
      get { return this[TzCOATreeViewFrnFilter.DepreciationFID].IntValue; }
      set { this[TzCOATreeViewFrnFilter.DepreciationFID].Value = value; }
    }
    /// <summary>
    /// FID COA-S-Person RowFID (which Capitalpartner)
    /// </summary>
    public int CapitalPartnerFID
    {
      get { return this[TzCOATreeViewFrnFilter.CapitalPartnerFID].IntValue; }
      set { this[TzCOATreeViewFrnFilter.CapitalPartnerFID].Value = value; }
    }
    /// <summary>
    /// FID COA-S-Person RowFID (which Private-Partner)
    /// </summary>
    public int PrivatePartnerFID
    {
      get { return this[TzCOATreeViewFrnFilter.PrivatePartnerFID].IntValue; }
      set { this[TzCOATreeViewFrnFilter.PrivatePartnerFID].Value = value; }
    }
    /// <summary>
    /// Use Name and Name2 when in Custom Balancelist
    /// </summary>
    public bool Name2Usage
    {
      get { return this[TzCOATreeViewFilter.Name2Usage].BooleanValue; }
      set { this[TzCOATreeViewFilter.Name2Usage].Value = value; }
    }
    /// <summary>
    /// Do not calculate number of balances
    /// </summary>
    public bool NoAccBalance
    {
      get { return this[TzCOATreeViewFilter.NoAccBalance].BooleanValue; }
      set { this[TzCOATreeViewFilter.NoAccBalance].Value = value; }
    }
    #endregion    
    #endregion
    #region ICOATreeView Members

    /// <summary>
    /// These expose the same objects as the public properties, typed as interfaces for COM clients.
    /// </summary>
    ICOATreeView ICOATreeView.Parent
    {
      get { return this.parent; }
    }

    ICOATreeView ICOATreeView.Group
    {
      get { return this.group; }
    }

    ICOATreeView ICOATreeView.Compare
    {
      get { return this.compare; }
    }

    IData ICOATreeView.Nodes
    {
      get { return this.nodeList; }
    }

    ICOA ICOATreeView.COA
    {
      get { return this.coa; }
    }

    IAccountArea ICOATreeView.AccountArea
    {
      get { return this.accArea; }
    }

    IAccount ICOATreeView.Account
    {
      get { return this.account; }
    }

    IData ICOATreeView.CounterDetails
    {
      get { return this.details; }
    }

    #endregion

    /// <summary>
    /// Held only in memory, not in a row column.
    /// </summary>
    public int Level
    {
      get;
      set;
    }

    /// <summary>
    /// The Code held before the first edit. It stays empty until Code is set over a value other
    /// than "0", and Reset and Import carry it.
    /// </summary>
    protected string _initCode = string.Empty;

    public string Key
    {
      get { return GetKey(Code); }
    }

    /// <summary>
    /// The key is Type + "." + a discriminator. Type 6 uses BalanceOrNominal ("6.True" or
    /// "6.False"). Type 7 uses Name. Other types use the given code, or Name when the current Code
    /// is empty. For example, Type 3 with Code "4000" gives "3.4000".
    /// </summary>
    private string GetKey(string code)
    {
      if (this.Type == 6)
        return this.Type.ToString() + "." + this.BalanceOrNominal.ToString();
      else if (this.Type == 7)
        return this.Type.ToString() + "." + this.Name;
      else
        return this.Type.ToString() + "." + (string.IsNullOrEmpty(this.Code) ? this.Name : code);
    }

    /// <summary>
    /// The key under the code held before the first edit, or under the current Code if none was
    /// remembered. For example, a Type 3 node changed from "4000" to "4100" has Key "3.4100" and
    /// InitKey "3.4000".
    /// </summary>
    public string InitKey
    {
      get
      {
        string c = string.IsNullOrEmpty(this._initCode) ? this.Code : this._initCode;
        return GetKey(c);
      }
    }

    /// <summary>
    /// A COATreeView source also passes on its remembered original code, so this row's InitKey
    /// matches the source's. Other row types leave it unchanged.
    /// </summary>
    public override void Import(TzDataRow row)
    {
      base.Import(row);
      if (row is COATreeView)
      {
        this._initCode = ((COATreeView)row)._initCode;
      }
    }

		#region ICOATreeView Members

		/// <summary>
		/// Forwards to the base row ID, so COM and .NET callers see one value.
		/// </summary>
		int ICOATreeView.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
