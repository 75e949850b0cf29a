using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Mandanten zur Konsolidierung hinzufügen (TzGridConsolidation.AddClient): zeigt die Mandanten der Liste des
	/// Servers, die noch nicht konsolidiert werden, und fügt die gewählten mit ConsolidationAdd hinzu. Die Antwort des
	/// Servers (Tabelle ConsolidationClient, wie bei ConsolidationGetClient) steht danach in ResultTable.
	/// </summary>
	public class TzFormConsolidationAddClient : TzForm
	{
		#region Controls
		private TzGrid grid;
		private TzPanel pn_Bottom;
		private TzButton btn_OK;
		private TzButton btn_Cancel;
		#endregion

		/// <summary>Die hinzugefügten Mandanten (Spalten childClientGuid, childClientCode, ...); null: keiner</summary>
		public DataTable ResultTable { get; private set; }

		public TzFormConsolidationAddClient()
			: base()
		{
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
		}

		protected override void Localization()
		{
			base.Localization();
			TextID = 70102; // Add Client
			btn_OK.TextID = 520000; // OK
			btn_Cancel.TextID = 520001; // Cancel
		}

		/// <summary>
		/// Zeigt die Mandanten der Liste (Tabelle Client bzw. die erste Tabelle: GUID, code, name, zip, city), ohne die
		/// schon konsolidierten
		/// </summary>
		public void FillData(List<Guid> clientGuids, DataSet ds)
		{
			grid.BeginUpdate();
			try
			{
				grid.ClearRows();
				DataTable table = ds == null ? null : (ds.Tables.Contains("Client") ? ds.Tables["Client"] : (ds.Tables.Count > 0 ? ds.Tables[0] : null));
				if (table == null || !table.Columns.Contains("GUID"))
				{
					return;
				}
				foreach (DataRow dr in table.Rows)
				{
					if (dr["GUID"] == DBNull.Value)
					{
						continue;
					}
					Guid guid = (Guid)dr["GUID"];
					if (clientGuids.Contains(guid) || guid == TzClient.Instance.Client.GUID)
					{
						continue;
					}
					TzRow row = grid.NewRow();
					row["Add"].Value = false;
					row["ClientNum"].Value = CellText(dr, "code");
					row["Name"].Value = CellText(dr, "name");
					row["Zip"].Value = CellText(dr, "zip");
					row["City"].Value = CellText(dr, "city");
					row.Tag = guid;
					grid.Rows.Add(row);
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		private static string CellText(DataRow dr, string column)
		{
			return dr.Table.Columns.Contains(column) ? Convert.ToString(dr[column]).Trim() : string.Empty;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			List<Guid> chosen = new List<Guid>();
			foreach (TzRow row in grid.Rows)
			{
				if (row["Add"].BoolValue)
				{
					chosen.Add((Guid)row.Tag);
				}
			}
			if (chosen.Count == 0)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}

			using (TzQuery query = new TzQuery(this, TzCommand.ConsolidationAdd))
			{
				DataTable tableClient = query.DS.Tables.Add("Client");
				tableClient.Columns.Add("GUID", typeof(Guid));
				foreach (Guid guid in chosen)
				{
					tableClient.Rows.Add(guid);
				}
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.OK)
					{
						return;
					}
					if (result.DS.Tables.Contains("ConsolidationClient"))
					{
						ResultTable = result.DS.Tables["ConsolidationClient"].Copy();
					}
				}
			}
			DialogResult = DialogResult.OK;
		}

		#region Designer

		private void InitializeComponent()
		{
			this.grid = new PelriDor.TzGrid();
			this.pn_Bottom = new PelriDor.TzPanel();
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.pn_Bottom.SuspendLayout();
			this.SuspendLayout();
			//
			// grid
			//
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.Name = "grid";
			this.grid.CanAddNewRow = false;
			this.grid.AllowDelete = false;
			TzColumn column = new TzColumn("Add", string.Empty);
			column.Width = 24;
			column.EditControl = new TzGridCheckBox();
			this.grid.Columns.Add(column);
			column = new TzColumn("ClientNum", "Client#");
			column.Width = 60;
			column.AllowEdit = false;
			column.CaptionID = 71301;
			this.grid.Columns.Add(column);
			column = new TzColumn("Name", "Name");
			column.Width = 200;
			column.AllowEdit = false;
			column.CaptionID = 71300;
			this.grid.Columns.Add(column);
			column = new TzColumn("Zip", "Zip");
			column.Width = 60;
			column.AllowEdit = false;
			column.CaptionID = 71303;
			this.grid.Columns.Add(column);
			column = new TzColumn("City", "City");
			column.Width = 120;
			column.AllowEdit = false;
			column.CaptionID = 71304;
			this.grid.Columns.Add(column);
			//
			// pn_Bottom
			//
			this.pn_Bottom.Controls.Add(this.btn_OK);
			this.pn_Bottom.Controls.Add(this.btn_Cancel);
			this.pn_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pn_Bottom.Height = 36;
			this.pn_Bottom.Name = "pn_Bottom";
			//
			// btn_OK
			//
			this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_OK.Location = new System.Drawing.Point(340, 7);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			//
			// btn_Cancel
			//
			this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(421, 7);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.Text = "Cancel";
			//
			// TzFormConsolidationAddClient
			//
			this.ClientSize = new System.Drawing.Size(508, 360);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.pn_Bottom);
			this.MinimizeBox = false;
			this.Name = "TzFormConsolidationAddClient";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Client";
			this.pn_Bottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
