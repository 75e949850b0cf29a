/*
 * Exposes one node of a tree to COM. Name, Description and ItemType come from its own columns,
 * while Formula and FormulaType come from the Frn filter set. Nodes holds child FrTreeView rows,
 * so nodes can nest to any depth.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;

    using IxtaVik;
    
    [
        ComVisible(true),
        Guid("FAFA5B90-D3D9-4B8F-8762-AA907DA70FB1"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class FrTreeView : TzDataRow, IFrTreeView
    {
        public FrTreeView()
            : base(TzTable.FRTreeView)
        {
            // Each node gets its own empty child list at construction and the setter is private,
            // so Nodes is never null and a leaf is a node whose list stays empty.
            this.Nodes = new DataRowList<FrTreeView>();
        }

        public string Name
        {
            get { return this[TzFRTreeViewFilter.name].StringValue; }
            set { this[TzFRTreeViewFilter.name].Value = value; }
        }
        public string Description
        {
            get { return this[TzFRTreeViewFilter.description].StringValue; }
            set { this[TzFRTreeViewFilter.description].Value = value; }
        }
        public int ItemType
        {
            get { return this[TzFRTreeViewFilter.itemType].IntValue; }
            set { this[TzFRTreeViewFilter.itemType].Value = value; }
        }
        public string Formula
        {
            // Formula is backed by the formulaString column.
            get { return this[TzFRTreeViewFrnFilter.formulaString].StringValue; }
            set { this[TzFRTreeViewFrnFilter.formulaString].Value = value; }
        }
        public int FormulaType
        {
            get { return this[TzFRTreeViewFrnFilter.formulaType].IntValue; }
            set { this[TzFRTreeViewFrnFilter.formulaType].Value = value; }
        }
        public IData Nodes { get; private set; }
    }
}
