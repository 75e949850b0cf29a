/*
 * Holds the rows of one schema table as TzDataRow objects, with the table's metadata (TzTableInfo)
 * looked up from TzTableProvider by enum or by name. It copies data in from ADO.NET DataTable or
 * DataSet objects and out again, and it can render its rows as batched SQL Server INSERT scripts.
 * Init creates the row collection, and tableInfo must be set before NewRow, Export or script
 * generation, since these read Table, TableName or TableInfo. TzDataTable<T> makes rows of one
 * concrete row class, and TzDataTableCollection keeps a list of tables for a TzDataSet.
 */
namespace IxtaVik
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
    using System.Text;
    using System.Linq;

    public class TzDataTable
	{
		protected TzDataRowCollection rows;
		protected TzTableInfo tableInfo;

		#region Properties

		public TzTableInfo TableInfo
		{
			get
			{
				return tableInfo;
			}
		}

		public Enum Table
		{
			get
			{
				return tableInfo.Table;
			}
		}

		public string TableName
		{
			get
			{
				return tableInfo.TableName;
			}
		}

		public TzDataRowCollection Rows
		{
			get
			{
				return rows;
			}
		}

		#endregion

		#region C'tors

		protected TzDataTable()
		{
			Init();
		}

        /// <summary>
        /// The provider's result is stored without a null check, so an unknown enum leaves
        /// tableInfo null and only later members fail.
        /// </summary>
        public TzDataTable(Enum tableEnum)
        {
            Init();
            tableInfo = TzTableProvider.Instance[tableEnum];
        }

        public TzDataTable(DataTable dt)
        {
			// The metadata is looked up by the DataTable's own TableName, so that name must match
			// a registered table; Init and Import run only after the lookup succeeds.
			if (dt != null)
			{
			    tableInfo = TzTableProvider.Instance[dt.TableName];
                if (tableInfo != null)
                {
                    Init();
                    Import(dt);
                }
                else
                    throw new Exception("Table name wrong");
            }
			else
				throw new Exception("Table is null");
		}

		public TzDataTable(Enum tableEnum, DataTable table)
		{
            tableInfo = TzTableProvider.Instance[tableEnum];
            if (tableInfo != null)
            {
                Init();
                Import(table);
            }
            else
                throw new Exception("Table name wrong");
        }

		public TzDataTable(Enum tableEnum, DataSet ds)
        {
            tableInfo = TzTableProvider.Instance[tableEnum];
            if (tableInfo != null)
            {
                Init();
                // The source table is chosen from the DataSet by the registered table name, not by
                // the enum's text.
                Import(ds.Tables[tableInfo.TableName]);
            }
            else
                throw new Exception("Table name wrong");
        }

		/// <summary>
		/// With a non-empty list, the table takes its metadata from the first row's TableEnum and
		/// adds all rows as given. With a null or empty list, defTable must name the table, or
		/// ArgumentException is thrown.
		/// </summary>
		private TzDataTable(IEnumerable<TzDataRow> list, string defTable = null)
		{
			Init();
			// if empty, reset table by table name string

            if (list == null || !list.Any())
            {
                if (string.IsNullOrEmpty(defTable))
                    throw new ArgumentException("list");
                tableInfo = TzTableProvider.Instance[defTable];
            }
			else
            {
                tableInfo = TzTableProvider.Instance[list.First().TableEnum];
                rows.AddRows(list);
            }
		}

		protected void Init()
		{
			// The collection is given this table as its owner; Init replaces any previous
			// collection, so it must run before rows are imported.
			rows = new TzDataRowCollection(this);
        }
		#endregion

		#region Rows Managment

		/// <summary>
		/// Rows built here are not added to Rows; AddNewRow both creates and adds.
		/// </summary>
		public virtual TzDataRow NewRow()
		{
			return new TzDataRow(Table);
		}

		public virtual TzDataRow AddNewRow()
		{
			TzDataRow row = new TzDataRow(Table);
			rows.Add(row);
			return row;
		}

		/// <returns>type may depend from cell type !!!</returns>
		public IList GetValuesList(Enum field)
        {
            ArrayList list = new ArrayList();
            foreach (TzDataRow dr in Rows)
                list.Add(dr[field].Value);
            return list;
        }

		public void Clear()
		{
			rows.Clear();
		}

		#endregion

		#region Table I/O

		public void Import(DataTable table)
		{
			if (table == null)
				return;

			// Import replaces the current content rather than merging. Each row comes from NewRow,
			// so in TzDataTable<T> the imported rows are of type T.
			rows.Clear();
			for (int i = 0; i < table.Rows.Count; i++)
			{
				DataRow ar = table.Rows[i];
				TzDataRow dr = NewRow();
				dr.Import(ar, false);
				rows.AddRow(dr);
			}
		}

		public DataTable Export()
		{
            // A throwaway row is created only to build the column schema, so an empty table still
            // exports its columns.
            TzDataRow dummy = new TzDataRow(Table);
			DataTable ans = dummy.CreateTableSchema(null);
			foreach (TzDataRow row in Rows)
				((TzDataRow)row).ExportToDataRow(ans, null, -1);
			return ans;
		}

        public DataTable ExportPrimary(TzFilter excludeFilter = null, TzFilter includeFilter = null)
		{
			TzDataRow dummy = new TzDataRow(Table);
			// Starts from all primary columns; the exclude filter is combined with ^ and the
			// include filter with |, in that order.
			TzFilter filter = dummy.TableInfo.FilterPrimary.All;
            if (excludeFilter != null)
                filter ^= excludeFilter;
            if (includeFilter != null)
                filter |= includeFilter;

            DataTable ans = dummy.CreateTableSchema(filter);
			foreach (TzDataRow row in Rows)
				((TzDataRow)row).ExportToDataRow(ans, null, -1);
			return ans;
		}

        public DataTable Export(TzFilter filter)
		{
			TzDataRow dummy = new TzDataRow(Table);
			DataTable ans = dummy.CreateTableSchema(filter);
			foreach (TzDataRow row in Rows)
				((TzDataRow)row).ExportToDataRow(ans, filter, -1);
			return ans;
		}

		private void ExportToDataSet(DataSet ds, bool exportAllColumns)
		{
			TzDataRow dummy = new TzDataRow(Table);
			// exportAllColumns picks the full column filter; otherwise only the primary columns.
			// Setting TableName lets AppendToDataSet find this table in the DataSet later.
			TzFilter filter = exportAllColumns ? dummy.TableInfo.Filter : dummy.TableInfo.FilterPrimary.All;
			DataTable dt = dummy.CreateTableSchema(filter);
			dt.TableName = TableName;
            foreach (TzDataRow dr in Rows)
                dr.ExportToDataRow(dt, null, -1);
			ds.Tables.Add(dt);
		}

        public void ExportPrimaryToDataSet(DataSet ds)
        {
            ExportToDataSet(ds, false);
        }

        public void ExportToDataSet(DataSet ds)
        {
            ExportToDataSet(ds, true);
        }

		public void AppendToDataSet(DataSet ds)
		{
			// If the DataSet has no table of this name, a full export creates it; otherwise rows
			// go into the existing DataTable.
			if(ds.Tables.Contains(TableName) == false)
			{
				ExportToDataSet(ds);
				return;
			}
			DataTable dt = ds.Tables[TableName];
			foreach (TzDataRow dr in Rows)
				((TzDataRow)dr).ExportToDataRow(dt, null, -1);
		}

        #endregion

        private void GenerateDataScript(StringBuilder sql, bool withDelete = false, int insertLimit = 100)
        {
            // An empty table writes nothing, not even the DELETE, so withDelete has no effect when
            // there are no rows.
            if (Rows.Count == 0)
                return;

            // IDENTITY_INSERT wrapping is decided from the first row's IsInt alone and then
            // applied to every batch.
            bool needsIdentityInsert = Rows[0].IsInt;

            string tableName = TableName;
            StringBuilder sb = new StringBuilder();

			if (withDelete)
                sql.Append("DELETE [dbo].[" + tableName + "]" + Environment.NewLine + "GO" + Environment.NewLine);
            // The INSERT header with the column list is built once in sb and reused at the start
            // of every batch.
            sb.Append(string.Format("INSERT [dbo].[{0}](", tableName));
            bool first = false;
            foreach (Enum col in TableInfo.FilterPrimary)
            {
                // Spaltenname aus dem TzField-Attribut (Monos Enum.ToString() kann einen Aliasnamen liefern)
                sb.Append(string.Format("{0}[{1}]", (first ? ", " : string.Empty), TzAttributProvider.GetShortName(col)));
                if (!first)
                    first = true;
            }
            sb.Append(") VALUES ");

            // i counts rows in the current batch; first says whether the next row follows a comma
            // or opens a new INSERT.
            int i = 1;
            if(needsIdentityInsert)
            {
                sql.AppendLine(string.Format("SET IDENTITY_INSERT [dbo].[{0}] ON", tableName));
            }
            first = false;

            foreach (TzDataRow row in Rows)
            {
                sql.Append(string.Format("{0}{1}", (first ? ", " : sb.ToString()), Environment.NewLine));
                StringBuilder val = new StringBuilder("(");
                bool first2 = false;
                foreach (Enum col in TableInfo.FilterPrimary)
                {
                    val.Append(first2 ? ", " : string.Empty);

                    TzDataCell cell = row[col];

                    // Each cell is written as an SQL literal chosen by its field type: strings as
                    // N'...' after SQLString, dates as ISO text cast to DateTime, GUIDs quoted,
                    // booleans as 1 or 0.
                    if (cell.FieldType == TzFieldType.String || cell.FieldType == TzFieldType.StringNoTrim || cell.FieldType == TzFieldType.Version)
                        val.Append(string.Format("N'{0}'", cell.StringValue.SQLString()));
                    else if (cell.FieldType == TzFieldType.Date || cell.FieldType == TzFieldType.DateMax || cell.FieldType == TzFieldType.DateMin || cell.FieldType == TzFieldType.DateTime || cell.FieldType == TzFieldType.SqlDateMin)
                        val.Append(string.Format("CAST(N'{0}' AS DateTime)", cell.DateValue.ToString("yyyy-MM-ddTHH:mm:ss.fff")));
                    else if (cell.FieldType == TzFieldType.Guid)
                        val.Append(string.Format("'{0}'", cell.GuidValue.ToString()));
                    else if (cell.FieldType == TzFieldType.True || cell.FieldType == TzFieldType.False)
                        val.Append(cell.BooleanValue ? "1" : "0");
                    else if (cell.FieldType == TzFieldType.Decimal0 || cell.FieldType == TzFieldType.Decimal1 || cell.FieldType == TzFieldType.Decimal100)
                    {
                        // Decimal columns whose name contains "rate" in any case are cast to
                        // Numeric(15,6), all others to Numeric(19,4); a column "ExchangeRate"
                        // holding 1.25 gives CAST(1.25 AS Numeric(15,6)), with the number text
                        // from DecimalString.
                        int precision = cell.Name.Contains("rate", StringComparison.OrdinalIgnoreCase) ? 15 : 19;
                        int scale = cell.Name.Contains("rate", StringComparison.OrdinalIgnoreCase) ? 6 : 4;
                        val.Append(string.Format("CAST({0} AS Numeric({1},{2}))", cell.DecimalValue.DecimalString(), precision, scale));
                    }
                    else if (cell.FieldType == TzFieldType.Array)
                    {
                        // Byte arrays become a hex literal, two upper-case digits per byte: bytes
                        // 10 and 255 give 0x0AFF.
                        StringBuilder arrayBuffer = new StringBuilder("0x");
                        foreach (Byte b in cell.BytesValue)
                            arrayBuffer.Append(string.Format("{0:X2}", b));

                        val.Append(arrayBuffer.ToString());
                    }
                    else if (cell.FieldType == TzFieldType.Byte0 || cell.FieldType == TzFieldType.Byte1)
                        val.Append(cell.StringValue);
                    else
                        val.Append(cell.IntValue.ToString());

                    if (!first2)
                        first2 = true;
                }
                val.Append(")");
                sql.Append(val);

                // When the count reaches insertLimit, the batch ends with GO, and IDENTITY_INSERT
                // is switched off before it and on again after. Since i starts at 1 and restarts
                // at 0, with insertLimit 100 the first batch holds 99 rows and later batches 100.
                if (++i >= insertLimit)
                {
                    sql.AppendLine();
                    if (needsIdentityInsert)
                    {
                        sql.AppendLine(string.Format("SET IDENTITY_INSERT [dbo].[{0}] OFF", tableName));
                    }

                    sql.AppendLine("GO");

                    if (needsIdentityInsert)
                    {
                        sql.AppendLine(string.Format("SET IDENTITY_INSERT [dbo].[{0}] ON", tableName));
                    }

                    i = 0;
                    first = false;
                }
                else
                {
                    first = true;
                }
            }
            // Closes the last batch; no trailing GO is added here.
            sql.AppendLine();
            if (needsIdentityInsert)
            {
                sql.AppendLine(string.Format("SET IDENTITY_INSERT [dbo].[{0}] OFF", tableName));
            }
        }

        /// <summary>
        /// A caller-supplied builder keeps its earlier content, and that content is split and
        /// returned along with the new script.
        /// </summary>
        public string[] GenerateDataScripts(StringBuilder sb = null, bool withDelete = false, int insertLimit = 100)
        {
            if (sb == null)
                sb = new StringBuilder();

            GenerateDataScript(sb, withDelete, insertLimit);

            // The finished text is split by SqlBatchSplitter.SplitOnGoOutsideStrings, and its
            // pieces are returned as an array.
            return SqlBatchSplitter.SplitOnGoOutsideStrings(sb.ToString()).ToArray();
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
		{
			return rows.GetEnumerator();
		}

		#endregion

        # region Static Helpers

        public static TzDataTable FromList(IEnumerable<TzDataRow> list, string defTable = null)
        {
            return new TzDataTable(list, defTable);
        }

        # endregion

    }

    public class TzDataTable<T>: TzDataTable
		where T : TzDataRow, new()
	{
		public TzDataTable() : base()
		{
			// The base constructor leaves tableInfo unset, so the metadata is read from a fresh
			// T's TableEnum; NewRow is overridden, so this call does not touch Table.
			TzDataRow dummy = NewRow();
            tableInfo = TzTableProvider.Instance[dummy.TableEnum];
		}

        public TzDataTable(DataTable dt) : this()
        {
            Import(dt);
        }

        public TzDataTable(DataSet ds) : this()
        {
            // Needs tableInfo from this(), so the DataSet table is picked by the registered name
            // of T's table.
            Import(ds.Tables[tableInfo.TableName]);
        }

        public override TzDataRow NewRow()
		{
			// Replaces the base NewRow, so Import and the throwaway row in Export create T
			// instances.
			return new T();
		}
	}

    public class TzDataTableCollection : IEnumerable, IDisposable
	{
		private TzDataSet	dataSet;
		private	ArrayList	tables;

		public TzDataTable this[int index]
		{
			get { return tables[index] as TzDataTable; }
			set { tables[index] = value; }
		}

		/// <summary>
		/// Returns the first table whose Table equals the enum, or null if none does.
		/// </summary>
		public TzDataTable this[Enum tableEnum]
		{
			get
			{
				foreach (TzDataTable table in tables)
					if (table.Table.Equals(tableEnum))
						return table;
				return null;
			}
		}

		public int Count
		{
			get { return tables.Count; }
		}

		public TzDataTableCollection(TzDataSet dataSet)
		{
			this.tables = new ArrayList();
			this.dataSet = dataSet;
		}

		~TzDataTableCollection()
		{
			Dispose(false);
		}

		public void Clear()
		{
			tables.Clear();
		}

		/// <summary>
		/// Null tables are refused with false. A table already present is removed and appended
		/// again, so it is held once and moves to the end.
		/// </summary>
		public bool Add(TzDataTable table)
		{
			if (this.ValidTable(table))
			{
				if (Contains(table))
					tables.Remove(table);
				tables.Add(table);
				return true;
			}
			else
				return false;
		}

		public bool Contains(TzDataTable table)
		{
			return tables.Contains(table);
		}

		/// <summary>
		/// Returns -1 when the table is absent, which Remove uses to report false.
		/// </summary>
		public int IndexOf(TzDataTable table)
		{
			if (Contains(table))
				return tables.IndexOf(table);
			return -1;
		}

		public bool Remove(TzDataTable table)
		{
			int index = IndexOf(table);
			if (index == -1)
				return false;
			return RemoveAt(index);
		}

		public bool RemoveAt(int index)
		{
			if (this.ValidIndex(index))
			{
				tables.RemoveAt(index);
				return true;
			}
			else
				return false;
		}

		public bool ValidTable(TzDataTable table)
		{
			if (table != null)
				return true;
			else
				return false;
		}

		public bool ValidIndex(int index)
		{
			if (index >= 0 && index < this.Count)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Only Dispose() passes true, so the finalizer path changes nothing. After disposing,
		/// tables is null, and any later call that touches it fails.
		/// </summary>
		private void Dispose(bool disposing)
		{
			lock(this)
			{
				if(disposing == true)
				{
					if(tables != null)
					{
						Clear();
						tables = null;
					}
				}
			}
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return tables.GetEnumerator();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Finalization is suppressed before the cleanup, since Dispose(true) already releases
			// the list.
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		#endregion
	}
} 
