using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Filterdialog einer Spalte von TzGridReadOnly: zeigt das Filter-Control der Spalte mit dem aktuellen Filter;
	/// OK setzt den Filter im Gitter (oder hebt ihn auf), Abbrechen lässt ihn.
	/// </summary>
	internal class TzFormFilterReadOnly : Form
	{
		private TzGridReadOnly grid;
		private TzColumnReadOnly column;
		private TzFilterControl filterControl;

		public TzFormFilterReadOnly(TzGridReadOnly grid, TzColumnReadOnly column, TzFilterControl filterControl)
		{
			this.grid = grid;
			this.column = column;
			this.filterControl = filterControl;

			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = column.Caption;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 32;
			TzButton btn_Cancel = new TzButton();
			btn_Cancel.Text = IxtaVik.TzLocalization.CreateText(520001, "Cancel");
			btn_Cancel.DialogResult = DialogResult.Cancel;
			TzButton btn_OK = new TzButton();
			btn_OK.Text = "OK";
			btn_OK.DialogResult = DialogResult.OK;
			buttons.Controls.Add(btn_Cancel);
			buttons.Controls.Add(btn_OK);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;

			filterControl.Dock = DockStyle.Fill;
			filterControl.ColumnText = column.Caption;
			TzSearchInfo filter = column.Filter;
			filterControl.SetValues(filter.Value, filter.MinValue, filter.MaxValue, filter.IsEqual, filter.IsInvert, filter.IsEmpty);
			ClientSize = new System.Drawing.Size(filterControl.Width, filterControl.Height + buttons.Height);
			Controls.Add(filterControl);
			Controls.Add(buttons);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (!filterControl.Filtered)
					grid.FilterDisable(column);
				else if (filterControl.IsSingle)
					grid.Filter(column, filterControl.SingleValue, filterControl.IsEqual, filterControl.IsInverted, filterControl.IsEmpty);
				else
					grid.Filter(column, filterControl.FirstValue, filterControl.LastValue, filterControl.IsEqual, filterControl.IsInverted, filterControl.IsEmpty);
			}
			base.OnFormClosed(e);
		}
	}
}
