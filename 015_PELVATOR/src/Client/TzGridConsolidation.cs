/*
 * Shows consolidation child clients in a read-only grid and keeps the server's list in step with
 * it. GetClients reloads every row from the server. AddClient appends the rows chosen in a dialog.
 * Deleting rows first sends their ids to the server. A double-click asks the server to validate
 * the selected clients, and the toolbar's Generate button runs the consolidation and shows its
 * data in a form. FillRow stores each client's Guid in the row's Tag, and adding, deleting and
 * validating all read it back from there.
 */
using System;
using System.Collections.Generic;
using System.Data;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Grid of consolidation clients with its own toolbar and an Add Client context menu entry.
	/// </summary>
	public class TzGridConsolidation : TzGrid
	{
		#region Private Data Members

		/// <summary>
		/// Created in InitControl and exposed through ToolBar so a host can place it; DoneControl
		/// disposes it and clears the field.
		/// </summary>
		TzToolStrip toolbar;
		TzToolStripButton tb_AddClient, tb_Generate;

		#endregion

		public TzGridConsolidation()
			: base()
		{
			InitControl();
		}

		#region Common

		public TzToolStrip ToolBar { get { return toolbar; } }

		void InitControl()
		{
			// Rows come only from GetClients or AddClient, so no blank entry row is offered.
			CanAddNewRow = false;
			//main grid
			TzColumn tzcol = new TzColumn("ClientNum", "Client#");

			tzcol.Width = 40;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71301;
			Columns.Add(tzcol);

			tzcol = new TzColumn("Name", "Name");
			tzcol.Width = 100;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71300;
			Columns.Add(tzcol);

			tzcol = new TzColumn("Country", "Country");
			tzcol.Width = 80;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71302;
			Columns.Add(tzcol);

			tzcol = new TzColumn("Zip", "Zip");
			tzcol.Width = 80;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71303;
			Columns.Add(tzcol);

			tzcol = new TzColumn("City", "City");
			tzcol.Width = 80;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71304;
			Columns.Add(tzcol);

			tzcol = new TzColumn("Street", "Street");
			tzcol.Width = 80;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71305;
			Columns.Add(tzcol);

			tzcol = new TzColumn("Error", "Error");
			tzcol.Width = 64;
			tzcol.AllowEdit = false;
			tzcol.CaptionID = 71306;
			// The Error column shows the isWithError flag through a checkbox editor with Red set.
			TzGridCheckBox ckb = new TzGridCheckBox();
			ckb.Red = true;
			tzcol.EditControl = ckb;
			Columns.Add(tzcol);

			TzMenuItem tzmiAddClient = new TzMenuItem("Add Client", mi_AddClient_AddClient);
			tzmiAddClient.TextID = 71307;
			AddMenuItem(tzmiAddClient, TzContextMenuItemEnabled.Always);

			DeleteMessageID = 71308;

			toolbar = new TzToolStrip("Consolidation");
			toolbar.Name = "toolbar";
			toolbar.TextID = 70100;

			tb_Generate = new TzToolStripButton("Generate");
			tb_Generate.Click += new EventHandler(tb_Generate_OnClick);
			tb_Generate.TextID = 70101;
			tb_AddClient = new TzToolStripButton("Add Client");
			tb_AddClient.Click += new EventHandler(tb_AddClient_OnClick);
			tb_AddClient.TextID = 70102;

			toolbar.Items.Add(tb_Generate);
			toolbar.Items.Add(new System.Windows.Forms.ToolStripSeparator());
			toolbar.Items.Add(tb_AddClient);

			// Rows start out sorted by client name.
			Sort("Name");
		}

		void DoneControl()
		{
			if (toolbar != null)
			{
				toolbar.Dispose();
				toolbar = null;
			}
		}
		#endregion

		#region Consolidation Grid
		/// <summary>
		/// Copies one server row into a grid row. Convert.ToString turns DBNull into an empty
		/// string, but isWithError must hold a real boolean, because Convert.ToBoolean on DBNull
		/// throws. The Guid in Tag is what AddClient, deletion and validation cast back.
		/// </summary>
		void FillRow(Guid clientGuid,TzRow gridRow, DataRow row)
		{
			string clientNum = Convert.ToString(row["childClientCode"]);
			string name = Convert.ToString(row["childClientName"]);
			string country = Convert.ToString(row["childClientCountryCode"]);
			string zip = Convert.ToString(row["childClientCountryZip"]);
			string city = Convert.ToString(row["childClientCountryCity"]);
			string street = Convert.ToString(row["childClientCountryStreet"]);
			bool error = Convert.ToBoolean(row["isWithError"]);

			gridRow["ClientNum"].Value = clientNum;
			gridRow["Name"].Value = name;
			gridRow["Country"].Value = country;
			gridRow["Zip"].Value = zip;
			gridRow["City"].Value = city;
			gridRow["Street"].Value = street;
			gridRow["Error"].Value = error;
			gridRow.Tag = clientGuid;
		}

		public void GetClients()
		{
			// Clearing first means a failed query leaves an empty grid rather than stale rows.
			Rows.Clear();

			using (TzQuery query = new TzQuery(this, TzCommand.ConsolidationGetClient))
			{
				using (TzQuery secQuery = TzClient.Manager.ProcessQuery(query, false))
				{
					if (secQuery.Result == TzCommandError.OK)
					{
						var tableClient = secQuery.DS.Tables["ConsolidationClient"];
						// Rows are collected first and added in one AddRange call instead of one
						// by one.
						List<TzRow> rows = new List<TzRow>();
						foreach (DataRow row in tableClient.Rows)
						{
							// An unboxing cast, so a null childClientGuid throws here.
							Guid clientGuid = (Guid)row["childClientGuid"];
							TzRow gridRow = NewRow();
							FillRow(clientGuid, gridRow, row);
							rows.Add(gridRow);
						}
						Rows.AddRange(rows);
					}
				}
			}
		}

		public void AddClient()
		{
			// Guids of the clients already listed are handed to the dialog together with the
			// placeholder data set.
			var clientGuids = new List<Guid>();
			foreach (TzRow row in Rows)
			{
				clientGuids.Add((Guid)row.Tag);
			}

			using (TzQuery query = new TzQuery(this, TzCommand.GetAddressPlaceholders))
			{
				using (TzQuery querySec = TzClient.Manager.ProcessQuery(query))
				{
					if (querySec.Result == TzCommandError.OK)
					{
						using (TzFormConsolidationAddClient formAdd = new TzFormConsolidationAddClient())
						{
							formAdd.FillData(clientGuids, querySec.DS);
							formAdd.ShowDialog();
							// Rows are appended only when the dialog leaves a ResultTable, and
							// that table must carry the same columns FillRow reads.
							if (formAdd.ResultTable != null)
							{
								foreach (DataRow row in formAdd.ResultTable.Rows)
								{
									Guid clientGuid = (Guid)row["childClientGuid"];
									TzRow gridRow = NewRow();
									FillRow(clientGuid, gridRow, row);
									this.Rows.Add(gridRow);
								}
							}
						}
					}
				}
			}
		}

		void RemoveClient()
		{
			RemoveRows();
		}

		/// <summary>
		/// Sends the Guids of the rows about to be deleted to the server as a Client table with a
		/// GUID column. If the server does not answer OK, args.Cancel is set, so the rows stay in
		/// the grid. The base handler runs in both cases and sees that flag.
		/// </summary>
		protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.ConsolidationDeleteClient))
			{
				DataTable tableClient = query.DS.Tables.Add("Client");
				tableClient.Columns.Add("GUID", typeof(Guid));
				foreach (var row in rows)
				{
					tableClient.Rows.Add((Guid)row.Tag);
				}
				using (TzQuery querySec = TzClient.Manager.ProcessQuery(query))
				{
					if (querySec.Result != TzCommandError.OK)
					{
						args.Cancel = true;
					}
				}
			}
			base.OnBeforeRowsDeleted(args, rows);
		}

		protected override void OnMouseDoubleClicked(object sender, EventArgs args)
		{
			// Validates the selected clients on the server. A confirmation is shown only on OK;
			// other results show nothing here.
			using (TzQuery query = new TzQuery(this, TzCommand.ConsolidationValidateClient))
			{
				DataTable tableClient = query.DS.Tables.Add("Client");
				tableClient.Columns.Add("GUID", typeof(Guid));
				foreach (var row in SelectedRows)
				{
					tableClient.Rows.Add((Guid)row.Tag);
				}
				using (TzQuery querySec = TzClient.Manager.ProcessQuery(query))
				{
					if (querySec.Result == TzCommandError.OK)
					{
						System.Windows.Forms.MessageBox.Show(TzLocalization.CreateText(71310, "Consolidation client has no errors"),
							TzLocalization.CreateText(71309, "Get consolidation errors"),
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
			}
		}

		/// <summary>
		/// Sends the generate command without input tables and shows the returned data set in a
		/// modal form.
		/// </summary>
		public void GenerateConsolidation()
		{
			using (TzQuery query = new TzQuery(this, TzCommand.ConsolidationRunToGenerateData))
			{
				using (TzQuery querySec = TzClient.Manager.ProcessQuery(query))
				{
					if (querySec.Result == TzCommandError.OK)
					{
						using (var formTask = new TzFormConsolidationData())
						{
							formTask.Fill(querySec.DS);
							formTask.ShowDialog();
						}
					}
				}
			}
		}
		/// <summary>
		/// The toolbar and menu handlers only delegate to the public actions.
		/// </summary>
		private void tb_AddClient_OnClick(object sender, EventArgs e)
		{
			AddClient();
		}

		private void tb_Generate_OnClick(object sender, EventArgs e)
		{
			GenerateConsolidation();
		}

		private void mi_AddClient_AddClient(object sender, EventArgs args)
		{
			AddClient();
		}

		private void mi_RemoveClient_RemoveClient(object sender, EventArgs args)
		{
			RemoveClient();
		}
		#endregion
	}
}
