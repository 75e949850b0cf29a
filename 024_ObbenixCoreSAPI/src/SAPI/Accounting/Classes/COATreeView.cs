using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  /// <summary>
  /// Node in a chart-of-accounts tree. The links to parent, next sibling, group, compare item, COA,
  /// area and account are plain fields outside the row columns. The internal ones are wired from
  /// inside the assembly.
  /// </summary>
  [Guid("70D667D8-8FBF-4fab-9799-19C6D11258C6"), 
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class COATreeView : TzDataRow, ICOATreeView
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

    protected string _initCode = string.Empty;

    /// <summary>
    /// Wert von Type für eine Kontengruppe.
    /// </summary>
    public const int TYPE_ACCOUNTGROUP = (int)COATreeViewType.AccountGroup;

    /// <summary>
    /// accArea is optional; without it, AccountArea stays null until it is set internally.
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
    /// Sets all fields as NULL.
    /// </summary>
    public override void Reset()
    {
      // Clears the tree links, both lists and the captured initial code. coa, accArea, account and
      // the plain Level and PrevBalance properties keep their values.
      base.Reset();
      parent = null;
      next = null;
      group = null;
      compare = null;
      nodeList.Clear();
      details.Clear();
      _initCode = string.Empty;
    }
    /// <summary>
    /// Returns the desposition.
    /// </summary>
    public override string ToString()
    {
      return this.Code + " - " + this.Name;
    }

    #region PropertyFID
    /// <summary>
    /// Returns or sets the marked unique COA.
    /// </summary>
    public int CoaFID
    {
      get
      {
        return this[TzCOATreeViewFilter.coaFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.coaFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the marked unique AccountArea.
    /// </summary>
    public int AccAreaFID
    {
      get
      {
        return this[TzCOATreeViewFilter.accAreaFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.accAreaFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the marked unique Account.
    /// </summary>
    public int AccountFID
    {
      get
      {
        return this[TzCOATreeViewFilter.accountFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.accountFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the BalanceOrNominal attribute (account)
    /// </summary>
    public bool BalanceOrNominal
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.balanceOrNominal].BooleanValue;
      }
      set
      {
        this[TzCOATreeViewFrnFilter.balanceOrNominal].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique parent account reference.
    /// </summary>
    public int ParentID
    {
      get
      {
        return this[TzCOATreeViewFilter.parentID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.parentID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique group reference.
    /// </summary>
    public int GroupID
    {
      get
      {
        return this[TzCOATreeViewFilter.groupID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.groupID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the marked unique compare account.
    /// </summary>
    public int CompareFID
    {
      get
      {
        return this[TzCOATreeViewFilter.compareFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.compareFID].Value = value;
      }
    } 
    /// <summary>
    /// Returns or sets the item type.
    /// </summary>
    public int Type
    {
      get
      {
        return this[TzCOATreeViewFilter.type].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.type].Value = value;
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns or sets the code of the COAItem.
    /// </summary>
    public string Code
    {
      get
      {
        return this[TzCOATreeViewFilter.code].StringTrimValue;
      }
      set
      {
        // Remembers the first real code before it is overwritten, for InitKey. The capture is
        // skipped when the stored code is "0" or when a code was already captured. Example: a row
        // loaded as "1000" and set to "1010", then "1020", keeps _initCode "1000". A new row
        // holding "0" and set to "1000", then "1010", captures "1000" only on the second set. An
        // empty stored code is captured as empty, which leaves the capture open.
        if (this[TzCOATreeViewFilter.code].StringTrimValue != "0" && string.IsNullOrEmpty(_initCode))
        {
          _initCode = this[TzCOATreeViewFilter.code].StringTrimValue;
        }
        this[TzCOATreeViewFilter.code].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the name of the COAItem.
    /// </summary>
    public string Name
    {
      get
      {
        return this[TzCOATreeViewFilter.name].StringTrimValue;
      }
      set
      {
        this[TzCOATreeViewFilter.name].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the name of the COAItem.
    /// </summary>
    public string Name2
    {
      get
      {
        return this[TzCOATreeViewFilter.name2].StringTrimValue;
      }
      set
      {
        this[TzCOATreeViewFilter.name2].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets additional remarks of the COAItem.
    /// </summary>
    public string Remarks
    {
      get
      {
        return this[TzCOATreeViewFilter.remarks].StringTrimValue;
      }
      set
      {
        this[TzCOATreeViewFilter.remarks].Value = value;
      }
    }


    /// <summary>
    /// Returns or sets the parent item of the current item.
    /// </summary>
    public COATreeView Parent
    {
      get
      {
        return this.parent;
      }
      set
      {
        this.parent = value;
      }
    }

    /// <summary>
    /// Returns or sets the next item within the current group.
    /// </summary>
    public COATreeView Next
    {
      get
      {
        return this.next;
      }
      set
      {
        this.next = value;
      }
    }
    /// <summary>
    /// Returns or sets the group item of the current group.
    /// </summary>
    public COATreeView Group
    {
      get
      {
        return this.group;
      }
      set
      {
        this.group = value;
      }
    }
    /// <summary>
    /// Returns the compare item linked to the current item.
    /// </summary>
    public COATreeView Compare
    {
      // There is no setter, so compare changes only through the internal field.
      get
      {
        return this.compare;
      }
    }
    /// <summary>
    /// Returns the child nodes of the item.
    /// </summary>
    public DataRowList<COATreeView> Nodes
    {
      get
      {
        return this.nodeList;
      }
    }
    /// <summary>
    /// Returns the COA object of actual item.
    /// </summary>
    public COA COA
    {
      get
      {
        return this.coa;
      }
    }
    /// <summary>
    /// Returns the AccountArea object of actual item.
    /// </summary>
    public AccountArea AccountArea
    {
      get
      {
        return this.accArea;
      }
    }
    /// <summary>
    /// Returns the account object of account type.
    /// </summary>
    public Account Account
    {
      get
      {
        return this.account;
      }                                        
      set
      {
        this.account = value;
      }
    }

    #region Actual Period
    /// <summary>
    /// Returns the actual (signed) balance in balancing account mass
    /// </summary>
    public decimal Balance
    {
      get
      {
        // Balance, the unsigned balances, BalanceCF and both budgets have no setters. They are
        // only read from TzCOATreeViewFrnFilter columns.
        return this[TzCOATreeViewFrnFilter.balance].DecimalValue;
      }

    }
    /// <summary>
    /// Returns the actual (signed) balance in previous limit 
    /// </summary>
    public decimal PrevBalance { get; internal set; }

    /// <summary>
    /// Returns the unsigned balance between " dFromDate " and " dToDate "
    /// </summary>
    public decimal UnsignedBalance
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.unsignedBalance].DecimalValue;
      }
    }
    /// <summary>
    /// Returns the actual (unsigned) balance in limit period (between first " dFromDate " and "dFromDate"
    /// </summary>
    public decimal UnsignedPrevBalance
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.unsignedPrevBalance].DecimalValue;
      }
    }
    /// <summary>
    /// Returns the (signed) balance carried forward to next year
    /// </summary>
    public decimal BalanceCF
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.balanceCF].DecimalValue;
      }
    }
    public decimal Budget
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.budget].DecimalValue;
      }
    }
    public decimal DefaultBudget
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.defBudget].DecimalValue;
      }
    }
    #endregion
    /// <summary>
    /// Returns or sets the hidden attribute of line.
    /// </summary>
    public bool IsInvisible
    {
      get
      {
        return this[TzCOATreeViewFilter.isInvisible].BooleanValue;
      }
      set
      {
        this[TzCOATreeViewFilter.isInvisible].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the starting new page attribute.
    /// </summary>
    public bool PageBefore
    {
      get
      {
        return this[TzCOATreeViewFilter.pageBefore].BooleanValue;
      }
      set
      {
        this[TzCOATreeViewFilter.pageBefore].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the number of free lines before item.
    /// </summary>
    public int LinesBefore
    {
      get
      {
        return this[TzCOATreeViewFilter.linesBefore].IntValue;
      }
      set
      {
        this[TzCOATreeViewFilter.linesBefore].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the credit accountsheet structure.
    /// </summary>
    public bool IsCredit
    {
      get
      {
        return this[TzCOATreeViewFilter.isCredit].BooleanValue;
      }
      set
      {
        this[TzCOATreeViewFilter.isCredit].Value = value;
      }
    }
   
    /// <summary>
    /// Returns or sets the interest marked unique
    /// </summary>
    public int InterestFID
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.interestFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFrnFilter.interestFID].Value = value;
      }
    }   
    /// <summary>
    /// Returns or sets the liquidityGroup marked unique
    /// </summary>
    public int LiquidityGroupFID
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.liquidityGroupFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFrnFilter.liquidityGroupFID].Value = value;
      }
    } 
    /// <summary>
    /// Returns or sets the depreciation marked unique
    /// </summary>
    public int DepreciationFID
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.depreciationFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFrnFilter.depreciationFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the capitalPartner marked unique
    /// </summary>
    public int CapitalPartnerFID
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.capitalPartnerFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFrnFilter.capitalPartnerFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the privatePartner marked unique
    /// </summary>
    public int PrivatePartnerFID
    {
      get
      {
        return this[TzCOATreeViewFrnFilter.privatePartnerFID].IntValue;
      }
      set
      {
        this[TzCOATreeViewFrnFilter.privatePartnerFID].Value = value;
      }
    }

    /// <summary>
    /// Returns or sets the name2 usage of account or group. 
    /// </summary>
    public bool Name2Usage
    {
      get
      {
        return this[TzCOATreeViewFilter.name2usage].BooleanValue;
      }
      set
      {
        this[TzCOATreeViewFilter.name2usage].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the havebalance attribute of COATreeviewItem.
    /// </summary>
    public bool NoAccBalance
    {
      get
      {
        return this[TzCOATreeViewFilter.noAccBalance].BooleanValue;
      }
      set
      {
        this[TzCOATreeViewFilter.noAccBalance].Value = value;
      }
    }
    #endregion

    #region COM FACADE
    /// <summary>
    /// COM clients get read-only Parent, Group and Compare; the public setters are reachable only
    /// from .NET callers.
    /// </summary>
    ICOATreeView ICOATreeView.Parent
    {
      get
      {
        return this.parent;
      }
    }
    ICOATreeView ICOATreeView.Group
    {
      get
      {
        return this.group;
      }
    }
    ICOATreeView ICOATreeView.Compare
    {
      get
      {
        return this.compare;
      }
    }
    IData ICOATreeView.Nodes
    {
      get
      {
        return this.nodeList;
      }
    }
    ICOA ICOATreeView.COA
    {
      get
      {
        return this.coa;
      }
    }
    IAccountArea ICOATreeView.AccountArea
    {
      get
      {
        return this.accArea;
      }
    }
    IAccount ICOATreeView.Account
    {
      get
      {
        return this.account;
      }
    }
    /// <summary>
    /// The details list is exposed only through ICOATreeView; this class has no public .NET
    /// property for it.
    /// </summary>
    IData ICOATreeView.CounterDetails
    {
      get
      {
        return details;
      }
    }
    #endregion

    #region Supplements for getting formated sheetitems
    /// <summary>
    /// Not a row column and not cleared by Reset; it holds whatever the last caller set.
    /// </summary>
    public int Level { get; set; }

    public string Key
    {
      get
      {
        return GetKey(this.Code);
      }
    }

    private string GetKey(string code)
    {
      // The key depends on Type. Type 6 uses BalanceOrNominal ("6.True" or "6.False"). Type 7 uses
      // Name. Any other type uses the given code, or Name when the current Code is empty. Example:
      // Type 2 with Code "1000" gives "2.1000".
      if (Type == 6)
        return Type.ToString() + "." + this.BalanceOrNominal.ToString();
      else if (Type == 7)
        return Type.ToString() + "." + Name;
      else
        return Type.ToString() + "." + (string.IsNullOrEmpty(Code) ? Name : code);
    }

    public string InitKey
    {
      get
      {
        // Stays stable across renames for types other than 6 and 7. After renaming "1000" to
        // "1010", InitKey keeps "<Type>.1000" while Key becomes "<Type>.1010".
        string code = string.IsNullOrEmpty(_initCode) ? Code : _initCode;
        return GetKey(code);
      }
    }

    public override void Import(TzDataRow row)
    {
      base.Import(row);

      // _initCode is a plain field, so it is copied here to keep InitKey equal to the source's.
      // Importing any other row type leaves it unchanged.
      COATreeView coaTreeView = row as COATreeView;
      if (coaTreeView != null)
      {
        this._initCode = coaTreeView._initCode;
      }
    }
       
    #endregion
  }
}
