#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Auswahl der Partei einer Rechnung, die der Server aus einem Einzahlungsschein, einer QR-Rechnung oder einer
	/// E-Rechnung vorbereitet hat und deren Partei er nicht eindeutig bestimmen konnte (Rechnungsmaske, Spalte
	/// askParty): die Zahlungswege der Personenrolle aus PartyData.dt_PayMethod mit ihrer Partei; OK übernimmt Partei und
	/// Zahlungsweg der gewählten Zeile (SelectedPartyID, SelectedPayMethodID).
	/// </summary>
	public class FormChoosePartyWizard : TzForm
	{
		#region Constants

		private const string COL_PARTYNUM = "partyNum";
		private const string COL_PARTYNAME = "partyName";
		private const string COL_PAYMETHOD = "name";
		private const string COL_ACCOUNTNUM = "accountNum";

		#endregion
		#region Fields

		private readonly TzPersonRole personRole;
		private TzLabel lbl_Document;
		private TzGrid grid_PayMethods;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		#endregion
		#region Properties

		/// <summary>Die gewählte Partei (-1: keine).</summary>
		public int SelectedPartyID { get; private set; } = -1;

		/// <summary>Der gewählte Zahlungsweg der Partei (-1: keiner).</summary>
		public int SelectedPayMethodID { get; private set; } = -1;

		#endregion
		#region Constructor

		public FormChoosePartyWizard(TzPersonRole personRole) : base(false)
		{
			// der Titel hängt von der Rolle ab: InitForm erst nach dem Setzen der Rolle
			this.personRole = personRole;
			InitForm();
		}

		#endregion
		#region Init

		protected override void InitForm()
		{
			base.InitForm();

			lbl_Document = new TzLabel();
			grid_PayMethods = new TzGrid();
			btn_OK = new TzButton();
			btn_Cancel = new TzButton();

			SuspendLayout();

			lbl_Document.Location = new Point(8, 8);
			lbl_Document.Size = new Size(504, 32);
			lbl_Document.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			AddColumn(COL_PARTYNUM, TzLocalization.CreateText(107202, "Party #"), 60);
			AddColumn(COL_PARTYNAME, TzLocalization.CreateText(7600, "Name"), 180);
			AddColumn(COL_PAYMETHOD, TzLocalization.CreateText(29300, "Transaction Methods"), 140);
			AddColumn(COL_ACCOUNTNUM, TzLocalization.CreateText(7604, "Acc.#"), 120);
			grid_PayMethods.Name = "grid_PayMethods";
			grid_PayMethods.ReadOnly = true;
			grid_PayMethods.CanAddNewRow = false;
			grid_PayMethods.AllowDelete = false;
			grid_PayMethods.Location = new Point(8, 44);
			grid_PayMethods.Size = new Size(504, 220);
			grid_PayMethods.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid_PayMethods.SelectedIndexChanged += new RowEventHandler(grid_PayMethods_SelectedIndexChanged);
			grid_PayMethods.MouseDoubleClicked += new EventHandler(grid_PayMethods_MouseDoubleClicked);

			btn_OK.Name = "btn_OK";
			btn_OK.Text = TzLocalization.CreateText(520158, "Select");
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Enabled = false;
			btn_OK.Location = new Point(346, 272);
			btn_OK.Size = new Size(80, 24);
			btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.Location = new Point(432, 272);
			btn_Cancel.Size = new Size(80, 24);
			btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			ClientSize = new Size(520, 304);
			Controls.Add(lbl_Document);
			Controls.Add(grid_PayMethods);
			Controls.Add(btn_OK);
			Controls.Add(btn_Cancel);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = personRole == TzPersonRole.Creditor
				? TzLocalization.CreateText(35709, "Creditor")
				: TzLocalization.CreateText(35708, "Debtor");
			ResumeLayout(false);
		}

		private void AddColumn(string name, string caption, int width)
		{
			TzColumn column = new TzColumn(name, caption);
			column.Width = width;
			column.AllowEdit = false;
			grid_PayMethods.Columns.Add(column, -1);
		}

		#endregion
		#region Methods

		/// <summary>
		/// Zeigt die Zahlungswege der Personenrolle aus data (vorgewählt: data.payMethodFID, sonst der erste der Partei
		/// data.partyFID) und die Angaben des Belegs (QR-Rechnung, Teilnehmernummer, Referenz).
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner, PartyData data)
		{
			lbl_Document.Text = DocumentText(data);

			TzRow selected = null;
			grid_PayMethods.BeginUpdate();
			grid_PayMethods.ClearRows();
			if (data != null && data.dt_PayMethod != null)
			{
				foreach (DataRow payMethod in data.dt_PayMethod.Rows)
				{
					if (payMethod.RowState == DataRowState.Deleted)
						continue;
					// nur die Zahlungswege der Rolle der Rechnung (Debitor/Kreditor)
					if (payMethod.Table.Columns.Contains("personRole") && !payMethod.IsNull("personRole")
						&& Convert.ToInt32(payMethod["personRole"]) != (int)personRole)
						continue;

					TzRow row = grid_PayMethods.NewRow();
					row.Tag = payMethod;
					row[COL_PARTYNUM].Value = CellText(payMethod, COL_PARTYNUM);
					row[COL_PARTYNAME].Value = CellText(payMethod, COL_PARTYNAME);
					row[COL_PAYMETHOD].Value = CellText(payMethod, COL_PAYMETHOD);
					row[COL_ACCOUNTNUM].Value = CellText(payMethod, COL_ACCOUNTNUM);
					grid_PayMethods.Rows.Add(row);

					int payMethodID = ID(payMethod, "payMethodID");
					if (payMethodID != -1 && payMethodID == data.payMethodFID)
						selected = row;
					else if (selected == null && data.partyFID != -1 && ID(payMethod, "partyFID") == data.partyFID)
						selected = row;
				}
			}
			grid_PayMethods.EndUpdate();
			if (selected != null)
				grid_PayMethods.SelectedRow = selected;
			grid_PayMethods_SelectedIndexChanged(selected);

			return ShowDialog(owner);
		}

		private static string DocumentText(PartyData data)
		{
			if (data == null)
				return string.Empty;
			string text = string.Empty;
			foreach (string value in new[] { data.billerID, data.payslipCode, data.payMethodAccountNum })
			{
				if (!string.IsNullOrEmpty(value))
					text += (text.Length > 0 ? "  " : string.Empty) + value.Trim();
			}
			if (string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(data.qrBill))
			{
				// QR-Rechnung: die ersten Zeilen (Kennung, Konto des Empfängers, Empfänger)
				string[] lines = data.qrBill.Replace("\r", string.Empty).Split('\n');
				text = string.Join("  ", lines, 0, Math.Min(lines.Length, 6)).Trim();
			}
			return text;
		}

		private static string CellText(DataRow row, string column)
		{
			return row.Table.Columns.Contains(column) && !row.IsNull(column) ? Convert.ToString(row[column]).Trim() : string.Empty;
		}

		private static int ID(DataRow row, string column)
		{
			return row.Table.Columns.Contains(column) && !row.IsNull(column) ? Convert.ToInt32(row[column]) : -1;
		}

		#endregion
		#region Events

		private void grid_PayMethods_SelectedIndexChanged(TzRow row)
		{
			DataRow payMethod = row == null ? null : row.Tag as DataRow;
			SelectedPartyID = payMethod == null ? -1 : ID(payMethod, "partyFID");
			SelectedPayMethodID = payMethod == null ? -1 : ID(payMethod, "payMethodID");
			btn_OK.Enabled = SelectedPartyID != -1;
		}

		private void grid_PayMethods_MouseDoubleClicked(object sender, EventArgs e)
		{
			if (btn_OK.Enabled)
				btn_OK.PerformClick();
		}

		#endregion
	}
}
