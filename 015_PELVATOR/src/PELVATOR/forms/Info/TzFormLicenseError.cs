using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Lizenzfehler (Menü Hilfe, Lizenzfehler): der Fehler der Lizenz des Clients und ihre einzelnen Meldungen
	/// (z.B. überschrittene Anzahl), wie sie der Server bei der Anmeldung in der Tabelle LicenseError schickt.
	/// </summary>
	public class TzFormLicenseError : TzForm
	{
		#region Fields

		private TzGrid grid_Errors;
		private TzButton btn_OK;

		#endregion

		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();

			grid_Errors = new TzGrid();
			btn_OK = new TzButton();

			grid_Errors.Name = "grid_Errors";
			grid_Errors.Dock = DockStyle.Fill;
			grid_Errors.ReadOnly = true;
			grid_Errors.AllowDelete = false;
			btn_OK.Name = "btn_OK";
			btn_OK.Text = "OK";
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Dock = DockStyle.Bottom;

			this.Controls.Add(grid_Errors);
			this.Controls.Add(btn_OK);
			this.AcceptButton = btn_OK;
			this.CancelButton = btn_OK;
			this.ClientSize = new System.Drawing.Size(520, 260);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "License errors";

			FillErrors();
		}

		protected override void Localization()
		{
			base.Localization();
			btn_OK.TextID = 520000;
		}

		#endregion

		#region Private

		/// <summary>Eine Zeile je Fehler: zuerst der Gesamtfehler der Lizenz, dann die einzelnen Meldungen.</summary>
		private void FillErrors()
		{
			grid_Errors.BeginUpdate();
			try
			{
				grid_Errors.Columns.Add("error", "Error", 80).AllowSort = false;
				grid_Errors.Columns.Add("text", "Description", 400).AllowSort = false;

				TzErrorManager errors = TzLicenseManager.LicenseInstance.ErrorManager;
				List<TzRow> rows = new List<TzRow>();
				if (errors.Error != TzCommandError.NONE)
					rows.Add(NewRow((int)errors.Error, TzLocalization.GetEnumText(errors.Error)));
				foreach (TzErrorItemAttribute item in errors.ErrorItems)
					rows.Add(NewRow((int)item.Error, item.ToString()));
				grid_Errors.Rows.AddRange(rows);
			}
			finally
			{
				grid_Errors.EndUpdate();
			}
		}

		private TzRow NewRow(int error, string text)
		{
			TzRow row = grid_Errors.NewRow();
			row["error"].Value = error;
			row["text"].Value = text;
			return row;
		}

		#endregion
	}
}
