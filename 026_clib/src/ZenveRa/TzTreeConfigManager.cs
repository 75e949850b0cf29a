/*
 * Keeps a set of serialized configuration trees in step with a WinForms tree of reports and
 * filters: one tree per report group, plus one that records the order of the groups. The
 * constructor deserializes each string of the TzReportTreeConfig into its TzConfigTreeView. Load
 * rebuilds the visible tree from those configurations and the supplied report and filter lists,
 * and appends anything the configuration does not mention. While the user edits the tree,
 * SaveNode, DeleteNode and DragAndDrop mirror each change into the configuration arrays, using
 * dictionaries that map each TreeNode to its config node and to the array holding it. Save copies
 * the expansion state back and serializes the trees into the config strings; Load must run first,
 * because the other methods rely on the maps and the tree it sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;

using IxtaVik;

namespace ZenveRa
{
	/// <summary>
	/// Use the TzTreeConfigManager class to handle report tree configurations.
	/// </summary>
	public class TzTreeConfigManager
	{
		/// <summary>
		/// tree_Groups holds one folder config node per report group and keeps the order of the
		/// group nodes in the all-groups view; the other nine trees each hold the layout inside one
		/// group.
		/// </summary>
		private IxtaVik.TzConfigTreeView tree_Groups = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_MasterData = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_Client = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_GL = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_Debtor = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_Creditor = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_Party = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_COA = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_Budget = new IxtaVik.TzConfigTreeView();
		private IxtaVik.TzConfigTreeView tree_Document = new IxtaVik.TzConfigTreeView();
		/// <summary>
		/// The control being filled; Load sets it and Done clears it, and GetGroupNode and AddNode
		/// read its image indices and root node collection.
		/// </summary>
		private TzReportTreeControlBase reportTree = null;

		/// <summary>
		/// Holds the top-level node created for each group in the all-groups view; Load resets it
		/// and GetGroupNode fills it.
		/// </summary>
		private Dictionary<IxtaVik.TzReportGroup, TreeNode> ht_ReportGroup_Nodes = new Dictionary<IxtaVik.TzReportGroup, TreeNode>(); 
		/// <summary>
		/// Filled once in the constructor; its keys decide which groups Load walks in the
		/// all-groups view, and tree_Groups is not among them.
		/// </summary>
		private Dictionary<IxtaVik.TzReportGroup, IxtaVik.TzConfigTreeView> ht_ReportGroup_ConfigTree = new Dictionary<IxtaVik.TzReportGroup, IxtaVik.TzConfigTreeView>();
		/// <summary>
		/// Links each shown node to its config node; together with ht_node_ParentConfigArray, which
		/// links the node to the array holding that config node, this lets a move or delete remove
		/// the config node from the right place.
		/// </summary>
		private Dictionary<TreeNode, IxtaVik.TzConfigTreeNode> ht_node_ConfigNode = new Dictionary<TreeNode, IxtaVik.TzConfigTreeNode>();
		private Dictionary<TreeNode, IxtaVik.TzConfigArray> ht_node_ParentConfigArray = new Dictionary<TreeNode, IxtaVik.TzConfigArray>();
		/// <summary>
		/// Reports still to be placed live here and move to list_ParsedReports once placed, so
		/// whatever remains after the configuration is parsed gets appended; list_AllReports is the
		/// wider set used to tell hidden reports from vanished ones.
		/// </summary>
		private Dictionary<Guid, IxtaVik.TzReportInfo> list_Reports = new Dictionary<Guid, IxtaVik.TzReportInfo>();
		private Dictionary<Guid, IxtaVik.TzReportInfo> list_AllReports = new Dictionary<Guid, IxtaVik.TzReportInfo>();
		private Dictionary<Guid, IxtaVik.TzReportInfo> list_ParsedReports = new Dictionary<Guid, IxtaVik.TzReportInfo>();
		/// <summary>
		/// Filters use the same pending-to-parsed split, keyed by filter ID.
		/// </summary>
		private Dictionary<int, IxtaVik.TzDataRow> list_Filters = new Dictionary<int, IxtaVik.TzDataRow>();
		private Dictionary<int, IxtaVik.TzDataRow> list_ParsedFilters = new Dictionary<int, IxtaVik.TzDataRow>();
		/// <summary>
		/// VATFReport entries are nested under this node, which is either the VATF2Report node or a
		/// folder that Load creates.
		/// </summary>
		private TreeNode nodeVAT = null;
		/// <summary>
		/// Holds the group Load was called with; it stays None until Load runs, and in that state
		/// Save does nothing.
		/// </summary>
		private IxtaVik.TzReportGroup reportGroup = IxtaVik.TzReportGroup.None;

		public IxtaVik.TzReportTreeConfig reportTreeConfig = null;
		/// <summary>
		/// Groups in this list are left out of the all-groups view, and Save leaves their config
		/// strings untouched; Save empties the list afterwards.
		/// </summary>
		public List<IxtaVik.TzReportGroup> list_groupToHide = new List<IxtaVik.TzReportGroup>();

		/// <summary>
		/// Builds a TzTreeConfigManager object from a given TzReportTreeConfig object.
		/// </summary>
		public TzTreeConfigManager(IxtaVik.TzReportTreeConfig reportTreeConfig)
		{
			// The config object is kept so that SaveGroup can write the serialized strings back
			// into its fields.
			this.reportTreeConfig = reportTreeConfig;

			IxtaVik.TzConfigManager.Deserialize(tree_Groups, this.reportTreeConfig.str_Groups);
			IxtaVik.TzConfigManager.Deserialize(tree_MasterData, this.reportTreeConfig.str_MasterData);
			IxtaVik.TzConfigManager.Deserialize(tree_Client, this.reportTreeConfig.str_Client);
			IxtaVik.TzConfigManager.Deserialize(tree_GL, this.reportTreeConfig.str_GL);
			IxtaVik.TzConfigManager.Deserialize(tree_Debtor, this.reportTreeConfig.str_Debtor);
			IxtaVik.TzConfigManager.Deserialize(tree_Creditor, this.reportTreeConfig.str_Creditor);
			IxtaVik.TzConfigManager.Deserialize(tree_Party, this.reportTreeConfig.str_Party);
			IxtaVik.TzConfigManager.Deserialize(tree_Budget, this.reportTreeConfig.str_Budget);
			IxtaVik.TzConfigManager.Deserialize(tree_COA, this.reportTreeConfig.str_COA);
			IxtaVik.TzConfigManager.Deserialize(tree_Document, this.reportTreeConfig.str_Document);

			// Every group tree except tree_Groups is registered here; Dictionary.Add throws on a
			// duplicate key, so each group can appear only once.
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.Client, tree_Client);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.GL, tree_GL);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.Debtor, tree_Debtor);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.Creditor, tree_Creditor);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.Party, tree_Party);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.MasterData, tree_MasterData);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.Budget, tree_Budget);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.COA, tree_COA);

			ht_ReportGroup_ConfigTree.Add(TzReportGroup.Document, tree_Document);
		}

		/// <summary>
		/// Returns the node that will hold the VAT reports.
		/// </summary>
		public TreeNode GetVATNode()
		{
			// This is null until AddNode or Load meets a VATF2Report or creates the VAT folder;
			// Load resets it.
			return nodeVAT;
		}

		/// <summary> 
		/// Returns the group node of the given report group, or null if the group is not shown.
		/// </summary>
		public TreeNode GetGroupNode(IxtaVik.TzReportGroup reportGroup)
		{
			// Group nodes exist only in the all-groups view: for None, for a hidden group, or when
			// Load was called for a single group, the method returns null, so callers must check
			// the result.
			if (reportGroup == IxtaVik.TzReportGroup.None || (int)this.reportGroup != (int)IxtaVik.TzReportGroup._GroupAll || 
				list_groupToHide.Contains(reportGroup))
			{
				return null;
			}

			TreeNode node = null;
			// The tree node is created once per group per Load; later calls reuse it rather than
			// adding a second root node.
			if (!ht_ReportGroup_Nodes.ContainsKey(reportGroup))
			{
				node = new TreeNode();
				node.Text = IxtaVik.TzLocalization.GetEnumText(reportGroup, false);
				node.Tag = reportGroup;
				node.ImageIndex = node.SelectedImageIndex = reportTree.ImageIndexFolderGroup;
				ht_ReportGroup_Nodes.Add(reportGroup, node);
				reportTree.Nodes.Add(node);
			}

			TzConfigTreeNode configNode = null;
			// Finds the group's entry in tree_Groups by the Guid attribute of the enum value and
			// forces its type to Folder.
			Guid groupId = IxtaVik.TzAttributProvider.GetGuidValue(reportGroup);
			foreach (TzConfigTreeNode obbenixCTN in tree_Groups.Nodes)
			{
				if (obbenixCTN.TagID == groupId)
				{
					configNode = obbenixCTN;
					if (configNode.ItemType == TzConfigNodeType.Folder)
						break;
					configNode.ItemType = TzConfigNodeType.Folder;
					break;
				}
			}
			// A group missing from the stored order is appended, so its place in tree_Groups
			// follows the order in which groups are first requested.
			if (configNode == null)
			{
				configNode = new TzConfigTreeNode("", IxtaVik.TzAttributProvider.GetGuidValue(reportGroup), TzConfigNodeType.Folder, false);
				tree_Groups.Nodes.Add(configNode);
			}

			// Pointing the group folder's children at the group's own config array means changes
			// made through ht_node_ConfigNode[groupNode].Nodes land directly in that group's tree.
			// The indexer throws KeyNotFoundException for a group not registered in the
			// constructor.
			TzConfigTreeView tv = ht_ReportGroup_ConfigTree[reportGroup];
			configNode.Nodes = tv.Nodes;

			node = ht_ReportGroup_Nodes[reportGroup];
			// This check avoids a duplicate-key exception when the same group node is requested
			// again during one Load.
			if (!ht_node_ConfigNode.ContainsKey(node))
			{
				ht_node_ConfigNode.Add(node, configNode);
			}

			return node;
		}

		/// <summary>
		/// Adds the given TzConfigTreeNode in the parentCollection and builds the hashtables accordingly.
		/// </summary>
		private bool AddNode(TreeNodeCollection parentCollection, TzConfigTreeNode configNode, TzConfigArray parentArray)
		{
			// Builds the tree node for one config node and recurses into its children; returning
			// false tells the caller to drop this config node from its parent array. A folder
			// always returns true. A pending report is shown and returns true. A report that is in
			// list_AllReports but not pending gets no node and still returns true. A report found
			// in neither list returns false, unless it is an unresolved named entry whose name
			// matches a report in list_AllReports.
			TreeNode node = null;

			// This flag marks VATFReport entries, which are shown under nodeVAT but are not
			// entered in the maps, so later edits and Save do not reach them through
			// ht_node_ConfigNode.
			bool isVATNode = false;

			if (configNode.ItemType == TzConfigNodeType.Folder)
			{
				node = new TreeNode(configNode.Name);
				node.ImageIndex = node.SelectedImageIndex = reportTree.ImageIndexFolder;
				parentCollection.Add(node);
			}
			else if (configNode.ItemType == TzConfigNodeType.Report)
			{
				Guid reportID = configNode.TagID;
				// An entry with an empty id but a name is matched by trimmed name against the
				// pending reports. On a hit the id is stored and the name cleared, so the next
				// serialization records the id; if names repeat, the first match wins.
				if (reportID == Guid.Empty && configNode.Name != string.Empty) // undef Report
				{
					// search for the named report
					foreach (Guid reportGuid in this.list_Reports.Keys)
					{
						if (this.list_Reports[reportGuid]["name"].StringTrimValue == configNode.Name)
						{
							reportID = reportGuid;
							configNode.TagID = reportID;
							configNode.Name = string.Empty;
							break;
						}
					}
				}

				if (list_Reports.ContainsKey(reportID))
				{
					IxtaVik.TzReportInfo reportInfo = list_Reports[reportID];
					TzReportType reportType = (TzReportType)reportInfo["reportType"].IntValue;

					node = new TreeNode(reportInfo["name"].StringTrimValue);
					node.Tag = reportInfo;
					// A VATF2Report becomes the VAT parent, and any later VATFReport is redirected
					// into its children instead of the configured parent. If no VATF2Report has
					// been seen yet, the VATFReport stays in the configured collection.
					if (reportType == TzReportType.VATF2Report)
					{
						nodeVAT = node;
					}
					else if (reportType == TzReportType.VATFReport)
					{
						isVATNode = true;
						if (nodeVAT != null)
							parentCollection = nodeVAT.Nodes;
					}

					node.ImageIndex = (reportInfo["isWithoutFrames"].BooleanValue ? reportTree.ImageIndexReport : reportTree.ImageIndexReportFrames);
					node.SelectedImageIndex = (reportInfo["isWithoutFrames"].BooleanValue ? reportTree.ImageIndexReport : reportTree.ImageIndexReportFrames);
					parentCollection.Add(node);

					// Moving the report from pending to parsed stops Load from appending it again;
					// a second config entry with the same id then finds nothing pending and is
					// kept without a node.
					list_ParsedReports.Add(reportID, reportInfo);
					list_Reports.Remove(reportID);
				}
				else if (!list_AllReports.ContainsKey(reportID))
				{
					bool isHhiddenReport = false;
					// hidden report
					if (reportID == Guid.Empty && configNode.Name != string.Empty)
					{
						foreach (Guid reportGuid in this.list_AllReports.Keys)
						{
							if (this.list_AllReports[reportGuid]["name"].StringTrimValue == configNode.Name)
							{
								isHhiddenReport = true;
								break;
							}
						}
					}
					return isHhiddenReport;
				}
			}
			else if (configNode.ItemType == TzConfigNodeType.Filter)
			{
				int filterID = configNode.FilterID;
				if (list_Filters.ContainsKey(filterID))
				{
					IxtaVik.TzDataRow filterDR = list_Filters[filterID];

					node = new TreeNode(filterDR[TzReportFilterFilter.Name].StringTrimValue);
					node.Tag = filterDR;
					node.ImageIndex = node.SelectedImageIndex = 4;
					parentCollection.Add(node);

					// A filter entry whose ID is not pending returns true, so filter entries stay
					// in the configuration even when they are not shown.
					list_ParsedFilters.Add(filterID, filterDR);
					list_Filters.Remove(filterID);
				}
				else
				{
					return true;
				}
			}
			else // undef node
			{
				// Any other node type stops the whole load with an exception.
				throw new Exception("Internal error : reportNode of type NONE");
			}

			if (node == null)
			{
				return true;
			}

			if (!isVATNode)
			{
				ht_node_ConfigNode.Add(node, configNode);
				ht_node_ParentConfigArray.Add(node, parentArray);
			}

			// recursiv
			List<TzConfigTreeNode> nodeToBeDeleted = new List<TzConfigTreeNode>();
			foreach (TzConfigTreeNode childConfigNode in configNode.Nodes)
			{
				if (!AddNode(node.Nodes, childConfigNode, configNode.Nodes)) { 
					nodeToBeDeleted.Add(childConfigNode);
				}
			}
			foreach (TzConfigTreeNode childConfigNode in nodeToBeDeleted)
			{
				configNode.Nodes.Remove(childConfigNode);
			}

			// The expansion state comes from the stored configuration; Save writes it back from
			// IsExpanded.
			if (configNode.Expanded)
			{
				node.Expand();
			}

			return true;
		}
		

		/// <summary>
		/// Parses the main node collection for groups which have to be switched.
		/// </summary>
		private void ParseForChangedGroup(System.Collections.Generic.Dictionary<System.Windows.Forms.TreeNode, System.Windows.Forms.TreeNode> ht_nodesChangedGroup, TzConfigTreeNode configNode)
		{
			// Walks a config subtree and records, for each shown report whose type belongs to a
			// group other than the one it sits in, the group node it should move to. The visible
			// node is found by a linear search over the values of ht_node_ConfigNode.
			if (configNode.ItemType == TzConfigNodeType.Report && list_ParsedReports.ContainsKey(configNode.TagID))
			{
				TreeNode node = null;
				foreach (TreeNode n in ht_node_ConfigNode.Keys)
				{
					if (ht_node_ConfigNode[n] == configNode)
					{
						node = n;
						break;
					}
				}
				if (node != null)
				{
					TzReportGroup newReportGroup = TzReportUtils.GetReportGroup((IxtaVik.TzReportType)list_ParsedReports[configNode.TagID]["reportType"].IntValue);
					// In a single-group view the current group is compared. In the all-groups view
					// the group is read from the Tag of the root ancestor, which is the group
					// node. GetGroupNode returns null in a single-group view, so no move is
					// recorded there.
					TzReportGroup groupToSearch = this.reportGroup;
					if (this.reportGroup == TzReportGroup._GroupAll)
					{
						TreeNode rootNode = node;
						while(rootNode.Parent != null)
						{
							rootNode = rootNode.Parent;
						}
						groupToSearch = (TzReportGroup)rootNode.Tag;
					}

					if (newReportGroup != groupToSearch)
					{
						TreeNode newParent = this.GetGroupNode(newReportGroup);
						if (newParent != null)
							ht_nodesChangedGroup.Add(node, newParent);
					}
				}
			}

			// The recursion also covers folder contents and the filter children of reports.
			foreach (TzConfigTreeNode child in configNode.Nodes)
			{
				this.ParseForChangedGroup(ht_nodesChangedGroup, child);
			}
		}

		/// <summary>
		/// Adds the nodes in the main node collection of the tree with the given report group.
		/// </summary>
		private void ParseGroup(bool isObbenixReportSystem, IxtaVik.TzReportGroup reportGroup)
		{
			// Builds the part of the tree that comes from one group's configuration; when the flag
			// is true, nodes go under the group node, otherwise they go at the tree root.
			TzConfigTreeView groupTree = this.ht_ReportGroup_ConfigTree[reportGroup];
			if (isObbenixReportSystem && !this.ht_ReportGroup_Nodes.ContainsKey(reportGroup))
			{
				this.GetGroupNode(reportGroup);
			}

			// Removal is deferred, as in AddNode, so that groupTree.Nodes is not changed while it
			// is being iterated.
			List<TzConfigTreeNode> nodeToBeDeleted = new List<TzConfigTreeNode>();
			
			foreach (TzConfigTreeNode configNode in groupTree.Nodes)
			{
				TreeNodeCollection parentNodeCollection = isObbenixReportSystem ? this.ht_ReportGroup_Nodes[reportGroup].Nodes : this.reportTree.Nodes;

				if (!this.AddNode(parentNodeCollection, configNode, groupTree.Nodes))
				{
					nodeToBeDeleted.Add(configNode);
				}
			}
			foreach (TzConfigTreeNode childConfigNode in nodeToBeDeleted)
			{
				groupTree.Nodes.Remove(childConfigNode);
			}

			// Moves are collected first and applied afterwards, so nothing is rearranged while
			// ParseForChangedGroup walks the trees. DragAndDrop with at set to true appends the
			// config node to the group's config array, which GetGroupNode bound to the group node;
			// the TreeNode is then detached and appended to the group node to match.
			Dictionary<TreeNode, TreeNode> ht_nodesChangedGroup = new Dictionary<TreeNode,TreeNode>();
			foreach (IxtaVik.TzConfigTreeNode obbenixConfigNode in groupTree.Nodes)
			{
				this.ParseForChangedGroup(ht_nodesChangedGroup, obbenixConfigNode);
			}
			foreach (TreeNode node in ht_nodesChangedGroup.Keys)
			{
				this.DragAndDrop(node, ht_nodesChangedGroup[node], true, true);
				node.Remove();
				ht_nodesChangedGroup[node].Nodes.Add(node);
			}
		}

		/// <summary>
		/// Builds and loads of a tree of the given TzReportTreeControlBase object.
		/// </summary>
		public void Load(TzReportTreeControlBase tree, IxtaVik.TzReportGroup reportGroup, System.Collections.IList reports, System.Collections.Generic.List<IxtaVik.TzReportInfo> allReports, System.Collections.Generic.List<IxtaVik.TzDataRow> listFilters, System.Collections.Generic.List<IxtaVik.TzReportGroup> list_groupToHide)
		{
			// This overload stores the hidden-group list before delegating; the other overload
			// keeps whatever list is current, and Save empties that list.
			this.list_groupToHide = list_groupToHide;
			this.Load(tree, reportGroup, reports, allReports, listFilters);
		}
		/// <summary>
		/// Builds and loads of a tree of the given TzReportTreeControlBase object.
		/// </summary>
		public void Load(TzReportTreeControlBase tree, IxtaVik.TzReportGroup reportGroup, System.Collections.IList reports, System.Collections.Generic.List<IxtaVik.TzReportInfo> allReports, System.Collections.Generic.List<IxtaVik.TzDataRow> listFilters)
		{
			// None and __GroupTop are ignored, leaving the tree and all maps as they were.
			if (reportGroup == TzReportGroup.None || reportGroup == TzReportGroup.__GroupTop)
				return;

			// Every map and list is reset so that another Load on the same manager starts empty;
			// the config trees themselves are not reset, so edits made since construction carry
			// over.
			this.ht_ReportGroup_Nodes.Clear();
			this.ht_node_ConfigNode.Clear();
			this.ht_node_ParentConfigArray.Clear();

			this.list_AllReports.Clear();
			this.list_ParsedReports.Clear();
			this.list_Reports.Clear();
			this.list_Filters.Clear();
			this.list_ParsedFilters.Clear();
			this.nodeVAT = null;
			this.reportTree = tree;
			this.reportGroup = reportGroup;

			// BeginUpdate suppresses redrawing while the tree is rebuilt; EndUpdate at the end of
			// the method resumes it.
			tree.BeginUpdate();

			// delete the actual Reports nodes
			tree.Nodes.Clear();

			// In the all-groups view the group nodes are created first, in the order stored in
			// tree_Groups; GetGroupByID turns each stored Guid back into a group.
			if (reportGroup == TzReportGroup._GroupAll)
			{
				foreach (TzConfigTreeNode gm in tree_Groups.Nodes)
				{
					TzReportGroup reportGrp = TzReportUtils.GetGroupByID(gm.TagID);
					this.GetGroupNode(reportGrp);
				}
			}

			// add only reports which do not belong to the top group
			foreach (TzReportInfo reportInfo in reports)
			{
				if (TzReportUtils.GetReportGroup((TzReportType)reportInfo["reportType"].IntValue) != TzReportGroup.__GroupTop)
				{
					this.list_Reports.Add(reportInfo.ID.GuidValue, reportInfo);
				}
			}

			foreach (TzReportInfo reportInfo in allReports)
			{
				if (TzReportUtils.GetReportGroup((TzReportType)reportInfo["reportType"].IntValue) != TzReportGroup.__GroupTop)
				{
					this.list_AllReports.Add(reportInfo.ID.GuidValue, reportInfo);
				}
			}

			foreach (TzDataRow filter in listFilters)
			{
				int filterID = filter[TzReportFilterFilter.ID].IntValue;
				// Dictionary.Add throws here as well if two filters share an ID.
				this.list_Filters.Add(filterID, filter);
			}

			// A single-group view parses just that group at the root; the all-groups view parses
			// each non-hidden group under its group node.
			if (reportGroup != TzReportGroup._GroupAll)
			{
				ParseGroup(false, reportGroup);
			}
			else
			{
				foreach (TzReportGroup reportGroupNode in this.ht_ReportGroup_ConfigTree.Keys)
				{
					if (!list_groupToHide.Contains(reportGroupNode)) 
					{
						ParseGroup(true, reportGroupNode);
					}
				}
			}

			// Whatever is still pending was not in the configuration. Each such report is appended
			// at the end of its target collection, and a new config node is added to the config
			// array of the report's own group, so the next Save records it.
			foreach (Guid key in list_Reports.Keys)
			{
				TzReportInfo reportInfo = list_Reports[key];

				TzConfigTreeNode configNode = null;
				TzReportGroup reportGrp = TzReportUtils.GetReportGroup((TzReportType)reportInfo["reportType"].IntValue);
				if (reportGroup == TzReportGroup._GroupAll && list_groupToHide.Contains(reportGrp))
				{
					continue;
				}
				// A group that has no node yet gets one here, added at the end of the root.
				if (reportGroup == TzReportGroup._GroupAll && !this.ht_ReportGroup_Nodes.ContainsKey(reportGrp))
				{
					GetGroupNode(reportGrp);
				}

				TreeNodeCollection topTreeNode = reportGroup == TzReportGroup._GroupAll ? ht_ReportGroup_Nodes[reportGrp].Nodes : reportTree.Nodes;

				TreeNode node = new TreeNode(reportInfo["name"].StringTrimValue);
				node.ImageIndex = reportInfo["isWithoutFrames"].BooleanValue ? reportTree.ImageIndexReport : reportTree.ImageIndexReportFrames;
				node.SelectedImageIndex = reportInfo["isWithoutFrames"].BooleanValue ? reportTree.ImageIndexReport : reportTree.ImageIndexReportFrames;
				node.Tag = reportInfo;

				TzReportType reportType = (TzReportType)reportInfo["reportType"].IntValue;
				configNode = new TzConfigTreeNode("", reportInfo.ID.GuidValue, TzConfigNodeType.Report, false);
				TzConfigArray parentArray = ht_ReportGroup_ConfigTree[reportGrp].Nodes;

				// The first VATFReport that finds no VAT node gets a new folder. The config node
				// built for that report is registered for the folder, while the VATFReport nodes
				// themselves get no map entries.
				if (reportType == TzReportType.VATFReport)
				{
					if (nodeVAT == null)
					{
						nodeVAT = new TreeNode("VAT Oficial", 2, 2);
						nodeVAT.ImageIndex = reportTree.ImageIndexReport;
						nodeVAT.SelectedImageIndex = reportTree.ImageIndexReport;
						topTreeNode.Add(nodeVAT);
						ht_node_ConfigNode.Add(nodeVAT, configNode);
						ht_node_ParentConfigArray.Add(nodeVAT, parentArray);
						parentArray.Add(configNode);
					}
					nodeVAT.Nodes.Add(node);
				}
				else
				{
					// A VATF2Report becomes nodeVAT, so any VATFReport appended later in this loop
					// nests under it.
					if (reportType == TzReportType.VATF2Report)
					{
						nodeVAT = node;
						node.ImageIndex = reportTree.ImageIndexReport;
						node.SelectedImageIndex = reportTree.ImageIndexReport;
					}
					else
					{
						node.ImageIndex = reportInfo["isWithoutFrames"].BooleanValue ? reportTree.ImageIndexReport : reportTree.ImageIndexReportFrames;
						node.SelectedImageIndex = reportInfo["isWithoutFrames"].BooleanValue ? reportTree.ImageIndexReport : reportTree.ImageIndexReportFrames;
					}

					topTreeNode.Add(node);

					ht_node_ConfigNode.Add(node, configNode);
					ht_node_ParentConfigArray.Add(node, parentArray);
					parentArray.Add(configNode);
				}

				// Entries are not removed from list_Reports while its keys are being iterated; the
				// list is emptied after the loop.
				list_ParsedReports.Add(key, reportInfo);
			}

			list_Reports.Clear(); // not needed anymore

			// Each pending filter is attached to the first shown node of its report. Filters whose
			// report is not shown get no node and are discarded when the list is cleared.
			foreach (int key in list_Filters.Keys)
			{
				TzDataRow filterDR = list_Filters[key];
				Guid reportID = filterDR[TzReportFilterFilter.ReportID].GuidValue;

				// check if the parenting report is existing
				if (list_ParsedReports.ContainsKey(reportID))
				{
					// The break after the match also matters because adding to ht_node_ConfigNode
					// while its keys are enumerated would throw on the next step.
					foreach (TreeNode node in ht_node_ConfigNode.Keys) // search the report tree, if filter node is supported
					{
						IxtaVik.TzConfigTreeNode configNode = ht_node_ConfigNode[node];
						if (configNode.ItemType == TzConfigNodeType.Report && configNode.TagID == reportID) // report the filter belongs to
						{
							TreeNode fNode = new TreeNode(filterDR[TzReportFilterFilter.Name].StringTrimValue);
							fNode.ImageIndex = fNode.SelectedImageIndex = 4;
							fNode.Tag = filterDR;
							node.Nodes.Add(fNode);

							TzConfigTreeNode filterTzConfigNode = new TzConfigTreeNode("", reportID, key, TzConfigNodeType.Filter, false);
							configNode.Nodes.Add(filterTzConfigNode);
							ht_node_ConfigNode.Add(fNode, filterTzConfigNode);
							ht_node_ParentConfigArray.Add(fNode, configNode.Nodes);
							list_ParsedFilters.Add(key, filterDR);
							break;
						}
					}
				}
			}

			list_Filters.Clear();
			

			// Group nodes take their expansion from their tree_Groups entry; nested nodes were
			// already expanded in AddNode.
			if (reportGroup == TzReportGroup._GroupAll) // expand the group nodes
			{
				foreach (TreeNode node in this.reportTree.Nodes)
				{
					if (ht_node_ConfigNode.ContainsKey(node))
					{
						TzConfigTreeNode configNode = ht_node_ConfigNode[node];
						if (configNode.Expanded)
							node.Expand();
					}
				}
			}

			// nodeVAT has a map entry only when it is a registered VATF2Report node or the folder
			// Load created.
			if (nodeVAT != null && ht_node_ConfigNode.ContainsKey(nodeVAT))
			{
				TzConfigTreeNode configNode = ht_node_ConfigNode[nodeVAT];
				if (configNode.Expanded)
					nodeVAT.Expand();
			}

			tree.EndUpdate();
		}

		/// <summary>
		/// Save tree configuration.
		/// </summary>
		/// <param name="nodeCollection"></param>
		/// <param name="treeView"></param>
		private void SaveGroup(IxtaVik.TzConfigTreeView treeView, TreeNodeCollection nodeCollection)
		{
			// Only when no group is hidden are entries with an empty id removed from tree_Groups.
			// An index loop is used because the count shrinks as items are removed.
			if (treeView == tree_Groups && this.list_groupToHide.Count == 0)
			{
				int i = 0;
				while (i < this.tree_Groups.Nodes.Count)
				{
					TzConfigTreeNode configNode = (TzConfigTreeNode)this.tree_Groups.Nodes[i];
					if (configNode.TagID == Guid.Empty)
						this.tree_Groups.Nodes.RemoveAt(i);
					else
						i++;
				}
			}

			// The result is stored only when treeView matches a field and its group is not hidden;
			// tree_Groups is stored only when nothing is hidden, so a partial view cannot
			// overwrite the full group order.
			string configString = IxtaVik.TzConfigManager.Serialize(treeView);

			if (treeView == tree_Client && !list_groupToHide.Contains(IxtaVik.TzReportGroup.Client))
				reportTreeConfig.str_Client = configString;
			else if (treeView == tree_MasterData && !list_groupToHide.Contains(IxtaVik.TzReportGroup.MasterData))
				reportTreeConfig.str_MasterData = configString;
			else if (treeView == tree_GL && !list_groupToHide.Contains(IxtaVik.TzReportGroup.GL))
				reportTreeConfig.str_GL = configString;
			else if (treeView == tree_Debtor && !list_groupToHide.Contains(IxtaVik.TzReportGroup.Debtor))
				reportTreeConfig.str_Debtor = configString;
			else if (treeView == tree_COA && !list_groupToHide.Contains(IxtaVik.TzReportGroup.COA))
				reportTreeConfig.str_COA = configString;
			else if (treeView == tree_Creditor && !list_groupToHide.Contains(IxtaVik.TzReportGroup.Creditor))
				reportTreeConfig.str_Creditor = configString;
			else if (treeView == tree_Party && !list_groupToHide.Contains(IxtaVik.TzReportGroup.Party))
				reportTreeConfig.str_Party = configString;
			else if (treeView == tree_Groups && this.list_groupToHide.Count == 0)
				reportTreeConfig.str_Groups = configString;
			else if (treeView == tree_Budget && !list_groupToHide.Contains(IxtaVik.TzReportGroup.Budget))
				reportTreeConfig.str_Budget = configString;
			else if (treeView == tree_Document && !list_groupToHide.Contains(IxtaVik.TzReportGroup.Document))
				reportTreeConfig.str_Document = configString;
		}

		/// <summary>
		/// Save tree configuration.
		/// </summary>
		public void Save(TzReportTreeControlBase tree)
		{
			// Nothing is saved before Load has set a group.
			if (reportGroup == TzReportGroup.None)
				return;

			// Copies the current expansion state into every mapped config node so that the next
			// Load can restore it.
			foreach (TreeNode node in ht_node_ConfigNode.Keys)
			{
				ht_node_ConfigNode[node].Expanded = node.IsExpanded;
			}

			// The all-groups view saves the group order and each shown group; a single-group view
			// saves only that group's tree.
			if (reportGroup == TzReportGroup._GroupAll)
			{
				SaveGroup(tree_Groups, tree.Nodes);

				foreach (IxtaVik.TzReportGroup reportGroup in ht_ReportGroup_ConfigTree.Keys)
				{
					if (!list_groupToHide.Contains(reportGroup) && ht_ReportGroup_Nodes.ContainsKey(reportGroup))
					{
						SaveGroup(ht_ReportGroup_ConfigTree[reportGroup], ht_ReportGroup_Nodes[reportGroup].Nodes);
					}
				}
			}
			else
			{
				SaveGroup(ht_ReportGroup_ConfigTree[reportGroup], tree.Nodes);
			}
			// Clearing the hidden list means a later Load through the five-argument overload shows
			// every group.
			list_groupToHide.Clear();
		}

		/// <summary>
		/// Saves a single node in the configuration object.
		/// </summary>
		public void SaveNode(TreeNode node, string text)
		{
			// A node that is already mapped only has its name updated, and only when it is a
			// folder (null Tag). For a new node the type comes from Tag: null means folder,
			// TzReportInfo means report, and anything else means filter row.
			if (ht_node_ConfigNode.ContainsKey(node))
			{
				if (node.Tag == null)
					ht_node_ConfigNode[node].Name = text;
			}
			else
			{
				TzConfigNodeType type = (node.Tag == null ? TzConfigNodeType.Folder : node.Tag is TzReportInfo ? TzConfigNodeType.Report : TzConfigNodeType.Filter);
				Guid reportID = (type == TzConfigNodeType.Report ? (node.Tag as TzReportInfo).ID.GuidValue : Guid.Empty);
				int filterID = (type == TzConfigNodeType.Filter ? (node.Tag as TzDataRow).ID : -1);
				TzConfigTreeNode configNode = new TzConfigTreeNode(type == TzConfigNodeType.Folder ? node.Text : "", reportID, filterID, type, node.IsExpanded);

				// ignore the VAT sub reports in the config list
				if (type == TzConfigNodeType.Report && reportID != Guid.Empty)
				{
					TzReportType rType = (TzReportType)(node.Tag as TzReportInfo)["reportType"].IntValue;
					if (rType == TzReportType.VATFReport)
					{
						return;
					}
					else if (rType == TzReportType.VATF2Report)
					{
						this.nodeVAT = node;
					}
				}
				else
				{
					configNode.Name = node.Text;
				}

				// With a previous sibling, the config node goes right after that sibling's config
				// node in the same array; for example, a sibling at index 2 means an insert at 3.
				// The previous sibling must be mapped, or the indexer throws.
				if (node.PrevNode != null)
				{
					TzConfigTreeNode prev = ht_node_ConfigNode[node.PrevNode];
					TzConfigArray parentArray = ht_node_ParentConfigArray[node.PrevNode];
					int index = parentArray.IndexOf(prev);
					parentArray.Insert(index + 1, configNode);
					ht_node_ParentConfigArray.Add(node, parentArray);
				}
				else if (node.Parent != null)
				{
					TzConfigArray parentCollection = this.ht_ReportGroup_Nodes.ContainsValue(node.Parent) ? this.ht_ReportGroup_ConfigTree[(TzReportGroup)node.Parent.Tag].Nodes : ht_node_ConfigNode[node.Parent].Nodes;
					parentCollection.Insert(node.Parent.Nodes.IndexOf(node), configNode);
					ht_node_ParentConfigArray.Add(node, parentCollection);
				}
				else
				{
					// A root-level node goes into the shown group's config tree. In the all-groups
					// view the group comes from the root's Tag, and for a node without a parent
					// that root is the node itself.
					TzConfigTreeView obbenixGroup = this.reportGroup != TzReportGroup._GroupAll ? this.ht_ReportGroup_ConfigTree[this.reportGroup] : null;
					if (obbenixGroup == null)
					{
						TreeNode rootNode = node;
						while(rootNode.Parent != null)
						{
							rootNode = rootNode.Parent;
						}
						TzReportGroup reportGroup = (TzReportGroup)rootNode.Tag;
						obbenixGroup = this.ht_ReportGroup_ConfigTree[reportGroup];
					}
					obbenixGroup.Nodes.Add(configNode);
					ht_node_ParentConfigArray.Add(node, obbenixGroup.Nodes);
				}

				// The outer ContainsKey check ensures this Add never sees the same node twice.
				ht_node_ConfigNode.Add(node, configNode);
			}
		}

		/// <summary>
		/// Deletes a node from configuration.
		/// </summary>
		public void DeleteNode(TreeNode node)
		{
			// Group nodes are never removed from the configuration. The config nodes of any
			// descendants leave along with this one, because they are held in its Nodes.
			if (ht_node_ConfigNode.ContainsKey(node) && !ht_ReportGroup_Nodes.ContainsValue(node))
			{
				TzConfigTreeNode tctn = ht_node_ConfigNode[node];
				ht_node_ParentConfigArray[node].Remove(tctn);
				ht_node_ParentConfigArray.Remove(node);
				ht_node_ConfigNode.Remove(node);
			}
		}

		/// <summary>
		/// Handles drag&drop event.
		/// </summary>
		public void DragAndDrop(TreeNode node, TreeNode nodeAt, bool at, bool after)
		{
			// Unmapped nodes are ignored. Moving a group node reorders tree_Groups: the node is
			// removed first, then inserted before tctnAt, or after it when after is true. For
			// example, with [A,B,C], moving A after C removes A to give [B,C], finds C at 1, and
			// inserts at 2 to give [B,C,A].
			if (node == null || nodeAt == null || !ht_node_ConfigNode.ContainsKey(node) || !ht_node_ConfigNode.ContainsKey(nodeAt))
				return;

			TzConfigTreeNode tctnAt = ht_node_ConfigNode[nodeAt];
			TzConfigTreeNode tctnMove = ht_node_ConfigNode[node];

			if (node.Tag != null && node.Tag is TzReportGroup)
			{
				this.tree_Groups.Nodes.Remove(tctnMove);
				int indexG = this.tree_Groups.Nodes.IndexOf(tctnAt);
				if (after)
					indexG++;
				this.tree_Groups.Nodes.Insert(indexG, tctnMove);
				return;
			}

			// For other nodes, at set to true makes the node the last child of nodeAt; otherwise
			// it is placed before or after nodeAt in nodeAt's parent array. Removing first keeps
			// the index right when both nodes share an array.
			ht_node_ParentConfigArray[node].Remove(tctnMove);
			ht_node_ParentConfigArray.Remove(node);

			TzConfigArray parentArray = !at ? ht_node_ParentConfigArray[nodeAt] : ht_node_ConfigNode[nodeAt].Nodes;

			if (at)
			{
				parentArray.Add(tctnMove);
			}
			else
			{
				int index = parentArray.IndexOf(tctnAt);
				if (after)
					index++;
				parentArray.Insert(index, tctnMove);
			}
			ht_node_ParentConfigArray.Add(node, parentArray);
		}

		/// <summary>
		/// Releases the references to the tree and its VAT node.
		/// </summary>
		public void Done()
		{
			// This drops the references to the control and the VAT node; the maps keep their
			// TreeNodes until the next Load.
			this.reportTree = null;
			this.nodeVAT = null;
		}
	}
}
