using System;
using System.Data;
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Imports cost centres and then repairs their group and parent links. The fields are written
	/// in a fixed order: the group first, and then the parent chain inside each group.
	/// </summary>
	class TzCostCenterManager : TzTableManager
	{
		internal override TzTable TableEnum
		{
			get { return TzTable.tbCostCenter; }
		}

		// dictionry to store group and parent information for each rows being imported in and
		// later being checked and updated by group/parent tree builders.
		private Dictionary<int, int[]> dictElements =
			new Dictionary<int, int[]>();

		internal override TzCommandError Import()
		{
			TzCommandError error = TzCommandError.csmcrOK;
			if (dt == null)
			{
				return error;
			}
			// preverify data
			error = CheckDataTable(dt, this.TableEnum);
			if (error != TzCommandError.csmcrOK)
			{
				return error;
			}

			// we initialise an empty dictionary to store group and parent information for each rows being imported in and
			// later being checked and updated by tree builders (group and parent trees).
			dictElements.Clear();

//>------------------------------------------------------------------------------------------------------
			// Simultanous imports in multiple clients are possible. We therefore need to
			// hard code new clients, and soft code for the rest.
//>------------------------------------------------------------------------------------------------------
//>------------------------------------------------------------------------------------------------------
			// The hard imports for new clients is verty straightforward. All further checks are
			// done by the group/parent tree builders
//>------------------------------------------------------------------------------------------------------
			if (parent.IsNewClient)
			{
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					TzDataRow row = new TzDataRow(dr);
					row.Tag = dr;
					// Caution! We are using ImportRow to avoid double import of Logs. This call
					// might change in the future, in case of relisation of OnImportRow.
					error = ImportRow(row, true);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
				}
			}
//>------------------------------------------------------------------------------------------------------
			// The verification process for clients. Two cases might happen: Client verification and
			// update from a different source. For the first case we need to check every single row,
			// because an already existing row might fit. If not, we import the line. Simultaneous 
			// imports for verification purpose will not occur.
//>------------------------------------------------------------------------------------------------------
			else if (parent.isClientVerify)
			{
				// We are veriifying a client and must freshly import all rows
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					TzDataRow row = new TzDataRow(dr);
					row.Tag = dr;
					int count = 0;
					// Check if the same results exists by fullfilling all import critieria
					dbm.Table = TzTable.tbCostCenter;
					dbm.SelFlt = dbm.SelFlt.All;
					dbm.Criteria.Add(TzCostCenterFilter.clientFID, TzSQLOperator.soEqual, TZ_CI.ClientID, true);
					dbm.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.soNotEqual, row.ID, true);
					dbm.Criteria.Add(TzCostCenterFilter.code, TzSQLOperator.soEqual, row[TzCostCenterFilter.code].StringTrimValue, true);
					error = dbm.dbCount(out count);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
					// Another row of this client with the same code but a different ID exists.
					// This is only reported as a warning, and the row is still updated below.
					if (count > 0)
					{
						error = AddError(new TzWarningItem(TzCommandError.csmciNewClientTableUpdateNotSupported, row));
						if (error != TzCommandError.csmcrOK)
						{
							return error;
						}
					}
					error = OnUpdateRow(row.ID, row);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
				}
			}
			else
			{
				// We are importing a table on top of an existing set of columns

				// Make a local copy of the data table for further verification and manipulation.
				// We create a local copy because we need different pointers to both sets, and are
				// still interested in using DataRow.
				TzDataTable dataSource = new
					TzDataTable(dt);
				TzDataTable toAdd = new
					TzDataTable(TzTable.tbCostCenter);
				// We need to clean data set for doublets. Also, we need to import every single line
				// and check if we have to use an old one for update or to insert a new one.
				// This is due to the fact we are not only veryfing the complete code range, but will
				// also need to keep the data of the already existing ledgers e.g. for local changes.
				// Two kinds of data sources are distingusihed: Obbenix and non-Obbenix.
				// first we search for the lines already in the database.
				foreach (TzDataRow row in dataSource.Rows)
				{
					TzDataTable dts = null; // List of all matching rows

					dbm.DataRow = row;
					// we need to set the client ID, because it's not available in file
					dbm.DataRow[TzCostCenterFilter.clientFID].Value = parent.clientID;
					// This is not the best way to find coincidences in the database:
					// we do assume ledger code and name independency, which will not always be valid.
					error = row.CheckCoincedence(dbm, out dts);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
					// Zero matches defers an insert, one match is updated, and several matches
					// update the first and report the rest.
					int ldr_cnt = dts.Rows.Count;
					// If we found one single row, we simply update it, searching by ID
					if (ldr_cnt == 1)
					{
						int ID = dts.Rows[0].ID;
						// We need also to transfer some values which are not part of obbenix import
						// i.e. extended group and parent assigment
						row[TzCostCenterFilter.parentFID].Value =
							dts.Rows[0][TzCostCenterFilter.parentFID].Value;
						row[TzCostCenterFilter.groupFID].Value =
							dts.Rows[0][TzCostCenterFilter.groupFID].Value;
						// isReconciliation: Spalte eines anderen Schemas, hier nicht vorhanden

						error = OnUpdateRow(ID, row);
						if (error != TzCommandError.csmcrOK)
						{
							return error;
						}
					}
					// If we didn't find one singled row, we will import a new one.
					else if (ldr_cnt == 0)
					{
						toAdd.Rows.Add(row);
					}
					// We had found more rows, we ignore rows from remaining ones, and use first one.
					else // (ldr_cnt > 1)
					{
						// Only the first match is kept. Each further match is reported as a
						// redundant row and left unchanged.
						int ID = dts.Rows[0].ID;
						for (int i = 1; i < ldr_cnt; i++)
						{
							TzDataRow currentRow = dts.Rows[i];
							error = AddError(new TzWarningItem(TzCommandError.csmciRedundantICRow,
								currentRow));
							if (error != TzCommandError.csmcrOK)
							{
								return error;
							}
						}
						error = OnUpdateRow(ID, row);
						if (error != TzCommandError.csmcrOK)
						{
							return error;
						}
					}
				}
				// New rows are inserted only after every row has been matched. This way the
				// lookups above run against the database before this import adds rows.
				foreach (TzDataRow row in toAdd.Rows)
				{
					error = ImportRow(row, true);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
				}
			}

			// Post import group and parent checks and updates
			if (dictElements.Count > 0)
			{
				foreach (int ID in dictElements.Keys)
				{
					int ImpID = (int)hashIDs[ID];
					int[] grp_par = dictElements[ID];
					int grpFID = grp_par[0];
					int parFID = grp_par[1];

					if (grpFID > 0)
					{
						if (hashIDs.ContainsKey(grpFID))
						{
							grpFID = (int)hashIDs[grpFID];
						}
						else
						{
							// The group was not part of this import. The row goes back to the root
							// group, and its parent becomes -1 so that the parent step below is
							// skipped.
							grpFID = 0;
							parFID = -1;
						}
					}
					// Only positive IDs are translated. Zero (root) and -1 are written as they
					// are.
					if (parFID > 0)
					{
						if (hashIDs.ContainsKey(parFID))
						{
							parFID = (int)hashIDs[parFID];
						}
						else
						{
							parFID = -1;
						}
					} 
					dbm.Table = TzTable.tbCostCenter;
					dbm.UpdFlt = dbm.UpdFlt.Empty|
								TzCostCenterFilter.groupFID|TzCostCenterFilter.parentFID;
					dbm.DataRow[TzCostCenterFilter.groupFID].Value = grpFID;
					dbm.DataRow[TzCostCenterFilter.parentFID].Value = parFID;
					dbm.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.soEqual, ImpID, true);
					error = dbm.dbUpdate();
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
				}
			}
//>------------------------------------------------------------------------------------------------------
			// for now, calculate and build the group and parent further actions via extra builders...
//>------------------------------------------------------------------------------------------------------
			if (!parent.IsLocal)
			{
				CCTreeBuilder builder = new CCTreeBuilder(this);
				error = builder.BuildFix();
				return error;
			}
			return error;
		}

		internal override TzCommandError OnImportRow(TzDataRow row)
		{
			TzCommandError error = TzCommandError.csmcrOK;
			int grpFID = row[TzCostCenterFilter.groupFID].IntValue;
			int parFID = row[TzCostCenterFilter.parentFID].IntValue;
			bool parentFromDatabase = false;

			// This situation happens when we import a set with groups, for instance from Navision.
			// In this case, we assing the root element as a standard value
			if (parFID == -1 && grpFID == -1)
			{
				grpFID = 0;
				parFID = 0;
				dbm.Table = TzTable.tbCostCenter;
				dbm.SelFlt = dbm.SelFlt.Empty | TzCostCenterFilter.ID;
				dbm.Criteria.Add(TzCostCenterFilter.clientFID, TzSQLOperator.soEqual, parent.clientID, true);
				dbm.Criteria.Add(TzCostCenterFilter.groupFID, TzSQLOperator.soEqual, 0, true);
				dbm.Criteria.Add(TzCostCenterFilter.isCostObject, TzSQLOperator.soEqual,
					row[TzCostCenterFilter.isCostObject].BooleanValue, true);
				// archiviert heisst in diesem Schema inaktiv
				dbm.Criteria.Add(TzCostCenterFilter.isInactive, TzSQLOperator.soEqual, false, true);
				TzDataTable rootTable = null;
				error = dbm.dbSelect(out rootTable);
				if (error != TzCommandError.csmcrOK)
				{
					return error;
				}
				// A parent is assigned only if there is exactly one active root row of the same
				// kind (cost object or not). Otherwise the parent stays 0.
				if (rootTable.Rows.Count == 1)
				{
					parFID = rootTable.Rows[0].ID;
					// The parent now holds a database ID, so it must not be translated again after
					// the import.
					parentFromDatabase = true;
				}
				row[TzCostCenterFilter.groupFID].Value = grpFID;
				row[TzCostCenterFilter.parentFID].Value = parFID;
			}

			// If calculations valid, add to list to be checked and updated immediatly
			// after import.
			if ((grpFID >= 0) && (parFID >= 0) && !parentFromDatabase)
			{
				// We add the group/parent information to a list of structure, to be imported in
				// a corrective mechanism.
				dictElements.Add(row.ID,
					new int[] { grpFID, parFID });
			}
			return base.OnImportRow(row);
		}

		/// <summary>
		/// Rebuilds every client cost centre that is not a cost object into one tree. Each group
		/// holds a single chain: the first element has parent 0, and every next element has the
		/// previous one as parent.
		/// </summary>
		public class CCTreeBuilder
		{
			public readonly TzCostCenterManager manager;

			public CCTreeBuilder(TzCostCenterManager manager)
			{
				this.manager = manager;
			}

			protected virtual int GetParentID(TzDataRow row)
			{
				return row[TzCostCenterFilter.parentFID].IntValue;
			}
			protected virtual int GetGroupID(TzDataRow row)
			{
				return row[TzCostCenterFilter.groupFID].IntValue;
			}
			protected virtual bool IsGroup(TzDataRow row)
			{
				return row[TzCostCenterFilter.isGroup].BooleanValue;
			}

			private List<int> knownIDs;

			private Dictionary<int, TzDataRow> dictGroups;
			private Dictionary<int, List<TzDataRow>> dictGroupElements;
			private List<int> listGroupProcessed;
			private TzDataRow errorRow;

			/// <summary>
			/// Non-OK results are returned unchanged, except after a repair: there the result of
			/// adding the tree-break warning is returned.
			/// </summary>
			public TzCommandError BuildFix()
			{
				errorRow = new TzCostCenterDataRow();
				knownIDs = new List<int>();
				dictGroups = new Dictionary<int, TzDataRow>();
				dictGroupElements = new Dictionary<int, List<TzDataRow>>();
				// Seeds the root group so that Build(dt, 0) always has a list to walk.
				dictGroupElements.Add(0, new List<TzDataRow>());
				listGroupProcessed = new List<int>();
				TzCommandError error = TzCommandError.csmcrOK;
				TzDBManager dbm = manager.dbm;
				dbm.Table = TzTable.tbCostCenter;
				dbm.SelFlt = dbm.SelFlt.All;
				// der Code der Gruppe (groupCode) ist keine Spalte dieses Schemas; gelesen wird er hier nicht
				dbm.FrnFlt = dbm.FrnFlt.Empty;
				dbm.Criteria.Add(TzCostCenterFilter.isCostObject, TzSQLOperator.soEqual, false, true);
				dbm.Criteria.Add(
					TzCostCenterFilter.clientFID, TzSQLOperator.soEqual, manager.parent.clientID, true);
				dbm.Order.Add(TzCostCenterFilter.code);

				TzDataTable dtCosts = null;
				error = dbm.dbSelect(out dtCosts);
				if (error != TzCommandError.csmcrOK)
				{
					return error;
				}
				// All IDs are collected first, so a row can reference a group that comes later in
				// code order.
				foreach (TzDataRow row in dtCosts.Rows)
				{
					knownIDs.Add(row.ID);
				}
				foreach (TzDataRow row in dtCosts.Rows)
				{
					if (IsGroup(row))
					{
						dictGroups.Add(row.ID, row);
					}
					int grpFID = GetGroupID(row);
					int parFID = GetParentID(row);

					// A row with an unknown group or parent is reported and left out of the tree.
					// The error stays set, so Build is skipped and the repair below runs.
					if (grpFID != 0 && !knownIDs.Contains(grpFID))
					{
						error = TzCommandError.csmciCostCenterInvalidGroupFID;
						manager.AddError(new TzWarningItem(error, row));
					}
					else if (parFID != 0 && !knownIDs.Contains(parFID))
					{
						error = TzCommandError.csmciCostCenterInvalidParentFID;
						manager.AddError(new TzWarningItem(error, row));
					}
					else
					{
						List<TzDataRow> list = null;
						if (dictGroupElements.ContainsKey(grpFID))
						{
							list = dictGroupElements[grpFID];
						}
						else
						{
							list = new List<TzDataRow>();
							dictGroupElements.Add(grpFID, list);
						}
						list.Add(row);
					}
				}
				if (error == TzCommandError.csmcrOK)
				{
					TzDataTable dt = new TzDataTable(TzTable.tbCostCenter);
					error = Build(dt, 0);
				}
				// The repair rebuilds each group's chain in the order the rows are returned. For
				// example, rows 7, 9 and 12 get parents 0, 7 and 9.
				if (error != TzCommandError.csmcrOK)
				{
					// We need to resolve cyclic references for parents
					dbm.Table = TzTable.tbCostCenter;
					dbm.SelFlt = dbm.SelFlt.Empty | TzCostCenterFilter.groupFID;
					dbm.Criteria.Add(TzCostCenterFilter.clientFID, TzSQLOperator.soEqual,
						manager.parent.clientID, true);
					dbm.Criteria.Add(TzCostCenterFilter.isCostObject, TzSQLOperator.soEqual, false, true);
					TzDataTable parTable = null;
					error = dbm.dbSelect(out parTable);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
					HashSet<int> grpLookup = new HashSet<int>();
					foreach (TzDataRow row in parTable.Rows)
					{
						int grpFID = row[TzCostCenterFilter.groupFID].IntValue;
						if (!grpLookup.Contains(grpFID))
						{
							grpLookup.Add(grpFID);
							dbm.Table = TzTable.tbCostCenter;
							dbm.SelFlt = dbm.SelFlt.Empty | TzCostCenterFilter.ID | TzCostCenterFilter.parentFID;
							dbm.Criteria.Add(TzCostCenterFilter.clientFID, TzSQLOperator.soEqual,
								manager.parent.clientID, true);
							dbm.Criteria.Add(TzCostCenterFilter.groupFID, TzSQLOperator.soEqual, grpFID,
								true);
							dbm.Criteria.Add(TzCostCenterFilter.isCostObject, TzSQLOperator.soEqual, false, true);

							TzDataTable listTable = null;
							error = dbm.dbSelect(out listTable);
							if (error != TzCommandError.csmcrOK)
							{
								return error;
							}
							int previousParFID = 0;
							foreach (TzDataRow parRow in listTable.Rows)
							{
								dbm.Table = TzTable.tbCostCenter;
								dbm.UpdFlt = dbm.UpdFlt.Empty | TzCostCenterFilter.parentFID;
								dbm.DataRow[TzCostCenterFilter.parentFID].Value = previousParFID;
								dbm.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.soEqual, parRow.ID,
									true);
								error = dbm.dbUpdate();
								if (error != TzCommandError.csmcrOK)
								{
									return error;
								}
								previousParFID = parRow.ID;
							}
						}
					}
					error = manager.AddError(new TzWarningItem(TzCommandError.csmciParentTreeBreak,
						errorRow));
					return error;
				}
				return error;
			}
			/// <summary>
			/// Appends the elements of groupID to dt in chain order, then recurses into each
			/// subgroup. It stops at the first broken rule and returns its error, with errorRow
			/// describing the failing entry.
			/// </summary>
			private TzCommandError Build(TzDataTable dt, int groupID)
			{
				if (groupID != 0 && !dictGroups.ContainsKey(groupID))
				{
					errorRow[TzCostCenterFilter.groupFID].Value = groupID;
					return TzCommandError.csmciCostCenterInvalidGroupFID;
				}
				if (!dictGroupElements.ContainsKey(groupID))
				{
					return TzCommandError.csmcrOK;
				}
				List<TzDataRow> list = dictGroupElements[groupID];

				List<TzDataRow> filteredList = new List<TzDataRow>();
				Dictionary<int, TzDataRow> filteredDictionary = new Dictionary<int, TzDataRow>();

				// The group is removed and marked as processed before the recursion. A group
				// reached again through a cycle is therefore never built twice.
				dictGroupElements.Remove(groupID);
				listGroupProcessed.Add(groupID);

				foreach (TzDataRow row in list)
				{
					int parFID = GetParentID(row);
					// Two elements with the same parent would split the chain.
					if (filteredDictionary.ContainsKey(parFID))
					{
						errorRow = row;
						return TzCommandError.csmciCostCenterAmbiguousParent;
					}
					filteredDictionary.Add(parFID, row);
				}
				int key = 0;

				// The walk starts at 0 and follows IDs. Elements that cannot be reached from 0,
				// such as members of a cycle, stay in the dictionary and end the walk as an
				// invalid parent.
				while (filteredDictionary.Count > 0)
				{
					if (!filteredDictionary.ContainsKey(key))
					{
						errorRow[TzCostCenterFilter.parentFID].Value = key;
						return TzCommandError.csmciCostCenterInvalidParentFID;
					}

					TzDataRow row = filteredDictionary[key];
					filteredDictionary.Remove(key);

					filteredList.Add(row);

					key = row.ID;
				}
				foreach (TzDataRow row in filteredList)
				{
					dt.Rows.Add(new TzDataRow(row, false));
					if (IsGroup(row))
					{
						if (!listGroupProcessed.Contains(row.ID))
						{
							TzCommandError c = Build(dt, row.ID);
							if (c != TzCommandError.csmcrOK)
							{
								return c;
							}
						}
					}
				}
				return TzCommandError.csmcrOK;
			}
		}
	}
}
