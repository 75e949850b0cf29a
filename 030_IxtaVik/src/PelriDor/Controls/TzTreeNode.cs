using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Knoten der Bäume der Anwendung (Navigationsbaum des Agenten, Kostenstellenbaum des Budgets).
	/// </summary>
	public class TzTreeNode : TreeNode
	{
		public TzTreeNode(string text) : base(text)
		{
		}
	}
}
