/*
 * Puts chart-of-accounts tree rows in order, so that each group's rows follow their group row in
 * the order given by their predecessor links. Sort numbers the input rows and puts groups first.
 * It then hands the rows to one CoaTreeBuilder per "type:fiscal year" key, filing each row under
 * the TreeGroup of its parent. It defers rows whose parent group is missing and places them later
 * through the manager. Build then walks the groups depth-first from root group 0, and
 * TreeGroup.Processing rebuilds each group's chain, rewriting every row's parent and predecessor
 * IDs. Repaired rows carry a nonzero Tz_ModState and raise a warning, and rows with an unresolved
 * type are appended unsorted at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using IxtaVik;

namespace JalraRex
{
	//--------------------------------------------------------------------------

	public class COATreeViewComparer : IComparer<TzDataRow>
	{

		/// <summary>
		/// Rows from the COATreeView table are ordered with every group before every non-group, and
		/// two groups keep the order of the Tz_Index that Sort assigned from their input position.
		/// Any other pair falls back to TzDataRow.CompareTo.
		/// </summary>
		public int Compare(TzDataRow x, TzDataRow y)
		{
			TzTable xTable = (TzTable)x.TableEnum;
			TzTable yTable = (TzTable)y.TableEnum;

			if (xTable == yTable && xTable == TzTable.COATreeView)
			{
				TzTreeItemType xType = (TzTreeItemType)x[TzCOATreeViewFilter.Type].IntValue;
				TzTreeItemType yType = (TzTreeItemType)y[TzCOATreeViewFilter.Type].IntValue;

				if (xType == TzTreeItemType.Group && yType == TzTreeItemType.Group)
					return (x[TzCOATreeViewFrnFilter.Tz_Index].IntValue.CompareTo(y[TzCOATreeViewFrnFilter.Tz_Index].IntValue));

				if (xType == TzTreeItemType.Group)
					return (-1);

				if (yType == TzTreeItemType.Group)
					return (1);
			}

			return (x.CompareTo(y));
		}

	}

	//--------------------------------------------------------------------------

	public class COATreeViewComparer2 : IComparer<TzDataRow>
	{
		/// <summary>
		/// Orders rows by trimmed Tz_Code using string.CompareTo, which compares
		/// culture-sensitively.
		/// </summary>
		public int Compare(TzDataRow x, TzDataRow y)
		{
			string xCode = x[TzCOATreeViewFilter.Tz_Code].StringTrimValue;
			string yCode = y[TzCOATreeViewFilter.Tz_Code].StringTrimValue;
			return (xCode.CompareTo(yCode));
		}

	}

	//--------------------------------------------------------------------------

	class CoaTreeBuilder
	{
		internal class CoaComparer : IComparer<TzDataRow>
		{
			/// <summary>
			/// Compares the untrimmed Tz_Code, and Sort uses it to order deferred rows before they
			/// are force-placed.
			/// </summary>
			public int Compare(TzDataRow x, TzDataRow y)
			{
				string xCode = x[TzCOATreeViewFilter.Tz_Code].StringValue;
				string yCode = y[TzCOATreeViewFilter.Tz_Code].StringValue;
				return (xCode.CompareTo(yCode));
			}
		}


		//--------------------------------------------------------------------------

		internal class TreeElement
		{
			/// <summary>
			/// Prev and Next form the in-memory chain that TreeGroup.Processing builds from prevID
			/// links, starting from null.
			/// </summary>
			internal readonly TzDataRow Row;
			internal TreeElement Prev;
			internal TreeElement Next;

			internal int
				ID { get { return Row.ID; } }
			internal string
				Code { get { return Row[TzCOATreeViewFilter.Tz_Code].StringTrimValue; } }
			internal string
				Name { get { return Row[TzCOATreeViewFilter.Tz_Name].StringTrimValue; } }

			/// <summary>
			/// groupID and prevID read and write the row itself, so the renumbering done in
			/// Processing ends up in the returned rows.
			/// </summary>
			internal int
				groupID
			{
				get { return Row[TzCOATreeViewFilter.MasterRecordID].IntValue; }
				set { Row[TzCOATreeViewFilter.MasterRecordID].Value = value; }
			}
			internal int
				prevID
			{
				get { return Row[TzCOATreeViewFilter.PreviousRecordID].IntValue; }
				set { Row[TzCOATreeViewFilter.PreviousRecordID].Value = value; }
			}

			internal TreeElement(TzDataRow Row)
			{
				this.Row = Row;
			}

			public override string ToString()
			{
				return ("TreeElement: " + ID.ToString() + ", Code = " + Code);
			}
		}

		//--------------------------------------------------------------------------

		internal class TreeElementComparer : IComparer
		{
			/// <summary>
			/// Casts both arguments to TreeElement and compares their trimmed codes with
			/// string.Compare.
			/// </summary>
			public int Compare(object x, object y)
			{
				TreeElement objX = (TreeElement)x;
				TreeElement objY = (TreeElement)y;

				return (string.Compare(objX.Code, objY.Code));
			}
		}

		//--------------------------------------------------------------------------

		internal class TreeGroup
		{
			internal	bool success = false;
			internal	readonly int	ID;
			List<TreeElement> m_Elements = new List<TreeElement>();
			/// <summary>
			/// Maps element ID to element so that Processing can resolve a prevID in one lookup,
			/// and Add throws on a duplicate ID.
			/// </summary>
			Dictionary<int, TreeElement> hashElements = new Dictionary<int, TreeElement>();

			internal TreeGroup(int ID)
			{
				this.ID = ID;
			}

			internal List<TreeElement> Elements { get { return this.m_Elements; } }

			/// <summary>
			/// An element claiming to be a head (prevID 0) goes to the front, so the head added
			/// last is the first one Processing sees.
			/// </summary>
			internal void AddElement(TreeElement element)
			{
				if (element.prevID == 0)
					m_Elements.Insert(0, element);
				else	
					m_Elements.Add(element);

				hashElements.Add((int)element.ID, element);
			}

			/// <summary>
			/// Returns 0 for a head, the position just after the predecessor when the predecessor
			/// is in the list, and -1 when it is not.
			/// </summary>
			internal int GetIndex(TreeElement element, ArrayList list)
			{
				int prevID = element.prevID;

				if (prevID == 0)
					return (0);

				int index = 0;
				foreach (TreeElement item in list)
				{
					if (item.ID == prevID)
						return (index + 1);

					index++;
				}

				return (-1);
			}


			/// <summary>
			/// Rebuilds the group's order from prevID links and returns true when any element had
			/// to be moved or the links had to be discarded. The first head whose groupID matches
			/// the group starts the chain. Each element with a known predecessor is appended to the
			/// end of that predecessor's chain, and every other element is collected in listNotAdd.
			/// IDs seen on each walk are tracked in idList so that a cycle throws instead of
			/// looping.
			/// </summary>
			internal bool Processing(int groupID, TzCOATreeViewManager manager) 
			{
				bool hasErrors = false;
				TreeElement	firstElement = null;
				TreeElement	lastElement = null;
				TreeElement	element = null;
				List<int>	idList = new List<int>();
				List<TreeElement> listNotAdd = new List<TreeElement>();
				// Snapshot of the incoming order, restored by the catch block when a cycle or
				// other exception occurs.
				List<TreeElement> backupElements = new List<TreeElement>(this.m_Elements);
				try
				{
					foreach (TreeElement item in this.m_Elements)
					{
						if (item.prevID == 0)
						{
							// Only one head can start the chain; a second head, or a head filed
							// under another group, is treated as unplaced and flagged 1.
							if (firstElement == null && item.groupID == groupID)
								firstElement = item;
							else	
							{
								listNotAdd.Add(item);
								if (item.Row[TzCOATreeViewFrnFilter.Tz_ModState].IntValue == 0)
									item.Row[TzCOATreeViewFrnFilter.Tz_ModState].Value = 1;
							}
						}
						else if (this.hashElements.ContainsKey(item.prevID))
						{
							// When the predecessor already has a Next, the walk goes to the end of
							// its chain and the item is appended there, then flagged as moved.
							// Example: with B.prev=A and C.prev=A, B links after A, then C walks
							// from A to B and attaches after B, giving A,B,C with C flagged.
							bool linkCorrect = false;
							TreeElement prevElement = this.hashElements[item.prevID];
							idList.Clear();
							while (prevElement.Next != null)
							{
								if (idList.Contains(prevElement.ID))
									throw new Exception("Circular link 1");

								idList.Add(prevElement.ID);

								prevElement = prevElement.Next;
								linkCorrect = true;
							}

							if (linkCorrect)
							{
								if (item.Row[TzCOATreeViewFrnFilter.Tz_ModState].IntValue == 0)
									item.Row[TzCOATreeViewFrnFilter.Tz_ModState].Value = 1;
							}

							// The tail reached was flagged 1 earlier but now has a predecessor of
							// its own, so it counts as placed: the flag is cleared and it leaves
							// listNotAdd.
							if (prevElement.Prev != null && prevElement.Row[TzCOATreeViewFrnFilter.Tz_ModState].IntValue == 1)
							{ //для вставляемого элемента
								prevElement.Row[TzCOATreeViewFrnFilter.Tz_ModState].Value = 0;
								listNotAdd.Remove(prevElement);
							}

							prevElement.Next	= item;
							item.Prev			= prevElement;
							// lastElement is the first item linked to a predecessor and stands in
							// as the start point when no valid head exists.
							if (lastElement == null)
								lastElement = item;
						}
						else
						{
							listNotAdd.Add(item);
							if (item.Row[TzCOATreeViewFrnFilter.Tz_ModState].IntValue == 0)
								item.Row[TzCOATreeViewFrnFilter.Tz_ModState].Value = 1;
						}
					}

					if (firstElement == null)
						firstElement = lastElement;

					this.m_Elements.Clear();
					if (firstElement != null)
					{
						element = firstElement;
						idList.Clear();
						// Walks backwards first, so the list starts at the true beginning of the
						// chain even when the start point came from lastElement.
						while (element.Prev != null)
						{
							if (idList.Contains(element.ID))
								throw new Exception("Circular link 2");

							idList.Add(element.ID);
							element = element.Prev;
						}

						idList.Clear();
						while (element != null)
						{
							if (idList.Contains(element.ID))
								throw new Exception("Circular link 3");

							idList.Add(element.ID);
							this.m_Elements.Add(element);
							element = element.Next;
						}
					}

					// Unplaced elements are inserted at the front in listNotAdd order, each
					// followed by the chain hanging off its Next; the shared index keeps these
					// blocks in sequence.
					if (listNotAdd.Count > 0)
					{
						int index = 0;
						foreach(TreeElement item in listNotAdd)
						{
							if (!this.m_Elements.Contains(item))
							{
								element = item;
								idList.Clear();
								while( element != null )
								{
									if (idList.Contains(element.ID))
										throw new Exception("Circular link 4");

									idList.Add(element.ID);
									this.m_Elements.Insert(index++, element);
									element = element.Next;
								}
							}
						}
					}

					// Flags a warning for every element with a nonzero mod state, then rewrites
					// the links so that each row's predecessor is the row before it and the first
					// row gets 0.
					for (int i = 0; i < this.m_Elements.Count; i++)
					{
						element = this.m_Elements[i];
						if (element.Row[TzCOATreeViewFrnFilter.Tz_ModState].IntValue != 0)
						{
							hasErrors = true;
							if (manager != null)
								manager.AddError(new TzWarningItem(TzCommandError.SLIB_COATREEVIEW_RECORD_CHANGED, element.Row));
						}

						element.groupID = groupID;
						element.prevID	= (i == 0) ? 0 : this.m_Elements[i - 1].ID;
					}
				}
				catch (Exception)
				{
					hasErrors = true;
					this.m_Elements.Clear();
					this.m_Elements.AddRange(backupElements);
					int prevID = 0;
					foreach (TreeElement item in backupElements)
					{
						item.prevID = prevID;
						item.groupID = groupID;
						prevID = item.ID;
						if (manager != null)
							manager.AddError(new TzWarningItem(TzCommandError.SLIB_COATREEVIEW_RECORD_CHANGED, item.Row));
					}
				}

				return (hasErrors);
			}

			public override string ToString()
			{
				return ("TreeGroup: ID=" + ID.ToString());
			}

		}

		//--------------------------------------------------------------------------

		internal	CoaTreeBuilder()
		{
		}

		/// <summary>
		/// m_Groups is keyed by group row ID, with 0 as the root group. Build and Process consume
		/// it by removing each group as they handle it.
		/// </summary>
		List<TreeElement>	m_Elements = new List<TreeElement>();
		Dictionary<int, TreeGroup>	m_Groups = new Dictionary<int, TreeGroup>();

		/// <summary>
		/// dictRows holds this builder's rows with positive IDs, and Sort uses it to drop duplicate
		/// IDs and to find parent rows.
		/// </summary>
		internal	Dictionary<int, TzDataRow>	dictRows = new Dictionary<int, TzDataRow>();
		internal	Dictionary<int, TreeElement> dictElements = new Dictionary<int, TreeElement>();
		/// <summary>
		/// Maps a displaced row's ID to the ID of the force-placed row that took its position;
		/// Build turns each entry into that row's new prevID.
		/// </summary>
		internal	Dictionary<int, int>		 replaceParents = new Dictionary<int, int>();

		internal	List<TreeElement>	Elements { get { return m_Elements; } }

		/// <summary>
		/// Wraps each DataRow in a TzDataRow and delegates to the TzDataTable overload.
		/// </summary>
		internal	static TzDataTable	Sort(DataTable dt, TzCOATreeViewManager manager, out bool isExistErrors)
		{
			TzDataTable newDT = new TzDataTable(TzTable.COATreeView);
			foreach (DataRow row in dt.Rows)
			{
				newDT.Rows.Add(new TzDataRow(row));
			}

			return (Sort(newDT, manager, out isExistErrors));
		}

		internal	static TzDataTable	Sort(TzDataTable dt, TzCOATreeViewManager manager, out bool isExistErrors)
		{
			// Records each row's input position so that COATreeViewComparer can keep groups in
			// input order.
			int	Tz_Index = 0;
			foreach (TzDataRow kv in dt.Rows)
				kv[TzCOATreeViewFrnFilter.Tz_Index].Value = Tz_Index++;

			dt.Rows.Sort(new COATreeViewComparer());

			isExistErrors = false;
			TzDataTable newDT = new TzDataTable(TzTable.COATreeView);
			CoaTreeBuilder	currentCOATreeBuilder = null;
			Dictionary<string, CoaTreeBuilder>	dictCOATreeBuilders = new Dictionary<string, CoaTreeBuilder>();
			List<CoaTreeBuilder>				listCOATreeBuilders = new List<CoaTreeBuilder>();
			Dictionary<int, TzDataRow>			dictFirstAcc = new Dictionary<int,TzDataRow>();

			// First pass: clears every mod state, and for each row with no tree type (-1) records
			// its parent and predecessor IDs as keys in dictFirstAcc, so a type can be borrowed
			// from them later.
			foreach (TzDataRow row in dt.Rows)
			{
				row[TzCOATreeViewFrnFilter.Tz_ModState].Value = 0;					//clear modState

				if (row[TzCOATreeViewFilter.COATreeViewType].IntValue == -1)
				{
					int groupID		= row[TzCOATreeViewFilter.MasterRecordID].IntValue;
					int perv		= row[TzCOATreeViewFilter.PreviousRecordID].IntValue;
					if (groupID != 0 && !dictFirstAcc.ContainsKey(groupID))
						dictFirstAcc.Add(groupID, null);
					if (perv != 0 && !dictFirstAcc.ContainsKey(perv))
						dictFirstAcc.Add(perv, null);

					if (manager != null)
						manager.AddError(new TzWarningItem(TzCommandError.SLIB_COATREEVIEW_ACCOUNT_WITHOUT_FIELDS, row));
				}
			}

			// Second pass: fills in dictFirstAcc with the actual rows and picks or creates the
			// builder for the row's key. Example: type 2, fiscal year 15 gives key "2:15". The
			// index advances by hand because a duplicate positive ID is removed in place instead
			// of being skipped.
			for (int index = 0; index < dt.Rows.Count; )
			{
				TzDataRow row = dt.Rows[index];

				int	ID				= row.ID;
				int type			= row[TzCOATreeViewFilter.COATreeViewType].IntValue;
				int	fiscalYearID	= row[TzCOATreeViewFilter.FiscalYear].IntValue;

				if (dictFirstAcc.Count > 0)
				{
					if (dictFirstAcc.ContainsKey(ID))
						dictFirstAcc[ID] = row;
				}

				// Typeless rows get no builder here, and are only routed to one after a type is
				// inferred in the next pass.
				if (type == -1)
				{
					index++;
					continue;
				}

				string key = string.Format("{0}:{1}", type, fiscalYearID);

				if (dictCOATreeBuilders.ContainsKey(key))
				{
					currentCOATreeBuilder = dictCOATreeBuilders[key];
				}
				else
				{
					currentCOATreeBuilder = new CoaTreeBuilder();
					// Each new builder starts with root group 0, so rows with MasterRecordID 0
					// always have a group.
					currentCOATreeBuilder.CreateGroup(0);
					dictCOATreeBuilders.Add(key, currentCOATreeBuilder);
					listCOATreeBuilders.Add(currentCOATreeBuilder);
				}

				if (ID > 0)
				{
					if (currentCOATreeBuilder.dictRows.ContainsKey(ID))
					{
						dt.Rows.RemoveAt(index);
						continue;
					}

					currentCOATreeBuilder.dictRows.Add(ID, row);
				}
        
				if (row[TzCOATreeViewFilter.Type].IntValue == TzRowType.Group)
					currentCOATreeBuilder.CreateGroup(row.ID);
        
				index++;
			}

			List<TzDataRow> groupParent = new List<TzDataRow>();
			List<TzDataRow> staffItems = new List<TzDataRow>();

			// Third pass: files each row into its builder; self-references are set to -1, so a row
			// can never be its own parent or predecessor.
			foreach (TzDataRow row in dt.Rows)
			{
				int ID				= row.ID;
				int groupID			= row[TzCOATreeViewFilter.MasterRecordID].IntValue;
				int prevID			= row[TzCOATreeViewFilter.PreviousRecordID].IntValue;
				int type			= row[TzCOATreeViewFilter.COATreeViewType].IntValue;
				int fiscalYearID	= row[TzCOATreeViewFilter.FiscalYear].IntValue;
    
				if (prevID == ID)
					row[TzCOATreeViewFilter.PreviousRecordID].Value = prevID = -1;

				if (groupID == ID)
					row[TzCOATreeViewFilter.MasterRecordID].Value = groupID = -1;
				
				// The type comes from the parent row first and the predecessor row second; a row
				// still at -1 goes to staffItems and is appended unsorted at the end.
				if (type == -1)
				{
					if (dictFirstAcc.ContainsKey(groupID) && dictFirstAcc[groupID] != null)
					{
						type = dictFirstAcc[groupID][TzCOATreeViewFilter.COATreeViewType].IntValue;
						row[TzCOATreeViewFilter.COATreeViewType].Value = type;
					}
					else if (dictFirstAcc.ContainsKey(prevID) && dictFirstAcc[prevID] != null)
					{
						type = dictFirstAcc[prevID][TzCOATreeViewFilter.COATreeViewType].IntValue;
						row[TzCOATreeViewFilter.COATreeViewType].Value = type;
					}

					if (type == -1)
					{
						if (manager != null)
							manager.AddError(new TzWarningItem(TzCommandError.SLIB_COATREEVIEW_WRONG_TYPE_ACCOUNTS, row));

						staffItems.Add(row);
						continue;
					}

					if (manager != null)
						manager.AddError(new TzWarningItem(TzCommandError.SLIB_COATREEVIEW_ACCOUNT_TYPE_CHANGED, row));
				}

				string key = string.Format("{0}:{1}", type, fiscalYearID);
				currentCOATreeBuilder = dictCOATreeBuilders[key];

				// When the parent is known to this builder but is an account, it is converted into
				// a group. Tz_Code takes the account number and Tz_AccountNumber takes the name,
				// and the change is written to the database when a manager is given. A failed
				// update throws.
				if (!currentCOATreeBuilder.GroupExist(groupID))
				{
					if (currentCOATreeBuilder.dictRows.ContainsKey(groupID))
					{
						TzDataRow parent = currentCOATreeBuilder.dictRows[groupID];
						if (parent[TzCOATreeViewFilter.Type].IntValue == TzRowType.Account)
						{
							parent[TzCOATreeViewFilter.Type].Value = TzRowType.Group;
							parent[TzCOATreeViewFilter.Tz_Code].Value = parent[TzCOATreeViewFilter.Tz_AccountNumber].Value;
							parent[TzCOATreeViewFilter.Tz_AccountNumber].Value = parent[TzCOATreeViewFilter.Tz_Name].Value;
							if (manager != null)
							{
								TzDBManager	dbm = manager.dbm;
								dbm.DataRow = parent;
								dbm.UpdFlt = dbm.UpdFlt.Empty
									| TzCOATreeViewFilter.Type
									| TzCOATreeViewFilter.Tz_Code
									| TzCOATreeViewFilter.Tz_AccountNumber;
								dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.Equal, groupID);
								TzCommandError commandErrors = dbm.dbUpdate();
								if (commandErrors != TzCommandError.NoError)
									throw new Exception(TzLocalization.GetEnumText(commandErrors));
							}

							currentCOATreeBuilder.CreateGroup(groupID);
						}
					}
				}

				// Rows whose parent group does not exist yet are deferred, so that every group row
				// has been seen before they are placed.
				if (!currentCOATreeBuilder.AddElement(row, manager, false))
					groupParent.Add(row);
			}

			// Deferred rows are force-placed in code order, which makes the positions the manager
			// assigns follow that order.
			if (groupParent.Count > 0)
			{
				groupParent.Sort(new CoaComparer());
				foreach (TzDataRow row in groupParent)
				{
					int fiscalYearID	= row[TzCOATreeViewFilter.FiscalYear].IntValue;
					int type			= row[TzCOATreeViewFilter.COATreeViewType].IntValue;
					string key = string.Format("{0}:{1}", type, fiscalYearID);
					currentCOATreeBuilder = dictCOATreeBuilders[key];
					if (manager != null)
						manager.AddError(new TzWarningItem(TzCommandError.SLIB_COATREEVIEW_RECORD_CHANGED, row));

					currentCOATreeBuilder.AddElement(row, manager, true);
				}
			}

			// Builders are built in creation order, and each one's depth-first element order is
			// appended to the output.
			foreach (CoaTreeBuilder builder in listCOATreeBuilders)
			{
				if (builder.Build(manager))
					isExistErrors = true;

				foreach (TreeElement element in builder.Elements)
				{
					newDT.Rows.Add(element.Row);
				}
			}

			if (staffItems.Count > 0)
			{
				newDT.Rows.AddRows(staffItems);
			}

			return (newDT);
		}

		/// <summary>
		/// Idempotent: returns the existing group for an ID already registered.
		/// </summary>
		private TreeGroup CreateGroup(int groupID)
		{
			if (GroupExist(groupID))
				return (m_Groups[groupID]);

			TreeGroup group = new TreeGroup(groupID);
			m_Groups.Add(groupID, group);
			return (group);
		}

		private bool GroupExist(int groupID)
		{
			return (m_Groups.ContainsKey(groupID));
		}

		/// <summary>
		/// Returns false without side effects when the row's group is missing and force is off.
		/// When forced, the manager supplies the new parent and predecessor, and the row is marked
		/// with mod state 2. Example: if X and then Y both displace row P, X maps P to X; Y then
		/// takes X as its predecessor and P maps to Y, so Build makes P follow Y, giving X,Y,P.
		/// </summary>
		private	bool AddElement(TzDataRow row, TzCOATreeViewManager manager, bool force)
		{
			TreeElement element = new TreeElement(row);
			int groupIDNew = 0;
			int prevIDNew = element.prevID;
			int prevIDOld = -1;
			if (GroupExist(element.groupID))
			{
				groupIDNew = element.groupID;
			}
			else
			{
				if (!force)
					return (false);

				if (manager != null)
				{
					TzCommandError commandErrors = manager.GetPosition(row, ref prevIDNew, ref groupIDNew, ref prevIDOld);
					if (commandErrors != TzCommandError.NoError)
						throw new Exception(TzLocalization.GetEnumText(commandErrors));

					element.groupID = groupIDNew;
					element.prevID	= prevIDNew;

					if (prevIDOld != -1)
					{
						if (replaceParents.ContainsKey(prevIDOld))
						{
							int intVal = replaceParents[prevIDOld];
							replaceParents[prevIDOld] = element.ID;
							element.prevID = intVal;
						}
						else
							replaceParents.Add(prevIDOld, element.ID);
					}
				}

				row[TzCOATreeViewFrnFilter.Tz_ModState].Value = 2;
			}

			TreeGroup group = CreateGroup(groupIDNew);
			group.AddElement(element);
			dictElements.Add(element.ID, element);
			return (true);
		}

		/// <summary>
		/// Applies the replaceParents links first, so that Processing sees the final predecessors.
		/// It then processes root group 0 first and afterwards any groups never reached from it.
		/// </summary>
		private bool Build(TzCOATreeViewManager manager)
		{
			foreach (int key in replaceParents.Keys)
			{
				if (dictElements.ContainsKey(key))
					dictElements[key].prevID = replaceParents[key];
			}

			bool hasErrors = false;
			m_Elements.Clear();

			if (m_Groups.Count > 0)
            {
				if (m_Groups.ContainsKey(0))
				{
					if (Process(0, manager))
						hasErrors = true;
				}
            }

			while (m_Groups.Count > 0)
            {
				// Only the first key is taken and the loop then breaks, because Process removes
				// keys from m_Groups during the loop; the while loop re-enumerates until the
				// dictionary is empty.
				foreach (int key in m_Groups.Keys)
				{
					if (Process(key, manager))
						hasErrors = true;

					break;
				}
            }

			return (hasErrors);
		}

		/// <summary>
		/// Removes the group before processing it, so each group is emitted at most once.
		/// Depth-first: whenever an element is itself a group, that group's rows are emitted right
		/// after it.
		/// </summary>
		private bool Process(int key, TzCOATreeViewManager manager)
		{
			bool hasErrors = false;
			TreeGroup group = m_Groups[key];
			m_Groups.Remove(key);
			hasErrors = group.Processing(key, manager);
			foreach (TreeElement item in group.Elements)
			{
				m_Elements.Add(item);
				if (m_Groups.ContainsKey(item.ID))
				{
					if (Process(item.ID, manager))
						hasErrors = true;
				}
			}

			return (hasErrors);
		}
	}
}
