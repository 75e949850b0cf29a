/*
 * Wraps one row of the budget table for COM clients through IBudget, exposing its comment and
 * title columns and forwarding the interface ID to the inherited one.
 */
namespace DradaVel
{
  using IxtaVik;
  using System;
  using System.Runtime.InteropServices;

 [Guid("F6408D6B-087A-4151-A8FB-05BA1957CBF0"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
  public class Budget : TzDataRow, IBudget
  {
    public Budget()
      : base(TzTable.TADC_TABLE_BUDGET)
    {
    }

    /// <summary>
    /// Both getters read through StringTrimValue rather than the StringValue the bank classes use,
    /// while setters write the value unchanged.
    /// </summary>
    public string Comment
    {
      get { return this[TzBudgetFilter.TADC_BDG_COMMENT].StringTrimValue; }
      set { this[TzBudgetFilter.TADC_BDG_COMMENT].Value = value; }
    }

    public string Name
    {
      // Name is stored in the title column.
      get { return this[TzBudgetFilter.TADC_BDG_TITLE].StringTrimValue; }
      set { this[TzBudgetFilter.TADC_BDG_TITLE].Value = value; }
    }

    int IBudget.ID
    {
      get
      {
        return ID;
      }
      set
      {
        ID = value;
      }
    }
  }
}
