/*
 * Read-only view of an FRTree table row exposed to COM, carrying a name, a tree type and a node
 * list of FrTreeView rows.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for FrTree.
    /// </summary>
    [Guid("E255CDA9-9F02-4955-BFD3-BEBBD278B687"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class FrTree : TzDataRow, IFrTree
    {
        public FrTree() : base(TzTable.FRTree)
        {
            // Starts empty; the private setter means callers can change the list's contents but
            // never swap the list itself.
            Nodes = new DataRowList<FrTreeView>();
        }

        public string Name { get { return this[TzFRTreeFilter.Name].StringValue; } }
        
        public int TreeType { get { return this[TzFRTreeFilter.TreeType].IntValue; } }
        
        public IData Nodes { get; private set; }

        int IFrTree.ID { get { return base.ID; } }
    }
}
