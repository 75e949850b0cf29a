/*
 * Exposes a read-only tree header row to COM. Name and TreeType come from its columns, and the
 * constructor creates an empty Nodes list.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;

    using IxtaVik;
    
    [
        ComVisible(true),
        Guid("E255CDA9-9F02-4955-BFD3-BEBBD278B687"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class FrTree : TzDataRow, IFrTree
    {
        public FrTree()
            : base(TzTable.FRTree)
        {
            this.Nodes = new DataRowList<FrTreeView>();
        }

        public string Name
        {
            get { return this[TzFRTreeFilter.name].StringValue; }
        }

        public int TreeType
        {
            get { return this[TzFRTreeFilter.treeType].IntValue; }
        }

        /// <summary>
        /// The list holds FrTreeView rows, each of which carries its own Nodes, and it is exposed
        /// to COM as IData.
        /// </summary>
        public IData Nodes { get; private set; }
    }
}
