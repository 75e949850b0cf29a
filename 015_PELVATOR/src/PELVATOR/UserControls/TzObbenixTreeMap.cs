#region Using directives

using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// "Obbenix Map": alle Seiten des Hauptfensters als Baum (die Verknüpfungen ISpeedLink der Navigationsleiste und ihrer
	/// Unterseiten); ein Doppelklick öffnet die Seite (Tag des Knotens ist die Verknüpfung).
	/// </summary>
	public class TzObbenixTreeMap : TreeView
	{
		#region Methods

		/// <summary>Baut den Baum aus den Verknüpfungen unter root (ohne root selbst) neu auf.</summary>
		public void CreateMap(ISpeedLink root)
		{
			this.BeginUpdate();
			try
			{
				this.Nodes.Clear();
				if (root != null && root.Links != null)
				{
					foreach (ISpeedLink link in root.Links)
						AddLink(this.Nodes, link);
				}
				this.ExpandAll();
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>Sucht die Verknüpfung, deren Aktion als Text mode ist (so speichert die Benutzerkonfiguration sie).</summary>
		public ISpeedLink FindLink(string mode)
		{
			if (string.IsNullOrEmpty(mode))
				return null;
			return FindLink(this.Nodes, mode);
		}

		private static void AddLink(TreeNodeCollection nodes, ISpeedLink link)
		{
			if (link == null)
				return;
			string text = link.TextID > 0 ? TzLocalization.CreateText(link.TextID, link.Text) : link.Text;
			TreeNode node = new TreeNode(text);
			node.Tag = link;
			nodes.Add(node);
			if (link.Links != null)
			{
				foreach (ISpeedLink child in link.Links)
					AddLink(node.Nodes, child);
			}
		}

		private static ISpeedLink FindLink(TreeNodeCollection nodes, string mode)
		{
			foreach (TreeNode node in nodes)
			{
				ISpeedLink link = node.Tag as ISpeedLink;
				if (link != null && link.ActionEnum != null && link.ActionEnum.ToString() == mode)
					return link;
				ISpeedLink found = FindLink(node.Nodes, mode);
				if (found != null)
					return found;
			}
			return null;
		}

		#endregion
	}
}
