/*
 * Holds one node of a grid tree: display text, image, expansion flags, a parent link, the row it
 * belongs to and the rows it owns.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PelriDor
{
	public class TzGridTreeNodeInfo
	{
		public int Index { get; }
		public TzGridTreeNodeInfo Parent { get; set; } = null;
		public string Text { get; set; } = string.Empty;
		public Image Image { get; set; }
		public bool Expanded { get; set; }
		public bool? ExpandedValue { get; set; }
		public bool IsAutoExpand { get; set; }
		/// <summary>
		/// Counts Parent links up to the root, so a root is 0 and a grandchild is 2.
		/// </summary>
		public int Level
		{
			get
			{
				int level = 0;
				var n = this;
				while (n?.Parent != null)
				{
					level++;
					n = n.Parent;
				}

				return level;
			}
		}
		public TzRow ParentRow { get; set; }
		public List<TzRow> Rows { get; set; } = new List<TzRow>();

		public TzGridTreeNodeInfo(int index)
		{
			Index = index;
		}

		public override string ToString()
		{
			return Index.ToString();
		}
	}
}
