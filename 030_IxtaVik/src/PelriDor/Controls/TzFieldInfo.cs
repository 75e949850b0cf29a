using System;

namespace PelriDor
{
	/// <summary>
	/// Gezogene Spalte eines TzGrid (Daten des Ziehens zum Spaltenfenster TzFormArrows).
	/// </summary>
	internal class TzFieldInfo
	{
		public string Name = string.Empty;
		public string Description = string.Empty;
		public int Width;
		public TzGrid Grid;
		public bool IsMoved;

		public TzFieldInfo(string name, string description, int width, TzGrid grid)
		{
			this.Name = name;
			this.Description = description;
			this.Width = width;
			this.Grid = grid;
		}
	}
}
