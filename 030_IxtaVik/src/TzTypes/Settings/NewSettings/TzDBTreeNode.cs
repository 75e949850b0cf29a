/*
 * Builds an in-memory tree of data rows. Each node takes its row from an ITzDBTreeNode and owns a
 * child collection that shares the same interface and points back to the node. Parent, parent ID
 * and position are not stored but derived from the collection the node was created for.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzDBTreeNode
    {
        TzDBTreeNodes m_nodes;
        TzDBTreeNodes m_parentNodes;
        ITzDBTreeNode m_nodeInterface;
        public int ItemID;
        TzDataRow m_dataRow;

        public TzDBTreeNode(TzDBTreeNodes parentCollection, ITzDBTreeNode nodeInterface)
        {
            m_nodeInterface = nodeInterface;
            m_dataRow = nodeInterface.GetDataRow();
            m_parentNodes = parentCollection;
            m_nodes = new TzDBTreeNodes(this, m_nodeInterface);
        }

        public TzDataCell this[String name]
        {
            get
            {
                return DataRow[name];
            }
        }

        public TzDataCell this[Enum enumValue]
        {
            get
            {
                return DataRow[enumValue];
            }
        }

        public TzDataRow DataRow
        {
            get {
                return m_dataRow;
            }
            set
            {
                // Copies into the existing row instead of replacing the reference, so code already
                // holding this node's row sees the new values.
                value.CopyTo(m_dataRow);
            }
        }

        public TzDBTreeNodes Nodes
        {
            get
            {
                return m_nodes;
            }
        }

        public TzDBTreeNode Owner
        {
            get
            {
                return m_parentNodes.Owner;
            }
        }

        public int ParentID
        {
            get {
                // A collection created with a null owner makes its nodes report -1.
                if (Owner != null)
                    return Owner.ItemID;
                else
                    return -1;
            }
        }



        public int Order
        {
            get
            {
                return m_parentNodes.IndexOf(this);
            }
        }
    }

    public class TzDBTreeNodes : List<TzDBTreeNode>
    {
        TzDBTreeNode m_ownerNode;
        ITzDBTreeNode m_nodeInterface;

        internal TzDBTreeNodes(TzDBTreeNode ownerNode, ITzDBTreeNode nodeInterface)
        {
            m_ownerNode = ownerNode;
            m_nodeInterface = nodeInterface;
        }

        public TzDBTreeNode Owner
        {
            get
            {
                return m_ownerNode;
            }
        }

        public TzDBTreeNode NewNode()
        {
            // The new node is not added here; until the caller adds it to this collection its
            // Order is -1, because IndexOf finds nothing.
            return new TzDBTreeNode(this, m_nodeInterface);
        }
    }

}
