/*
 * Caches one Pen per color and dash style, created on first request. The key is the ARGB number as
 * decimal text followed by the style number. DashStyle values are single digits, so the last
 * character always holds the style and keys do not collide. Dispose frees every cached pen.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace PelriDor
{
	internal class TzGridPenCollection
	{
		private System.Collections.Hashtable collection = new System.Collections.Hashtable();

		public Pen this[Color color]
		{
			get
			{
				return this[color, DashStyle.Solid];
			}
		}

		public Pen this[Color color, DashStyle dashStyle]
		{
			get
			{
				int ds = (int) dashStyle;
				// For example, Color.Black with Solid gives "-16777216" + "0" = "-167772160".
				string key = color.ToArgb().ToString() + ds.ToString();
				if (!this.collection.ContainsKey(key))
				{
					Pen p = new Pen(color);
					p.DashStyle = dashStyle;
					this.collection.Add(key, p);
				}
				return (Pen) this.collection[key];
			}
		}

		public void Dispose()
		{
			foreach(string key in this.collection.Keys)
			{
				((Pen)this.collection[key]).Dispose();
			}
		}
	}
}
