using System.Drawing;

namespace PelriDor
{
	/// <summary>Zeichenhilfen der Gitter-Controls.</summary>
	public static class TzControlPaint
	{
		/// <summary>StringFormat, das Text in einem Rechteck so ausrichtet, wie alignment es sagt.</summary>
		public static StringFormat GetStringFormat(ContentAlignment alignment)
		{
			StringFormat format = new StringFormat();
			int a = (int)alignment;
			// ContentAlignment: je 4 Bits eine Zeile (oben, Mitte, unten), darin links=1, Mitte=2, rechts=4
			int column = (a & 0x111) != 0 ? 1 : (a & 0x222) != 0 ? 2 : 4;
			int row = a <= 0x004 ? 0 : a <= 0x040 ? 1 : 2;
			format.Alignment = column == 1 ? StringAlignment.Near : column == 2 ? StringAlignment.Center : StringAlignment.Far;
			format.LineAlignment = row == 0 ? StringAlignment.Near : row == 1 ? StringAlignment.Center : StringAlignment.Far;
			return format;
		}
	}
}
