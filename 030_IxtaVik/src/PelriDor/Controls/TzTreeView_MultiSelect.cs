using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	#region TzTreeNodeCollection

	/// <summary>
	/// Die Knoten eines Baums bzw. Knotens als TzTreeNode (Kostenstellenbaum der Budget-Eigenschaften, 015
	/// TzFormBudgetProperties): dieselbe Sammlung wie TreeNodeCollection, der Zugriff liefert TzTreeNode.
	/// </summary>
	public class TzTreeNodeCollection : IEnumerable
	{
		private readonly TreeNodeCollection nodes;

		public TzTreeNodeCollection(TreeNodeCollection nodes)
		{
			this.nodes = nodes;
		}

		public static implicit operator TzTreeNodeCollection(TreeNodeCollection nodes)
		{
			return nodes == null ? null : new TzTreeNodeCollection(nodes);
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public TzTreeNode this[int index]
		{
			get { return (TzTreeNode)nodes[index]; }
		}

		public int Add(TreeNode node)
		{
			return nodes.Add(node);
		}

		public void Remove(TreeNode node)
		{
			nodes.Remove(node);
		}

		public void Clear()
		{
			nodes.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}

	#endregion

	#region TzTreeView_MultiSelect

	/// <summary>
	/// Baum mit Mehrfachauswahl (Kostenstellen der Budget-Eigenschaften): Klick wählt einen Knoten, Strg+Klick nimmt einen
	/// Knoten dazu oder heraus, Umschalt+Klick wählt die Knoten derselben Ebene zwischen dem zuletzt gewählten und dem
	/// geklickten. Die gewählten Knoten sind hervorgehoben; SelectedNode ist der zuletzt gewählte.
	/// </summary>
	public class TzTreeView_MultiSelect : TzTreeView
	{
		private List<TzTreeNode> selectedNodes = new List<TzTreeNode>();
		private TzTreeNode lastNode;

		/// <summary>Die Knoten des Baums als TzTreeNode.</summary>
		public new TzTreeNodeCollection Nodes
		{
			get { return base.Nodes; }
		}

		/// <summary>
		/// Die gewählten Knoten; setzen wählt genau diese (der erste wird SelectedNode, AfterSelect folgt).
		/// </summary>
		public List<TzTreeNode> SelectedNodes
		{
			get { return new List<TzTreeNode>(selectedNodes); }
			set
			{
				UnpaintSelection();
				selectedNodes = value == null ? new List<TzTreeNode>() : new List<TzTreeNode>(value);
				PaintSelection();
				lastNode = selectedNodes.Count > 0 ? selectedNodes[0] : null;
				if (lastNode != null && base.SelectedNode != lastNode)
					base.SelectedNode = lastNode;
				else if (lastNode != null)
					OnAfterSelect(new TreeViewEventArgs(lastNode, TreeViewAction.Unknown));
			}
		}

		public TzTreeView_MultiSelect()
		{
			HideSelection = false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Klick auf den bereits gewählten Knoten löst kein BeforeSelect aus
			TreeViewHitTestInfo hit = HitTest(e.Location);
			if (e.Button == MouseButtons.Left && hit.Node != null && hit.Node == base.SelectedNode
				&& (hit.Location == TreeViewHitTestLocations.Label || hit.Location == TreeViewHitTestLocations.Image))
			{
				TreeViewCancelEventArgs args = new TreeViewCancelEventArgs(hit.Node, false, TreeViewAction.ByMouse);
				OnBeforeSelect(args);
				// wie bei jeder Wahl: AfterSelect zeigt die geänderte Auswahl (SelectedNodes)
				if (!args.Cancel)
					OnAfterSelect(new TreeViewEventArgs(hit.Node, TreeViewAction.ByMouse));
			}
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			base.OnBeforeSelect(e);
			TzTreeNode node = e.Node as TzTreeNode;
			if (e.Cancel || node == null || e.Action == TreeViewAction.Unknown)
				return;

			bool control = (ModifierKeys & Keys.Control) == Keys.Control;
			bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;

			UnpaintSelection();
			if (control)
			{
				// Strg: den Knoten dazu- oder herausnehmen
				if (selectedNodes.Contains(node))
					selectedNodes.Remove(node);
				else
					selectedNodes.Add(node);
			}
			else if (shift && lastNode != null && lastNode.Parent == node.Parent)
			{
				// Umschalt: die Knoten derselben Ebene zwischen dem letzten und diesem
				TreeNodeCollection siblings = node.Parent == null ? base.Nodes : node.Parent.Nodes;
				int from = Math.Min(lastNode.Index, node.Index);
				int to = Math.Max(lastNode.Index, node.Index);
				selectedNodes.Clear();
				for (int i = from; i <= to; i++)
				{
					TzTreeNode sibling = siblings[i] as TzTreeNode;
					if (sibling != null)
						selectedNodes.Add(sibling);
				}
			}
			else
			{
				selectedNodes.Clear();
				selectedNodes.Add(node);
			}
			if (!shift)
				lastNode = node;
			PaintSelection();
		}

		private void PaintSelection()
		{
			foreach (TzTreeNode node in selectedNodes)
			{
				node.BackColor = SystemColors.Highlight;
				node.ForeColor = SystemColors.HighlightText;
			}
		}

		private void UnpaintSelection()
		{
			foreach (TzTreeNode node in selectedNodes)
			{
				node.BackColor = BackColor;
				node.ForeColor = ForeColor;
			}
		}
	}

	#endregion
}
