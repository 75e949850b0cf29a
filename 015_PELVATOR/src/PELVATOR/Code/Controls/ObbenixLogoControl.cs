#region Using directives

using System.Drawing;
using System.Windows.Forms;
using PelvaTor.Properties;

#endregion

namespace PelvaTor.Controls
{
	/// <summary>
	/// Startbild des Datenbereichs, solange keine Seite gewählt ist: das Logo zentriert auf weissem Grund; das Hauptfenster
	/// legt die Knöpfe (Obbenix Map) und den Demo-Hinweis darauf.
	/// </summary>
	public class ObbenixLogoControl : Panel
	{
		#region Fields

		private Image logo;

		#endregion
		#region Constructor

		public ObbenixLogoControl()
		{
			this.BackColor = Color.White;
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
			logo = Resources.ObbenixLogo;
		}

		#endregion
		#region Methods

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (logo == null)
				return;
			int x = (this.ClientSize.Width - logo.Width) / 2;
			int y = (this.ClientSize.Height - logo.Height) / 2;
			e.Graphics.DrawImage(logo, x, y, logo.Width, logo.Height);
		}

		#endregion
	}
}
