/*
 * Holds a configurable list of items built from an enum type, where each item may carry select,
 * criteria and order settings, along with paging and report information. Its persisted settings
 * sit in one TzDataRow, and runtime paging and mode values sit in a one-row DataTable.
 * PrepareDataSet writes all of this state into a DataSet, and Create or FillData reads it back by
 * refreshing the view row, the info table and the item settings in that order. The items then feed
 * queries through SetSelectField, SetCriteriaField and SetOrderField. The constructors must assign
 * the table, enum type and help topic before Init runs, because Init reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
	/// <summary>
	/// The class is an Attribute, so instances can be looked up through TzAttributProvider, as
	/// Create does. Enumerating it yields the TzDataViewItem values of the item map.
	/// </summary>
	public class TzDataView: System.Attribute, IEnumerable
	{

		/// <summary>
		/// Items keyed by Convert.ToInt32 of their enum value. Add fills it, the indexer and the
		/// Refresh*Filed methods look items up by that integer, and enumeration walks its values.
		/// </summary>
		private Dictionary<int, TzDataViewItem> m_itemHashTable;
        /// <summary>
        /// Maps a criteria GroupID to an ArrayList of the items sharing it. Only items with a
        /// GroupID other than -1 are added, and SetCriteriaField wraps each list in one criteria
        /// group.
        /// </summary>
        private Hashtable m_htGroups;
		/// <summary>
		/// Row of the DataView table that backs every property in the data view field helpers
		/// region, such as ID, Name, State and TopValue.
		/// </summary>
		private TzDataRow m_dataRow;
        private string tableName;
        private TzDataTable m_viewsTable;
		private TzTable m_table;
		private Type m_enumType;

		/// <summary>
		/// One-row table created in Init. The data view info helpers read and write Rows[0]
		/// directly, so the row must exist before any of them is used.
		/// </summary>
		private DataTable m_infoTable;
		/// <summary>
		/// One-column tables of entry Guids, read by GetLastEntriesList and GetPreviousEntriesList.
		/// LastEntries is replaced on each RefreshDataView that receives it.
		/// </summary>
		private DataTable m_lastEnties;
		private DataTable m_previousEnties;
        /// <summary>
        /// One int column "itemNum". AddSelectedItem appends to it, and RefreshDataView replaces
        /// its contents.
        /// </summary>
        private DataTable m_selectedItems;

		private bool m_saveRequired;
		/// <summary>
		/// TopValue setter raises any positive value below MinimumTopValue up to it. CreateRow
		/// gives STATIC rows DefaultTopValue. DefaultBufferSize seeds the info table's bufferSize.
		/// </summary>
		public const int DefaultTopValue = 100;
		public const int MinimumTopValue = 10;
		public const int DefaultBufferSize = 100;

		public TzDataViewMode m_mode = TzDataViewMode.Normal;
		public DateTime m_beginDate = DateTime.Now;
		public DateTime m_endDate = DateTime.Now;
		/// <summary>
		/// Report types for this view's DataViewEnum, filled once in Init.
		/// </summary>
		public TzReportType[] m_reportType;
		public DataTable m_reportsTable;


		/// <summary>
		/// Null unless the second constructor supplies it. FilterView then falls back to whether
		/// any items exist.
		/// </summary>
		private bool? m_filteredView = null;

		protected TzHelpTopic helpID;

		/// <summary>
		/// Sets the fields Init depends on and then builds all tables and items. FilterView stays
		/// derived from the item count.
		/// </summary>
		public TzDataView(TzTable table, TzDataViewEnum dvEnum, Type enumType	
			, TzHelpTopic helpID)
		{
			m_table = table;
			m_enumType = enumType;
			this.helpID = helpID;
			Init(dvEnum);
		}

		/// <summary>
		/// Same as the first constructor, but fixes FilterView to filteredView instead of deriving
		/// it from the item count.
		/// </summary>
		public TzDataView(TzTable table, TzDataViewEnum dvEnum, Type enumType	
			, bool filteredView ,TzHelpTopic helpID)
		{
			m_table = table;
			m_enumType = enumType;
			m_filteredView = filteredView;
			this.helpID = helpID;
			Init(dvEnum);
		}

		private bool m_hold;

		/// <summary>
		/// Only stored here. Nothing in this class reads m_hold.
		/// </summary>
		public bool Hold {
			get {
				return m_hold;
			}
			set {
				m_hold = value;
			}
		}

		public TzTable Table {
			get { return m_table; }
		}

		public string TableName {
			get { return tableName; }
		}
		public DataTable LastEntriesTable {
			get { return m_lastEnties; }
		}
		public DataTable PreviousEntriesTable {
			get { return m_previousEnties; }
		}
		public DataTable SelectedItems {
			get { return m_selectedItems; }
		}
		/// <summary>
		/// True as soon as LastEntries holds at least one row, for example after RefreshDataView
		/// imports a non-empty table.
		/// </summary>
		public bool IsLastEntriesMode {
			get { return (m_lastEnties.Rows.Count > 0); }
		}
		public TzDataTable ViewsTable { get { return m_viewsTable; } }
		public DataTable ReportsTable { get { return m_reportsTable; } }

		private TzDataRow DataRow { get { return m_dataRow; } }
		/// <summary>
		/// TopValue is stored as 0 or a value of at least MinimumTopValue, so this is false only
		/// when no top limit is set.
		/// </summary>
		public bool TopSelectionMode { get { return TopValue > 0; } }
		public TzReportType[] ReportTypes {
			get { return m_reportType; }
		}

		public DataTable Info { get { return m_infoTable; } }

		public bool SaveRequired {
			get {return m_saveRequired;}
			set { m_saveRequired = value;}
		}

		public bool TempFilter {
			get { return (this.State == TzDataViewState.TEMP);} }
		public DateTime BeginDate {
			get { return m_beginDate; }
			set {m_beginDate = value;}
		}

		public DateTime EndDate { 
			get {return m_endDate;}
			set {m_endDate = value;}
		}

		/// <summary>
		/// Returns null while UseImmediate is false. Otherwise it returns OnGetImmediateField,
		/// which gives null unless a subclass overrides it.
		/// </summary>
		public System.Enum ImmediateCriteriaField {
			get {
				if (this.UseImmediate == false) {
					return null;
				}
				return OnGetImmediateField();
				}
		}

		/// <summary>
		/// returns true if this is a filter dataview
		/// </summary>
		public bool FilterView { 
			// With the second constructor the stored flag decides. Otherwise any item in the map
			// makes this true.
			get { return (this.m_filteredView != null) ? (bool) this.m_filteredView : this.Count > 0; }  
		}

		public TzHelpTopic HelpID { 
			get {return helpID;} 
		}
 

		#region data view field helpers

		/// <summary>
		/// These helpers index m_dataRow by the TzDataViewFilter ordinal, so they work only after
		/// Init has created m_dataRow.
		/// </summary>
		public Guid ID {
			get {
					return m_dataRow[(int) TzDataViewFilter.dataViewID].GuidValue; 
				}
			set { m_dataRow[(int) TzDataViewFilter.dataViewID].Value = value;}
		}

		public int UserFID {
			get {
				return m_dataRow[(int) TzDataViewFilter.userFID].IntValue; 
			}
			set { m_dataRow[(int) TzDataViewFilter.userFID].Value = value;}
		}

		public int ClientFID {
			get {
				return m_dataRow[(int) TzDataViewFilter.clientFID].IntValue; 
			}
			set { m_dataRow[(int) TzDataViewFilter.clientFID].Value = value;}
		}

		/// <summary>
		/// The getter returns the stored value unchanged. All normalising happens in the setter.
		/// </summary>
		public int TopValue {
			get { return m_dataRow[(int) TzDataViewFilter.topValue].IntValue; }
			// Normalises the value before storing it: 5 becomes 10 (MinimumTopValue), 50 stays 50,
			// and 0 or -3 become 0, which turns TopSelectionMode off.
			set { 
				int topValue = value; 
				if (topValue > 0) {
					if (topValue < TzDataView.MinimumTopValue) {
						topValue = TzDataView.MinimumTopValue;
					}
				}
				else {
					topValue = 0;
				}
				m_dataRow[(int) TzDataViewFilter.topValue].Value = topValue; 
			}
		}

		public bool UseImmediate {
			get { return m_dataRow[(int) TzDataViewFilter.useImmediate].BooleanValue; }
			set { m_dataRow[(int) TzDataViewFilter.useImmediate].Value = value; }
		}

		public bool IsNotVirtualrequest {
			get { return m_dataRow[(int) TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue; }
			set { m_dataRow[(int) TzDataViewFrnFilter.isVirtualNotRequest].Value = value; }
		}

		public string Name {
			get { return m_dataRow[(int) TzDataViewFilter.name].StringTrimValue; }
			set { m_dataRow[(int) TzDataViewFilter.name].Value = value; }
		}
		public string Comment {
			get { return m_dataRow[(int) TzDataViewFilter.comment].StringTrimValue; }
			set { m_dataRow[(int) TzDataViewFilter.comment].Value = value; }
		}
		public bool Default {
			get { return m_dataRow[(int) TzDataViewFilter.isDefault].BooleanValue; }
			set { m_dataRow[(int) TzDataViewFilter.isDefault].Value = value; }
		}
		public TzDataViewEnum DataViewEnum {
			get { return (TzDataViewEnum)m_dataRow[(int)TzDataViewFilter.dataViewEnumFID].Value; }
			set { m_dataRow[(int)TzDataViewFilter.dataViewEnumFID].Value = Convert.ToInt32(value); }
		}

		/// <summary>
		/// Stored as an int in the row and cast back to the enum on read.
		/// </summary>
		public TzDataViewState State {
			get { return (TzDataViewState)m_dataRow[(int)TzDataViewFilter.state].IntValue; }
			set { 
				// Writing the same state again does nothing, so the hooks don't fire.
				if (m_dataRow[(int)TzDataViewFilter.state].IntValue != (int) value) {
					// The hooks run only when the view moves into or out of STATIC. this.State
					// still reads the old value here because the row is written afterwards. Other
					// transitions just store the value.
					if ((this.State == TzDataViewState.STATIC) || (value == TzDataViewState.STATIC)) {
						OnBeforeStaticValueChanged(value == TzDataViewState.STATIC);
						m_dataRow[(int)TzDataViewFilter.state].Value = value; 
						OnStaticValueChanged(value == TzDataViewState.STATIC);
					}
					else {
						m_dataRow[(int) TzDataViewFilter.state].Value = value;
					}
				}
			}
		}
		#endregion
		#region data view info helper

		/// <summary>
		/// These casts read Rows[0] of the info table. defaultID has no value set in Init, so
		/// reading DefaultID before it is assigned fails on the DBNull cast.
		/// </summary>
		public Guid DefaultID {
			get { return (Guid)m_infoTable.Rows[0]["defaultID"]; }
			set { m_infoTable.Rows[0]["defaultID"] = value; }
		}
		public int StartIndex {
			get { return (int)m_infoTable.Rows[0]["startIndex"]; }
			set { m_infoTable.Rows[0]["startIndex"] = value; }
		}
		public int BufferSize {
			get { return (int)m_infoTable.Rows[0]["bufferSize"];}
			set { m_infoTable.Rows[0]["bufferSize"] = value; }
		}
		/// <summary>
		/// Starts at -1 from Init. RefreshDataView overwrites it only when the incoming info row's
		/// ignoreIncomingRowItemCount is false.
		/// </summary>
		public int RowsCount { 
			get { return (int)m_infoTable.Rows[0]["rowsCount"];}
			set { m_infoTable.Rows[0]["rowsCount"] = value;  }
		}
		public bool IgnoreIncomingRowItemCount { 
			get { return (bool) m_infoTable.Rows[0]["ignoreIncomingRowItemCount"];}
			set { m_infoTable.Rows[0]["ignoreIncomingRowItemCount"] = value;  }
		}
		public TzDataViewMode Mode {
			get { return (TzDataViewMode)m_infoTable.Rows[0]["mode"]; }
			set { m_infoTable.Rows[0]["mode"] = (int) value; }
		}
		public TzDVActionEnum Action {
			get { return (TzDVActionEnum)m_infoTable.Rows[0]["action"];}
			set {m_infoTable.Rows[0]["action"] = (int) value;}
		}
		public bool WithSchema {
			get { return (bool) m_infoTable.Rows[0]["withSchema"];}
			set {m_infoTable.Rows[0]["withSchema"] = value;}
		}

		public bool VirtualModeOn {
			get { return (bool) m_infoTable.Rows[0]["virtualModeOn"];}
			set {m_infoTable.Rows[0]["virtualModeOn"] = value;}
		}

		public int ReportBodyFID {
			get { return (int)m_infoTable.Rows[0]["reportBodyFID"];}
			set { m_infoTable.Rows[0]["reportBodyFID"] = value; }
		}
		#endregion
		public Type EnumType {
			get { return m_enumType; }
		}
		/// <summary>
		/// The order matters here. m_dataRow must exist before DataViewEnum is assigned, because
		/// that setter writes into it. The report types are read through DataViewEnum, so they come
		/// after it. FillFields comes last so the item map is built once everything else is in
		/// place.
		/// </summary>
		private void Init(TzDataViewEnum dvEnum)
		{
			// A constructor given NoHelp falls back to the help topic from TzTypesSettings.
			if (helpID == TzHelpTopic.NoHelp) {
				helpID = TzTypesSettings.HelpTopic;
			}
			// Builds the single info row with its defaults: startIndex 0, bufferSize 100,
			// rowsCount -1, action Fill, mode Normal, reportBodyFID -1 (no report), withSchema
			// false, virtualModeOn true. defaultID is left unset.
			m_infoTable = new DataTable("DataViewInfo");
			m_infoTable.Columns.Add("defaultID", typeof (Guid));
			m_infoTable.Columns.Add("action", typeof(int));
			m_infoTable.Columns.Add("startIndex", typeof(int));
			m_infoTable.Columns.Add("bufferSize", typeof(int));
			m_infoTable.Columns.Add("rowsCount", typeof(int));
			m_infoTable.Columns.Add("ignoreIncomingRowItemCount", typeof(bool));
			m_infoTable.Columns.Add("mode", typeof(int));
			m_infoTable.Columns.Add("reportBodyFID", typeof(int));
			m_infoTable.Columns.Add("withSchema", typeof(bool));
			m_infoTable.Columns.Add("virtualModeOn", typeof(bool));
			// The row is added before any value is set, because every info helper indexes Rows[0].
			m_infoTable.Rows.Add(m_infoTable.NewRow());
			m_infoTable.Rows[0]["startIndex"] = 0;
			m_infoTable.Rows[0]["bufferSize"] = DefaultBufferSize;
			m_infoTable.Rows[0]["rowsCount"] = -1;
			m_infoTable.Rows[0]["ignoreIncomingRowItemCount"] = false;
			m_infoTable.Rows[0]["action"] = (int)TzDVActionEnum.Fill;
			m_infoTable.Rows[0]["mode"] = (int)TzDataViewMode.Normal;
			m_infoTable.Rows[0]["reportBodyFID"] = -1;
			m_infoTable.Rows[0]["withSchema"] = false;
			m_infoTable.Rows[0]["virtualModeOn"] = true;
			// 
			// m_lastEnties
			// 
			m_lastEnties = new DataTable("LastEntries");
			m_lastEnties.Columns.Add("entryID", typeof (Guid));
			// 
			// m_previousEnties
			 // 
			m_previousEnties = new DataTable("PreviousEntries");
			m_previousEnties.Columns.Add("entryID", typeof (Guid));
			// 
			// m_selectedItems
			// 
			m_selectedItems = new DataTable("SelectedItems");
			m_selectedItems.Columns.Add("itemNum", typeof(int));
			
			m_itemHashTable = new Dictionary<int, TzDataViewItem>();
            m_htGroups = new Hashtable();
			// Both m_dataRow and m_viewsTable use the DataView table layout, so view rows can be
			// compared by the same TzDataViewFilter ordinals.
			m_dataRow = new TzDataRow(TzTable.DataView);

			// Relies on m_table having been set by the constructor before Init was called.
			tableName = TzAttributProvider.GetName(Table);

			m_viewsTable = new TzDataTable(TzTable.DataView);
			DataViewEnum = dvEnum;
			
			m_reportType = TzReportUtils.GetDataViewReportTypes(DataViewEnum).ToArray();
			m_reportsTable = (new TzDataTable(TzTable.Report)).Export();
			// Populates the items only after DataViewEnum and the tables are in place.
			FillFields();
		}

		/// <summary>
		/// Adds one item per enum value the provider returns for m_enumType. It then compacts the
		/// visible select orders before CheckOrdering, so the lowest order it looks for is 0.
		/// </summary>
		private void FillFields()
		{
			foreach (Enum itemEnum in TzAttributProvider.GetEnums(m_enumType))
			{
				Add(itemEnum);
			}
			// The returned list is discarded. The call is made for its side effect of renumbering
			// visible select fields from 0.
			this.GetOrderedSelectList();
			CheckOrdering();

		}
		/// <summary>
		/// Leaves at most one order field marked. The ordered item with the smallest
		/// SelectField.Order keeps its flag and all others are cleared. Example: A ordered at order
		/// 2 and B ordered at order 0 leaves only B ordered. If nothing was ordered, the item with
		/// the smallest non-negative SelectField.Order becomes ordered.
		/// </summary>
		public void CheckOrdering()
		{
			int orderCount = 0;
			TzDataViewItem firstOrdered = null;
			TzDataViewItem firstItem = null;
			foreach (TzDataViewItem item in this)
			{
				// Only items that have an order field take part in either choice.
				if (item.OrderField != null) {
					if (item.OrderField.IsOrdered) {
						if (firstOrdered == null || firstOrdered.SelectField.Order > item.SelectField.Order) {
							firstOrdered = item;
						}
						orderCount++;
					}
					// Every flag is cleared while scanning, and the single winner is re-marked
					// after the loop.
					item.OrderField.IsOrdered = false;
					// Items with a negative select order are never chosen as the fallback.
					if ((firstItem == null) || (firstItem.SelectField.Order > item.SelectField.Order)) {
						if (item.SelectField.Order >= 0) {
							firstItem = item;
						}
					}
				}
			}
			// If there is neither an ordered candidate nor one with a non-negative order, the view
			// is left with no ordering at all.
			if (firstOrdered != null) {
				firstOrdered.OrderField.IsOrdered = true;
			}
			else if (firstItem != null) {
				firstItem.OrderField.IsOrdered = true;
			}
		}

		/// <summary>
		/// The default hook clears all criteria just before the view becomes STATIC. Leaving STATIC
		/// does nothing unless a subclass overrides this.
		/// </summary>
		protected virtual void OnBeforeStaticValueChanged(bool isStatic) {
			if (isStatic) {
				this.ResetCriteria();
			}
		}

		protected virtual void OnStaticValueChanged(bool isStatic) {
		}

		/// <summary>
		/// Subclasses supply the enum of the item used for immediate criteria. The base returns
		/// null.
		/// </summary>
		protected virtual System.Enum OnGetImmediateField() {
			return null;
		}


		#region selections and saving

		/// <summary>
		/// Adds the new row first, then writes itemNum into the last row, which is the one just
		/// added.
		/// </summary>
		public void AddSelectedItem(int itemNum) {
			m_selectedItems.Rows.Add(m_selectedItems.NewRow());
			m_selectedItems.Rows[m_selectedItems.Rows.Count -1]["itemNum"] = itemNum;
		}

		/// <summary>
		/// Casts each entryID to Guid, so a row with a null entryID would throw the cast exception
		/// here.
		/// </summary>
		public ArrayList GetLastEntriesList() {
			ArrayList entries = new ArrayList();
			foreach (DataRow row in m_lastEnties.Rows) {
				entries.Add((Guid) row["entryID"]);
			}
			return entries;
		}

		public ArrayList GetPreviousEntriesList() {
			ArrayList entries = new ArrayList();
			foreach (DataRow row in m_previousEnties.Rows) {
				entries.Add((Guid) row["entryID"]);
			}
			return entries;
		}

		/// <summary>
		/// Reads tableFID from the first DataView row and casts it to TzDataViewEnum to look up the
		/// matching TzDataView attribute instance. It then loads the whole DataSet into it through
		/// FillData. The lookup result is used without a null check.
		/// </summary>
		public static TzDataView Create(DataSet ds_in) {

			TzDataView dv = TzAttributProvider.GetAttribute((TzDataViewEnum) ((int) ds_in.Tables["DataView"].Rows[0]["tableFID"]), typeof(TzDataView)) as TzDataView;

			dv.FillData(ds_in);

			return dv;
		}

		/// <summary>
		/// Collects the backing rows of every select field into a fresh SelectField table and
		/// exports it. The criteria and order variants below work the same way for their own field
		/// kinds.
		/// </summary>
		public DataTable GetSelectFieldTable() {			
			TzDataTable dt = new TzDataTable(TzTable.SelectField);
			foreach (TzDataViewItem item in this) {
				if (item.SelectField != null) {
					dt.Rows.Add(item.SelectField.DataRow);
				}
			}
			return dt.Export();
		}

		public DataTable GetCriteriaFieldTable() {
			TzDataTable dt = new TzDataTable(TzTable.CriteriaField);
			foreach (TzDataViewItem item in this) {
				if (item.CriteriaField != null) {
					dt.Rows.Add(item.CriteriaField.DataRow);
				}
			}
			return dt.Export();
		}

		public DataTable GetOrderFieldTable() {
			TzDataTable dt = new TzDataTable(TzTable.OrderField);
			foreach (TzDataViewItem item in this) {
				if (item.OrderField != null) {
					dt.Rows.Add(item.OrderField.DataRow);
				}
			}
			return dt.Export();
		}

		public void RefreshFromTables(DataTable dtSelect, DataTable dtOrder, DataTable dtCriteria) {
			RefreshFromTables(dtSelect,dtOrder, dtCriteria, false);
		}

		/// <summary>
		/// Select settings are always applied. Order and criteria are skipped for a STATIC view
		/// unless refreshAll is true, so a static view keeps its own ordering and filter.
		/// </summary>
		public void RefreshFromTables(DataTable dtSelect, DataTable dtOrder, DataTable dtCriteria, bool refreshAll) {

			if (dtSelect != null) {
				RefreshSelectFiled(dtSelect);
			}
			if ((this.State != TzDataViewState.STATIC) || (refreshAll == true)) {
				if (dtOrder != null) {
					RefreshOrderFiled(dtOrder);
				}
				if (dtCriteria != null) {
					RefreshCriteriaFiled(dtCriteria);
				}
			}
		}

        /// <summary>
        /// Copies visibility, order and column width from rows matched by itemFID, and logs and
        /// skips unknown item numbers. It returns true if any of those three values differed before
        /// the copy. visibleOnInit changes alone don't count.
        /// </summary>
        public bool RefreshSelectFiled(DataTable dtSelect) {
            
            bool changed = false;
			TzDataViewItem item = null;
			foreach (DataRow row in dtSelect.Rows) {
                int itemNum = (int)row["itemFID"];
                if (m_itemHashTable.ContainsKey(itemNum) == false) {
                    TzTypesSettings.LogMessage(null, string.Format("DataView item ignored: {0} dataview: {1}", itemNum, this.DataViewEnum));
                    continue;
                }
				item = m_itemHashTable[itemNum];
				if (item.SelectField != null) {
					if ((item.SelectField.Visible != (bool) row["isVisible"])
						|| (item.SelectField.Order != (int) row["fieldOrder"])
						|| (item.SelectField.ColumnWidth != (int) row["columnWidth"])) {
						changed = true;
					}
					item.SelectField.Visible = (bool) row["isVisible"];    
					item.SelectField.Order = (int) row["fieldOrder"];
					item.SelectField.ColumnWidth = (int) row["columnWidth"];

                    // The visibleOnInit column is optional in incoming tables, so it is copied
                    // only when present.
                    if (row.Table.Columns.Contains("visibleOnInit"))
                    {
                        item.SelectField.VisibleOnInit = (bool)row["visibleOnInit"];
                    }

                    // Applies when the incoming table has no visibleOnInit column and the field is
                    // still flagged VisibleOnInit. The field is made visible once and the flag is
                    // cleared, so later refreshes don't repeat it. A field that was hidden counts
                    // as a change.
                    if (item.SelectField.VisibleOnInit && !row.Table.Columns.Contains("visibleOnInit") && item.SelectField.VisibleOnInit)
                    { 
                        // visbility menageded on client site !!!!!!
                        if (!item.SelectField.Visible)
                        { 
                            changed = true;
                        }                        
                        item.SelectField.Visible = true;
                        item.SelectField.VisibleOnInit = false;
                    }
				}    
			}
            return changed;
		}

        /// <summary>
        /// Compares the trimmed first, last and single values and the three flags before copying.
        /// It returns true if any of them differed, and skips unknown item numbers with a log
        /// message.
        /// </summary>
        public bool RefreshCriteriaFiled(DataTable dtCriteria) {
            bool changed = false;
			TzDataViewItem item = null;
			foreach (DataRow row in dtCriteria.Rows) {
				int itemNum = (int)row["itemFID"];
				if (m_itemHashTable.ContainsKey(itemNum) == false) {
					TzTypesSettings.LogMessage(null, string.Format("DataView item ignored: {0} dataview: {1}", itemNum, this.DataViewEnum));
					continue;
				}
				item = m_itemHashTable[itemNum];
				if (item.CriteriaField != null) {
					if ((item.CriteriaField.DataRow[(int) TzCriteriaFieldFilter.firstValue].StringTrimValue != row["firstValue"].ToString().Trim())
						|| (item.CriteriaField.DataRow[(int) TzCriteriaFieldFilter.lastValue].StringTrimValue != row["lastValue"].ToString().Trim())
						|| (item.CriteriaField.DataRow[(int) TzCriteriaFieldFilter.singleValue].StringTrimValue != row["singleValue"].ToString().Trim())
						|| (item.CriteriaField.DataRow[(int) TzCriteriaFieldFilter.isEqual].BooleanValue != (bool)row["isEqual"])
                        || (item.CriteriaField.DataRow[(int) TzCriteriaFieldFilter.isInverted].BooleanValue != (bool)row["isInverted"])
                        || (item.CriteriaField.DataRow[(int) TzCriteriaFieldFilter.isEmpty].BooleanValue != (bool)row["isEmpty"])) {
						changed = true;
					}
					
					// A blank single value means the row describes a range, so first and last are
					// copied. Otherwise only the single value is set, and the stored first and
					// last values are left as they were.
					if (row["singleValue"].ToString().Trim() == string.Empty) {
						item.CriteriaField.FirstValue = (string)row["firstValue"];
						item.CriteriaField.LastValue = (string)row["lastValue"];
					}
					else {
						item.CriteriaField.SingleValue = (string)row["singleValue"];
					}
					item.CriteriaField.IsEqual = (bool)row["IsEqual"];
					item.CriteriaField.IsInverted = (bool)row["IsInverted"];
					item.CriteriaField.IsEmpty = (bool)row["IsEmpty"];

				}    
			}
            return changed;
		}

        /// <summary>
        /// Returns true if isASC or isOrdered differed for any known item. The final CheckOrdering
        /// ensures the view ends with at most one ordered field.
        /// </summary>
        public bool RefreshOrderFiled(DataTable dtOrder) {
            bool changed = false;
			TzDataViewItem item = null;
			foreach (DataRow row in dtOrder.Rows) {
				int itemNum = (int)row["itemFID"];
				if (m_itemHashTable.ContainsKey(itemNum) == false) {
					TzTypesSettings.LogMessage(null, string.Format("DataView item ignored: {0} dataview: {1}", itemNum, this.DataViewEnum));
					continue;
				}
				item = m_itemHashTable[itemNum];
				if (item.OrderField != null) {
					if ((item.OrderField.IsASC != (bool) row["isASC"])
						|| (item.OrderField.IsOrdered != (bool) row["isOrdered"])) {
						changed = true;
					}
					// Routing an ordered row through SetOrdering clears the flags on the other
					// items. When several incoming rows are ordered, the later row replaces the
					// earlier one.
					if ((bool)row["isOrdered"] == true) {
						SetOrdering(item.ItemEnum, (bool)row["isASC"]);

					}
					else {
						item.OrderField.IsOrdered = (bool)row["isOrdered"];
						item.OrderField.IsASC = (bool)row["isASC"];
					}
				}    
			}
			CheckOrdering();
            return changed;
		}

        /// <summary>
        /// Refreshes the view row, info row, last entries and selected items from incoming tables.
        /// Only defaultID or mode differences in the info row, and differences in the view row
        /// fields below, set the returned flag. Replacing last entries and selected items never
        /// counts as a change. table must contain at least one row, because Rows[0] is read
        /// unconditionally.
        /// </summary>
        public bool RefreshDataView(
		    DataTable table
			, DataTable infoTable
			, DataTable lastEntiesTable
			, DataTable selectedItems)
		{
            bool changed = false;
			TzDataTable dataTable = new TzDataTable(TzTable.DataView);
			dataTable.Import(table);

			// The change checks are made only when both the old and the new value are non-null.
			// The copy that follows happens regardless, so a null incoming value still overwrites
			// the stored one.
			if (infoTable != null) {
				if (!m_infoTable.Rows[0].IsNull("defaultID") && !infoTable.Rows[0].IsNull("defaultID")) {
					changed = changed ||  ((Guid)m_infoTable.Rows[0]["defaultID"] != (Guid)infoTable.Rows[0]["defaultID"]);
				}
				if (!m_infoTable.Rows[0].IsNull("mode") && !infoTable.Rows[0].IsNull("mode")) {
					changed = changed || ( (int)m_infoTable.Rows[0]["mode"] !=  (int)infoTable.Rows[0]["mode"]);
				}
				m_infoTable.Rows[0]["defaultID"] = infoTable.Rows[0]["defaultID"];
				m_infoTable.Rows[0]["action"] = infoTable.Rows[0]["action"];
				m_infoTable.Rows[0]["startIndex"] = infoTable.Rows[0]["startIndex"];
				m_infoTable.Rows[0]["bufferSize"] = infoTable.Rows[0]["bufferSize"];
				// When the sender sets ignoreIncomingRowItemCount, the local rowsCount is kept and
				// the incoming one is dropped.
				if ((bool)infoTable.Rows[0]["ignoreIncomingRowItemCount"] == false) {
					m_infoTable.Rows[0]["rowsCount"] = infoTable.Rows[0]["rowsCount"];
				}
				m_infoTable.Rows[0]["mode"] = infoTable.Rows[0]["mode"];
				m_infoTable.Rows[0]["reportBodyFID"] = infoTable.Rows[0]["reportBodyFID"];
				m_infoTable.Rows[0]["withSchema"] = infoTable.Rows[0]["withSchema"];
				m_infoTable.Rows[0]["virtualModeOn"] = infoTable.Rows[0]["virtualModeOn"];
			}

			// The table is replaced wholesale: it is cleared, then every incoming row is imported.
			if (lastEntiesTable != null) {
				m_lastEnties.Clear();
				foreach (DataRow dr in lastEntiesTable.Rows) {
					m_lastEnties.ImportRow(dr);
				}
			}

			if (selectedItems != null) {
				m_selectedItems.Clear();
				foreach (DataRow dr in selectedItems.Rows) {
					m_selectedItems.ImportRow(dr);
				}
			}

			// Each field below is compared and then assigned through its property. State therefore
			// goes through its setter and may fire the STATIC hooks, and TopValue is normalised,
			// so an incoming 5 is stored as 10.
			if ((Guid)m_dataRow[(int) TzDataViewFilter.dataViewID].GuidValue != (Guid)dataTable.Rows[0][(int) TzDataViewFilter.dataViewID].GuidValue) {
                changed = true;
                this.ID = (Guid)dataTable.Rows[0][(int)TzDataViewFilter.dataViewID].GuidValue;
			}

            if ((string)m_dataRow[(int)TzDataViewFilter.name].StringTrimValue != (string)dataTable.Rows[0][(int)TzDataViewFilter.name].StringTrimValue)
            {
                changed = true;
                this.Name = (string)dataTable.Rows[0][(int)TzDataViewFilter.name].StringTrimValue;
		}

            if ((string)m_dataRow[(int)TzDataViewFilter.comment].StringTrimValue != (string)dataTable.Rows[0][(int)TzDataViewFilter.comment].StringTrimValue)
            {
                changed = true;
                this.Comment = (string)dataTable.Rows[0][(int)TzDataViewFilter.comment].StringTrimValue;
		}

            if ((int)m_dataRow[(int)TzDataViewFilter.topValue].IntValue != (int)dataTable.Rows[0][(int)TzDataViewFilter.topValue].IntValue)
            {
                changed = true;
                this.TopValue = (int)dataTable.Rows[0][(int)TzDataViewFilter.topValue].IntValue;
		}

            if ((TzDataViewState)m_dataRow[(int)TzDataViewFilter.state].IntValue != (TzDataViewState)dataTable.Rows[0][(int)TzDataViewFilter.state].IntValue)
            {
                changed = true;
                this.State = (TzDataViewState)dataTable.Rows[0][(int)TzDataViewFilter.state].IntValue;
            }
            if ((bool)m_dataRow[(int)TzDataViewFilter.useImmediate].BooleanValue != (bool)dataTable.Rows[0][(int)TzDataViewFilter.useImmediate].BooleanValue)
            {
                changed = true;
                this.UseImmediate = (bool)dataTable.Rows[0][(int)TzDataViewFilter.useImmediate].BooleanValue;
            }

            if ((bool)m_dataRow[(int)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue != (bool)dataTable.Rows[0][(int)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue)
            {
                changed = true;
                this.IsNotVirtualrequest = (bool)dataTable.Rows[0][(int)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue;
            }
            return changed;
        }

		/// <summary>
		/// Adds a copy of the info table to ds_out, replacing any table with the same name. The
		/// copy is needed because a DataTable can belong to only one DataSet.
		/// </summary>
		public void MergeInfo(DataSet ds_out) {
			if (ds_out.Tables.Contains(m_infoTable.TableName)) {
				ds_out.Tables.Remove(m_infoTable.TableName);
			}
			ds_out.Tables.Add(m_infoTable.Copy());
		}

        /// <summary>
        /// Wraps the live m_dataRow in a new DataView table and returns its export.
        /// </summary>
        public DataTable GetViewTable() {
            return new TzDataTable(TzTable.DataView) { Rows = { m_dataRow } }.Export();
        }

        /// <summary>
        /// Writes every piece of view state into ds_out, replacing tables of the same name. The
        /// views table is renamed "DataViews" so it doesn't collide with the view row's own table.
        /// FillData renames it back to "DataView" on the way in.
        /// </summary>
        public void PrepareDataSet(DataSet ds_out) {
			MergeInfo(ds_out);
			AddDSTable(ds_out, GetSelectFieldTable());
			AddDSTable(ds_out, GetCriteriaFieldTable());
			AddDSTable(ds_out, GetOrderFieldTable());
			AddDSTable(ds_out, GetViewTable());
            AddDSTable(ds_out, this.LastEntriesTable.Copy());
            AddDSTable(ds_out, this.SelectedItems.Copy());
            // The views and reports tables get fixed names here, which FillData looks up under the
            // same names.
            DataTable dtViews = this.m_viewsTable.Export();
            dtViews.TableName = "DataViews";
            AddDSTable(ds_out, dtViews);
            DataTable dtReports = this.m_reportsTable.Copy();
            dtReports.TableName = "DataViewReports";
            AddDSTable(ds_out, dtReports);
            
        }

        /// <summary>
        /// Replaces a same-named table instead of throwing on the duplicate name that
        /// DataSet.Tables.Add would reject.
        /// </summary>
        private void AddDSTable(DataSet ds, DataTable dtTable) {
            if (ds.Tables.Contains(dtTable.TableName)) {
                ds.Tables.Remove(dtTable.TableName);
            }
		    ds.Tables.Add(dtTable);
        }


		public void FillData(DataSet ds_in) {
			FillData(ds_in, false);
		}

		/// <summary>
		/// RefreshDataView runs first so that State already holds the incoming value when
		/// RefreshFromTables decides whether to skip order and criteria for STATIC. The DataViews
		/// table is optional. DataViewReports must be present, because SetReportsTable iterates its
		/// rows.
		/// </summary>
		public void FillData(DataSet ds_in, bool refreshAll) {
            RefreshDataView(
				ds_in.Tables["DataView"]
                , ds_in.Tables["DataViewInfo"]
                , ds_in.Tables["LastEntries"]
                , ds_in.Tables["SelectedItems"]);
            // Tables missing from ds_in come through as null and are skipped inside
            // RefreshFromTables.
            RefreshFromTables(ds_in.Tables["SelectField"]
                , ds_in.Tables["OrderField"]
                , ds_in.Tables["CriteriaField"]
				, refreshAll);
            // The table is renamed to "DataView" on a copy, so the DataSet's own table keeps its
            // name.
            if (ds_in.Tables.Contains("DataViews")) {
                DataTable dtTmp = ds_in.Tables["DataViews"].Copy();
                dtTmp.TableName = "DataView";
                this.SetViewsTable(dtTmp);
            }
            this.SetReportsTable(ds_in.Tables["DataViewReports"]);
		}

        #endregion

		#region selected field helpers
		/// <summary>
		/// Collects the visible select fields, sorts them with their own comparison, and renumbers
		/// them 0, 1, 2 and so on. Example: orders 3, 7 and 9 become 0, 1 and 2. Hidden fields keep
		/// their old order values.
		/// </summary>
		public ArrayList GetOrderedSelectList() {
			ArrayList list = new ArrayList();
			foreach (TzDataViewItem item in this) {
				if (item.SelectField != null && 
					item.SelectField.Visible) {
					list.Add(item.SelectField);
				}
			}
			list.Sort();
			int ord = 0;
			foreach (TzSelectFieldAttribute fld in list) {
				fld.Order = ord++;
			}
			return list;
		}

		#endregion
		#region ordering
		/// <summary>
		/// Clears the ordered flag on items until it meets enumItem already ordered, then stops. It
		/// then marks enumItem as ordered with the given direction. noOrders stays true only if no
		/// ordered field was met, or if enumItem has no order field. In that case CheckOrdering
		/// picks the fallback.
		/// </summary>
		public void SetOrdering(Enum enumItem, bool isASC) {
			bool noOrders = true;
			foreach (TzDataViewItem item in this) {
				if (item.OrderField != null) {
					// The break leaves enumItem's flag set and skips the items after it.
					if (item.ItemEnum.Equals(enumItem) && item.OrderField.IsOrdered) {
						noOrders = false;
						break;
					}
					else if (item.OrderField.IsOrdered) {
						noOrders = false;
					}
					item.OrderField.IsOrdered = false;
				}
			}
			// The indexer looks up the dictionary directly, so an enum value that is not in the
			// map throws KeyNotFoundException before the null check is reached.
			if (this[enumItem] != null && this[enumItem].OrderField != null) {
				this[enumItem].OrderField.IsOrdered = true;
				this[enumItem].OrderField.IsASC = isASC;
			}
			else {
				noOrders = true;
			}
			if (noOrders) {
				this.CheckOrdering();
			}
		}

		#endregion
        #region view things
        /// <summary>
        /// Clears the views table and then imports the given table into it.
        /// </summary>
        public void SetViewsTable(DataTable table) {
            m_viewsTable.Clear();
            m_viewsTable.Import(table);
        }

        /// <summary>
        /// Clears the reports table and imports each row of the given table. table must not be
        /// null.
        /// </summary>
        public void SetReportsTable(DataTable table) {
            m_reportsTable.Clear();
            foreach (DataRow row in table.Rows) {
                m_reportsTable.ImportRow(row);
            }
        }
        #endregion
        #region view searching helpers for ui pos searching
        /// <summary>
        /// Returns a window of at most 2 × BufferSize rows around StartIndex, kept within
        /// 0..RowsCount. Example with BufferSize 100 and RowsCount 300: StartIndex 250 gives
        /// 150..350, which is shifted to 100..300. With RowsCount 150, the result is 0..150.
        /// </summary>
        public void GetSelectIndexes(out int from, out int until) {

			// A start beyond the row count is pulled back. Example: StartIndex 500, RowsCount 300
			// and BufferSize 100 give 500 - (200 + 200) = 100, and the window is then 0..200.
			// Negative results are clamped to 0.
			if (StartIndex > RowsCount) {
				StartIndex = StartIndex - (((StartIndex - RowsCount) + (2 * BufferSize)));
				if (StartIndex < 0) {
					StartIndex = 0;
				}
			}
			from = StartIndex - BufferSize;
			until = StartIndex + BufferSize;

			// When there are fewer than two buffers of rows, the whole range is returned. While
			// RowsCount still holds its initial -1, this gives from 0 until -1.
			if (RowsCount < (BufferSize * 2)) {
				from = 0;
				until = RowsCount;
			}

			// When RowsCount is at least 2 × BufferSize, these two shifts keep the window width at
			// 2 × BufferSize, so from stays non-negative.
			if (from < 0) {
				until = until - from;
				from = 0;
			}
			if (until > RowsCount) {
				from = from - (until - RowsCount);
				until = RowsCount;
			}
		}

		/// <summary>
		/// A STATIC view keeps its items. Otherwise every item resets itself.
		/// </summary>
		public void ResetItems() {
			if (this.State == TzDataViewState.STATIC) {
				return;
			}
			foreach (TzDataViewItem item in this) {
				item.Reset();
			}
		}

		public void ResetView() {
			Name = string.Empty;
			Comment = string.Empty;
			UseImmediate = true;
		}

		/// <summary>
		/// Resets every criteria field. The default OnBeforeStaticValueChanged calls this when the
		/// view turns STATIC.
		/// </summary>
		public void ResetCriteria() {
			foreach (TzDataViewItem item in this) {
				if (item.CriteriaField != null) {
					item.CriteriaField.Reset();
				}
			}
		}
		public void ResetSelect() {
			foreach (TzDataViewItem item in this) {
				if (item.SelectField != null) {
					item.SelectField.Reset();
				}
			}
		}

		public void ResetOder() {
			foreach (TzDataViewItem item in this) {
				if (item.OrderField != null) {
					item.OrderField.Reset();
				}
			}
		}


		#endregion
		#region report things

		/// <summary>
		/// A reportBodyFID of -1 (the Init default) means no report is chosen. Otherwise the first
		/// reports row with the same reportBodyFID is imported into a new TzReportDataRow. It
		/// returns null when no row matches.
		/// </summary>
		public TzReportDataRow GetReportDataRow() {
			if (ReportBodyFID == -1) {
				return null;
			}
			foreach (DataRow row in m_reportsTable.Rows) {
				if ((int)row["reportBodyFID"] == (int)ReportBodyFID) {
					TzReportDataRow retVal = new TzReportDataRow();
					retVal.Import(row, false);
					return retVal;
				}
			}
			return null;
		}


		#endregion

        #region dataview clone stuff

        /// <summary>
        /// Returns a clone of the view row, so callers can't change this view through it.
        /// </summary>
        public TzDataRow GetDataRow()
        {
            return (TzDataRow)(DataRow.Clone());
        }

        /// <summary>
        /// Builds a fresh DataView row for a state. The name is the lower-cased enum name, so
        /// STATIC gives "static". Only STATIC rows get a TopValue, set to DefaultTopValue (100)
        /// directly without the property's normalising.
        /// </summary>
        public static TzDataRow CreateRow(TzDataViewState state)
        {
            TzDataRow dr = new TzDataRow(TzTable.DataView);

            dr[(int)TzDataViewFilter.state].Value = (int)state;
            if (state == TzDataViewState.STATIC)
            {
                dr[(int)TzDataViewFilter.topValue].Value = TzDataView.DefaultTopValue;
            }

            dr[(int)TzDataViewFilter.name].Value = state.ToString().ToLower();
            return dr;
        }

        public void SetSelectField(TzFilter flt, TzFilter frnFlt)
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null)
                {
                    item.SelectField.SetSelectFiled(flt, frnFlt);
                }
            }
        }

        /// <summary>
        /// When onlyVisble is true, only select fields whose Selectable is true are applied.
        /// Otherwise every select field is passed on through the other overload.
        /// </summary>
        public void SetSelectField(TzFilter flt, TzFilter frnFlt, bool onlyVisble)
        {
            if (!onlyVisble)
            {
                SetSelectField(flt, frnFlt);
                return;
            }
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null && (item.SelectField.Selectable == true))
                {
                    item.SelectField.SetSelectFiled(flt, frnFlt);
                }
            }
        }
        /// <summary>
        /// Stores the dates, then adds one bracketed group per entry in m_htGroups, followed by the
        /// ungrouped enabled items joined with AND.
        /// </summary>
        public virtual void SetCriteriaField(TzCriteria criteria, DateTime dateFrom, DateTime dateUntil)
        {
            BeginDate = dateFrom;
            EndDate = dateUntil;
            // Example for a group with X disabled, then Y and Z enabled: X gets OR and is added, Y
            // opens the group and gets AND, Z gets OR, and the group is closed. Every item with a
            // criteria field is passed on, enabled or not.
            foreach (ArrayList list in m_htGroups.Values) {
                bool groupBegin = false;
                foreach(TzDataViewItem item in list) {
                    if (item.CriteriaField != null) {
                        // Only the first enabled item in a group opens it. Every other item in the
                        // group gets OR.
                        if (item.CriteriaField.Enabled == true && groupBegin == false) {
                            groupBegin = true;
                            criteria.BeginGroup();
                            criteria.GroupOperator(TzSQLGroupOperator.AND);
                        }
                        else
                        {
                            criteria.GroupOperator(TzSQLGroupOperator.OR);
                        }
                        item.CriteriaField.SetCriteriaField(criteria);
                    }
                }
                // A group with no enabled criteria field is never opened, so it is not closed
                // either.
                if (groupBegin) {
                    criteria.EndGroup();
                }
            }
            // Ungrouped items (GroupID -1) are added only when enabled. An inverted item is
            // wrapped in its own AND_NOT group, and the rest get AND.
            criteria.GroupOperator(TzSQLGroupOperator.AND);
            foreach (TzDataViewItem item in this) {
                if (item.CriteriaField != null && item.CriteriaField.GroupID == -1 && (item.CriteriaField.Enabled == true)) {
                    if ((item.CriteriaField.Enabled == true) && (item.CriteriaField.IsInverted == true))
                    {
                        criteria.GroupOperator(TzSQLGroupOperator.AND_NOT);
                        criteria.BeginGroup();
                    }
                    else
                    {
                        criteria.GroupOperator(TzSQLGroupOperator.AND);
                    }
                    item.CriteriaField.SetCriteriaField(criteria);
                    if ((item.CriteriaField.Enabled == true) && (item.CriteriaField.IsInverted == true))
                    {
                        criteria.EndGroup();
                    }
                }
            }
        }
        /// <summary>
        /// Every item with an order field is passed the same TzOrder to add itself to.
        /// </summary>
        public void SetOrderField(TzOrder order)
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.OrderField != null)
                {
                    item.OrderField.AddOrder(order);
                }
            }
        }

		#region collection things

		/// <summary>
		/// Looks items up by the enum's integer value. An unknown value throws KeyNotFoundException
		/// instead of returning null.
		/// </summary>
		public TzDataViewItem this[Enum itemEnum] {
			get {
				return (TzDataViewItem) m_itemHashTable[Convert.ToInt32(itemEnum)];
			}
		}
		/// <summary>
		/// Enum values that map to an integer already present are ignored, so duplicates keep the
		/// first item. A new item whose criteria field has a GroupID other than -1 is also added to
		/// that group's list, and the list is created on first use.
		/// </summary>
		private void Add(Enum itemEnum) {
			if (!m_itemHashTable.ContainsKey(Convert.ToInt32(itemEnum))) {
				TzDataViewItem item = new TzDataViewItem(this, itemEnum);
                if (item.CriteriaField != null && (item.CriteriaField.GroupID != -1)) {
                    ArrayList group;
                    if (m_htGroups.Contains(item.CriteriaField.GroupID))
                    {
                        group = m_htGroups[item.CriteriaField.GroupID] as ArrayList;
                    }
                    else {
                        group = new ArrayList();
                        m_htGroups.Add(item.CriteriaField.GroupID, group);
                    }
                    group.Add(item);
                }
				m_itemHashTable.Add(Convert.ToInt32(itemEnum), item);
			}
		}
		/// <summary>
		/// Empties the item map only. The group lists in m_htGroups keep their items.
		/// </summary>
		private void Clear() {
			m_itemHashTable.Clear();
		}

		private int Count { get {return m_itemHashTable.Keys.Count; } }

		/// <summary>
		/// Enumerates the dictionary's values, so changing the item map during a foreach over this
		/// view throws InvalidOperationException.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return m_itemHashTable.Values.GetEnumerator();
		}
#endregion

#endregion

    }
}
