using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Baum der Navigationsseiten (z. B. die Unterseiten der Stammdaten): meldet die Wahl eines Knotens als NodeSelected,
	/// auch wenn der Code ihn wählt.
	/// </summary>
	public class TzTreeView : TreeView
	{
		/// <summary>Ein Knoten wurde gewählt (nach AfterSelect).</summary>
		public event TreeViewEventHandler NodeSelected;

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (NodeSelected != null)
				NodeSelected(this, e);
		}
	}
}
