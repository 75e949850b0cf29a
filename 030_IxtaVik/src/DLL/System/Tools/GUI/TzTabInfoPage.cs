/*
 * Tab page whose whole area is a read-only, single-select details ListView with columns for a
 * number, command, start and end times, and result.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;


using Microsoft.Win32;

namespace PelriDor
{
	public class TzTabInfoPage : TzTabPage
	{
		public ListView ListView;

		public TzTabInfoPage()
		{
			ListView = new ListView();

			ListView.View = View.Details;
			ListView.LabelEdit = false;
			ListView.AllowColumnReorder = true;
			ListView.CheckBoxes = false;
			ListView.FullRowSelect = true;
			ListView.GridLines = true;
			ListView.MultiSelect = false;
			ListView.HideSelection = false;
			ListView.Dock = System.Windows.Forms.DockStyle.Fill;
			ListView.Location = new System.Drawing.Point(0, 30);
			ListView.Size = Size;
			// This first column has zero width, so each item's own Text stays hidden and the
			// visible columns come from its subitems.
			ListView.Columns.Add("", 0, HorizontalAlignment.Left);
			ListView.Columns.Add("#", 40, HorizontalAlignment.Left);
			ListView.Columns.Add("Command", 220, HorizontalAlignment.Left);
			ListView.Columns.Add("Start Time", 120, HorizontalAlignment.Left);
			ListView.Columns.Add("End Time", 120, HorizontalAlignment.Left);
			ListView.Columns.Add("Result", 220, HorizontalAlignment.Left);
			Controls.Add(ListView);
		}
	}
}
