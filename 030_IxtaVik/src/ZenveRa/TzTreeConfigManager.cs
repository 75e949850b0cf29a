/*
 * Keeps a WinForms report tree and a set of serialized configuration trees in step, so that user
 * folders, report order, filters and expanded state are kept between sessions. The constructor
 * deserializes one config tree per report group, plus a tree that orders the group folders. Load
 * rebuilds the visible tree from those config trees and the supplied reports and filters: it first
 * places what the config lists, then appends everything the config did not mention. While the tree
 * is shown, SaveNode, DeleteNode and DragAndDrop copy each UI edit into the config through two
 * dictionaries keyed by UI node. Save then writes the expanded flags and the serialized XML back
 * to the TzReportTreeConfig, and Load must run before the editing methods because it binds the
 * tree and resets those dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;

namespace ZenveRa
{
	/// <summary>
	/// One instance can be loaded many times: each Load clears the per-load state, while the config
	/// trees built in the constructor persist and collect edits until Save serializes them.
	/// </summary>
	public class TzTreeConfigManager
	{
		/// <summary>
		/// Image index given to user folders created from config folder nodes; report nodes use the
		/// two indices below, chosen by the report's isWithoutFrames flag.
		/// </summary>
		public int FolderImageIndex;
		public int FolderGroupImageIndex;
		public int ReportImageIndex = 2;
		public int ReportFramesImageIndex = 3;
		private TzReportTree reportTree;
		/// <summary>
		/// UI node of the official VAT report; saved VAT reports are hung beneath it, and Load,
		/// SaveNode and Done reset or replace it.
		/// </summary>
		private TreeNode nodeVAT;
		/// <summary>
		/// Group currently shown; ALL means one top-level folder per group, and any other value
		/// shows that group's reports directly at the tree root.
		/// </summary>
		private TzReportGroup reportGroup;
		/// <summary>
		/// Root list of group entries whose TagID is a group Guid; their order gives the order of
		/// the group folders in ALL mode.
		/// </summary>
		TzConfigTreeView tree_Groups = new TzConfigTreeView();
		TzConfigTreeView tree_MasterData = new TzConfigTreeView();
		TzConfigTreeView tree_Client = new TzConfigTreeView();
		TzConfigTreeView tree_GL = new TzConfigTreeView();
		TzConfigTreeView tree_Debtor = new TzConfigTreeView();
		TzConfigTreeView tree_Creditor = new TzConfigTreeView();
		TzConfigTreeView tree_Party = new TzConfigTreeView();
		TzConfigTreeView tree_COA = new TzConfigTreeView();
		TzConfigTreeView tree_Budget = new TzConfigTreeView();
		TzConfigTreeView tree_Document = new TzConfigTreeView();
		public TzReportTreeConfig reportTreeConfig;
		/// <summary>
		/// Top-level folder node per group, filled only in ALL mode by GetGroupNode.
		/// </summary>
		Dictionary<TzReportGroup, TreeNode> ht_ReportGroup_Nodes = 
			new Dictionary<TzReportGroup,TreeNode>();
		/// <summary>
		/// Each of the nine groups registered in the constructor mapped to its own config tree;
		/// tree_Groups is not in here.
		/// </summary>
		Dictionary<TzReportGroup, TzConfigTreeView> ht_ReportGroup_ConfigTree = 
			new Dictionary<TzReportGroup, TzConfigTreeView>();
		/// <summary>
		/// Links each registered UI node to the config node that is serialized for it.
		/// </summary>
		Dictionary<TreeNode, TzConfigTreeNode> ht_node_ConfigNode =
			new Dictionary<TreeNode, TzConfigTreeNode>();
		/// <summary>
		/// Links each registered UI node to the config array that holds its config node, so it can
		/// be removed or repositioned without searching.
		/// </summary>
		Dictionary<TreeNode, TzConfigArray> ht_node_ParentConfigArray =
			new Dictionary<TreeNode, TzConfigArray>();
		/// <summary>
		/// Reports not yet placed in the tree; AddNode and the end of Load move them into
		/// list_ParsedReports, so anything left over is appended.
		/// </summary>
		Dictionary<Guid, TzReportInfo> list_Reports =
            new Dictionary<Guid, TzReportInfo>();
		/// <summary>
		/// Every known report, used to tell a report that was deleted from one that only isn't in
		/// the current list.
		/// </summary>
		Dictionary<Guid, TzReportInfo> list_AllReports =
			new Dictionary<Guid, TzReportInfo>();
		Dictionary<Guid, TzReportInfo> list_ParsedReports =
			new Dictionary<Guid, TzReportInfo>();
		/// <summary>
		/// Filters keyed by reportFilterID, emptied the same way as list_Reports.
		/// </summary>
		Dictionary<int, TzDataRow> list_Filters =
            new Dictionary<int, TzDataRow>();
		Dictionary<int, TzDataRow> list_ParsedFilters =
			new Dictionary<int, TzDataRow>();
		/// <summary>
		/// Groups left out of ALL mode and of saving; Save clears it.
		/// </summary>
		public List<TzReportGroup> list_groupToHide =
			new List<TzReportGroup>();

		public TzTreeConfigManager(TzReportTreeConfig reportTreeConfig)
		{
			this.reportTreeConfig = reportTreeConfig;
			// Each XML string fills its matching view; the config trees then hold the persistent
			// state that Load reads and the editing methods change.
			TzConfigManager.Deserialize(tree_Groups, reportTreeConfig.str_Groups);
			TzConfigManager.Deserialize(tree_MasterData, reportTreeConfig.str_MasterData);
			TzConfigManager.Deserialize(tree_Client, reportTreeConfig.str_Client);
			TzConfigManager.Deserialize(tree_GL, reportTreeConfig.str_GL);
			TzConfigManager.Deserialize(tree_Debtor, reportTreeConfig.str_Debtor);
			TzConfigManager.Deserialize(tree_Creditor, reportTreeConfig.str_Creditor);
			TzConfigManager.Deserialize(tree_Party, reportTreeConfig.str_Party);
			TzConfigManager.Deserialize(tree_Budget, reportTreeConfig.str_Budget);
			TzConfigManager.Deserialize(tree_COA, reportTreeConfig.str_COA);
			TzConfigManager.Deserialize(tree_Document, reportTreeConfig.str_Document);
			// tree_Groups is left out of this map, so lookups that use ALL, NONE or OTHER as a key
			// throw KeyNotFoundException.
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.CLIENT, tree_Client);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.GL, tree_GL);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.RECEIVABLES, tree_Debtor);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.PAYABLES, tree_Creditor);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.PARTY, tree_Party);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.MASTERDATA, tree_MasterData);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.BUDGET, tree_Budget);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.COA, tree_COA);
			ht_ReportGroup_ConfigTree.Add(TzReportGroup.DOCUMENT, tree_Document);
		}

		public TreeNode GetVATNode()
		{
			return nodeVAT;
		}

		/// <summary>
		/// Returns null outside ALL mode, for NONE, or for a hidden group; otherwise it returns the
		/// group's folder, creating it once. Callers must pass one of the nine registered groups,
		/// because the config tree lookup below throws for any other group.
		/// </summary>
		public TreeNode GetGroupNode(TzReportGroup reportGroup)
		{
			if (reportGroup == TzReportGroup.NONE || this.reportGroup != TzReportGroup.ALL
				|| list_groupToHide.Contains(reportGroup))
				return null;
			TreeNode groupNode = null;
			if (!ht_ReportGroup_Nodes.ContainsKey(reportGroup))
			{
				groupNode = new TreeNode();
				groupNode.Text = TzLocalization.GetEnumText(reportGroup);
				groupNode.Tag = reportGroup;
				groupNode.ImageIndex = groupNode.SelectedImageIndex = FolderGroupImageIndex;
				ht_ReportGroup_Nodes.Add(reportGroup, groupNode);
				// The folder is appended to reportTree, so Load must bind the tree before any call
				// here.
				this.reportTree.Nodes.Add(groupNode);
			}
			TzConfigTreeNode configNode = null;
			Guid groupId = TzAttributProvider.GetGuidValue(reportGroup);
			// An existing group entry is reused and forced to Folder type, so a group entry stored
			// with another type is corrected here.
			foreach (TzConfigTreeNode node in tree_Groups.Nodes)
				if (node.TagID == groupId)
				{
					configNode = node;
					if (configNode.ItemType == TzConfigNodeType.Folder)
						break;
					configNode.ItemType = TzConfigNodeType.Folder;
					break;
				}
			if (configNode == null)
			{
				// A group with no entry yet is appended, so it appears last in the saved group
				// order.
				configNode = new TzConfigTreeNode("", TzAttributProvider.GetGuidValue(reportGroup),
					TzConfigNodeType.Folder, false);
				tree_Groups.Nodes.Add(configNode);
			}
			TzConfigTreeView tree = ht_ReportGroup_ConfigTree[reportGroup];
			// Sharing the group tree's node array makes edits through the group folder's config
			// node change the per-group tree that SaveGroup serializes.
			configNode.Nodes = tree.Nodes;
			groupNode = ht_ReportGroup_Nodes[reportGroup];
			// Guarded because ParseGroup and the leftover-report loop in Load may call this again
			// for a group that is already registered.
			if (!ht_node_ConfigNode.ContainsKey(groupNode))
				ht_node_ConfigNode.Add(groupNode, configNode);
			return groupNode;
		}

		/**
		 * On retourne false dans le cas exceptionnel suivant :
		 * Le rapport a été supprimé et il y a addReportInfo dans la config
		 */
		private bool AddNode(TreeNodeCollection parentCollection, TzConfigTreeNode configNode,
			TzConfigArray parentArray)
		{
			// Builds the UI node for one config node and recurses into its children, keeping
			// list_Reports and list_Filters in step. Returns true when the config node should
			// stay, even if nothing is shown.
			TreeNode tNode = null;
			bool isSavedReport = false;
			if (configNode.ItemType == TzConfigNodeType.Folder)
			{
				tNode = new TreeNode(configNode.Name);
				tNode.ImageIndex = tNode.SelectedImageIndex = FolderImageIndex;
				parentCollection.Add(tNode);
			}
			else if (configNode.ItemType == TzConfigNodeType.Item)
			{
				Guid id = configNode.TagID;
				// An item with no id but with a name is matched by trimmed report name; on a match
				// the node is rewritten to carry the id and lose its name, so later saves store
				// the id.
				if (id == Guid.Empty && configNode.Name != string.Empty)
				{
					// solution ancienne pour le cas d’un rapport système car l’id n’a jamais été pas stocké en base
					// la solution ne fonctionne pas pour le nom de rapport dupliqué (le troisième rapport va être créé au lancement)
					foreach (Guid g in list_Reports.Keys)
						if (list_Reports[g]["name"].StringTrimValue == configNode.Name)
						{
							id = g;
							configNode.TagID = id;
							configNode.Name = string.Empty;
							break;
						}
				}
				// A report listed twice in the config is shown only once: the first pass removes
				// its id from list_Reports, so a second entry falls to the else branch and, being
				// in list_AllReports, is kept without a node.
				if (list_Reports.ContainsKey(id))
				{
					TzReportInfo ri = list_Reports[id];
                    TzReportType tzReportType = (TzReportType)ri["reportType"].IntValue;
					string name = ri["name"].StringTrimValue;
					tNode = new TreeNode(name);
					tNode.Tag = ri;
                    if (tzReportType == TzReportType.GL_VAT_OFFICIAL)
                        nodeVAT = tNode;
                    else if (tzReportType == TzReportType.GL_VAT_OFFICIAL_SAVED)
                    {
                        isSavedReport = true;
                        // When no official VAT node has been met yet, the saved report goes into
                        // the normal parent collection instead.
                        if (nodeVAT != null) // Ainsi la nodeVAT enregsitré sera inséré après les reports saved
                            parentCollection = nodeVAT.Nodes;
                    }
					tNode.ImageIndex = ri["isWithoutFrames"].BooleanValue ? ReportImageIndex : ReportFramesImageIndex;
					tNode.SelectedImageIndex = ri["isWithoutFrames"].BooleanValue ? ReportImageIndex : ReportFramesImageIndex;
					parentCollection.Add(tNode);
					// Moving the report between the two dictionaries marks it as placed, so the
					// leftover loop in Load will not add it a second time.
					list_ParsedReports.Add(id, ri);
					list_Reports.Remove(id);
				}
				else
				{
					// Only reports missing from list_AllReports lead to deletion; a legacy
					// name-only entry whose name still matches a known report returns true and is
					// kept.
					if (!list_AllReports.ContainsKey(id))
					// Cas spécial : le rapport a été supprimé et il y a addReportInfo dans la config
					{
						bool retVal = false;
						if (id == Guid.Empty && configNode.Name != string.Empty)
							foreach (Guid g in list_AllReports.Keys)
								if (list_AllReports[g]["name"].StringTrimValue == configNode.Name)
								{
									retVal = true;
									break;
								}
						return retVal;
					}
				}
			}
			else if (configNode.ItemType == TzConfigNodeType.Filter)
			{
		        int filterID = configNode.FilterID;
                Guid reportFID = configNode.TagID;
		        if (list_Filters.ContainsKey(filterID))
				{
					TzDataRow dr = list_Filters[filterID];
					tNode = new TreeNode(dr[TzReportFilterFilter.name].StringTrimValue);
					tNode.Tag = dr;
					// Filters always use image index 4, whatever the report icon indices are.
					tNode.ImageIndex = tNode.SelectedImageIndex = 4;
					parentCollection.Add(tNode);
					list_ParsedFilters.Add(filterID, dr);
					list_Filters.Remove(filterID);
				}
				else // Le filtre a été supprimé par un autre utilisateur
					return true;
			}
			else
				throw new Exception("Internal error : reportNode of type NONE");
			// Reached for an item known in list_AllReports but not in the current list; it stays
			// in the config with no UI node.
			if (tNode == null)
				return true;
			// Saved VAT reports get no mapping, so they are never written back by SaveNode,
			// DeleteNode or DragAndDrop.
			if (!isSavedReport)
			{
				ht_node_ConfigNode.Add(tNode, configNode);
				ht_node_ParentConfigArray.Add(tNode, parentArray);
			}
			// Failed children are collected first and removed after the loop, because changing
			// configNode.Nodes while enumerating it would break the enumeration.
			List<TzConfigTreeNode> mustDelete = new List<TzConfigTreeNode>();
			foreach (TzConfigTreeNode cnChild in configNode.Nodes)
				if (!AddNode(tNode.Nodes, cnChild, configNode.Nodes))
					// Cas d’un rapport qui a été supprimé
					// Condition éliminatoire : si le cn est un filtre, il ne peut pas voir de fils
					mustDelete.Add(cnChild);
			foreach (TzConfigTreeNode cn in mustDelete)
				configNode.Nodes.Remove(cn);
			if (configNode.Expanded)
				tNode.Expand();
			return true;
		}

		/// <summary>
		/// Walks a config subtree and records each shown report whose group, derived from its
		/// report type, differs from the group folder it sits under, pairing its UI node with the
		/// target group folder.
		/// </summary>
		private void ParseForChangedGroup(Dictionary<TreeNode, TreeNode> ht_nodesChangedGroup,
			TzConfigTreeNode configNode)
		{
			if (configNode.ItemType == TzConfigNodeType.Item)
				if (list_ParsedReports.ContainsKey(configNode.TagID))
				{
					TreeNode nodeInArbre = null;
					// A linear scan of the mappings, because there is only a UI-node-to-config
					// lookup and no reverse one.
					foreach (TreeNode node in ht_node_ConfigNode.Keys)
						if (ht_node_ConfigNode[node] == configNode)
						{
							nodeInArbre = node;
							break;
						}
					if (nodeInArbre != null)
					{
						TzReportInfo reportInfo = list_ParsedReports[configNode.TagID];
                        TzReportType tzReportType = (TzReportType)reportInfo["reportType"].IntValue;
                        TzReportGroup reportGroupOfReport = TzReportUtils.GetReportGroup(tzReportType);
						TzReportGroup reportGroupInTreeView = this.reportGroup;
						if (this.reportGroup == TzReportGroup.ALL)
						{
							TreeNode tempTreeNode = nodeInArbre;
							// In ALL mode the root ancestor is the group folder, whose Tag holds
							// the group.
							while (tempTreeNode.Parent != null)
								tempTreeNode = tempTreeNode.Parent;
							reportGroupInTreeView = (TzReportGroup)tempTreeNode.Tag;
						}
						if (reportGroupOfReport != reportGroupInTreeView)
						{
							// Outside ALL mode GetGroupNode returns null, so reports are only
							// regrouped in ALL mode, and hidden target groups are skipped.
							TreeNode targetGroupNode = GetGroupNode(reportGroupOfReport);
							if (targetGroupNode != null)
								ht_nodesChangedGroup.Add(nodeInArbre, targetGroupNode);
						}
					}
				}
			foreach (TzConfigTreeNode node in configNode.Nodes)
				ParseForChangedGroup(ht_nodesChangedGroup, node);
		}

		/**
	  * Remarque: le paramètre reportGroup ne peut pas être TzReportGroup.ALL, car il y a des TzConfigTreeView spécifiques à chaque groupe
	  */

		private void ParseGroup(bool isObbenixReportSystem, TzReportGroup reportGroup)
		{
			// Builds the UI nodes for one group's config tree, drops config entries of deleted
			// reports, then moves reports that now belong to another group.
			TzConfigTreeView configTree = ht_ReportGroup_ConfigTree[reportGroup];
			if (isObbenixReportSystem && !ht_ReportGroup_Nodes.ContainsKey(reportGroup))
				GetGroupNode(reportGroup);
			List<TzConfigTreeNode> nodesToDelete = new List<TzConfigTreeNode>();
			foreach (TzConfigTreeNode configNodeRacine in configTree.Nodes)
			{
				TreeNodeCollection nodeCollection = isObbenixReportSystem ? ht_ReportGroup_Nodes[reportGroup].Nodes
					: reportTree.Nodes;
				// Root entries go under the group folder in ALL mode, otherwise directly at the
				// tree root.
				if (!AddNode(nodeCollection, configNodeRacine, ht_ReportGroup_ConfigTree[reportGroup].Nodes))
					// Cas d’un rapport qui a été supprimé. On le supprime de la config
					nodesToDelete.Add(configNodeRacine);
			}
			// Deletions wait until the enumeration of configTree.Nodes has finished.
			foreach (TzConfigTreeNode cn in nodesToDelete)
				configTree.Nodes.Remove(cn);
			// Supprimer les node qui doivent déplacer vers un autre groupe
			Dictionary<TreeNode, TreeNode> ht_nodesChangedGroup = new Dictionary<TreeNode, TreeNode>();
			foreach (TzConfigTreeNode configNodeRacine in configTree.Nodes)
				ParseForChangedGroup(ht_nodesChangedGroup, configNodeRacine);
			// at and after set to true append the config node to the target group's array; the UI
			// node is then detached and appended under the target folder, so both sides stay the
			// same.
			foreach (TreeNode node in ht_nodesChangedGroup.Keys)
			{
				DragAndDrop(node, ht_nodesChangedGroup[node], true, true);
				node.Remove();
				ht_nodesChangedGroup[node].Nodes.Add(node);
			}
		}

		public void Load(TzReportTree tree, TzReportGroup reportGroup, IList reports,
			List<TzReportInfo> allReports, List<TzDataRow> listFilters, List<TzReportGroup> list_groupToHide)
		{
			// The list is kept by reference, so the Clear at the end of Save also empties the
			// caller's list.
			this.list_groupToHide = list_groupToHide;
			Load(tree, reportGroup, reports, allReports, listFilters);
		}

		public void Load(TzReportTree tree, TzReportGroup reportGroup, IList reports,
			List<TzReportInfo> allReports, List<TzDataRow> listFilters)
		{
			// These groups have no config tree; returning early leaves the previous tree and state
			// untouched.
			if (reportGroup == TzReportGroup.OTHER || reportGroup == TzReportGroup.NONE)
				return;
			// All per-load state is reset, so nodes from an earlier Load cannot leak into the
			// maps.
			ht_ReportGroup_Nodes.Clear();
			ht_node_ConfigNode.Clear();
			ht_node_ParentConfigArray.Clear();
			list_AllReports.Clear();
			list_ParsedReports.Clear();
			list_Reports.Clear();
			list_Filters.Clear();
			list_ParsedFilters.Clear();
			nodeVAT = null;
			// Must be set before GetGroupNode below, which reads both fields.
			this.reportTree = tree;
			this.reportGroup = reportGroup;
			// BeginUpdate pairs with EndUpdate at the end, so the tree redraws once instead of on
			// every node added.
			tree.BeginUpdate();
			tree.Nodes.Clear();
			bool isObbenixReportsSystem = reportGroup == TzReportGroup.ALL;
			// Group folders are created first, in stored tree_Groups order, so folders listed
			// there keep their saved position.
			if (isObbenixReportsSystem)
				foreach (TzConfigTreeNode nodeRacine in tree_Groups.Nodes)
				{
					TzReportGroup rg = TzReportUtils.GetGroupByID(nodeRacine.TagID);
					GetGroupNode(rg);
				}
			// Construire les dictionnaires
			foreach (TzReportInfo ri in reports)
			{
				TzReportGroup rg = TzReportUtils.GetReportGroup((TzReportType)ri["reportType"].IntValue);
				// Reports of group OTHER are never shown; duplicate report ids would make Add
				// throw.
				if (rg != TzReportGroup.OTHER)
					list_Reports.Add(ri.ID.GuidValue, ri);
			}
			foreach (TzReportInfo ri in allReports)
			{
				TzReportGroup rg = TzReportUtils.GetReportGroup((TzReportType)ri["reportType"].IntValue);
				if (rg != TzReportGroup.OTHER)
					list_AllReports.Add(ri.ID.GuidValue, ri);
			}
			foreach (TzDataRow dr in listFilters)
			{
                int filterID = dr[TzReportFilterFilter.reportFilterID].IntValue;
                list_Filters.Add(filterID, dr);
			}
			// In ALL mode every registered group that is not hidden is parsed in dictionary key
			// order, with folders already placed by the group order.
			if (!isObbenixReportsSystem)
				ParseGroup(isObbenixReportsSystem, reportGroup);
			else
				foreach (TzReportGroup rg in ht_ReportGroup_ConfigTree.Keys)
					if (!list_groupToHide.Contains(rg))
						ParseGroup(isObbenixReportsSystem, rg);
			// Construction des rapports qui n’ont pas de place vu dans la config
			foreach (Guid r in list_Reports.Keys)
			{
				TzReportInfo ri = list_Reports[r];
				TzConfigTreeNode confignode = null;
				TzReportGroup rg = TzReportUtils.GetReportGroup((TzReportType)ri["reportType"].IntValue);
				if (isObbenixReportsSystem && list_groupToHide.Contains(rg))
					continue;
				if (isObbenixReportsSystem && !ht_ReportGroup_Nodes.ContainsKey(rg))
					GetGroupNode(rg);
				TreeNodeCollection parentCollection = isObbenixReportsSystem ?
					ht_ReportGroup_Nodes[rg].Nodes
					: reportTree.Nodes;
				TreeNode nodeReportTree = new TreeNode(ri["name"].StringTrimValue);
				nodeReportTree.ImageIndex = ri["isWithoutFrames"].BooleanValue ? ReportImageIndex : ReportFramesImageIndex;
				nodeReportTree.SelectedImageIndex = ri["isWithoutFrames"].BooleanValue ? ReportImageIndex : ReportFramesImageIndex;
				nodeReportTree.Tag = ri;
                TzReportType tzReportType = (TzReportType)ri["reportType"].IntValue;
				confignode = new TzConfigTreeNode("", ri.ID.GuidValue, TzConfigNodeType.Item, false);
				// The entry goes into the config tree of the report's own group, which is the
				// group shown only when the two match.
				TzConfigArray configNode_ParentArray = ht_ReportGroup_ConfigTree[rg].Nodes;
                // The first saved VAT report with no official VAT node creates a placeholder
                // parent. That placeholder is bound to this report's config entry, and later saved
                // reports are hung under it.
                if (tzReportType == TzReportType.GL_VAT_OFFICIAL_SAVED)
				{
					if (nodeVAT == null)
					{
						nodeVAT = new TreeNode("VAT Oficial", 2, 2);
						nodeVAT.ImageIndex = ReportImageIndex;
						nodeVAT.SelectedImageIndex = ReportImageIndex;
						parentCollection.Add(nodeVAT);
						ht_node_ConfigNode.Add(nodeVAT, confignode);
						ht_node_ParentConfigArray.Add(nodeVAT, configNode_ParentArray);
						configNode_ParentArray.Add(confignode);
					}
					nodeVAT.Nodes.Add(nodeReportTree);
				}
				else
				{
                    if (tzReportType == TzReportType.GL_VAT_OFFICIAL)
					{
						nodeVAT = nodeReportTree;
						nodeReportTree.ImageIndex = ReportImageIndex;
						nodeReportTree.SelectedImageIndex = ReportImageIndex;
					}
                    else
                    {
                        nodeReportTree.ImageIndex = ri["isWithoutFrames"].BooleanValue ? ReportImageIndex : ReportFramesImageIndex;
                        nodeReportTree.SelectedImageIndex = ri["isWithoutFrames"].BooleanValue ? ReportImageIndex : ReportFramesImageIndex;
                    }
					parentCollection.Add(nodeReportTree);
					ht_node_ConfigNode.Add(nodeReportTree, confignode);
					ht_node_ParentConfigArray.Add(nodeReportTree, configNode_ParentArray);
					// Ajouter le node dans la config
					configNode_ParentArray.Add(confignode);
				}
				// Only the keys are read in this loop and list_Reports is not modified here; it is
				// cleared once the loop ends.
				list_ParsedReports.Add(r, ri);
			}
			list_Reports.Clear();
			// Construction des filtres
			foreach (int filterID in list_Filters.Keys)
			{
				TzDataRow filtre = list_Filters[filterID];
				Guid reportFID = filtre[TzReportFilterFilter.reportFID].GuidValue;
				if (list_ParsedReports.ContainsKey(reportFID)) // Sinon le rapport a été supprimé
					foreach (TreeNode node in ht_node_ConfigNode.Keys)
					{
						TzConfigTreeNode configNode = ht_node_ConfigNode[node];
						if (configNode.ItemType == TzConfigNodeType.Item && configNode.TagID == reportFID)
						{
							TreeNode treeNode = new TreeNode(filtre[TzReportFilterFilter.name].StringTrimValue);
							treeNode.ImageIndex = treeNode.SelectedImageIndex = 4;
							treeNode.Tag = filtre;
							node.Nodes.Add(treeNode);
							TzConfigTreeNode newConfigNode = new TzConfigTreeNode("", reportFID, filterID,
								TzConfigNodeType.Filter, false);
							configNode.Nodes.Add(newConfigNode);
							ht_node_ConfigNode.Add(treeNode, newConfigNode);
							ht_node_ParentConfigArray.Add(treeNode, configNode.Nodes);
							list_ParsedFilters.Add(filterID, filtre);
							// Leaving right after adding to ht_node_ConfigNode is required: the
							// next MoveNext on its key enumeration would throw because the
							// dictionary changed.
							break;
						}
					}
			}
			list_Filters.Clear();
			// AddNode already expanded nested nodes, so only the top-level group folders and the
			// VAT node are restored here.
			if (isObbenixReportsSystem)
				foreach (TreeNode node in reportTree.Nodes)
					if (ht_node_ConfigNode.ContainsKey(node))
					{
						TzConfigTreeNode configNode = ht_node_ConfigNode[node];
						if (configNode.Expanded)
							node.Expand();
					}
			if (nodeVAT != null && ht_node_ConfigNode.ContainsKey(nodeVAT))
			{
				TzConfigTreeNode configNode = ht_node_ConfigNode[nodeVAT];
				if (configNode.Expanded)
					nodeVAT.Expand();
			}
			tree.EndUpdate();
		}

		private void SaveGroup(TzConfigTreeView treeView, TreeNodeCollection nodeCollection)
		{
			// Group entries without a group id are pruned before serializing, but only when no
			// group is hidden.
			if (treeView == tree_Groups && list_groupToHide.Count == 0)
			{
				int index = 0;
				while (index < tree_Groups.Nodes.Count)
				{
					if (((TzConfigTreeNode)tree_Groups.Nodes[index]).TagID == Guid.Empty)
						tree_Groups.Nodes.RemoveAt(index);
					else
						index++;
				}
			}
			string xml = TzConfigManager.Serialize(treeView);
			// Each view writes only its own string, and only when its group is not hidden, so a
			// hidden group's stored XML stays as it was.
			if (treeView == tree_Client && !list_groupToHide.Contains(TzReportGroup.CLIENT))
				reportTreeConfig.str_Client = xml;
			else if (treeView == tree_MasterData && !list_groupToHide.Contains(TzReportGroup.MASTERDATA))
				reportTreeConfig.str_MasterData = xml;
			else if (treeView == tree_GL && !list_groupToHide.Contains(TzReportGroup.GL))
				reportTreeConfig.str_GL = xml;
			else if (treeView == tree_Debtor && !list_groupToHide.Contains(TzReportGroup.RECEIVABLES))
				reportTreeConfig.str_Debtor = xml;
			else if (treeView == tree_COA && !list_groupToHide.Contains(TzReportGroup.COA))
				reportTreeConfig.str_COA = xml;
			else if (treeView == tree_Creditor && !list_groupToHide.Contains(TzReportGroup.PAYABLES))
				reportTreeConfig.str_Creditor = xml;
			else if (treeView == tree_Party && !list_groupToHide.Contains(TzReportGroup.PARTY))
				reportTreeConfig.str_Party = xml;
			else if (treeView == tree_Groups && list_groupToHide.Count == 0)
				reportTreeConfig.str_Groups = xml;
			else if (treeView == tree_Budget && !list_groupToHide.Contains(TzReportGroup.BUDGET))
				reportTreeConfig.str_Budget = xml;
			else if (treeView == tree_Document && !list_groupToHide.Contains(TzReportGroup.DOCUMENT))
				reportTreeConfig.str_Document = xml;
		}

		/// <summary>
		/// Copies the UI expanded state into every mapped config node, then serializes the group
		/// order and each shown group, or only the viewed group.
		/// </summary>
		public void Save(TzReportTree tree)
		{
			if (reportGroup == TzReportGroup.NONE)
				return;
			// Modifier la marque « IsExpanded » du côté config
			foreach (TreeNode node in ht_node_ConfigNode.Keys)
				ht_node_ConfigNode[node].Expanded = node.IsExpanded;
			if (reportGroup == TzReportGroup.ALL)
			{
				SaveGroup(tree_Groups, tree.Nodes);
				foreach (TzReportGroup rg in ht_ReportGroup_ConfigTree.Keys)
					if (!list_groupToHide.Contains(rg) && ht_ReportGroup_Nodes.ContainsKey(rg))
						SaveGroup(ht_ReportGroup_ConfigTree[rg], ht_ReportGroup_Nodes[rg].Nodes);
			}
			else
				SaveGroup(ht_ReportGroup_ConfigTree[reportGroup], tree.Nodes);
			list_groupToHide.Clear();
		}

		/// <summary>
		/// For a node already mapped, only folders (null Tag) take the new text. An unmapped node
		/// gets a new config entry placed to match its UI position.
		/// </summary>
		public void SaveNode(TreeNode node, string text)
		{
			if (ht_node_ConfigNode.ContainsKey(node)) // Renommer le node
			{
				// Ne pas renommer un node de rapport ou de filtre
                if (node.Tag == null)
                    ht_node_ConfigNode[node].Name = text;
			}
			else // Ajouter le node
			{
                // The node type follows from the Tag: null is a folder, a TzReportInfo is a
                // report, anything else is treated as a filter row.
                TzConfigNodeType nodeType = node.Tag == null ? TzConfigNodeType.Folder
                    : node.Tag is TzReportInfo ? TzConfigNodeType.Item : TzConfigNodeType.Filter;
                Guid reportId = nodeType == TzConfigNodeType.Item ? ((TzReportInfo)node.Tag).ID.GuidValue : Guid.Empty;
                int filterID = nodeType == TzConfigNodeType.Filter ? ((TzDataRow)node.Tag).ID : -1;
                string reportName = nodeType == TzConfigNodeType.Folder ? node.Text : "";
				TzConfigTreeNode configNode = new TzConfigTreeNode(reportName, reportId, filterID,
					nodeType, node.IsExpanded);
				if (nodeType == TzConfigNodeType.Item && reportId != Guid.Empty)
				{
					TzReportInfo reportInfo = (TzReportInfo)node.Tag;
                    TzReportType tzReportType = (TzReportType)reportInfo["reportType"].IntValue;
                    // Saved VAT reports are not stored in the config at all.
                    if (tzReportType == TzReportType.GL_VAT_OFFICIAL_SAVED)
						return;
                    else if (tzReportType == TzReportType.GL_VAT_OFFICIAL)
						nodeVAT = node;
				}
				else if (nodeType == TzConfigNodeType.Item || nodeType == TzConfigNodeType.Filter)
					configNode.Name = node.Text; // Necessary to update because node text may has changed
				if (node.PrevNode != null)
				{
					// The previous sibling must already be mapped; the new entry goes right after
					// it, so a sibling at index 2 puts the new one at index 3.
					TzConfigTreeNode parentConfigNode = ht_node_ConfigNode[node.PrevNode];
					TzConfigArray parentConfigArray = ht_node_ParentConfigArray[node.PrevNode];
					int index = parentConfigArray.IndexOf(parentConfigNode);
					parentConfigArray.Insert(index + 1, configNode);
					ht_node_ParentConfigArray.Add(node, parentConfigArray);
				}
				else if (node.Parent != null)
				{
					// Under a group folder the entry goes into that group's config tree; otherwise
					// it goes into the parent's child array, at index 0 here because the node has
					// no previous sibling.
					TzConfigArray parentConfigArray = ht_ReportGroup_Nodes.ContainsValue(node.Parent) ?
						ht_ReportGroup_ConfigTree[(TzReportGroup)node.Parent.Tag].Nodes
						: ht_node_ConfigNode[node.Parent].Nodes;
					parentConfigArray.Insert(node.Parent.Nodes.IndexOf(node), configNode);
					ht_node_ParentConfigArray.Add(node, parentConfigArray);
				}
				else // Ajouer directement le node à la root
				{
					// In ALL mode the group is read from the root node's Tag instead of the viewed
					// group.
					TzConfigTreeView configTree = reportGroup != TzReportGroup.ALL ?
						ht_ReportGroup_ConfigTree[reportGroup] : null;
					if (configTree == null)
					{
						TreeNode tempTreeNode = node;
						while (tempTreeNode.Parent != null)
							tempTreeNode = tempTreeNode.Parent;
						TzReportGroup rg = (TzReportGroup)tempTreeNode.Tag;
						configTree = ht_ReportGroup_ConfigTree[rg];
					}
					configTree.Nodes.Add(configNode);
					ht_node_ParentConfigArray.Add(node, configTree.Nodes);
				}
				ht_node_ConfigNode.Add(node, configNode);
			}
		}

		public void DeleteNode(TreeNode node)
		{
			// Group folders are never removed from the config; a mapped node's entry is taken out
			// of its array and both mappings are dropped.
			if (ht_node_ConfigNode.ContainsKey(node) && !ht_ReportGroup_Nodes.ContainsValue(node))
			{
				TzConfigTreeNode configNode = ht_node_ConfigNode[node];
				ht_node_ParentConfigArray[node].Remove(configNode);
				ht_node_ParentConfigArray.Remove(node);
				ht_node_ConfigNode.Remove(node);
			}
		}

		/// <summary>
		/// Repositions the config entry of a dragged node. With at set, the entry is appended to
		/// the target's children; otherwise it is placed before or after the target in the target's
		/// array. Unmapped nodes are ignored.
		/// </summary>
		public void DragAndDrop(TreeNode node, TreeNode nodeAt, bool at, bool after)
		{
			if (node != null && nodeAt != null && ht_node_ConfigNode.ContainsKey(node) && ht_node_ConfigNode.ContainsKey(nodeAt))
			{
				TzConfigTreeNode configNodeAt = ht_node_ConfigNode[nodeAt];
				TzConfigTreeNode configNode = ht_node_ConfigNode[node];
				if (node.Tag != null && node.Tag is TzReportGroup)
				{
					// Group folders reorder tree_Groups. The removal comes first, so the index is
					// measured without the node: with [A,B,C], moving A after C gives index 1+1=2,
					// then [B,C,A].
					this.tree_Groups.Nodes.Remove(configNode);
					int index = this.tree_Groups.Nodes.IndexOf(configNodeAt);
					if (after)
						index++;
					this.tree_Groups.Nodes.Insert(index, configNode);
				}
				else
				{
					// The old array entry and its mapping are removed before the new array is
					// chosen, since the node may go back into the same array.
					ht_node_ParentConfigArray[node].Remove(configNode);
					ht_node_ParentConfigArray.Remove(node);
					TzConfigArray configArray = at ? ht_node_ConfigNode[nodeAt].Nodes
						: ht_node_ParentConfigArray[nodeAt];
					if (at)
						configArray.Add(configNode);
					else
					{
						int index = configArray.IndexOf(configNodeAt);
						if (after)
							index++;
						configArray.Insert(index, configNode);
					}
					ht_node_ParentConfigArray.Add(node, configArray);
				}
			}
		}

		public void Done()
		{
			// Only the tree and VAT references are released; the maps and config trees stay until
			// the next Load or Save.
			reportTree = null;
			nodeVAT = null;
		}
	}
}
