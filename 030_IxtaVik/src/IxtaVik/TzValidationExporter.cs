/*
 * Exports validation tables, plus the rows they depend on, into a shared DataSet by querying the
 * database in batches of key values. The public Export selects the requested tables, adds rows
 * that point back at them through joins, and passes the result to MoveSet. MoveSet collects the
 * values each row references in other tables into tables named "Table__Field", then merges the
 * rows into ExportDataSet. The private Export selects those referenced rows, which hands control
 * back to MoveSet. The two recurse until a pass finds no new rows. Duplicates are skipped by
 * checking the temporary set, the current set and ExportDataSet before adding a row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
	public class TzValidationExporter : TzPreValidator
	{
		/// <summary>
		/// Largest number of values put into one SQL IN list; GetValuesList splits longer key lists
		/// into batches of this size.
		/// </summary>
		private const int maxValuesCount = 500;

		/// <summary>
		/// Replaced by the caller's DataSet on each public Export call; rows that are found are
		/// merged into it and removed from the export set.
		/// </summary>
		private DataSet m_exportDataSet;

		/// <summary>
		/// Set by the public Export and read by IsAutoExprotable and ExportRefenceTables, so it
		/// must be set before MoveSet runs.
		/// </summary>
		private TzFilter m_exportFiler;

		/// <summary>
		/// Joins a table name and a field name, as in "Table__Field", so TzExportTable can later
		/// split the pair and select that table by that field.
		/// </summary>
		private const string tableNameSeparator = "__";

		public DataSet ExportDataSet
		{
			get
			{
				return this.m_exportDataSet;
			}
		}

		/// <summary>
		/// Every database query uses the client, fiscal year and VAT period of the first source.
		/// </summary>
		private Guid ClientGuid
		{
			get
			{
				return this.Sources[0].clientGUID;
			}
		}

		private int FiscalYearID
		{
			get
			{
				return this.Sources[0].fiscalYearFID;
			}
		}

		private int VatPeriodID
		{
			get
			{
				return this.Sources[0].vatPeriodFID;
			}
		}

		public TzValidationExporter(IDBInfoProvider dbInfoProvider, Guid clientGuid, int fiscalYearFID, int vatPeriodYearFID) : base(dbInfoProvider, clientGuid, fiscalYearFID, vatPeriodYearFID, new TzFilter(typeof(TzTable)).All)
		{
			this.m_exportDataSet = new DataSet();
		}

		public TzCommandError Export(TzFilter exportFilter, DataSet exportDataSet, TzFilter ignoreFilter)
		{
			TzCommandError retError = TzCommandError.OK;
			// From here on ExportDataSet is the caller's set: requested tables are taken out of it
			// and the rows found are merged back into it.
			this.m_exportDataSet = exportDataSet;
			this.m_exportFiler = exportFilter;
			DataSet resultDataSet = new DataSet();
			foreach (Enum tableEnum in exportFilter)
			{
				TzValidationTable vt = this[tableEnum];
				string keyFiledName = vt.TableInfo.Settings.KeyEnumName;
				DataTable tmpDT = this.ExportDataSet.Tables[vt.ValidationTableName];
				if ((tmpDT != null) && (tmpDT.Rows.Count > 0))
				{
					// The request table is removed before merging, so MergeTable adds fresh
					// database rows rather than matching them against the request rows.
					this.ExportDataSet.Tables.Remove(tmpDT);
					// Each request row contributes its key value, and only the selected rows found
					// in the database continue.
					List<IList> list = this.GetValuesList(tmpDT);
					retError = this.SelectTable(vt.TableInfo.Settings.KeyEnum, list, out tmpDT);
					if (retError != TzCommandError.OK)
					{
						return retError;
					}

					if (tmpDT != null)
					{
						this.MergeTable(tmpDT, resultDataSet);
					}

					// Rows in other tables whose join field holds one of these keys are added as
					// well.
					retError = this.ExportRefenceTables(resultDataSet, tableEnum, list);
					if (retError != TzCommandError.OK)
					{
						return retError;
					}
				}
			}

			// Referenced rows are followed, but not into reference tables listed in ignoreFilter.
			return this.MoveSet(resultDataSet, ignoreFilter);
		}

		private TzCommandError Export(DataSet exportDS)
		{
			// Recursion ends here: when MoveSet found no new referenced rows, nothing more is
			// selected.
			if (!this.IsExprotable(exportDS))
			{
				return TzCommandError.OK;
			}

			TzCommandError retError = TzCommandError.OK;
			DataSet resultDataSet = new DataSet();
			foreach (DataTable table in exportDS.Tables)
			{
				if (table.Rows.Count > 0)
				{
					// The table name "Ref__Field" says which table to query and which field to
					// match against the collected values.
					TzExportTable exportTable = new TzExportTable(table);
					TzValidationTable vt = this[exportTable.TableEnum];
					IDBManager dbm;
					retError = GetDBM(this.ClientGuid, out dbm);
					if (retError != TzCommandError.OK)
					{
						return retError;
					}

					dbm.Reset();
					vt.FillDbm(dbm, GetClientID(this.ClientGuid), this.FiscalYearID, this.VatPeriodID);
					dbm.FrnFlt = dbm.FrnFlt.Empty;
					List<IList> list = this.GetValuesList(exportTable);
					DataTable tmpDT;
					retError = this.SelectTable(exportTable.SearchFieldEnum, list, out tmpDT);
					if (retError != TzCommandError.OK)
					{
						return retError;
					}

					this.MergeTable(tmpDT, resultDataSet);
				}
			}

			return this.MoveSet(resultDataSet, null);
		}

		/// <summary>
		/// Selects the rows of other tables whose join field points at the key values of tableEnum
		/// and merges them into exportDS. A join counts only when it references the table's key
		/// field. It must be AlwaysExportable, or AutoExportable with the table in the export
		/// filter.
		/// </summary>
		private TzCommandError ExportRefenceTables(DataSet exportDS, Enum tableEnum, List<IList> values)
		{
			List<TzValidationJOIN> joinList = this.ReferencedJOINs[tableEnum] as List<TzValidationJOIN>;
			if (joinList == null)
			{
				return TzCommandError.OK;
			}

			TzCommandError retError = TzCommandError.OK;
			string keyEnumName = this[tableEnum].TableInfo.Settings.KeyEnumName;
			foreach(TzValidationJOIN join in joinList)
			{
				if (join.ReferenceFieldName == keyEnumName)
				{
					if (join.ExportKind == TzExportFieldKind.AlwaysExportable || 
						(join.ExportKind == TzExportFieldKind.AutoExportable && this.m_exportFiler.Contains(tableEnum))
					)
					{
						DataTable tmpDT;
						retError = this.SelectTable(join.JoinEnum, values, out tmpDT);
						if (retError != TzCommandError.OK)
						{
							return retError;
						}
						if (tmpDT != null)
						{
							this.MergeTable(tmpDT, exportDS);
						}
					}
				}
			}

			return TzCommandError.OK;
		}

		/// <summary>
		/// For each table in ds, looks at the values in each join field and queues a row for the
		/// referenced record in tmpDS, keyed by the referenced field. Then it exports the rows that
		/// refer back to the table and merges the table into ExportDataSet. Finally it calls
		/// Export(tmpDS) to select the queued records.
		/// </summary>
		private TzCommandError MoveSet(DataSet ds, TzFilter ignoreFilter)
		{
			DataSet tmpDS = new DataSet();
			TzCommandError retError = TzCommandError.OK;

			foreach (DataTable dt in ds.Tables)
			{
				Enum tableEnum = TzTableProvider.Instance.GetTableEnum(dt.TableName);
				foreach (TzValidationJOIN join in this[tableEnum].ValidationJOINs)
				{
					if ((ignoreFilter == null) ||
						!ignoreFilter.Contains(join.ReferenceTable)
					)
						if (this.IsAutoExprotable(join.ReferenceTable) &&
							(join.ExportKind != TzExportFieldKind.NotExportable)
						)
					{
						Enum tableFilterEnum = null;
						// Finds which of the join's reference fields belongs to the referenced
						// table; without one the join is skipped.
						foreach (Enum tableFilter in join.ReferenceEnums)
						{
							if (TzTableProvider.Instance.FindTableInfoByFilter(tableFilter).Table.Equals(join.ReferenceTable))
							{
								tableFilterEnum = tableFilter;
								break;
							}
						}
						if (tableFilterEnum != null)
						{
							TzDataRow drFilter = new TzDataRow(join.ReferenceTableInfo.Settings.Name);
							string tableName = join.ReferenceTableInfo.Settings.Name + TzValidationExporter.tableNameSeparator + drFilter[tableFilterEnum].Name;
							DataTable resultTable = tmpDS.Tables[tableName];
							if (resultTable == null)
							{
								resultTable = new TzDataTable(join.ReferenceTable).Export();
								resultTable.TableName = tableName;
								tmpDS.Tables.Add(resultTable);
							}
							foreach (DataRow dr in dt.Rows)
							{
								drFilter[tableFilterEnum].Value = dr[join.JoinFieldName];
								// Default values mean no reference and are not queued.
								if (!drFilter[tableFilterEnum].Value.Equals(drFilter[tableFilterEnum].DefValue))
								{
									// A value already queued, already in this pass or already
									// exported is not queued again, which is what lets the
									// recursion end.
									if (!(this.IsRowPresneted(drFilter, tmpDS, tableFilterEnum) || this.IsRowPresneted(drFilter, ds, tableFilterEnum)
										|| this.IsRowPresneted(drFilter, this.ExportDataSet, tableFilterEnum)
										))
									{
										DataRow newRow = resultTable.NewRow();
										resultTable.Rows.Add(newRow);
										drFilter.ExportToDataRow(newRow);
									}
								}
							}
							// Empty tables are dropped so that IsExprotable can tell that nothing
							// is left.
							if (resultTable.Rows.Count == 0)
							{
								tmpDS.Tables.Remove(resultTable);
							}
						}
					}
				}
				retError = this.ExportRefenceTables(tmpDS, tableEnum, this.GetValuesList(dt));
				if (retError != TzCommandError.OK)
				{
					return retError;
				}
				this.MergeTable(dt);
			}
			return this.Export(tmpDS);
		}

		private List<IList> GetValuesList(DataTable dt)
		{
			return this.GetValuesList(new TzExportTable(dt));
		}

		/// <summary>
		/// Collects the non-null search field values into batches of at most maxValuesCount. The
		/// result always holds at least one list, which may be empty. For 1000 non-null rows it
		/// returns two lists of 500. For 501 rows whose last value is null, the second list stays
		/// empty and is removed at the end.
		/// </summary>
		private List<IList> GetValuesList(TzExportTable dt)
		{
			List<IList> retList = new List<IList>();
			IList tmplList = new ArrayList();
			retList.Add(tmplList);
			if ((dt == null) || (dt.Table.Rows.Count == 0))
			{ 
				return retList; 
			}
			TzValidationTable vt = this[dt.TableEnum];
			if (dt != null)
			{
				if (dt.Table.Columns.Contains(dt.SearchFieldName))
				{
					foreach (DataRow dr in dt.Table.Rows)
					{
						if (tmplList.Count >= maxValuesCount)
						{
							tmplList = new ArrayList();
							retList.Add(tmplList);
						}
						if (!dr.IsNull(dt.SearchFieldName))
						{
							tmplList.Add(dr[dt.SearchFieldName]);
						}
					}
				}
			}
			if ((retList.Count > 1) && (retList[retList.Count - 1].Count == 0))
			{
				retList.RemoveAt(retList.Count - 1);
			}
			return retList;
		}

		/// <summary>
		/// Runs one query per non-empty batch (searchField IN batch), scoped to the client, fiscal
		/// year and VAT period, with the foreign filter cleared. The first result is copied and
		/// later results are imported into it. retTable stays null when every batch is empty.
		/// </summary>
		private TzCommandError SelectTable(Enum searchField, List<IList> values, out DataTable retTable)
		{
			Enum tableSearchFilter = TzTableProvider.Instance.FindTableInfoByFilter(searchField).Table;
			TzCommandError retError = TzCommandError.OK;

			TzValidationTable vt = base[tableSearchFilter];
			retTable = null;
			DataTable table = null;
			foreach (IList item in values)
			{
				if (item.Count > 0)
				{
					IDBManager dbm;
					retError = this.GetDBM(this.Sources[0].clientGUID, out dbm);
					if (retError != TzCommandError.OK)
					{
						return retError;
					}
					dbm.Reset();
					vt.FillDbm(dbm, this.GetClientID(this.ClientGuid), this.FiscalYearID, this.VatPeriodID);
					dbm.FrnFlt = dbm.FrnFlt.Empty;
					dbm.Criteria.Add(searchField, TzSQLOperator.IN, item, true);

					retError = dbm.dbSelect(out table);
					if (retError != TzCommandError.OK)
					{
						return retError;
					}
					if (retTable == null)
					{
						retTable = table.Copy();
					}
					else
					{
						foreach (DataRow dr in table.Rows)
						{
							retTable.ImportRow(dr);
						}
					}
				}
			}
			return TzCommandError.OK;
		}

		private void MergeTable(DataTable dtNewTable)
		{
			this.MergeTable(dtNewTable, ExportDataSet);
		}

		/// <summary>
		/// Merges into the table named by the base part of the name, so rows from "Ref__Field" land
		/// in "Ref". Rows whose primary key already appears in that DataSet are skipped.
		/// </summary>
		private void MergeTable(DataTable dtNewTable, DataSet ds)
		{
			TzExportTable exportTable = new TzExportTable(dtNewTable);
			DataTable dt = ds.Tables[exportTable.TableName];
			if (dt == null)
			{
				DataTable newDT = dtNewTable.Copy();
				newDT.TableName = exportTable.TableName;
				ds.Tables.Add(newDT);
			}
			else
			{
				foreach (DataRow dr in dtNewTable.Rows)
				{
					if (!this.IsRowPresneted(dr, ds))
					{
						dt.ImportRow(dr);
					}
				}
			}
		}

		private bool IsRowPresneted(DataRow drNewRow, DataSet searchDataSet)
		{
			TzDataRow row = new TzDataRow(drNewRow);
			return this.IsRowPresneted(row, searchDataSet, row.PKeyEnum);
		}

		/// <summary>
		/// Looks for the key value in the table with the row's name, or else in its "Name__Key"
		/// table. Without that table or column the answer is false. Integer keys go into the Select
		/// filter unquoted. Other keys are quoted with embedded quotes doubled, so O'Neil becomes
		/// 'O''Neil'.
		/// </summary>
		private bool IsRowPresneted(TzDataRow drNewRow, DataSet searchDataSet, Enum key)
		{
			DataTable dt = searchDataSet.Tables[drNewRow.TableName];
			if (dt == null)
			{
				dt = searchDataSet.Tables[drNewRow.TableName + TzValidationExporter.tableNameSeparator + drNewRow[key].Name];
			}
			if (
				(dt != null) &&
				dt.Columns.Contains(drNewRow[key].Name)
			)
			{
				string selectSQLString = drNewRow[key].Name + " = ";
				if (drNewRow[key].Type.Equals(typeof(int)))
				{
					selectSQLString += drNewRow[key].StringTrimValue;
				}
				else
				{
					selectSQLString += "'" + drNewRow[key].StringTrimValue.Replace("'", "''") + "'";
				}
				return (dt.Select(selectSQLString).Length != 0);
			}
			return false;
		}

		private bool IsAutoExprotable(Enum table)
		{
			// References to Client and FiscalYear are followed only when the export filter
			// contains them; references to any other table are always followed.
			return !(table.Equals(TzTable.Client) || table.Equals(TzTable.FiscalYear)) || this.m_exportFiler.Contains(table);
		}

		private bool IsExprotable(DataSet ds)
		{
			foreach (DataTable dt in ds.Tables)
			{
				if (dt.Rows.Count > 0)
				{
					return true;
				}
			}
			return false;
		}


		// Nested Types
		private class TzExportTable
		{
			// Fields
			public readonly string SearchFieldName;
			private TzTableInfo m_tableInfo;
			public readonly DataTable Table;

			// Properties
			public Enum SearchFieldEnum
			{
				get
				{
					return this.m_tableInfo.AllStringEnum[this.SearchFieldName];
				}
			}

			public Enum TableEnum
			{
				get
				{
					return this.m_tableInfo.Table;
				}
			}

			public string TableName
			{
				get
				{
					return m_tableInfo.TableName;
				}
			}

			// Methods
			public TzExportTable(DataTable dt)
			{
				this.Table = dt;
				// Exactly two non-empty parts mean "Table__Field". Any other name is looked up
				// whole and searched by the table's key field.
				string[] strArray = dt.TableName.Split(new string[] { TzValidationExporter.tableNameSeparator }, StringSplitOptions.RemoveEmptyEntries);
				if (strArray.Length == 2)
				{
					this.m_tableInfo = TzTableProvider.Instance[strArray[0]];
					this.SearchFieldName = strArray[1];
				}
				else
				{
					this.m_tableInfo = TzTableProvider.Instance[dt.TableName];
					this.SearchFieldName = this.m_tableInfo.Settings.KeyEnumName;
				}
			}
		}
	}
}
