/*
 * Represents one node of an FRTree, exposed to COM, with a name, description, item type and
 * formula. Each node holds its own list of FrTreeView children, so nodes nest recursively under
 * the tree's top-level list.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for FrTreeView.
    /// </summary>
    [Guid("FAFA5B90-D3D9-4B8F-8762-AA907DA70FB1"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class FrTreeView : TzDataRow, IFrTreeView
    {
        public FrTreeView() : base(TzTable.FRTreeView)
        {
            // Each node starts with an empty child list that callers cannot replace, only fill.
            Nodes = new DataRowList<FrTreeView>();
        }

        public string Name 
        {
            get { return this[TzFRTreeViewFilter.Name].StringValue; }
            set { this[TzFRTreeViewFilter.Name].Value = value; }
        }
        
        public string Description 
        {
            get { return this[TzFRTreeViewFilter.Description].StringValue; }
            set { this[TzFRTreeViewFilter.Description].Value = value; }
        }
        
        public int ItemType 
        {
            get { return this[TzFRTreeViewFilter.ItemType].IntValue; }
            set { this[TzFRTreeViewFilter.ItemType].Value = value; }
        }
        
        /// <summary>
        /// Formula and FormulaType use the TzFRTreeViewFrnFilter column set, unlike the other
        /// columns here.
        /// </summary>
        public string Formula 
        {
            get { return this[TzFRTreeViewFrnFilter.Formula].StringValue; }
            set { this[TzFRTreeViewFrnFilter.Formula].Value = value; }
        }
        
        public int FormulaType 
        {
            get { return this[TzFRTreeViewFrnFilter.FormulaType].IntValue; }
            set { this[TzFRTreeViewFrnFilter.FormulaType].Value = value; }
        }

        public IData Nodes { get; private set; }

        /// <summary>
        /// COM callers can read the ID but not set it.
        /// </summary>
        int IFrTreeView.ID { get { return base.ID; } }
    }
}
