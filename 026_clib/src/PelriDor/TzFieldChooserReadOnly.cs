using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Spaltenauswahl von TzGridReadOnly: Werkzeugfenster mit den ausgeblendeten Spalten,
	/// aus dem eine Spalte zurück ins Gitter gezogen wird.
	/// </summary>
	internal class TzFieldChooserReadOnly : Form
	{
		internal TzGridFieldListBoxReadOnly ListBox;

		public TzFieldChooserReadOnly(TzGridReadOnly grid, TzGridDrawReadOnly gridDraw)
		{
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(160, 220);
			Text = "Choose Columns";
			ListBox = new TzGridFieldListBoxReadOnly(grid, gridDraw);
			ListBox.Dock = DockStyle.Fill;
			Controls.Add(ListBox);
		}

		public void Show(Point location)
		{
			Location = location;
			Show();
		}
	}
}
