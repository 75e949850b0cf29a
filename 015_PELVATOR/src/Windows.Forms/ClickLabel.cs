/*
 * Link label that overrides focus gain and loss without calling the base handlers.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PelriDor;

namespace System.Windows.Forms
{
	public class ClickLabel : TzLinkLabel
	{
		protected override void OnLostFocus(EventArgs e)
		{
		}

		protected override void OnGotFocus(EventArgs e)
		{
		}
	}
}
