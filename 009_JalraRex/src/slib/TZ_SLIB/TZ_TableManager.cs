/*
 * Imports one table's rows from the input DataSet into the database and exports the current
 * client's rows to the output DataSet. It keeps a map from source primary keys to database keys so
 * that referencing tables can translate IDs. Import takes one of two paths. The bulk path, for new
 * remote clients, renumbers keys, drops duplicate rows and inserts through generated scripts. The
 * per-row path runs ImportRow, which checks each row, looks for matching database rows and then
 * inserts, updates or reuses. Both paths register keys through AddElement into hashIDs, so Init
 * must run first to create the map and read the key and special-column metadata.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
	abstract partial class TzTableManager : TzBaseManager
	{
		//-------------
		const string STRING_userFID = "userFID";
		//-------------

		internal bool isSetUserFID = true;
		/// <summary>
		/// Together with isSetUserFID, lets a subclass stop OnCheckRow from overwriting the client
		/// and user columns of incoming rows.
		/// </summary>
		internal bool isSetClientFID = true;

		/// <summary>
		/// When true, the bulk path first collapses rows within the incoming table that
		/// FindCoincedenceRows reports as matching each other.
		/// </summary>
		protected bool checkCoincedence = true;
		/// <summary>
		/// Maps each source primary key to the database key it was stored or matched as; it is
		/// filled only by AddElement and replaced with an empty map by each Init call.
		/// </summary>
		internal Hashtable hashIDs;
		//----------------------------
		// Source(temp) table attributes
		internal object sourceID;
		/// <summary>
		/// sourceID and dbID hold the pair given to the latest AddElement call, including new-ID
		/// pairs that were not put into hashIDs; LastID, LastGUID, Source_ID and DB_ID read them
		/// back.
		/// </summary>
		internal object dbID;
		/// <summary>
		/// All updateable columns except the primary key, computed once in Init; OnUpdateRow copies
		/// it per call before trimming it.
		/// </summary>
		internal TzFilter updFilter;
		internal TzDataCell pKey;
		internal Enum pKeyEnum;
		internal Enum enumClientFID;
		internal Enum enumUserFID;
		internal Enum enumModifyDate;
		/// <summary>
		/// The isHave flags become true in Init only when the table metadata defines the matching
		/// column, and stay false otherwise.
		/// </summary>
		internal bool isHaveClientFID;
		internal bool isHaveUserFID;
		internal bool isHaveModifyDate;
		/// <summary>
		/// Selects which warning code duplicates are reported with; when true,
		/// ProcessingDuplicatedRows also deletes the duplicate database rows.
		/// </summary>
		internal bool isRemoveDuplicatedRows = false;
		//----------------------------
		//Rows fixing
		protected Dictionary<TzDataRow, FixTag> fixRows = new Dictionary<TzDataRow, FixTag>();
		//----------------------------
		//----------------------------

		internal TzTableManager() : base() { }
		//Common properties ---------------------------------------------------------------------------------
		#region Common properties
		internal string TableName 
		{
			get { return TzTableProvider.Instance.GetTableName(TableEnum); } 
		}

		internal Hashtable IDs
		{ get { return hashIDs; } }
		internal Enum EnumClientFID
		{ get { return enumClientFID; } }
		internal DataTable dt
		{ 
			// The DataTableCollection indexer yields null when no table of this name exists, so
			// callers must handle null either way.
			get { return DS_IN != null ? DS_IN.Tables[TableName] : null; }
			set
			{
				if(DS_IN != null)
				{
					// Remove throws if the DataSet has no table of this name, and the new table
					// must carry TableName or later reads of dt will not find it.
					DS_IN.Tables.Remove(TableName);
					DS_IN.Tables.Add(value);
				}
			}
		}
		internal int CountRows
		{ get { return dt != null ? dt.Rows.Count : 0; } }
		//Methods, part 1-----------------------------------------------------------------------
		internal override void Init()
		{
			base.Init();

			// dbm is pointed at this table before its row metadata supplies the key and the
			// optional client, user and modify-date columns.
			hashIDs = new Hashtable();
			dbm.Table = TableEnum;
			pKey = this.dbm.DataRow.PKey;
			pKeyEnum = this.dbm.DataRow.PKeyEnum;
			if(dbm.DataRow.TableInfo.enumClientFID != null)
			{
				isHaveClientFID = true;
				enumClientFID = dbm.DataRow.TableInfo.enumClientFID;
			}
			if(dbm.DataRow.TableInfo.enumUserFID != null)
			{
				isHaveUserFID = true;
				enumUserFID = dbm.DataRow.TableInfo.enumUserFID;
			}
			if(dbm.DataRow.TableInfo.enumModifyDate != null)
			{
				isHaveModifyDate = true;
				enumModifyDate = dbm.DataRow.TableInfo.enumModifyDate;
			}
			// XOR takes the primary key out of the all-columns filter, so updates never rewrite
			// the key.
			updFilter = this.dbm.UpdFlt.All ^ (Enum)this.pKeyEnum; //Filter for UPDATE Operations
			if(SaR == null) ;
		}

		internal override List<TzTable> GetTables()
		{
			List<TzTable> tmpList = base.GetTables();
			tmpList.Add(TableEnum);
			return tmpList;
		}
		#endregion「Common properties」
		//Service API ---------------------------------------------------------------------------
		#region Service API
		//*** Manager execution types *****************************************************************
		internal override void StartManager()
		{
			StartManagerProtocol(TableEnum, dt);
			base.StartManager();
		}		
		internal override void ProgressManager()
		{
			ProgressManagerProtocol(errProtocol);
			base.ProgressManager();
		}			

		internal override void StopManager(TzCommandError err)
		{
			base.StopManager(err);
			StopManagerProtocol(TableEnum, err);
		}			
		//*** Table actions ***************************************************************************
		internal override TzCommandError PreImport()
		{
			// Only for remote imports: makes the key column the primary key of the incoming table;
			// any failure except a thread abort is ignored and import continues.
			if(!parent.IsLocal)
			{
				try
				{
					string name = pKey.Name;
					if(dt != null && dt.Columns.Contains(name)) dt.PrimaryKey = KeyColumns;
				}
				catch(System.Threading.ThreadAbortException) { throw; }
				catch(Exception) { ;}
			}
			return base.PreImport();
		}

		internal override TzCommandError Import()
		{
			TzCommandError ret = 0;

			if(dt != null)
			{
				ret = CheckDataTable(dt, TableEnum);
				if(ret != 0) return ret;

				//Remote part ==========
				if(parent.IsNewClient && bulkInsert && dt.Rows.Count > 0)
				{
					// tmpRow is an empty row used only to learn whether the key is int or Guid,
					// and to get its column and table names.
					TzDataRow tmpRow = new TzDataTable(TableEnum).NewRow();
					int MaxID = 0;  
					Dictionary<object, List<object>> CoincedenceHt = new Dictionary<object, List<object>>();

					if(tmpRow.IsInt)
					{
						dbm.Table = TableEnum;
						DataTable qdt;
						string SQL = string.Format("SELECT MAX({0}) FROM {1}",
							tmpRow.PKey.Name,
							tmpRow.TableName);
						ret = dbm.dbExecToDataTable(SQL, out qdt, null);
						if(ret != 0) return ret;
						// MaxID stays 0 for an empty table, so new IDs start at 1; if MAX is 41,
						// the first row gets 42 and the second 43.
						if(qdt.Rows.Count > 0 && !qdt.Rows[0].IsNull(0)) MaxID = (int)qdt.Rows[0][0];
					}

					int i = 0;
					// For row i, the first entry of its coincidence list is kept, and each later
					// entry is warned about, its key queued under row i's key, and removed from
					// dt. i only advances once no duplicates remain, so row i is checked again; a
					// local import fails instead.
					if(checkCoincedence) //Remove copies of this data from this DataTable
						while(i < dt.Rows.Count)
						{
							TzDataRow checkRow = new TzDataRow(dt.Rows[i]);
							List<DataRow> CoincededList = checkRow.FindCoincedenceRows(dt);
							if(ret != 0) break;
							if(CoincededList != null && CoincededList.Count > 1)
							{
								if(parent.IsLocal) return TzCommandError.ERROR_SL_CoincedenceDataTable;

								var list = new List<object>();
								// Keyed by the kept row's source key so the later loop can map
								// each removed duplicate's key to the kept row's new key;
								// Dictionary.Add throws if that key repeats.
								CoincedenceHt.Add(checkRow.PKey.Value, list);
								while(CoincededList.Count > 1)
								{
									DataRow removedRow = CoincededList[1];
									var nextRow = new TzDataRow(removedRow);
									ret = AddError(new TzWarningItem(isRemoveDuplicatedRows ? TzCommandError.WARNING_SL_CoincidenceRowRemoved : TzCommandError.WARNING_SL_CoincedenceDataTable, nextRow));
									if(ret != 0) return ret;
									list.Add(nextRow.PKey.Value);
									CoincededList.Remove(removedRow);
									dt.Rows.Remove(removedRow);
								}
							}
							else i++;
						}

					TzDataTable tmpdt = new TzDataTable(dt); //Working data table
					i = 0;
					while(i < tmpdt.Rows.Count)
					{
						TzDataRow row = tmpdt.Rows[i];
						int newID = -1, idx = -1;
						Guid newGuid = Guid.Empty;
						object id = row.PKey.Value;

						if(tmpRow.IsInt)
						{
							// For int keys, newID keeps the source ID and the row takes the next
							// MaxID; for Guid keys, newGuid keeps the old value and the row gets a
							// fresh Guid.
							newID = row.ID; idx = ++MaxID; row.ID = idx;
						}
						else
						{
							newGuid = row.Guid; row.Guid = Guid.NewGuid();
						}

						// A failing row is removed without advancing i; SkipRow is silent, and
						// other errors are logged, with AddError's result able to abort the
						// import.
						ret = OnCheckRow(row);
						if(ret != 0)
						{
							if(ret == TzCommandError.ERROR_SL_SkipRow) ret = 0;
							else
							{
								ret = AddError(new TzErrorItem(ret, row));
								if(ret != 0) return ret;
							}
							tmpdt.Rows.RemoveAt(i);
						}
						else
						{
							//Add item
							if(tmpRow.IsInt)
							{
								// Registers source ID to new ID; e.g. source 5 renumbered to 42
								// maps 5 to 42.
								ret = AddElement(newID, idx);
								if(ret != 0) return ret;

								if(fixRows.Count > 0) FixRow(row, idx);
							}
							else
							{
								ret = AddElement(newGuid, row.Guid);
								if(ret != 0) return ret;
							}
							//Processing dublicated rows
							if(CoincedenceHt.ContainsKey(id))
							{
								foreach(object item_id in CoincedenceHt[id])
								{
									AddElement(item_id, row.PKey.Value);
								}

							}

							i++;
						}//End imported rows loop
					}

					if(tmpdt.Rows.Count > 0)
					{
						// Remaining rows go out as generated scripts with TZ_CI.BulkInsertLimit as
						// the limit; the bulk path returns here, so no statistics columns are
						// written.
						string[] qs = tmpdt.GenerateDataScripts(null, false, TZ_CI.BulkInsertLimit);
						ret = dbm.ExecScripts(qs);
						return ret;
					}
					return ret;
				}//==============================
				// For every DataRow 
				foreach(DataRow dataRow in dt.Rows)
				{
					// Per-row path: Tag keeps the original DataRow so ImportRow can read its
					// pre-validation marks; SkipRow is ignored and any other error stops the
					// import.
					TzDataRow row = new TzDataRow(dataRow);
					row.Tag = dataRow;
					ret = ImportRow(row, true);
					if(ret != 0)
					{
						if(ret == TzCommandError.ERROR_SL_SkipRow) ret = 0;
						else return ret;
					}				
				}//Rows Processing
			}

			if(ret == 0)
			{
				if(withStatistics && !parent.IsLocal)
				{
					// Adds two int columns to the existing first row of Statistics, named from the
					// lowercase table name: table Items gives itemsNew and itemsChanged.
					DataTable newTable = TZ_CI.ds_out.Tables["Statistics"];
					fieldNew = TableName.ToLower() + "New";
					fieldChanged = TableName.ToLower() + "Changed"; 
					newTable.Columns.Add(fieldNew, typeof(int));
					newTable.Columns.Add(fieldChanged, typeof(int));
					newTable.Rows[0][fieldNew] = recordNewCount;
					newTable.Rows[0][fieldChanged] = recordChangedCount;
				}
			}
			return ret;
		}

		internal override TzCommandError Export()
		{
			TzCommandError ret = 0;
			// Exports only when a client is set (clientID not -1); otherwise it succeeds with
			// nothing added.
			if(parent.clientID != -1)
			{
				TzCriteria criteria = new TzCriteria();
				ret = PrepareExportCriteria(criteria);
				if(ret != 0) return ret;

				DataTable dt =null;
				ret = GetData(ref dt, criteria);
				if(ret != 0) return ret;

				// Without user data, every userFID becomes -1, which a remote OnCheckRow maps to
				// the importing user.
				if(!parent.withUserData && dt != null && dt.Rows.Count > 0 && dt.Columns.Contains(STRING_userFID))
				{
					foreach(DataRow dataRow in dt.Rows) dataRow[STRING_userFID] = -1;
				}


				// The table returned by OnAfterExport is the one added; the default passes the
				// data through AnonymizeData.
				DataTable newdt = OnAfterExport(dt);

				DS_OUT.Tables.Add(newdt);
			}
			return ret;
		}

		//Service implementation methods
		protected virtual DataTable OnAfterExport(DataTable dt)
		{
			return AnonymizeData(dt);
		}

		internal virtual TzCommandError PrepareExportCriteria(TzCriteria criteria)
		{
			return 0;
		}

		internal TzCommandError GetData(ref DataTable dt)
		{
			return parent.FindData(ref dt, TableEnum, enumClientFID);
		}

		internal TzCommandError GetData(ref DataTable dt, TzCriteria criteria)
		{
			// A subclass returning false from UseClientIDInGetData gets rows of all clients.
			return parent.FindData(ref dt, TableEnum, UseClientIDInGetData ? enumClientFID : null, criteria);
		}

		private int recordNewCount = 0;
		private int recordChangedCount = 0;
		private string fieldNew;
		private string fieldChanged;
		protected bool withStatistics = false;
		protected bool bulkInsert = false;
		protected TzDataRow insertedRow = null;

		internal TzCommandError GetData(ref DataTable dt, TzCriteria criteria, TzOrder order)
		{
			return parent.FindData(ref dt, TableEnum, enumClientFID, criteria, order);
		}

		internal TzCommandError LastData(ref DataTable dt)
		{
			// Reloads the row whose key was registered last; any key type other than int or Guid
			// yields ERROR_SL_UnknowedErrorInSL.
			if(pKey.Type == typeof(int)) return GetData(ref dt, new TzCriteria(pKeyEnum, TzSQLOperator.Equal, LastID));
			if(pKey.Type == typeof(Guid)) return GetData(ref dt, new TzCriteria(pKeyEnum, TzSQLOperator.Equal, LastGUID));
			return TzCommandError.ERROR_SL_UnknowedErrorInSL;
		}

		internal TzCommandError ExistData(ref bool exist)
		{
			TzCommandError ret = 0;
			dbm.Table = TableEnum;
			// Selects only the key and, when the table has a client column, restricts the count to
			// the current client.
			dbm.SelFlt = this.dbm.SelFlt.Empty | this.pKeyEnum;
			if(this.enumClientFID != null) dbm.Criteria.Add(this.enumClientFID, TzSQLOperator.Equal, parent.clientID, true);
			int count = 0;
			ret = dbm.dbCount(out count); 
			if(ret != 0) return ret;
			exist = count > 0;
			return ret;
		}

		public virtual TzCommandError ImportRow(TzDataRow row, bool allowErrors)
		{
			TzCommandError ret = 0;
			try
			{
				// source_id and db_id start equal; db_id changes when a pre-validated row or a
				// database match supplies the existing key.
				object source_id = row.PKey.Value;
				object db_id = row.PKey.Value;

				bool isNewID = IsNewID(source_id); 
				bool isVirtualID = IsVirtualID(source_id);

				// A source key already mapped was imported earlier and is skipped; new-ID keys are
				// never in the map and always continue.
				if(!isNewID && IDs.Contains(source_id)) return 0;

				ret = OnCheckRow(row);//Check import row
				if(ret != 0)
				{
					if(ret == TzCommandError.ERROR_SL_SkipRow) ret = 0;
					else if(ret == TzCommandError.INFO_SL_RowSkip) ret = 0;
					goto endjob;
				}

				DataTable z = null; //Detected coincedence in DB
				TzCoincidenceAction coincedenceAction = TzCoincidenceAction.None; //User`s initiative with coincidence detected
				bool processCoincedenceRows = false;
				DataRow _row = row.Tag as DataRow;
				// Rows pre-validated by this same client carry the database ID they matched, so
				// they are reused without querying for matches.
				if(_row != null && TzPreValidator.GetValidationSource(_row) == TzValidatedFrom.Client && TzPreValidator.GetValidationSourceClientGuid(_row) == parent.clientGUID && parent.clientID != -1)
				{
					coincedenceAction = TzCoincidenceAction.Use;
					db_id = TzPreValidator.GetValidationID(_row);
				}
				else
				{
					// Any resolutions of coincidences
					bool allowListingDuplicates = !parent.IsLocal || isNewID || isVirtualID;

					if(parent.IsLocal && !allowListingDuplicates)
					{
						dbm.Table = this.TableEnum;
						dbm.SelFlt = this.dbm.SelFlt.Empty | this.dbm.DataRow.PKeyEnum;
						dbm.Criteria.Add(this.dbm.DataRow.PKeyEnum, TzSQLOperator.Equal, db_id, true);
						ret = dbm.dbSelect(out z);
						if(ret != 0) goto endjob;
						if(z != null && z.Rows.Count == 0) allowListingDuplicates = true;
					}

					if(allowListingDuplicates)
					{
						ret = row.CheckCoincedence(dbm, out z);
						if(ret != 0) goto endjob;
						if(parent.IsLocal && z != null && z.Rows.Count > 0) return TzCommandError.ERROR_SL_CoincedenceDataTable;
					}

					if(z == null || z.Rows.Count == 0) coincedenceAction = TzCoincidenceAction.None;
					else //coincedence found
					{
						// With client verification and several matches, the row whose key equals
						// db_id is dropped from z and the rest are handled as duplicates;
						// otherwise the first match's first column becomes the database key.
						if(parent.isClientVerify && z.Rows.Count > 1)
						{
							foreach(DataRow rw in z.Rows)
							{
								if(rw[row.PKeyEnum.ToString()].Equals(db_id))
								{
									z.Rows.Remove(rw);
									break;
								}
							}
							ret = ProcessingDuplicatedRows(z);
							if(ret != 0) goto endjob;
							processCoincedenceRows = true;
						}
						else db_id = z.Rows[0][0];
						// GetAction errors are returned directly, bypassing the error logging at
						// endjob.
						ret = GetAction(row, out coincedenceAction);
						if(ret != 0) return ret;
					}
				}

				// None inserts, Use only maps the key, and Update rewrites the existing row; a
				// local update re-checks matches, and a match other than db_id is an error.
				switch(coincedenceAction)
				{
					case TzCoincidenceAction.None: ret = OnImportRow(row); break;
					case TzCoincidenceAction.Use: ret = OnUseRow(source_id, db_id); break;
					case TzCoincidenceAction.Update: 
					{
						//Check coincidence status one more
						if(parent.IsLocal)
						{
							ret = row.CheckCoincedence(dbm, out z);
							if(ret != 0) goto endjob;
							if(z.Rows.Count > 0 && !z.Rows[0][0].Equals(db_id)) return TzCommandError.ERROR_SL_CoincedenceDataTable;
						}
						ret = OnUpdateRow(db_id, row); 
					}
						break;
				} //End switch operation

				if(ret == 0)
				{
					// FixRow receives dbID, the key set by the last AddElement call the chosen
					// action made.
					if(fixRows.Count > 0) FixRow(row, (int)dbID);
					if(processCoincedenceRows && isRemoveDuplicatedRows)
					{				
						int count = z.Rows.Count;
						for(int i = 0; i < count; i++)
						{
							TzDataRow zRow = new TzDataRow(z.Rows[i]);
							AddElement(zRow.PKey.Value, db_id);
						}
					}
				}

				// Errors reaching here are logged when allowErrors is set, and ret becomes
				// AddError's result; the early returns above skip this logging.
				endjob:
				if(ret == TzCommandError.ERROR_SL_SkipRow)
				{
					ret = 0;
				}
				if(allowErrors && ret != 0) ret = AddError(new TzErrorItem(ret, row));
			}
			finally
			{
				// Progress is reported once per call, whether the row succeeded, was skipped or
				// failed.
				parent.ProgressManager();
			}
			return ret;
		}

		internal virtual TzCommandError ProcessingDuplicatedRows(DataTable dt_Temp)
		{
			TzCommandError ret = 0;
			// Every duplicate is warned about and its key collected; with removal on, all
			// collected keys are deleted with one IN criterion.
			int count_temp = dt_Temp.Rows.Count;
			ArrayList ArrayRemoveItems = new ArrayList(count_temp);
			for(int j = 0; j < count_temp; j++)
			{
				TzDataRow zRow = new TzDataRow(dt_Temp.Rows[j]);
				// Konten doppelter Zeilen bekamen hier Benutzer und Gruppe (userFID/groupFID) ihres Datenbankkontos:
				// diese Spalten hat das Konto in diesem Schema nicht
				ret = AddError(new TzWarningItem(isRemoveDuplicatedRows ? TzCommandError.WARNING_SL_CoincidenceRowRemoved : TzCommandError.WARNING_SL_CoincedenceDataTable, zRow));
				if(ret != 0) return ret;
				ArrayRemoveItems.Add(zRow.PKey.Value);
			}
			if(isRemoveDuplicatedRows)
			{
				dbm.Table = TableEnum;
				dbm.Criteria.Add(this.PKey.Enum, TzSQLOperator.In, ArrayRemoveItems, true);
				ret = dbm.dbDelete();
				return ret;
			}
			return ret;
		}

		internal virtual TzCommandError OnImportRow(TzDataRow row)
		{
			TzCommandError ret = 0;
			// A local insert needs Insert access; a remote import skips this check.
			if(parent.IsLocal && !TZ_CI.Access(TzAccessMethod.Insert)) return TzCommandError.ERROR_SL_RequestDenied;

			TzDataTable z = null; //table for inserted row
			object originalID = row.PKey.Value;

			dbm.DataRow = row;
			dbm.SelFlt = dbm.SelFlt | row.PKeyEnum;
			// An explicit key is written only when InsertOriginalID is true and the row has a
			// non-empty Guid or an int ID of 0 or more; otherwise the database assigns it.
			if(((row.IsGuid && row.Guid != Guid.Empty) || (row.IsInt && row.ID >= 0)) && InsertOriginalID)
			{
				ret = dbm.dbInsertWithID(out z);
			}
			else
			{
				ret = dbm.dbInsert(out z);
			}
			if(ret != 0) return ret;
			// The mapping is registered only when exactly one inserted row comes back.
			if(z != null && z.Rows.Count == 1) 
			{
				insertedRow = z.Rows[0];
				object insertedID = insertedRow.PKey.Value;
				ret = AddElement(originalID, insertedID);
				if(ret != 0) return ret;
			}


			if(ret == 0) recordNewCount++;
			return ret;
		}

		internal virtual TzCommandError OnCheckRow(TzDataRow row)
		{
			// Set ClientID
			if(isHaveClientFID && isSetClientFID) row[enumClientFID].Value = parent.clientID;
			// Set UserID 
			if(isHaveUserFID && isSetUserFID)
			{
				if(parent.IsLocal) row[enumUserFID].Value = parent.userID;
				// if was remote import, then find correspond userID
				else
				{
					// A remote user ID of -1 becomes the current user; otherwise FindID translates
					// it through the User table's map, with the current user as the fallback when
					// it stays -1.
					int id = row[enumUserFID].IntValue;
					int value = -1;
					if(id == -1) value = parent.userID;
					else
					{
						parent.FindID(TzTable.User, id, ref value);
						if(value == -1) value = parent.userID;
					}
					row[enumUserFID].Value = value;
				}
			}
			// Set ModifyDate
			if(isHaveModifyDate && parent.IsLocal) row[enumModifyDate].Value = DateTime.Now;

			// The base check never rejects a row; overrides may return SkipRow or an error code.
			return 0;
		}

		internal virtual void OnFixRow(FixTag tag)
		{
		}

		internal virtual TzCommandError OnUpdateRow(object dbID, TzDataRow row)
		{
			TzCommandError ret = 0;

			if(parent.IsLocal && !TZ_CI.Access(TzAccessMethod.Update)) return TzCommandError.ERROR_SL_RequestDenied;

			object source_id = row.PKey.Value;

			dbm.DataRow = row;
			//Set filter conditions
			dbm.UpdFlt = new TzFilter(updFilter);
			// Unassigned columns are dropped from the update filter so they keep their database
			// values: a row with only a name assigned updates only the name.
			TzFilter clearFilter = TzFilter.EmptyFilter;
			foreach(Enum item in updFilter)
			{
				if(!row[item].Assigned) clearFilter |= item;
			}
			if(clearFilter.Count > 0) dbm.UpdFlt ^= clearFilter; //Adjust update columns, remove unassigned fields

			//Set PKey condition
			dbm.Criteria.Add(row.PKeyEnum, TzSQLOperator.Equal, dbID, true);

			//End setting
			ret = dbm.dbUpdate();
			if(ret != 0) return ret;
			//Register new element
			ret = AddElement(source_id, dbID);
			if(ret == 0) recordChangedCount++;
			return ret;
		}

		internal virtual TzCommandError OnUseRow(object sourceID, object dbID)
		{
			return AddElement(sourceID, dbID);
		}

		//Auxiliary API methods
		public bool IsNewID(object id)
		{
			Type t = id.GetType();
			// New means -1 for int or Guid.Empty for Guid; any other type is never new, and a null
			// id throws on GetType.
			if((t == typeof(int) && (int)id == -1) || (t == typeof(Guid) && (Guid)id == Guid.Empty)) return true;
			return false;
		}
		public bool IsVirtualID(object id)
		{
			// Virtual means an int of 0 or below -1: -5 and 0 are virtual, -1 is new and 7 is
			// neither; Guids are never virtual.
			if(id.GetType() == typeof(int)) { if((int)id < -1 || (int)id == 0) return true; }
			return false;
		}

		public virtual TzCommandError AddElement(object sourceID, object dbID)
		{
			TzCommandError ret = 0;
			// The counter grows on every call, including new-ID and conflicting ones.
			errProtocol.counter = errProtocol.counter + 1;
			// If it is new record than return with success code 
			this.sourceID = sourceID;
			this.dbID = dbID;
			// New IDs are kept as the last pair but not stored, since many rows share -1 or
			// Guid.Empty.
			if(IsNewID(this.sourceID)) return 0;
			object oldIDs = this.hashIDs[this.sourceID];
			// Repeating the same pair is accepted; a different database key is a conflict, and the
			// map keeps the first value.
			if(oldIDs == null) this.hashIDs.Add(this.sourceID, this.dbID);
			else
				// Search conflict and return with error code
				if(!(this.dbID.Equals(oldIDs))) return TzCommandError.ERROR_SL_IDConflict;
			return ret;
		}

		internal TzDataRow FindTableRow(object ID)
		{
			return FindTableRow(PKeyEnum, ID);
		}
		internal TzDataRow FindTableRow(Enum enumField, object FID)
		{
			if(dt == null || dt.Rows.Count == 0) return null;
			//----------------------------
			TzTableInfo tableInfo = TzTableProvider.Instance[TableEnum];
			string _FK_Numeric_quote = "";
			// Guid values are quoted in the Select expression and others are not; only exactly one
			// match returns a row, so two matches give null.
			if(tableInfo[enumField].Type == typeof(Guid)) _FK_Numeric_quote = "'";
			DataRow[] rows = dt.Select(tableInfo[enumField].Name + " = " + _FK_Numeric_quote + FID + _FK_Numeric_quote, "", DataViewRowState.CurrentRows);
			if(rows != null && rows.Length == 1) return new TzDataRow(rows[0]);
			return null;
		}
		#endregion「Service API」

		//Protected methods
		protected void AddFixTag(TzDataRow row, FixTag tag)
		{
			// Dictionary.Add throws if the same row is tagged twice.
			fixRows.Add(row, tag);
		}

		protected void FixRow(TzDataRow row, int dbID)
		{
			if(fixRows.ContainsKey(row))
			{
				// The tag receives the database ID before OnFixRow, which does nothing in the base
				// class.
				FixTag tag = fixRows[row];
				tag.dbID = dbID;
				OnFixRow(tag);
			}
		}

		//Multikey support area

		internal virtual bool InsertOriginalID { get { return false; } }

		/// <summary>
		/// KeyColumn is null when there is no table or no key column, so KeyColumns may hold a
		/// single null entry.
		/// </summary>
		protected DataColumn KeyColumn { get { return dt == null || !dt.Columns.Contains(pKey.Name) ? null : dt.Columns[pKey.Name]; } }

		//Multikey API
		public virtual DataColumn[] KeyColumns { get { return new DataColumn[] { KeyColumn }; } }

		//Base source ID Property
		internal object Source_ID { get { return sourceID; } }
		//Base DBID Property
		internal object DB_ID { get { return dbID; } }
		//Identifiers ID Property
		internal int LastID { get { return dbID.GetType() == typeof(int) ? (int)dbID : -1; } }
		/// <summary>
		/// LastGUID returns Guid.Empty for a non-Guid dbID, as LastID returns -1 for non-int; both
		/// throw while dbID is still null.
		/// </summary>
		internal Guid LastGUID { get { return dbID.GetType() == typeof(Guid) ? (Guid)dbID : Guid.Empty; } }

		//Other Properties
		internal TzDataCell PKey { get { return pKey; } }
		internal Enum PKeyEnum { get { return pKeyEnum; } }

		/// <summary>
		/// Overrides returning false make the criteria overload of GetData skip the client
		/// restriction.
		/// </summary>
		protected virtual bool UseClientIDInGetData { get { return true; } }
	}
}
