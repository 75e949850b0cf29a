/*
 * Records, in argument order, the key enums and optional table prefixes that define joins to other
 * tables, together with a remove constraint (Abort by default) and a left-join flag (true by
 * default). GetReferenceTables and GetInfo resolve each key through TzTableProvider.Instance to
 * find its table, while GetReferenceEnums returns the stored keys unchanged.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzJoinAttribute.
	/// </summary>
	public class TzJoinAttribute : Attribute
	{
		/// <summary>
		/// One entry per key enum, kept in the order the constructor received them; all three
		/// lookup methods index or scan this list in that order.
		/// </summary>
		List<Data> dataList = new List<Data>();
		internal class Data
		{
			public readonly Enum keyEnum;
			public readonly string tablePreffix;

			public Data(Enum keyEnum, string tablePreffix)
			{
				this.keyEnum = keyEnum;
				this.tablePreffix = tablePreffix;
			}
		}

		public readonly TzRemoveConstraint Constraint = TzRemoveConstraint.Abort;
		public readonly bool IsLeftJoin = true;

		public TzJoinAttribute(object keyEnum)
		{
			// Casting to Enum throws InvalidCastException when the argument is not an enum value.
			Add((Enum) keyEnum, string.Empty);
		}

		public TzJoinAttribute(object keyEnum, bool isLeftJoin)
		{
			Add((Enum) keyEnum, string.Empty);
			this.IsLeftJoin = isLeftJoin;
		}

		public TzJoinAttribute(object keyEnum, TzRemoveConstraint constraint)
		{
			Add((Enum) keyEnum, string.Empty);
			this.Constraint = constraint;

		}

		public TzJoinAttribute(object keyEnum, string tablePreffix)
		{
			Add((Enum) keyEnum, tablePreffix);
		}

		public TzJoinAttribute(object keyEnum, string tablePreffix, TzRemoveConstraint constraint)
		{
			Add((Enum) keyEnum, tablePreffix);
			this.Constraint = constraint;
		}

		public TzJoinAttribute(object[] keyEnums, TzRemoveConstraint constraint)
		{
			foreach (Enum keyEnum in keyEnums)
				Add(keyEnum, string.Empty);

			this.Constraint = constraint;
		}

		/// <summary>
		/// Several enums share the default Abort constraint; each element must be an enum or the
		/// cast in the loop above throws.
		/// </summary>
		public TzJoinAttribute(params object[] keyEnums) : this(keyEnums, TzRemoveConstraint.Abort)
		{
		}

		private void Add(Enum keyEnum, string tablePreffix)
		{
			dataList.Add(new Data(keyEnum, tablePreffix));
		}

		/// <summary>
		/// Entry i of the result is the table that key i belongs to, so this array lines up with
		/// the one from GetReferenceEnums.
		/// </summary>
		public Enum[] GetReferenceTables()
		{
			Enum[] enums = new Enum[dataList.Count];

			for (int i = 0; i < dataList.Count; i++)
				enums[i] = TzTableProvider.Instance.FindTableInfoByFilter(dataList[i].keyEnum).Table;

			return enums;
		}

		public Enum[] GetReferenceEnums()
		{
			Enum[] enums = new Enum[dataList.Count];

			for (int i = 0; i < dataList.Count; i++)
				enums[i] = dataList[i].keyEnum;

			return enums;
		}

		/// <summary>
		/// Looks up the table of refEnum, then returns info for the first stored key from the same
		/// table; returns null when no stored key belongs to that table.
		/// </summary>
		public TzReferenceInfo GetInfo(Enum refEnum)
		{
			TzTableInfo reftableInfo = TzTableProvider.Instance.FindTableInfoByFilter(refEnum);

			foreach (Data data in dataList)
			{
				TzTableInfo tableInfo = TzTableProvider.Instance.FindTableInfoByFilter(data.keyEnum);
				if (reftableInfo.Table == tableInfo.Table)
				{

					// The key counts as foreign when its enum type is exactly the table's
					// ForeignFilterType.
					bool isForeign = data.keyEnum.GetType() == tableInfo.settingsAttribute.ForeignFilterType;
					return new TzReferenceInfo(data.keyEnum, tableInfo.Table, TzTableProvider.Instance.GetTableName(tableInfo.Table), data.tablePreffix, isForeign);
				}
			}

			return null;
		}
	}

	/// <summary>
	///  class for storing informantion about reference on other tables
	/// </summary>
	public class TzReferenceInfo
	{
		#region Variables declaration

		public readonly Enum keyEnum;
		public readonly Enum keyTable;
		public readonly string tableName;
		public readonly string tablePreffix;
		public readonly bool isForeign;

		#endregion Variables declaration

		#region Constructors

		/// <summary>
		/// Plain holder filled by TzJoinAttribute.GetInfo; all fields are read-only.
		/// </summary>
		public TzReferenceInfo(Enum keyEnum, Enum keyTable, string tableName, string tablePreffix, bool isForeign)
		{
			this.keyEnum = keyEnum;
			this.keyTable = keyTable;
			this.tableName = tableName;
			this.tablePreffix = tablePreffix;
			this.isForeign = isForeign;
		}

		#endregion Constructors

	} // TzReferenceInfo
}
