using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	/// <summary>
	/// General renderer, welcher Menustripe und Toolstripe bestimmt.
	/// </summary>
	public class TzToolStripRenderer : ToolStripProfessionalRenderer
	{
		/// <summary>
		/// Nach dem aktuellen Schema wird das Backgorund ControlFarbe an den BackColor ermittelt.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			//Die MenuStripe sind gewünscht nach Odenstil zu gestalten!
			if (e.ToolStrip.GetType().IsSubclassOf(typeof(MenuStrip))
				|| e.ToolStrip.GetType().Equals(typeof(MenuStrip)))
			{
				using (Brush backBrush = new LinearGradientBrush(e.AffectedBounds,
					SchemaManager.Current.MenuStripBeginColor,
					SchemaManager.Current.MenuStripEndColor, LinearGradientMode.Horizontal))
				{
					e.Graphics.FillRectangle(backBrush, e.AffectedBounds);
				}
			}
			else
			{
				using (Brush backBrush = new LinearGradientBrush(e.AffectedBounds,
					SchemaManager.Current.ToolStripBeginColor,
					SchemaManager.Current.ToolStripEndColor, LinearGradientMode.Vertical))
				{
					e.Graphics.FillRectangle(backBrush, e.AffectedBounds);
				}
			}
		}
	}
}
