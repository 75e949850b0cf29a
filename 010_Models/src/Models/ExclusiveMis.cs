/*
 * Models a tree whose root MisFormulaTree lists items; each item is either a MisGroup that holds
 * more items or a MisFormula that holds formula text, and type tells them apart.
 */
namespace NorteNix.Models
{
    using System.Collections.Generic;

    public class MisFormulaTree
    {

        public MisFormulaTree()
        {
            subItems = new List<MisTreeItem>();
        }

        public string name { get; set; }

        public IList<MisTreeItem> subItems { get; set; }
    }

    public class MisTreeItem
    {
        public MisTreeItem()
        {

        }

        public string name { get; set; }

        public string description { get; set; }

        /// <summary>
        /// Getter-only and unset in the base class, so a plain MisTreeItem reports null; the
        /// subclasses return "group" and "formula".
        /// </summary>
        public virtual string type { get; }
    }

    public class MisGroup : MisTreeItem
    {
        public MisGroup()
        {
            subItems = new List<MisTreeItem>();
        }

        /// <summary>
        /// Lets groups nest inside groups to any depth.
        /// </summary>
        public IList<MisTreeItem> subItems { get; set; }

        public override string type
        {
            get { return "group"; }
        }
    }

    public class MisFormula : MisTreeItem
    {
        public MisFormula()
        {

        }

        public string formula { get; set; }

        public string formulaType { get; set; }

        public override string type
        {
            get { return "formula"; }
        }
    }
}
