/*
 * Builds a tree of TzDBTreeNode objects from a flat table whose rows expose ItemID, ParentItemFID
 * and ItemOrder through ITzDBTreeNode, and writes the tree back as a flat table. Load groups
 * copied rows by parent ID, then attaches children recursively from parent -1 in ItemOrder. On the
 * way down it copies parent fields into each child, and after a child's subtree is done it adds
 * the child's summary fields to the parent. Save walks the tree depth-first and rewrites ID,
 * parent and order from the nodes.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzDBTree
    {
        private TzDBTreeNodes m_nodes;
        /// <summary>
        /// Supplies fresh rows via GetDataRow; its TableEnum also decides which table Save creates.
        /// </summary>
        private ITzDBTreeNode m_nodeInterface;

        public TzDBTree(ITzDBTreeNode nodeInterface)
        {
            this.m_nodeInterface = nodeInterface;
            this.m_nodes = new TzDBTreeNodes(null, this.m_nodeInterface);
        }

        public TzDBTreeNodes Nodes { get { return this.m_nodes; } }

        /// <summary>
        /// Copies the row into a new row from the node interface, so the later casts to
        /// ITzDBTreeNode see the tree's row type.
        /// </summary>
        private TzDataRow GetNodeFrom(TzDataRow dr)
        {
            TzDataRow row = this.m_nodeInterface.GetDataRow();
            dr.CopyTo(row);
            return row;
        }

        /// <summary>
        /// Maps each parent ID to an ArrayList of NodeHelper in table order. Example: rows (ID 1,
        /// parent -1), (2, 1), (3, 1) give {-1: [1], 1: [2, 3]}.
        /// </summary>
        private Hashtable GetLevelNodes(TzDataTable dtTreeView)
        {
            Hashtable result = new Hashtable();

            foreach (TzDataRow row in dtTreeView.Rows)
            {
                TzDataRow newNode = GetNodeFrom(row);

                ArrayList nodes = null;

                if (result.ContainsKey((newNode as ITzDBTreeNode).ParentItemFID))
                {
                    nodes = result[(newNode as ITzDBTreeNode).ParentItemFID] as ArrayList;
                }
                else
                {
                    nodes = new ArrayList();
                    result.Add((newNode as ITzDBTreeNode).ParentItemFID, nodes);
                }

                nodes.Add(new NodeHelper(newNode));
            }

            return result;
        }
        /// <summary>
        /// level is the parent ID whose children are loaded, and -1 loads the roots. Rows whose
        /// parent chain never reaches -1 are never attached and so are absent after Save.
        /// </summary>
        private void LoadLevel(TzDBTreeNodes nodes, int level, Hashtable nodesHash, TzDBTreeNode parentNode)
        {
            if (nodesHash.ContainsKey(level))
            {
                ArrayList list = nodesHash[level] as ArrayList;
                list.Sort();

                foreach (NodeHelper row in list)
                {
                    TzDBTreeNode node = nodes.NewNode();
                    node.ItemID = (row.DataRow as ITzDBTreeNode).ItemID;
                    node.DataRow = row.DataRow;

                    nodes.Add(node);

                    if (parentNode != null)
                    {
                        // Parent values are copied before recursing, so grandchildren inherit them
                        // through their own parent.
                        this.SetParentFields(parentNode, node);
                    }

                    // An ID of -1 would reload the root list, so such nodes get no children.
                    if (node.ItemID != -1)
                    {
                        LoadLevel(node.Nodes, node.ItemID, nodesHash, node);
                    }

                    if (parentNode != null)
                    {
                        // Runs after the recursion, so the child's summaries already include its
                        // own descendants when they are added to the parent.
                        this.AddSummary(parentNode, node);
                    }
                }
            }
        }
        /// <summary>
        /// Sort key for ArrayList.Sort: ascending ItemOrder, compared by difference.
        /// </summary>
        private class NodeHelper : System.IComparable
        {
            public readonly TzDataRow DataRow;

            public NodeHelper(TzDataRow row)
            {
                DataRow = row;
            }

            #region IComparable Members

            public int CompareTo(object obj)
            {
                return (this.DataRow as ITzDBTreeNode).ItemOrder - ((obj as NodeHelper).DataRow as ITzDBTreeNode).ItemOrder;
            }

            #endregion
        }

        /// <summary>
        /// Pre-order: a parent row is added before its children.
        /// </summary>
        private void SaveNode(TzDBTreeNode node, TzDataTable dtTreeView)
        {
            TzDataRow row = node.DataRow;

            (row as ITzDBTreeNode).ItemID = node.ItemID;
            (row as ITzDBTreeNode).ParentItemFID = node.ParentID;
            (row as ITzDBTreeNode).ItemOrder = node.Order;

            dtTreeView.Rows.Add(row);

            this.SaveNodes(node.Nodes, dtTreeView);
        }
        private void SaveNodes(TzDBTreeNodes nodes, TzDataTable dtTreeView)
        {
            foreach (TzDBTreeNode node in nodes)
            {
                SaveNode(node, dtTreeView);
            }
        }
        /// <summary>
        /// The field list comes from the parent row; the accumulation itself is done by the row's
        /// AddSummary.
        /// </summary>
        private void AddSummary(TzDBTreeNode parentNode, TzDBTreeNode childNode)
        {
            List<Enum> fields = new List<Enum>((parentNode.DataRow as ITzDBTreeNode).GetSummaryFields());

            foreach (Enum field in fields)
            {
                (parentNode.DataRow as ITzDBTreeNode).AddSummary(field, childNode.DataRow[field].Value);
            }
        }
        private void SetParentFields(TzDBTreeNode parentNode, TzDBTreeNode childNode)
        {
            List<Enum> fields = new List<Enum>((parentNode.DataRow as ITzDBTreeNode).GetParentFields());

            foreach (Enum field in fields)
            {
                childNode[field].Value = parentNode[field].Value;
            }
        }
        /// <summary>
        /// Returns all descendant IDs in pre-order, not including the nodes' parent.
        /// </summary>
        private List<int> GetSubID(TzDBTreeNodes nodes)
        {
            List<int> list = new List<int>();

            foreach (TzDBTreeNode node in nodes)
            {
                list.Add(node.ItemID);

                list.AddRange(this.GetSubID(node.Nodes));
            }

            return list;
        }

        public void Load(System.Data.DataTable dtTreeView)
        {
            this.Load(new TzDataTable(dtTreeView));
        }
        public void Load(TzDataTable dtTreeView)
        {
            // Clearing first makes repeated loads replace the tree rather than extend it.
            this.Nodes.Clear();
            LoadLevel(m_nodes, -1, GetLevelNodes(dtTreeView), null);
        }
        public TzDataTable Save()
        {
            TzDataTable dtTreeView = new TzDataTable(this.m_nodeInterface.GetDataRow().TableEnum);
            dtTreeView.Rows.Clear();
            SaveNodes(this.m_nodes, dtTreeView);
            return dtTreeView;
        }
        /// <summary>
        /// Round trip that reorders rows by parent and ItemOrder, fills inherited and summary
        /// fields, and drops unattached rows.
        /// </summary>
        public TzDataTable BuildFixed(TzDataTable dtTreeView)
        {
            this.Load(dtTreeView);
            return this.Save();
        }
        /// <summary>
        /// An unknown ID gives an empty list, as does a leaf.
        /// </summary>
        public List<int> GetSubIDList(int parentItemID)
        {
            TzDBTreeNode parentNode = this.FindNode(parentItemID, this.Nodes);

            if (parentNode != null)
            {
                return this.GetSubID(parentNode.Nodes);
            }

            return new List<int>();
        }

        /// <summary>
        /// Depth-first search that returns the first match or null.
        /// </summary>
        public TzDBTreeNode FindNode(int ID, TzDBTreeNodes nodes)
        {
            foreach (TzDBTreeNode node in nodes)
            {
                if (node.ItemID == ID)
                {
                    return node;
                }
                else
                {
                    TzDBTreeNode newNode = this.FindNode(ID, node.Nodes);

                    if (newNode != null)
                    {
                        return newNode;
                    }
                }
            }

            return null;
        }
    }
}
