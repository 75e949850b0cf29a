/*
 * Builds SQL fragment text from enum-named fields: a WHERE clause from condition items with
 * brackets and connecting operators, an ORDER BY list, and a JOIN clause. TzCriteria collects
 * items in order and records group markers in a dictionary keyed by item position, so a marker's
 * effect depends on how many items were added before the call. ToString walks the items, printing
 * the opening brackets, the item, the closing brackets and the operator stored at each position.
 * Field and operator text come from TzAttributProvider and from the enum values' own ToString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace IxtaVik {
	public class TzCriteria : IEnumerable
   {
		List<TzCriteriaItem> items;

		/// <summary>
		/// Keyed by item index: brackets opened before that item, brackets closed after it, and the
		/// operator placed before it.
		/// </summary>
		Dictionary<int, GroupInfo> hashBreckets;

		public TzCriteria()
		{
			Init();
		}

		public TzCriteria(Enum enumValue, TzSQLOperator op, object objValue)
		{
			Init();
			Add(enumValue, op, objValue, true);
		}

		/// <summary>
		/// Returns a new instance on every call, so adding to it never affects other callers.
		/// </summary>
		public static TzCriteria Empty { get { return new TzCriteria(); } }

		private void Init()
		{
			items = new List<TzCriteriaItem>();
			hashBreckets = new Dictionary<int, GroupInfo>();
		}

		public void Reset()
		{
			items.Clear();
			hashBreckets.Clear();
		}

		/// <summary>
		/// When condition is false nothing is added, which lets callers build optional filters
		/// inline.
		/// </summary>
		public void Add(Enum enumValue, TzSQLOperator op, object objValue, bool condition = true)
		{
			if (condition)
			{
				Add(new TzCriteriaItem(enumValue, op, objValue)); 
			}
		}

		public void AddRowIdentity(TzDataRow dr)
		{
			// Filters on the row's primary key being equal to its current value.
			Add(new TzCriteriaItem(dr.PKeyEnum, TzSQLOperator.EQUAL, dr.PKey.Value));
		}

		public void Add(Enum enumValue)
		{
			// With a null value the item renders as 'field IS NULL'.
			Add(new TzCriteriaItem(enumValue, TzSQLOperator.NONE, null));
		}

		public void Add(TzCriteriaItem item)
		{
			items.Add(item);
		}

		/// <summary>
		/// Sets the operator placed before the next item to be added, because the key is the
		/// current count. For example, after two items, GroupOperator(OR) stores OR at index 2,
		/// which joins the second and third items.
		/// </summary>
		public void GroupOperator(TzSQLGroupOperator gop)
		{
			int index = items.Count;
			GroupInfo bracket = new GroupInfo();
			if (hashBreckets.ContainsKey(index))
			{
				bracket = hashBreckets[index];
				bracket.gop = gop;
			}
			else
			{
				bracket.gop = gop;
				hashBreckets.Add(index, bracket);
			}
		}

		/// <summary>
		/// Opens a bracket before the next item to be added; repeated calls at the same position
		/// raise the count.
		/// </summary>
		public void BeginGroup()
		{
			int index = items.Count;
			GroupInfo bracket = new GroupInfo();
			if (hashBreckets.ContainsKey(index))
			{
				bracket = hashBreckets[index];
				bracket.openedCount++;
			}
			else
			{
				bracket.openedCount++;
				hashBreckets.Add(index, bracket);
			}
		}

		/// <summary>
		/// Closes a bracket after the last item already added, so it must be called after the Add
		/// of the group's final item.
		/// </summary>
		public void EndGroup()
		{
			int index = items.Count - 1;
			GroupInfo bracket = new GroupInfo();
			if (hashBreckets.ContainsKey(index))
			{
				bracket = hashBreckets[index];
				bracket.closedCount++;
			}
			else
			{
				bracket.closedCount++;
				hashBreckets.Add(index, bracket);
			}
		}

		/// <summary>
		/// A class rather than a struct, so an entry read from the dictionary can be changed in
		/// place without being stored back.
		/// </summary>
		internal class GroupInfo
		{
			public int openedCount;
			public int closedCount;
			public TzSQLGroupOperator gop;
		}

		/// <summary>
		/// Returns one '(' or ')' for each count stored at the index, so an openedCount of 2 gives
		/// '(('. Returns an empty string when nothing is stored.
		/// </summary>
		public string isBrecket(int index, bool opened)
		{
			if (hashBreckets.ContainsKey(index))
			{
				GroupInfo info = hashBreckets[index];
				int n = opened ? info.openedCount : info.closedCount;
				if (n > 0)
				{
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < n; i++)
					{
						sb.Append(opened ? "(" : ")");
					}
					return sb.ToString();
				}
			}
			return string.Empty;
		}

		public string GetOperator(int index)
		{
			TzSQLGroupOperator gop = TzSQLGroupOperator.AND;
			if (hashBreckets.ContainsKey(index))
			{
				gop = hashBreckets[index].gop;
			}
			// Index 0 gets the operator's alternate name and other indexes its normal name;
			// ToString calls this only from index 1 onward.
			return index == 0 ? TzAttributProvider.GetAlternateName(gop) : TzAttributProvider.GetName(gop);
		}

		public override string ToString()
		{
			if (Count > 0)
			{
				// The first item has no leading operator, so an operator stored at index 0 is not
				// printed.
				StringBuilder sb = new StringBuilder(" WHERE " + isBrecket(0, true) + items[0] + isBrecket(0, false));
				for (int i = 1; i < Count; i++)
				{
					// Brackets wrap the item directly; an OR stored at index 1 with one bracket
					// opened and closed there renders ' <OR text> (B) ' for item B.
					sb.Append(" " + GetOperator(i) + " " + isBrecket(i, true) + items[i] + isBrecket(i, false) + " ");
				}
				return sb.ToString();
			}
			return string.Empty;
		}

		public TzCriteriaItem this[int index]
		{
			get { return items[index]; }
		}

		/// <summary>
		/// Each '(' calls BeginGroup and each ')' calls EndGroup, so '((' opens two brackets before
		/// the next item. Any other character, spaces included, throws after the characters before
		/// it have already been applied.
		/// </summary>
		public static TzCriteria operator +(TzCriteria criteria, string strValue)
		{
			bool isOk = true;
			foreach (char ch in strValue)
			{
				switch (ch)
				{
					case '(':
						criteria.BeginGroup();
						break;
					case ')':
						criteria.EndGroup();
						break;
					default:
						isOk = false;
						break;
				}
				if (!isOk)
				{
					throw new Exception("Bad string");
				}
			}
			return criteria;
		}

		public int Count { get { return items.Count; } }

		public static TzCriteria operator +(TzCriteria criteria, TzSQLGroupOperator gop)
		{
			criteria.GroupOperator(gop);
			return criteria;
		}

		public static TzCriteria operator +(TzCriteria criteria, TzCriteriaItem item)
		{
			criteria.Add(item);
			return criteria;
		}

		/// <summary>
		/// Appends the second criteria's items to the first and returns the first, which is changed
		/// in place; the second's brackets and operators are not carried over.
		/// </summary>
		public static TzCriteria operator +(TzCriteria criteria1, TzCriteria criteria2)
		{
			foreach (TzCriteriaItem item in criteria2)
			{
				criteria1.Add(item);
			}
			return criteria1;
		}

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		#endregion
	}

   /// <summary>
   /// A single condition, rendered either from a raw statement or from a field, an operator and a
   /// value.
   /// </summary>
   public class TzCriteriaItem
   {
	  public readonly Enum enumValue;
	  public readonly TzSQLOperator op;
	  public readonly object objValue;
	  public readonly string Statement = string.Empty;

	  public TzCriteriaItem(Enum enumValue, TzSQLOperator op, object objValue)
	  {
		 this.enumValue = enumValue;
		 this.op = op;
		 this.objValue = objValue;
	  }

	  public TzCriteriaItem(string statement)
	  {
		  Statement = statement;
	  }

	  public override string ToString()
	  {
		 // A non-empty raw statement takes precedence over field, operator and value.
		 if (!string.IsNullOrEmpty(Statement))
		 {
			return Statement;
		 }
		 // A null value renders as IS NULL whatever the operator.
		 if (objValue == null)
		 {
			return enumValue.ToString() + " IS NULL ";
		 }
		 else if (objValue is IList)
		 {
			IList list = objValue as IList;
			string strValue = string.Empty;
			foreach (object strItem in list)
			{
			   // List elements are joined with ', ' and inserted unquoted, so [1, 2] gives 'field
			   // op ( 1, 2 )'.
			   strValue += strValue == string.Empty ? strItem.ToString() : ", " + strItem.ToString();
			}
			return enumValue.ToString() + " " + TzAttributProvider.GetName(op) + " ( " + strValue + " )";
		 }
		 else
		 {
			// Other values are quoted, with each single quote doubled, so a'b becomes 'a''b'.
			return enumValue.ToString() + " " + TzAttributProvider.GetName(op) + " '" + objValue.ToString().Replace("'", "''") + "'";
		 }
	  }
   }

   public class TzOrder
   {
	  List<TzOrderItem> items;

	  public TzOrder()
	  {
		 Init();
	  }

	  public TzOrder(Enum enumValue)
	  {
		 Init();
		 Add(enumValue);
	  }

	  public TzOrder(Enum enumValue, SortOrder order)
	  {
		 Init();
		 Add(enumValue, order);
	  }

	  /// <summary>
	  /// Joins the items with ', ' after 'ORDER BY '; empty when there are no items.
	  /// </summary>
	  public string Text
	  {
		 get
		 {
			if (Items.Count > 0)
			{
			   StringBuilder sb = new StringBuilder("ORDER BY ");
			   for (int i = 0; i < Items.Count; i++)
			   {
				  if (i != 0)
					 sb.Append(", ");
				  sb.Append(Items[i]);
			   }
			   return sb.ToString();
			}
			else
			   return string.Empty;
		 }
	  }

	  public Enum this[int index]
	  {
		 get { return items[index].enumValue; }
	  }

	  public List<TzOrderItem> Items { get { return items; } }

	  private void Init()
	  {
		 items = new List<TzOrderItem>();
	  }

	  public void Reset()
	  {
		 items.Clear();
	  }

	  public void Add(Enum enumValue)
	  {
		 // Ascending is the default direction.
		 Add(enumValue, SortOrder.Ascending);
	  }

	  public void Add(Enum enumValue, SortOrder order)
	  {
		 Add(new TzOrderItem(enumValue, order));
	  }

	  public void Add(TzOrderItem item)
	  {
		 items.Add(item);
	  }

	  public override string ToString()
	  {
		 return Text;
	  }
   }

   public class TzOrderItem
   {
	  public readonly Enum enumValue;
	  public readonly SortOrder order;
	  private string text;

	  public TzOrderItem(Enum enumValue, SortOrder order)
	  {
		 this.enumValue = enumValue;
		 this.order = order;
		 // The text is built once from the field's full name; changing it later takes UpdateValue
		 // or the Text setter.
		 text = CreateText(null);
	  }

	  public string Text
	  {
		 get { return text; }
		 set { text = value;}
	  }

	  public override string ToString()
	  {
		 return text;
	  }

	  public void UpdateValue(string textValue)
	  {
		 // Replaces the field part with the given text and keeps the direction suffix; passing
		 // null restores the full name.
		 text = CreateText(textValue);
	  }

	  private string CreateText(string textValue)
	  {
		 return (textValue == null ? TzAttributProvider.GetFullName(enumValue) : textValue)
			+ " "
			+ (order == SortOrder.Descending ? "DESC" : "ASC");
	  }
   }


   /// <summary>
   /// Join string 
   /// </summary>
   public class TzJoinString
   {
	  public readonly string TableName;
	  public readonly string LeftField;
	  public readonly string RightField;
	  public readonly bool IsLeftJoin;

	  public TzJoinString(string TableName, string LeftField, string RightField, bool isLeftJoin)
	  {
		 this.TableName = TableName;
		 this.LeftField = LeftField;
		 this.RightField = RightField;
		 this.IsLeftJoin = isLeftJoin;
		 this.IsLeftJoin = true;
	  }

	  public override string ToString()
	  {
		 // For table T, fields A and B, and IsLeftJoin true, this gives ' LEFT JOIN T ON A = B'.
		 return (IsLeftJoin ? " LEFT" : string.Empty) + " JOIN " + TableName + " ON " + LeftField + " = " + RightField;
	  }
   }
}
