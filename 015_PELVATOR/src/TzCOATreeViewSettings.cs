/*
 * Config class holding tree view options. Save copies the tree's reading pane and item chooser
 * visibility into fields, and Load writes them back.
 */
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	[TzConfigClass()]
	public class TzCOATreeViewSettings
	{
		/// <summary>
		/// Save current settings
		/// </summary>
		public void Save(TzCOATreeView tree)
		{
			ReadingPaneVisible = tree.ReadingPaneVisible;
			ItemChooserVisible = tree.ItemChooserVisible;
		}
		/// <summary>
		/// Load current settings
		/// </summary>
		public void Load(TzCOATreeView tree)
		{
			tree.ReadingPaneVisible = ReadingPaneVisible;
			tree.ItemChooserVisible = ItemChooserVisible;
		}
		/// <summary>
		/// These defaults apply until Save runs: the reading pane is shown and the item chooser is
		/// hidden.
		/// </summary>
		public bool ReadingPaneVisible = true;
		public Point ItemChooserLocation = Point.Empty;
		public bool ItemChooserVisible = false;
	}
}
