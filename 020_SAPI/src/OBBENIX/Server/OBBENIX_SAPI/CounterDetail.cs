/*
 * Holds one counter detail row: CounterID and CoaTreeViewID are read-only column values, State is
 * read and written, and COAItem is a tree node reference kept only in memory.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("B9098A64-2A73-4DF3-9793-42B7F0E3311D")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class CounterDetail 
		: TzDataRow
	  , ICounterDetail
	{
		#region private members

		private ICOATreeView innerItem;
		
		#endregion

    public CounterDetail() : base(TzTable.CounterDetail)
		{
		}

    #region Eigenschaften

    /// <summary>
    /// Primary Key
    /// </summary>
    public int CounterID
    {
      get { return this[TzCounterDetailFilter.CounterID].IntValue; }
    }
    /// <summary>
    /// Primary Key
    /// </summary>
    public int CoaTreeViewID
    {
      get { return this[TzCounterDetailFilter.COATreeViewID].IntValue; }
    }
    /// <summary>
    /// it's a reference
    /// </summary>
    public ICOATreeView COAItem
    {
      // COAItem is not linked to CoaTreeViewID: assigning it writes no column, and a new row has
      // it null until set.
      get { return this.innerItem; }
      set { this.innerItem = value;}
    }
    /// <summary>
    /// <para>true = not checked
    /// false = checked</para>
    /// </summary>
    public bool State
    {
      get { return this[TzCounterDetailFilter.State].BooleanValue; }
      set { this[TzCounterDetailFilter.State].Value = value; }
    }

    #endregion
	}
}
