using System.Drawing;
using System.Windows.Forms;

namespace PelvaTor.Controls.SearchBox.Views
{
	/// <summary>
	/// Aufklappfenster eines Suchfelds: randlos unter dem Feld, enthält die Trefferliste (DataGridView); es nimmt
	/// dem Feld den Fokus nicht (die Eingabe bleibt im Feld, die Liste folgt der Tastatur des Felds).
	/// </summary>
	public class SearchBoxForm : Form
	{
		private readonly SearchDataGridView dataGridView;

		/// <summary>Die Trefferliste.</summary>
		public SearchDataGridView DataGridView
		{
			get { return dataGridView; }
		}

		public SearchBoxForm()
		{
			dataGridView = new SearchDataGridView();
			SuspendLayout();
			dataGridView.Dock = DockStyle.Fill;
			dataGridView.Name = "dataGridView";
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			ShowIcon = false;
			ControlBox = false;
			StartPosition = FormStartPosition.Manual;
			Padding = new Padding(1);
			BackColor = SystemColors.ControlDark;
			ClientSize = new Size(520, 240);
			Name = "SearchBoxForm";
			Controls.Add(dataGridView);
			ResumeLayout(false);
		}

		/// <summary>Beim Zeigen nicht aktivieren: der Fokus bleibt im Suchfeld.</summary>
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}
	}
}
