/*
 * Caches one SolidBrush per color, keyed by its ARGB value, so colors with equal ARGB share a
 * brush. A brush is created on first request and reused after that. Dispose frees every cached
 * brush.
 */
using System.Drawing;

namespace PelriDor
{
	internal class TzGridBrushCollection
	{
		private System.Collections.Hashtable collection = new System.Collections.Hashtable();

		public SolidBrush this[Color color]
		{
			get
			{
				if (!this.collection.ContainsKey(color.ToArgb()))
				{
					SolidBrush brush = new SolidBrush(color);
					this.collection.Add(color.ToArgb(), brush);
				}
				return (SolidBrush) this.collection[color.ToArgb()];
			}
		}

		public void Dispose()
		{
			foreach(int argb in this.collection.Keys)
			{
				((SolidBrush)this.collection[argb]).Dispose();
			}
		}
	}
}
