using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	#region TzGridFormNoFocus

	/// <summary>
	/// Rahmenloses Hilfsfenster des Gitters (Spalte ziehen, Pfeile), das den Fokus nicht nimmt.
	/// </summary>
	public class TzGridFormNoFocus : System.Windows.Forms.Form
	{
		private const int WS_EX_NOACTIVATE = 0x08000000;
		private const int WS_EX_TOOLWINDOW = 0x00000080;

		public TzGridFormNoFocus()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.TopMost = true;
			this.Location = Point.Empty;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
				return cp;
			}
		}
	}

	#endregion
}
