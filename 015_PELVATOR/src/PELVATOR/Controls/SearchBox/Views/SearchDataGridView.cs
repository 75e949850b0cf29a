using System.Windows.Forms;

namespace PelvaTor.Controls.SearchBox.Views
{
	/// <summary>
	/// Liste der Treffer eines Suchfelds: virtuell (die Zellwerte holt SearchBoxControl über CellValueNeeded aus dem
	/// Cache des Modells), nur lesen, ganze Zeilen wählen.
	/// </summary>
	public class SearchDataGridView : DataGridView
	{
		public SearchDataGridView()
		{
			VirtualMode = true;
			ReadOnly = true;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			MultiSelect = false;
			RowHeadersVisible = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			BackgroundColor = System.Drawing.SystemColors.Window;
			BorderStyle = BorderStyle.None;
			StandardTab = true;
		}
	}
}
