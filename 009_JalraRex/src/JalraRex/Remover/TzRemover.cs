/*
 * Removes the rows of a DataTable from the database after handling every other table that refers
 * to them. Construction collects the primary keys in batches of at most 500. From the join
 * attributes of all known tables, it groups the referring fields per table under the Abort, Auto
 * or Resolve constraint. Remove runs fixed stages: any referring row under Abort stops the
 * removal; rows under Auto are removed by a nested remover; Resolve fields are updated; the keyed
 * rows are deleted. The last two stages run only when committing, and failures are gathered in the
 * error protocol.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
	public class TzRemover
	{
		/// <summary>
		/// Caps how many key values go into one IN list: Init splits the keys into lists of this
		/// size, and AddNativeItems stops collecting values beyond it.
		/// </summary>
		const int maxValuesCount = 500;
		private List<TzDataRow> m_rows = null;
		private TzTableSettingsAttribute m_settings;
		/// <summary>
		/// Maps each TzRemoveConstraint (Resolve, Auto, Abort) to a Hashtable from table enum to
		/// the TzRemoveItem that holds that table's referring fields.
		/// </summary>
		private Hashtable m_constraintHash;
		/// <summary>
		/// List of ArrayLists of primary-key values, each at most maxValuesCount long; for 1200
		/// rows, Init builds lists of 500, 500 and 200.
		/// </summary>
		private IList values;
		/// <summary>
		/// Tables whose fields FillDependecies skips: the table being removed and, in a nested
		/// remover, every table above it on the removal path.
		/// </summary>
		private Hashtable m_rootTables;
		private TzErrorProtocol m_errorProtocol;
		private List<Enum> m_ignoreFilters;
		private bool m_showTopItem = true;

		public TzRemover(DataTable dataTable)
		{
			Init(dataTable, null);
		}

		public TzRemover(DataTable dataTable, List<Enum> ignoreFilters)
		{
			m_ignoreFilters = ignoreFilters;
			Init(dataTable, null);
		}

		/// <summary>
		/// Called only by CheckAutoDelete for nested removals; only the keys of rootTables are
		/// copied, and m_ignoreFilters stays null.
		/// </summary>
		private TzRemover(DataTable dataTable, Hashtable rootTables)
		{
			Init(dataTable, rootTables);
		}

		public bool ShowTopItem
		{
			get
			{
				return (m_showTopItem);
			}
			set
			{
				m_showTopItem = value;
			}
		}

		public TzErrorProtocol ErrorProtocol
		{
			get
			{
				return (m_errorProtocol);
			}
		}

		public ICollection AbortItems
		{
			get
			{
				// Holds one TzRemoveItem per referring table under this constraint, and is empty
				// when no field has it.
				return (((Hashtable)m_constraintHash[TzRemoveConstraint.Abort]).Values);
			}
		}

		public ICollection ResolveItems
		{
			get
			{
				return (((Hashtable)m_constraintHash[TzRemoveConstraint.Resolve]).Values);
			}
		}

		public ICollection AutoItems
		{
			get
			{
				return (((Hashtable)m_constraintHash[TzRemoveConstraint.Auto]).Values);
			}
		}

		public TzCommandError Remove(IDBInfo dbInfo, DataSet ds_out)
		{
			return Remove(dbInfo, ds_out, true);
		}

		/// <summary>
		/// With commitRemove false, only the Abort and Auto checks run, in nested removers as well,
		/// so nothing is updated or deleted and the protocol lists what would be affected.
		/// </summary>
		public TzCommandError Remove(IDBInfo dbInfo, DataSet ds_out, bool commitRemove)
		{
			TzCommandError tyError = TzCommandError.NoError;
			TzDBManager dbm = new TzDBManager(dbInfo);
			dbm.CheckLicense = false;
			dbm.AutoResetCheckLicense = false;

			TzDataTable dataTable;
			TzRemoveItem removeItem;

			tyError = CheckForAbort(dbm, out dataTable, out removeItem, commitRemove);

			if (tyError != TzCommandError.NoError)
			{
				// On an Abort or Auto failure, the referring rows, and the matching rows of the
				// removed table, are added to the protocol.
				AddNativeItems(dbm, dataTable, removeItem, commitRemove);
				if (ds_out != null)
				{
					ds_out.Tables.Add(ErrorProtocol.ToDataTable(true));
				}
				return (tyError);
			}

			tyError = CheckAutoDelete(dbm, out dataTable, out removeItem, commitRemove);

			if (tyError != TzCommandError.NoError)
			{
				AddNativeItems(dbm, dataTable, removeItem, commitRemove);
				if (ds_out != null)
				{
					ds_out.Tables.Add(ErrorProtocol.ToDataTable(true));
				}
				return (tyError);
			}

			// Runs before Delete, so the Resolve references are updated while the rows they point
			// to still exist.
			if (commitRemove)
			{
				tyError = CheckResolve(dbm);

				if (tyError != TzCommandError.NoError)
				{
					if (ds_out != null)
					{
						ds_out.Tables.Add(ErrorProtocol.ToDataTable(true));
					}
					return (tyError);
				}
			}

			if (commitRemove)
			{
				tyError = Delete(dbm);
				if (tyError != TzCommandError.NoError)
				{
					if (ds_out != null)
					{
						ds_out.Tables.Add(ErrorProtocol.ToDataTable(true));
					}
					return (tyError);
				}
			}

			return (TzCommandError.NoError);
		}

		/// <summary>
		/// Summary error for the whole removal: ItemUseRemoveProtocol when only checking,
		/// ItemRemovedButProtocol when committing.
		/// </summary>
		private TzCommandError GetRemoverProtocolError(bool commitable)
		{
			if (!commitable)
			{
				return (TzCommandError.ItemUseRemoveProtocol);
			}
			else
			{
				return (TzCommandError.ItemRemovedButProtocol);
			}
		}

		private TzCommandError GetLinkedItemError(bool commitable)
		{
			if (!commitable)
			{
				return (TzCommandError.ItemUse);
			}
			else
			{
				return (TzCommandError.ItemRemoved);
			}
		}

		/// <summary>
		/// Logs each row of itemTable with the per-row error and returns the summary error; an
		/// empty table yields NoError and logs nothing.
		/// </summary>
		private TzCommandError GetError(TzDataTable itemTable, TzRemoveItem removeItem, bool commitRemove)
		{
			if (itemTable.Rows.Count == 0)
			{
				return (TzCommandError.NoError);
			}

			foreach (TzDataRow r in itemTable.Rows)
			{
				m_errorProtocol.Add(new TzErrorItem(GetLinkedItemError(commitRemove), r));
			}

			TzTable tyAlternativeTable = (TzTable)removeItem.tableEnum;

			return (GetRemoverProtocolError(commitRemove));
		}

		/// <summary>
		/// Logs each referring row and collects up to maxValuesCount distinct values of its
		/// referring fields. It then selects the distinct rows of the removed table whose key is
		/// among those values, and logs them when ShowTopItem is set. Returns NoError without
		/// logging when either argument is null.
		/// </summary>
		private TzCommandError AddNativeItems(TzDBManager dbm, TzDataTable itemTable,
			TzRemoveItem removeItem, bool commitRemove)
		{
			if ((object)itemTable == null || removeItem == null)
			{
				return (TzCommandError.NoError);
			}

			IList tyValues = new ArrayList();
			foreach (TzDataRow r in itemTable.Rows)
			{
				foreach (Enum f in removeItem.dependentFields)
				{
					// For example, if two referring rows both hold key 7, then 7 is added once;
					// after 500 values, further values are dropped, but every row is still logged.
					if (!tyValues.Contains(r[f].Value) && tyValues.Count < maxValuesCount)
					{
						tyValues.Add(r[f].Value);
					}
				}
				m_errorProtocol.Add(new TzErrorItem(GetLinkedItemError(commitRemove), r));
			}

			dbm.Table = TzTableProvider.Instance.GetTableEnum(m_settings.Name);
			dbm.SelFlt = dbm.SelFlt.Empty;
			// Ident fields that appear in the table's secondary filters are requested as foreign
			// fields; the rest become ordinary select fields.
			foreach (Enum f in m_settings.IdentFields)
			{
				if (!TzTableProvider.Instance[dbm.Table].FilterSecondary.Contains(f))
				{
					dbm.SelFlt |= f;
				}
				else
				{
					dbm.FrnFlt |= f;
				}
			}

			TzDataTable dataTable = null;
			dbm.Criteria.Add(m_settings.KeyEnum, TzSQLOperator.In, tyValues, true);
			TzCommandError tyError = dbm.dbSelectDistinct(out dataTable);

			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			if (ShowTopItem)
			{
				foreach (TzDataRow r in dataTable.Rows)
				{
					m_errorProtocol.Add(new TzErrorItem(GetLinkedItemError(commitRemove), r));
				}
			}

			return (TzCommandError.NoError);
		}

		/// <summary>
		/// Adds one OR-grouped IN criterion per key batch for each dependent field; two fields and
		/// three batches give six IN lists, matching any referring field against any key.
		/// </summary>
		private void AddCriteria(TzCriteria criteria, TzRemoveItem item)
		{
			foreach (Enum f in item.dependentFields)
			{
				foreach (IList v in values)
				{
					criteria.GroupOperator(TzSQLGroupOperator.OR);
					criteria.Add(f, TzSQLOperator.In, v, true);
				}
			}
		}

		/// <summary>
		/// Points dbm at the item's table, selects only its primary key, and restricts the query to
		/// rows whose dependent fields hold one of the removal keys.
		/// </summary>
		private void FillDBManager(TzDBManager dbm, TzRemoveItem removeItem)
		{
			dbm.Table = removeItem.tableEnum;
			dbm.SelFlt = dbm.SelFlt.Empty | dbm.DataRow.PKeyEnum;
			AddCriteria(dbm.Criteria, removeItem);
		}

		private void Init(DataTable dataTable, Hashtable rootTables)
		{
			// An empty table is rejected, so values always holds at least one non-empty batch.
			if (dataTable.Rows.Count == 0)
			{
				throw (new ArgumentException("Count of deleted items must be at list one"));
			}
			m_errorProtocol = new TzErrorProtocol((TzTable)TzTableProvider.Instance.GetTableEnum(dataTable.TableName));
			m_rootTables = new Hashtable();
			if (rootTables != null)
			{
				foreach (TzTable tyTable in rootTables.Keys)
				{
					m_rootTables.Add(tyTable, null);
				}
			}
			m_rows = new List<TzDataRow>();
			values = new ArrayList();
			IList tyValues = new ArrayList();
			values.Add(tyValues);
			foreach (DataRow r in dataTable.Rows)
			{
				// Starts a new batch before the 501st key is added, so no IN list exceeds
				// maxValuesCount.
				if (tyValues.Count >= maxValuesCount)
				{
					tyValues = new ArrayList();
					values.Add(tyValues);
				}
				TzDataRow row = new TzDataRow(r);
				m_rows.Add(row);
				tyValues.Add(row.PKey.Value);
			}
			m_settings = TzTableProvider.Instance[dataTable.TableName].Settings;
			// The removed table itself becomes a root, so its own fields are never collected as
			// dependencies.
			m_rootTables.Add(TzTableProvider.Instance.GetTableEnum(dataTable.TableName), null);
			m_constraintHash = new Hashtable();
			m_constraintHash.Add(TzRemoveConstraint.Resolve, new Hashtable());
			m_constraintHash.Add(TzRemoveConstraint.Auto, new Hashtable());
			m_constraintHash.Add(TzRemoveConstraint.Abort, new Hashtable());
			// Runs last because it reads m_settings, m_rootTables and m_constraintHash, which are
			// all set above.
			FillDependecies();
		}

		/// <summary>
		/// Scans the filter fields of every known table that is neither ignored nor a root. A field
		/// qualifies when its join attribute has info for the removed table's key enum, that info's
		/// keyEnum equals the key enum, and its constraint is one of the three kinds. Fields of the
		/// same table and constraint share a single TzRemoveItem.
		/// </summary>
		protected virtual void FillDependecies()
		{
			foreach (TzTableInfo tableInfo in TzTableProvider.Instance.tableInfoList)
			{
				if (m_ignoreFilters != null && m_ignoreFilters.Contains(tableInfo.Table))
				{
					continue;
				}

				if (!m_rootTables.Contains(tableInfo.Table))
				{
					foreach (Enum f in tableInfo.filterStringEnum.Values)
					{
						if (m_ignoreFilters != null && m_ignoreFilters.Contains(f))
						{
							continue;
						}

						TzJoinAttribute tyAttr = TzAttributProvider.GetJoinAttribute(f);
						if (tyAttr != null && tyAttr.GetInfo(m_settings.KeyEnum) != null &&
							tyAttr.GetInfo(m_settings.KeyEnum).keyEnum.Equals(m_settings.KeyEnum) && m_constraintHash.Contains(tyAttr.Constraint))
						{
							TzRemoveItem tyItem = ((Hashtable)m_constraintHash[tyAttr.Constraint])[tableInfo.Table] as TzRemoveItem;
							if (tyItem == null)
							{
								tyItem = new TzRemoveItem(tableInfo.Table);
								((Hashtable)m_constraintHash[tyAttr.Constraint]).Add(tableInfo.Table, tyItem);
							}
							tyItem.dependentFields.Add(f);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns at the first Abort table that has a referring row or whose select fails, passing
		/// the item and its rows back through the out parameters for AddNativeItems.
		/// </summary>
		protected virtual TzCommandError CheckForAbort(TzDBManager dbm,
			out TzDataTable dtLinkedItems, out TzRemoveItem linkedRemoveItem, bool commitRemove)
		{
			dtLinkedItems = null;
			linkedRemoveItem = null;
			TzCommandError error = TzCommandError.NoError;

			foreach (TzRemoveItem item in AbortItems)
			{
				FillDBManager(dbm, item);
				TzTableInfo tableInfo = TzTableProvider.Instance[item.tableEnum];
				TzTableSettingsAttribute tableSettings = TzTableProvider.Instance[item.tableEnum].Settings;
				// Selects all columns, and adds as foreign fields the ident fields that are served
				// by secondary filters.
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.Empty;
				foreach (Enum e in tableSettings.IdentFields)
				{
					if (tableInfo.FilterSecondary.Contains(e))
					{
						dbm.FrnFlt |= e;
					}
				}
				error = dbm.dbSelect(out dtLinkedItems);
				if (error != TzCommandError.NoError || dtLinkedItems.Rows.Count > 0)
				{
					linkedRemoveItem = item;
					return (error != TzCommandError.NoError ? error : GetRemoverProtocolError(commitRemove));
				}
			}
			return (TzCommandError.NoError);
		}

		protected virtual TzCommandError CheckAutoDelete(TzDBManager dbm,
			out TzDataTable dtLinkedItems, out TzRemoveItem linkedRemoveItem, bool commitRemove)
		{
			dtLinkedItems = null;
			linkedRemoveItem = null;
			TzCommandError error = TzCommandError.NoError;

			foreach (TzRemoveItem item in AutoItems)
			{
				FillDBManager(dbm, item);
				TzTableInfo tableInfo = TzTableProvider.Instance[item.tableEnum];
				TzTableSettingsAttribute tableSettings = TzTableProvider.Instance[item.tableEnum].Settings;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.Empty;
				foreach (Enum e in tableSettings.IdentFields)
				{
					if (tableInfo.FilterSecondary.Contains(e))
					{
						dbm.FrnFlt |= e;
					}
				}
				error = dbm.dbSelect(out dtLinkedItems);
				if (error != TzCommandError.NoError)
				{
					return (error);
				}
				if (dtLinkedItems.Rows.Count > 0)
				{
					// A nested remover with the same commit flag removes the referring rows;
					// passing m_rootTables keeps tables above it out of its dependency scan.
					TzRemover remover = new TzRemover(dtLinkedItems.Export(), m_rootTables);
					error = remover.Remove(dbm.DBInfo, null, commitRemove);
					if (error != TzCommandError.NoError)
					{
						// The nested protocol is merged in, so the caller sees which rows further
						// down the chain caused the failure.
						foreach (TzErrorItem r in remover.ErrorProtocol)
						{
							m_errorProtocol.Add(r);
						}

						linkedRemoveItem = item;
						return (error);
					}
				}
			}
			return (TzCommandError.NoError);
		}

		/// <summary>
		/// For each Resolve field, issues one update on its table, restricted to rows whose field
		/// matches any key batch and with the field added to the update filter; stops at the first
		/// failed update.
		/// </summary>
		protected virtual TzCommandError CheckResolve(TzDBManager dbm)
		{
			TzCommandError error = TzCommandError.NoError;
			foreach (TzRemoveItem item in ResolveItems)
			{
				foreach (Enum e in item.dependentFields)
				{
					dbm.Table = item.tableEnum;
					dbm.SelFlt = dbm.SelFlt.Empty;

					foreach (IList v in values)
					{
						dbm.Criteria.GroupOperator(TzSQLGroupOperator.OR);
						dbm.Criteria.Add(e, TzSQLOperator.In, v, true);
					}

					dbm.UpdFlt = dbm.UpdFlt | e;
					error = dbm.dbUpdate();
					if (error != TzCommandError.NoError)
					{
						return (error);
					}
				}
			}
			return (TzCommandError.NoError);
		}

		/// <summary>
		/// Deletes the removed table's rows through FillDBManager, with the key enum as the only
		/// dependent field, so the criteria match the table's own keys batch by batch.
		/// </summary>
		protected virtual TzCommandError Delete(TzDBManager dbm)
		{
			TzCommandError error = TzCommandError.NoError;
			TzRemoveItem removeItem = new TzRemoveItem(TzTableProvider.Instance.GetTableEnum(m_settings.Name));
			removeItem.dependentFields.Add(m_settings.KeyEnum);
			FillDBManager(dbm, removeItem);
			error = dbm.dbDelete();
			if (error != TzCommandError.NoError)
			{
				return (error);
			}
			return (TzCommandError.NoError);
		}
	}
}
