/*
 * Orders flat records into a tree; each record carries its own ID, a parent group ID and the ID of
 * the sibling it follows. AddLeaf files each record into a per-parent bucket (frond), placing it
 * after its predecessor or parking it until that predecessor arrives. Build then walks the buckets
 * depth-first from group 0 and returns the leaves in tree order, optionally filling TreeView nodes
 * from TreeItem tags. Build consumes the buckets, so leaves must be added again before another
 * build.
 */
using System;
using System.Windows.Forms;

namespace MivaVan
{
    public class TreeBuilder
    {
        #region class members

        /// <summary>
        /// Result of the last Build in depth-first order; null until Build runs.
        /// </summary>
        private System.Collections.ArrayList m_Leaves;
        /// <summary>
        /// Buckets keyed by parent group ID; Process removes each entry as it visits it.
        /// </summary>
        private System.Collections.Hashtable m_Fronds;

        #endregion

        #region constructors

        public TreeBuilder()
        {
            m_Fronds = new System.Collections.Hashtable();
        }

        #endregion

        #region protected members

        /// <summary>
        /// groupID holds the parentID passed in; a prevID of 0 means first among its siblings.
        /// </summary>
        internal class TreeLeaf
        {
            public readonly int ID;
            public readonly int groupID;
            public readonly int prevID;
            public readonly string Name;
            public readonly object Tag;

            public TreeLeaf(int ID, int parentID, int prevID, string Name, object Tag)
            {
                this.ID = ID;
                this.groupID = parentID;
                this.prevID = prevID;
                this.Name = Name;
                this.Tag = Tag;
            }

            public override string ToString()
            {
                return "TreeLeaf: " + this.ID + " - " + this.Name;
            }
        }

        /// <summary>
        /// Siblings of one parent: m_Leaves holds those already chained to a placed predecessor, in
        /// order, and m_LeavesTemp holds those still waiting for their predecessor.
        /// </summary>
        internal class TreeFrond
        {
            public readonly int ID;
            private System.Collections.ArrayList m_Leaves;
            private System.Collections.ArrayList m_LeavesTemp;

            public TreeFrond(int ID)
            {
                this.ID = ID;

                m_Leaves = new System.Collections.ArrayList();
                m_LeavesTemp = new System.Collections.ArrayList();
            }

            /// <summary>
            /// True while any leaf still waits for its predecessor; Process throws on such a frond.
            /// </summary>
            public bool IsWrong
            {
                get
                {
                    return m_LeavesTemp.Count != 0;
                }
            }

            public System.Collections.ArrayList Leaves
            {
                get
                {
                    return m_Leaves;
                }
            }

            /// <summary>
            /// A leaf that gets placed triggers a retry over the parked leaves. Example: C (after
            /// B), then B (after A) are both parked as [C, B]; A (prev 0) goes in at 0, the scan
            /// places B after A, and a second scan places C after B.
            /// </summary>
            public void AddLeaf(TreeLeaf leaf)
            {
                int Idx = this.GetIndex(leaf, m_Leaves);
                if (Idx == -1)
                {
                    // Within the parked list, a leaf goes just after its parked predecessor when
                    // that predecessor is present.
                    Idx = this.GetIndex(leaf, m_LeavesTemp);
                    if (Idx == -1) m_LeavesTemp.Add(leaf);
                    else m_LeavesTemp.Insert(Idx, leaf);

                    return;
                }
                else
                {
                    m_Leaves.Insert(Idx, leaf);
                }

                bool Break;
                do
                {
                    Break = false;
                    foreach (TreeLeaf Leaf in m_LeavesTemp)
                    {
                        Idx = this.GetIndex(Leaf, m_Leaves);
                        if (Idx != -1)
                        {
                            m_Leaves.Insert(Idx, Leaf);
                            // Removing during foreach invalidates the enumerator, so the scan
                            // breaks and restarts after every move until a full pass places
                            // nothing.
                            m_LeavesTemp.Remove(Leaf);

                            Break = true;
                            break;
                        }
                    }
                } while (Break);
            }

            /// <summary>
            /// Returns the slot just after the leaf whose ID equals prevID, or -1 if that leaf is
            /// absent. A prevID of 0 gives 0, so of two such leaves the later one lands in front.
            /// </summary>
            public int GetIndex(TreeLeaf leaf, System.Collections.ArrayList list)
            {
                int PrevID = leaf.prevID;
                if (PrevID == 0) return 0;

                int Idx = 0;
                foreach (TreeLeaf Leaf in list)
                {
                    if (Leaf.ID == PrevID) return Idx + 1;
                    Idx++;
                }

                return -1;
            }

            public override string ToString()
            {
                return "TreeFrond: " + this.ID;
            }
        }

        #endregion

        #region public members

        public System.Collections.ArrayList Leaves
        {
            get
            {
                return m_Leaves;
            }
        }

        /// <summary>
        /// Creates the parent's frond on first use; leaves may arrive in any order.
        /// </summary>
        public void AddLeaf(int ID, int parentID, int prevID, string Name, object Tag)
        {
            // add leaf
            TreeLeaf Leaf = new TreeLeaf(ID, parentID, prevID, Name, Tag);
            if (!m_Fronds.ContainsKey(Leaf.groupID))
            {
                // add frond
                TreeFrond Frond = new TreeFrond(Leaf.groupID);
                m_Fronds.Add(Leaf.groupID, Frond);
            }

            (m_Fronds[Leaf.groupID] as TreeFrond).AddLeaf(Leaf);
        }

        public System.Collections.ArrayList Build()
        {
            return this.Build(null);
        }

        /// <summary>
        /// Clears nodes before filling. With no leaves at all it returns an empty list; otherwise
        /// group 0 must exist as the root, else it throws.
        /// </summary>
        public System.Collections.ArrayList Build(TreeNodeCollection nodes)
        {
            // process
            m_Leaves = new System.Collections.ArrayList();
            if (nodes != null) nodes.Clear();

            if (m_Fronds.Count < 1) return m_Leaves;
            if (!m_Fronds.ContainsKey(0))
            {
                // no root frond found
                throw new Exception("Error: Root frond");
            }

            this.Process(nodes, 0);

            return m_Leaves;
        }

        /// <summary>
        /// Appends each leaf before its children and looks up the leaf's ID as a frond key to find
        /// those children. Removing the frond first means each frond is walked at most once; fronds
        /// never reached from 0 stay in the table. With nodes null, SubNodes stays null down the
        /// recursion.
        /// </summary>
        private void Process(TreeNodeCollection nodes, int key)
        {
            TreeFrond Frond = m_Fronds[key] as TreeFrond;
            m_Fronds.Remove(key);

            if (Frond.IsWrong) throw new Exception("Error: frond wrong");
            foreach (TreeLeaf Leaf in Frond.Leaves)
            {
                // leaf found
                m_Leaves.Add(Leaf);

                TreeNodeCollection SubNodes = null;
                if (nodes != null)
                {
                    // When a node collection is given, every Tag must be a TreeItem; the node is
                    // added before its expand or collapse state is applied.
                    TreeItem Item = Leaf.Tag as TreeItem;
                    nodes.Add(Item.Node);

                    if (Item.IsGroup)
                    {
                        if (Item.IsOpen) Item.Node.Expand();
                        else Item.Node.Collapse();
                    }

                    SubNodes = Item.Node.Nodes;
                }

                if (m_Fronds.Contains(Leaf.ID))
                {
                    // leaf is group and there is frond
                    this.Process(SubNodes, Leaf.ID);
                }
            }
        }

        #endregion
    }
}
