#region Using directives

using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Dokumente im DMS des Mandanten (Rechnungen oder Buchungen, z.B. die noch nicht verknüpften): Dateiname, Datum
	/// und was der Server dazu meldet. Doppelklick oder "Öffnen" holt das Dokument (CMD_FILE_MANAGER_GET_DOCUMENT,
	/// Anhang documentFile) und öffnet es mit dem Programm des Systems.
	/// </summary>
	public class TzFormDMSDocuments : TzForm
	{
		private readonly IQueryManager manager;
		private readonly string clientName;
		private DataGridView grid;
		private TzButton btn_Open, btn_Close;

		/// <summary>documents: Tabelle der Antwort (Spalten fileSettings, fileName, modifyDate, ...).</summary>
		public TzFormDMSDocuments(IQueryManager manager, string clientName, DataTable documents, string caption)
		{
			this.manager = manager;
			this.clientName = clientName;
			Text = caption;
			grid.DataSource = documents;
			if (grid.Columns.Contains("fileSettings"))
				grid.Columns["fileSettings"].Visible = false;
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		private void OpenSelected()
		{
			DataRowView view = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
			if (view == null)
				return;
			using (TzQuery query = new TzQuery(this, this, TzCommand.CMD_FILE_MANAGER_GET_DOCUMENT))
			{
				DataTable dt = query.DS.Tables.Add("FileSettings");
				dt.Columns.Add("fileSettings", typeof(string));
				dt.Columns.Add("clientName", typeof(string));
				dt.Rows.Add(Convert.ToString(view["fileSettings"]), clientName);
				using (TzQuery answer = manager.ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						answer.ShowMessage(this);
						return;
					}
					TzQueryAttachment attach = answer.Attachments["documentFile"];
					if (attach == null)
						return;
					string fileName = Path.GetFileName(TzUtils.GetRootEntryNames(attach.filePath)[0]);
					string path = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString() + Path.GetExtension(fileName), true);
					path = TzUtils.UnZipFile(attach.filePath, path, true);
					attach.Remove();
					Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
				}
			}
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				MultiSelect = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
				RowHeadersVisible = false,
			};
			grid.CellDoubleClick += delegate { OpenSelected(); };
			Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 39 };
			btn_Open = new TzButton { Text = "Open", Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			btn_Open.Click += delegate { OpenSelected(); };
			btn_Close = new TzButton { Text = "Close", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			bottom.Controls.Add(btn_Open);
			bottom.Controls.Add(btn_Close);
			ClientSize = new System.Drawing.Size(640, 400);
			btn_Close.Location = new System.Drawing.Point(ClientSize.Width - 103, 8);
			btn_Open.Location = new System.Drawing.Point(ClientSize.Width - 204, 8);
			Controls.Add(grid);
			Controls.Add(bottom);
			CancelButton = btn_Close;
			StartPosition = FormStartPosition.CenterParent;
			Name = "TzFormDMSDocuments";
			ResumeLayout(false);
		}
	}
}
