/*
 * Describes a tree node as the grid tree cell draws it: text, image, a stored level, expansion
 * state and a child list whose count decides whether an expand box appears.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PelriDor
{
	public class TzTreeNodeInfo
	{
		private  string text = string.Empty;
		private Image image = null;
		private int level = 0;
		private bool expanded = true;
		private bool expandedStore = true;
		private List<TzTreeNodeInfo> nodes = new List<TzTreeNodeInfo>();

		public TzTreeNodeInfo()
		{
		}
		public TzTreeNodeInfo(string text, Image image, int level, bool expanded)
		{
			Text = text;
			Image = image;
			Level = level;
			Expanded = expanded;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; }
		}

		/// <summary>
		/// Negative values are ignored, keeping the previous level, which starts at 0.
		/// </summary>
		public int Level
		{
			get { return level; }
			set { if (value >= 0) level = value; }
		}

		public bool Expanded
		{
			get { return expanded; }
			set { expanded = value; }
		}

		public bool ExpandedStore
		{
			get { return expandedStore; }
			set { expandedStore = value; }
		}

		/// <summary>
		/// The list cannot be replaced; children are added and removed in place.
		/// </summary>
		public List<TzTreeNodeInfo> Nodes
		{
			get { return nodes; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
