/*
 * Holds the rows of one table described by TzTableProvider metadata, and converts them to and from
 * ADO.NET DataTable and DataSet objects or to T-SQL insert scripts. Constructors resolve tableInfo
 * from an enum, a table name or the first row's enum, and Init creates the row collection before
 * any Import runs. Import clears the rows and copies each DataRow into a row made by NewRow, which
 * the generic subclass overrides to build T. Export methods take the schema from a fresh row, then
 * let each row write itself, optionally through a TzFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace IxtaVik
{
	public class TzDataTable
	{
		/// <summary>
		/// Created in Init with a reference back to this table, and replaced on each Init call.
		/// </summary>
		protected TzDataRowCollection rows;

		protected TzTableInfo tableInfo;

		public TzTableInfo TableInfo => tableInfo;

		public Enum Table => tableInfo.Table;

		public string TableName => tableInfo.TableName;

		public TzDataRowCollection Rows => rows;

		protected TzDataTable()
		{
			Init();
		}

		public TzDataTable(Enum tableEnum)
		{
			Init();
			tableInfo = TzTableProvider.Instance[tableEnum];
		}

		public TzDataTable(DataTable dt)
		{
			if (dt == null)
			{
				throw new Exception("Table is null");
			}
			// The DataTable's own TableName selects the metadata; an unknown name throws before
			// Init, so no row collection is created.
			tableInfo = TzTableProvider.Instance[dt.TableName];
			if (tableInfo == null)
			{
				throw new Exception("Table name wrong");
			}
			Init();
			Import(dt);
		}

		public TzDataTable(Enum tableEnum, DataTable table)
		{
			tableInfo = TzTableProvider.Instance[tableEnum];
			if (tableInfo == null)
			{
				throw new Exception("Table name wrong");
			}
			Init();
			Import(table);
		}

		public TzDataTable(Enum tableEnum, DataSet ds)
		{
			tableInfo = TzTableProvider.Instance[tableEnum];
			if (tableInfo == null)
			{
				throw new Exception("Table name wrong");
			}
			Init();
			// DataTableCollection's string indexer returns null for a missing name, and Import
			// then returns at once, leaving an empty table.
			Import(ds.Tables[tableInfo.TableName]);
		}

		private TzDataTable(List<TzDataRow> list, string defTable = null)
		{
			Init();
			// With no rows, the table can only be identified through defTable, so both missing
			// means an exception; otherwise the first row's TableEnum alone picks the metadata.
			if (list == null || list.Count == 0)
			{
				if (string.IsNullOrEmpty(defTable))
				{
					throw new ArgumentException("list");
				}
				tableInfo = TzTableProvider.Instance[defTable];
			}
			else
			{
				tableInfo = TzTableProvider.Instance[list[0].TableEnum];
				rows.AddRows(list);
			}
		}

		protected void Init()
		{
			rows = new TzDataRowCollection(this);
		}

		/// <summary>
		/// Virtual so the generic subclass can produce rows of its own type; Import relies on this
		/// to build typed rows.
		/// </summary>
		public virtual TzDataRow NewRow()
		{
			return new TzDataRow(Table);
		}

		public virtual TzDataRow AddNewRow()
		{
			TzDataRow tzDataRow = new TzDataRow(Table);
			rows.Add(tzDataRow);
			return tzDataRow;
		}

		public IList GetValuesList(Enum field)
		{
			// One boxed value per row, in collection order; an empty table gives an empty list.
			ArrayList arrayList = new ArrayList();
			foreach (TzDataRow row in Rows)
			{
				arrayList.Add(row[field].Value);
			}
			return arrayList;
		}

		public void Clear()
		{
			rows.Clear();
		}

		public void Import(DataTable table)
		{
			if (table == null)
			{
				return;
			}
			// Import replaces rather than appends; a null table returns early and keeps the
			// current rows.
			rows.Clear();
			for (int num = 0; num < table.Rows.Count; num++)
			{
				DataRow row = table.Rows[num];
				TzDataRow tzDataRow = NewRow();
				tzDataRow.Import(row, copyAll: false);
				rows.AddRow(tzDataRow);
			}
		}

		public DataTable Export()
		{
			// The schema comes from a fresh row, not from stored rows, so an empty table still
			// exports its columns.
			TzDataRow tzDataRow = new TzDataRow(Table);
			DataTable dataTable = tzDataRow.CreateTableSchema(null);
			foreach (TzDataRow row in Rows)
			{
				row.ExportToDataRow(dataTable, null);
			}
			return dataTable;
		}

		public DataTable ExportPrimary(TzFilter excludeFilter = null, TzFilter includeFilter = null)
		{
			// The same combined filter shapes both the schema and each row's export, so columns
			// and values stay aligned.
			TzFilter tzFilter = new TzDataRow(Table).TableInfo.FilterPrimary.All;
			if (excludeFilter != null)
			{
				tzFilter ^= excludeFilter;
			}
			if (includeFilter != null)
			{
				tzFilter |= includeFilter;
			}
			TzDataRow tzDataRow = new TzDataRow(Table);
			DataTable dataTable = tzDataRow.CreateTableSchema(tzFilter);
			foreach (TzDataRow row in Rows)
			{
				row.ExportToDataRow(dataTable, tzFilter);
			}
			return dataTable;
		}

		public DataTable Export(TzFilter filter)
		{
			TzDataRow tzDataRow = new TzDataRow(Table);
			DataTable dataTable = tzDataRow.CreateTableSchema(filter);
			foreach (TzDataRow row in Rows)
			{
				row.ExportToDataRow(dataTable, filter);
			}
			return dataTable;
		}

		public void ExportToDataSet(DataSet ds)
		{
			TzDataRow tzDataRow = new TzDataRow(Table);
			DataTable dataTable = tzDataRow.CreateTableSchema(null);
			// The name is set so AppendToDataSet can find this table later;
			// DataTableCollection.Add throws if the DataSet already has a table of that name.
			dataTable.TableName = TableName;
			foreach (TzDataRow row in Rows)
			{
				row.ExportToDataRow(dataTable, null);
			}
			ds.Tables.Add(dataTable);
		}

		public void AppendToDataSet(DataSet ds)
		{
			// When the table already exists, rows are added into its existing schema instead of a
			// new one.
			if (!ds.Tables.Contains(TableName))
			{
				ExportToDataSet(ds);
				return;
			}
			DataTable dataTable = ds.Tables[TableName];
			foreach (TzDataRow row in Rows)
			{
				row.ExportToDataRow(dataTable, null);
			}
		}

		public void GenerateDataScript(StringBuilder sql, bool withDelete = false, int insertLimit = 100)
		{
			if (Rows.Count == 0)
			{
				return;
			}
			// Only the first row decides whether IDENTITY_INSERT is switched on around every
			// batch.
			bool isInt = Rows[0].IsInt;
			string name = TableName;
			StringBuilder stringBuilder = new StringBuilder();
			if (withDelete)
			{
				sql.Append("DELETE [dbo].[" + name + "]" + Environment.NewLine + "GO" + Environment.NewLine);
			}
			// The INSERT header with the column list is built once and written again at the start
			// of each batch.
			stringBuilder.Append($"INSERT [dbo].[{name}](");
			bool flag = false;
			foreach (Enum tzField in TableInfo.FilterPrimary)
			{
				stringBuilder.Append(string.Format("{0}[{1}]", flag ? ", " : string.Empty, tzField));
				if (!flag)
				{
					flag = true;
				}
			}
			stringBuilder.Append(") VALUES ");
			int num = 1;
			if (isInt)
			{
				sql.AppendLine($"SET IDENTITY_INSERT [dbo].[{name}] ON");
			}
			int num2 = 0;
			flag = false;
			foreach (TzDataRow row in Rows)
			{
				// flag is false at the start of a batch, which writes the header; later rows get a
				// comma separator.
				sql.Append($"{(flag ? ", " : stringBuilder.ToString())}{Environment.NewLine}");
				StringBuilder stringBuilder2 = new StringBuilder("(");
				bool flag2 = false;
				foreach (Enum primaryField in TableInfo.FilterPrimary)
				{
					stringBuilder2.Append(flag2 ? ", " : string.Empty);
					TzDataCell tzDataCell = row[primaryField];
					string.Format("{{0}}", num2++);
					if (tzDataCell.FieldType == TzFieldType.String || tzDataCell.FieldType == TzFieldType.StringNoTrim || tzDataCell.FieldType == TzFieldType.Version)
					{
						stringBuilder2.Append($"N'{TzIxtaVikHelper.SQLString(tzDataCell.StringValue)}'");
					}
					else if (tzDataCell.FieldType == TzFieldType.Date || tzDataCell.FieldType == TzFieldType.DateMax || tzDataCell.FieldType == TzFieldType.DateMin || tzDataCell.FieldType == TzFieldType.DateTime || tzDataCell.FieldType == TzFieldType.SqlDateMin)
					{
						// Dates keep millisecond precision with a literal T, for example
						// 2000-01-02T03:04:05.006.
						stringBuilder2.Append($"CAST(N'{tzDataCell.DateValue.ToString("yyyy-MM-ddTHH:mm:ss.fff")}' AS DateTime)");
					}
					else if (tzDataCell.FieldType == TzFieldType.Guid)
					{
						stringBuilder2.Append("'" + tzDataCell.GuidValue + "'");
					}
					else if (tzDataCell.FieldType == TzFieldType.True || tzDataCell.FieldType == TzFieldType.False)
					{
						stringBuilder2.Append(tzDataCell.BooleanValue ? "1" : "0");
					}
					else if (tzDataCell.FieldType == TzFieldType.Decimal0 || tzDataCell.FieldType == TzFieldType.Decimal1 || tzDataCell.FieldType == TzFieldType.Decimal100)
					{
						// Decimal fields whose name contains "rate" in any case are cast as
						// Numeric(15,6), all others as Numeric(19,4).
						int num3 = (TzIxtaVikHelper.Contains(tzDataCell.Name, "rate", StringComparison.OrdinalIgnoreCase) ? 15 : 19);
						int num4 = (TzIxtaVikHelper.Contains(tzDataCell.Name, "rate", StringComparison.OrdinalIgnoreCase) ? 6 : 4);
						stringBuilder2.Append($"CAST({TzIxtaVikHelper.DecimalString(tzDataCell.DecimalValue)} AS Numeric({num3},{num4}))");
					}
					else if (tzDataCell.FieldType == TzFieldType.Array)
					{
						// Bytes become one hex literal, so { 0x0A, 0xFF } is written as 0x0AFF.
						StringBuilder stringBuilder3 = new StringBuilder("0x");
						byte[] bytesValue = tzDataCell.BytesValue;
						foreach (byte b in bytesValue)
						{
							stringBuilder3.Append($"{b:X2}");
						}
						stringBuilder2.Append(stringBuilder3.ToString());
					}
					else if (tzDataCell.FieldType == TzFieldType.Byte0 || tzDataCell.FieldType == TzFieldType.Byte1)
					{
						stringBuilder2.Append(tzDataCell.StringValue);
					}
					else
					{
						// Every type not matched above is written as its integer value.
						stringBuilder2.Append(tzDataCell.IntValue);
					}
					if (!flag2)
					{
						flag2 = true;
					}
				}
				stringBuilder2.Append(")");
				sql.Append(stringBuilder2);
				// Each batch ends with GO, wrapped by IDENTITY_INSERT OFF/ON when isInt holds.
				// With the default of 100, the first batch closes after 99 rows and later ones
				// after 100, since num starts at 1 but resets to 0.
				if (++num < insertLimit)
				{
					flag = true;
					continue;
				}
				sql.AppendLine();
				if (isInt)
				{
					sql.AppendLine($"SET IDENTITY_INSERT [dbo].[{name}] OFF");
				}
				sql.AppendLine("GO");
				if (isInt)
				{
					sql.AppendLine($"SET IDENTITY_INSERT [dbo].[{name}] ON");
				}
				num = 0;
				flag = false;
			}
			// The last batch gets a newline and the closing IDENTITY_INSERT OFF, but no GO.
			sql.AppendLine();
			if (isInt)
			{
				sql.AppendLine($"SET IDENTITY_INSERT [dbo].[{name}] OFF");
			}
		}

		public string[] GenerateDataScripts(StringBuilder sb = null, bool withDelete = false, int insertLimit = 100)
		{
			if (sb == null)
			{
				sb = new StringBuilder();
			}
			GenerateDataScript(sb, withDelete, insertLimit);
			// Splitting on GO plus newline yields one script per batch; any text already in sb
			// becomes part of the first piece.
			return Regex.Split(sb.ToString(), "GO" + Environment.NewLine);
		}

		public IEnumerator GetEnumerator()
		{
			// Lets callers enumerate the table directly with foreach.
			return rows.GetEnumerator();
		}

		public static TzDataTable FromList(List<TzDataRow> list, string defTable = null)
		{
			return new TzDataTable(list, defTable);
		}
	}
	/// <summary>
	/// Typed variant whose NewRow creates T, so imports build rows of that type and the metadata
	/// comes from a T instance.
	/// </summary>
	public class TzDataTable<T> : TzDataTable where T : TzDataRow, new()
	{
		public TzDataTable()
		{
			// The protected base constructor has already run Init; the table is found through the
			// TableEnum of a new T.
			TzDataRow tzDataRow = NewRow();
			tableInfo = TzTableProvider.Instance[tzDataRow.TableEnum];
		}

		public TzDataTable(DataTable dt)
			: this()
		{
			Import(dt);
		}

		public TzDataTable(DataSet ds)
			: this()
		{
			// Chaining this() resolves tableInfo first, because its TableName picks the DataSet
			// table.
			Import(ds.Tables[tableInfo.TableName]);
		}

		public override TzDataRow NewRow()
		{
			return new T();
		}
	}
}
