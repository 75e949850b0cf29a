/*
 * Represents one cost center row whose column values are read and written through the base row
 * indexer, while group and parent links, a method list and a child item list are held as in-memory
 * references beside the row. Setting Group or Parent also writes the matching foreign key, but
 * writing GroupID or ParentID leaves the reference untouched, so callers that change keys directly
 * must refresh the references themselves. ToString falls back to "Code - Name" unless a
 * ToStringMethod is set, and the two static helpers have the same row-in, text-out shape as that
 * call.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("F00F84F0-D13B-4868-9DBE-8456A5473CDB")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class CostCenter
		: TzDataRow
	  , ICostCenter
	{
		#region private members

		private ICostCenter _group;
		private ICostCenter _parent;
		private DataRowList<CostCenter> _items;

		#endregion

		#region static methods

		/// <summary>
		/// Returns the row's Name; the row must be a CostCenter, since the as-cast yields null for
		/// any other type and reading Name then throws NullReferenceException.
		/// </summary>
		public static string NameStrMethod(TzDataRow row)
		{
			return (row as CostCenter).Name;
		}

		/// <summary>
		/// Same contract as NameStrMethod, returning Code instead.
		/// </summary>
		public static string CodeStrMethod(TzDataRow row)
		{
			return (row as CostCenter).Code;
		}
		
		#endregion

		#region fields

		private DataRowList<CostCenterMethod> methodList = new DataRowList<CostCenterMethod>();

		#endregion

		#region constructor

    public CostCenter() : base(TzTable.CostCenter)
		{
		}

		#endregion

		#region overridden methods

		/// <summary>
		/// With no ToStringMethod set, a row with Code "A10" and Name "Sales" gives "A10 - Sales".
		/// </summary>
		public override string ToString()
		{
			if (ToStringMethod == null)
			{
				return Code + " - " + Name;
			}
			else
			{
				return ToStringMethod(this);
			}
		}

		public override void Reset()
		{
			// Only the method list is emptied after the base reset; _group, _parent and _items
			// keep their values.
			base.Reset ();
			methodList.Clear();
		}

		#endregion

		#region properties

		/// <summary>
		/// Code
		/// </summary>
		public string Code
		{
			get { return this[TzCostCenterFilter.Code].StringValue; }
			set { this[TzCostCenterFilter.Code].Value = value; }
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return this[TzCostCenterFilter.Name].StringValue; }
			set { this[TzCostCenterFilter.Name].Value = value; }
		}

		/// <summary>
		/// Comment
		/// </summary>
		public string Comment
		{
			get { return this[TzCostCenterFilter.Comment].StringValue; }
			set { this[TzCostCenterFilter.Comment].Value = value; }
		}

		/// <summary>
		/// inactive flag
		/// </summary>
		public bool IsInactive
		{
			get { return this[TzCostCenterFilter.IsInactive].BooleanValue; }
			set { this[TzCostCenterFilter.IsInactive].Value = value; }
		}

		public bool IsMethod
		{
			get { return this[TzCostCenterFrnFilter.IsMethod].BooleanValue; }
			set { this[TzCostCenterFrnFilter.IsMethod].Value = value; }
		}

		public bool IsProject
		{
			get { return this[TzCostCenterFilter.IsProject].BooleanValue; }
			set { this[TzCostCenterFilter.IsProject].Value = value; }
		}

		public bool IsGroup
		{
			get { return this[TzCostCenterFilter.IsGroup].BooleanValue; }
			set { this[TzCostCenterFilter.IsGroup].Value = value; }
		}

		/// <summary>
		/// Date.From
		/// </summary>
		public DateTime StartDate
		{
			get { return this[TzCostCenterFilter.StartDate].DateValue; }
			set { this[TzCostCenterFilter.StartDate].Value = value; }
		}

		/// <summary>
		/// Date.To
		/// </summary>
		public DateTime EndDate
		{
			get { return this[TzCostCenterFilter.EndDate].DateValue; }
			set { this[TzCostCenterFilter.EndDate].Value = value; }
		}

		/// <summary>
		/// All methods and their times
		/// </summary>
		public DataRowList<CostCenterMethod> Methods
		{
			get { return this.methodList; }
		}

		/// <summary>
		/// foreign key
		/// </summary>
		public int GroupID
		{
			get { return this[TzCostCenterFilter.GroupID].IntValue; }
			set { this[TzCostCenterFilter.GroupID].Value = value; }
		}
		
		/// <summary>
		/// reference to the group to which this object belongs
		/// </summary>
		public ICostCenter Group
		{
			get { return this._group; }
			set
			{
				this._group = value;
				// A null group stores 0 as the key, so 0 in GroupID stands for no group; ParentID
				// follows the same rule below.
				GroupID = value == null ? 0 : value.ID;
			}
		}

		/// <summary>
		/// foreign key
		/// </summary>
		public int ParentID
		{
			get { return this[TzCostCenterFilter.ParentID].IntValue; }
			set { this[TzCostCenterFilter.ParentID].Value = value; }
		}
		
		/// <summary>
		/// reference to the parent of this object
		/// </summary>
		public ICostCenter Parent
		{
			get { return this._parent; }
			set
			{
				this._parent = value;
				ParentID = value == null ? 0 : value.ID;
			}
		}

		/// <summary>
		/// empty item list
		/// </summary>
		public DataRowList<CostCenter> Items
		{
			// _items starts as null and is assigned only through the internal setter, so this
			// returns null until that happens.
			get { return this._items; }
			internal set { this._items = value; }
		}

		#endregion

		#region ICostCenter Members

		IData ICostCenter.Methods
		{
			get { return this.methodList; }
		}

		IData ICostCenter.Items
		{
			get { return this._items; }
		}

		int ICostCenter.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
