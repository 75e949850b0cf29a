/*
 * Lets the user pick SQL Server instances, databases on them and a backup path per server, and
 * returns that choice as a new TzDBSettings. FillData has to run before the form is shown, because
 * OnShown calls FillServers, which reads _settings. FillServers merges the saved servers with the
 * instances found on a background task and fills gridServers. Selecting a server row loads its
 * databases through GetDatabases. The checkbox handlers keep three things in step: the server
 * row's tick, the database ticks and the all-databases box. The ObbenixSQLServer and DradeRen
 * objects kept in row tags hold the state that GetDBSettings later reads back.
 */
using System.Linq;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;
using TelbeNix.Controls;

namespace AlmeDex
{
	public partial class TzFormRegisterSQLServer : TzForm
	{
		/// <summary>
		/// Private copy made in FillData; its servers become row tags in FillServers, so ticks and
		/// credentials edited in the grids change these objects.
		/// </summary>
		private TzDBSettings _settings;
		private DBManagementControl _dbManagementControl;
		/// <summary>
		/// Raised on each GetDatabases call; a continuation whose captured id no longer matches is
		/// stale. Example: select server A (id 1), then B (id 2); if A's query ends last, 1 != 2
		/// and its result is dropped instead of filling the grid for B.
		/// </summary>
		private int _databasesLoadId;
		public override TzHelpTopic HelpTopic { get { return TzHelpTopic.tasks_register_sql_servers; } }

		public TzFormRegisterSQLServer()
			: base()
		{
		}

		protected override void InitForm()
		{
			base.InitForm();


			this.InitializeComponent();


			this._dbManagementControl = new DBManagementControl();
			this._dbManagementControl.HideSysDatabases = true;


			// Column keys "checked", "server", "backupPath" and "btnPath" are the keys every later
			// row lookup uses, so renaming one here breaks those reads.
			TzColumn column = new TzColumn("checked");
			column.AllowResize = false;
			column.Width = 24;
			column.EditControl = new TzGridCheckBox();
			this.gridServers.Columns.Add(column);

			TzGridTextButton gtb_Server = new TzGridTextButton();
			gtb_Server.Text = "...";
			gtb_Server.ButtonClicked += this.gtb_Server_ButtonClicked;

			column = new TzColumn("server", "Server");
			column.CaptionID = 284301; // "Server"
			column.AllowResize = true;
			column.Width = 200;
			column.EditControl = gtb_Server;
			this.gridServers.Columns.Add(column);

			column = new TzColumn("backupPath", "Backup Path");
			column.CaptionID = 284302; // "Backup Path"
			column.Width = 320;
			this.gridServers.Columns.Add(column);

			TzGridButton gtb_Path = new TzGridButton();
			gtb_Path.Text = "...";
			gtb_Path.Click += this.gtb_Path_Click;

			column = new TzColumn("btnPath", "");
			column.AllowResize = false;
			column.Width = 20;
			column.EditControl = gtb_Path;
			this.gridServers.Columns.Add(column);


			this.gridServers.AllowFiltering = true;
			this.gridServers.CanSearch = true;
			this.gridServers.SelectedIndexChanged += this.gridServers_SelectedIndexChanged;
			this.gridServers.AfterRowEdited += this.gridServers_AfterRowEdited;


			column = new TzColumn("checked");
			column.AllowResize = false;
			column.Width = 24;
			column.EditControl = new TzGridCheckBox();
			this.gridDatabases.Columns.Add(column);

			column = new TzColumn("database", "Database");
			column.CaptionID = 284303; // "Database"
			column.AllowResize = true;
			column.Width = 200;
			this.gridDatabases.Columns.Add(column);


			this.gridDatabases.AllowFiltering = true;
			this.gridDatabases.CanSearch = true;
			this.gridDatabases.AfterRowEdited += this.gridDatabases_AfterRowEdited;


			this.chbAllServers.CheckedChanged += this.chbAllServers_CheckedChanged;
			// Places the all-servers box over the header of the tick column, 7 px right and 20 px
			// down from the grid's corner; with the grid at (0,28) that gives (7,48).
			this.chbAllServers.Location = new System.Drawing.Point(this.gridServers.Location.X + 7, this.gridServers.Location.Y + 20);

			this.chbAllDatabases.CheckedChanged += this.chbAllDatabases_CheckedChanged;
			this.chbAllDatabases.Location = new System.Drawing.Point(this.gridDatabases.Location.X + 7, this.gridDatabases.Location.Y + 20);
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);

			// Loading here rather than in InitForm means the form is already visible while
			// instances are looked up.
			this.FillServers();
		}

		protected override void Localization()
		{
			base.Localization();

			this.TextID = 284304; // "Load SQL Servers"
			this.chb_IsSetInactiveUsers.TextID = 265120; // "Set new users inactive"
		}

		/// <summary>
		/// The XML round trip gives a separate object, so edits in this dialog never reach the
		/// caller's settings; only the result of GetDBSettings carries them.
		/// </summary>
		public void FillData(IDBQueryManager dbManager, TzDBSettings settings)
		{
			this._dbManagementControl.manager = dbManager;

			this._settings = new TzDBSettings();
			this._settings.FromXML(settings.ToXML());
		}

		/// <summary>
		/// A server is kept when its row is ticked or its tagged server has at least one database;
		/// the backup path is taken trimmed from the grid cell, not from the tag.
		/// </summary>
		public TzDBSettings GetDBSettings()
		{
			TzDBSettings settings = new TzDBSettings();
			foreach (TzRow row in this.gridServers.Rows)
			{
				ObbenixSQLServer tagServer = row.Tag as ObbenixSQLServer;
				// Relies on every row carrying an ObbenixSQLServer tag, as FillServers sets.
				if (row["checked"].BoolValue || tagServer.Databases.Count > 0)
				{
					ObbenixSQLServer server = new ObbenixSQLServer(tagServer, true, true);
					server.BackupPath = row["backupPath"].StringTrimValue;
					settings.AddServer(server);
				}
			}

			// Set new user inactive
			foreach (DradeRen db in settings.Databases)
			{
				// One checkbox value is applied to every database of every kept server.
				db.IsSetInactiveUsers = chb_IsSetInactiveUsers.Checked;
			}

			return settings;
		}

		private void FillServers()
		{
			// Selected instances
			// --------------------------
			System.Collections.Generic.Dictionary<string, ObbenixSQLServer> dictServers = new System.Collections.Generic.Dictionary<string, ObbenixSQLServer>(System.StringComparer.OrdinalIgnoreCase);
			foreach (ObbenixSQLServer server in this._settings.Servers)
			{
				server.Checked = true;
				dictServers.Add(server.Name, server);

				foreach (DradeRen db in server.Databases)
				{
					db.Checked = true;
				}
			}
			// --------------------------

			this.tsl_Text.Text = TzLocalization.CreateText(284305, "Get SQL Servers...");
			this.tspb.Visible = true;

			System.Collections.Generic.List<ObbenixSQLServer> servers = null;
			// The lookup runs off the UI thread; the continuation is posted back through the
			// current synchronization context, so it may touch controls.
			System.Threading.Tasks.Task.Run(delegate ()
			{
				servers = this._dbManagementControl.GetInstances();
			}).ContinueWith((t) =>
			{
				this.tsl_Text.Text = System.String.Empty;
				this.tspb.Visible = false;

				// On failure the status is cleared, the error is shown and the grid is left as it
				// was.
				if (t.Exception != null)
				{
					TzFormException.ShowException(t.Exception.GetBaseException(), this);
					return;
				}


				if (servers == null) servers = new System.Collections.Generic.List<ObbenixSQLServer>();

				// Add selected
				foreach (ObbenixSQLServer server in servers)
				{
					// A discovered server that is already saved only adds the databases it lacks,
					// compared by name ignoring case; an unknown server is added as returned.
					if (dictServers.ContainsKey(server.Name))
					{
						ObbenixSQLServer selectedServer = dictServers[server.Name];

						foreach (DradeRen db in server.Databases)
						{
							if (selectedServer.Databases.Any(x => TzIxtaVikHelper.EqualNoCase(x.Database, db.Database)) == false)
							{
								selectedServer.Databases.Add(db);
							}
						}

						selectedServer.Databases.Sort(delegate (DradeRen x, DradeRen y)
						{
							return x.Database.CompareTo(y.Database);
						});
					}
					else
					{
						dictServers.Add(server.Name, server);
					}
				}
				// Dictionary order is not defined, so the list is sorted by name below.
				servers = dictServers.Values.ToList();

				servers.Sort(delegate (ObbenixSQLServer x, ObbenixSQLServer y)
				{
					return x.Name.CompareTo(y.Name);
				});


				// Fill grid
				this.gridServers.BeginUpdate();
				try
				{
					this.gridServers.Rows.Clear();

					TzRow rowSelected = null;
					System.Collections.Generic.List<TzRow> rows = new System.Collections.Generic.List<TzRow>();
					foreach (ObbenixSQLServer server in servers)
					{
						TzRow row = this.gridServers.NewRow();
						row.Tag = server;
						row["checked"].Value = server.Checked;
						row["server"].Value = server.Name;
						row["backupPath"].Value = server.BackupPath;
						row["backupPath"].ForeColor = System.Drawing.Color.Blue;
						row["btnPath"].Value = "...";

						rows.Add(row);

						// The first ticked server in name order is selected; with none ticked, no
						// row is selected.
						if (rowSelected == null && server.Checked)
						{
							rowSelected = row;
						}
					}

					if (rows.Count > 0)
					{
						this.gridServers.Rows.AddRange(rows);

						this.gridServers.SelectedRow = rowSelected;
					}
				}
				finally
				{
					this.gridServers.EndUpdate();
				}
			}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Returns the task, continuation included, so ServerProperties can await the whole reload.
		/// With selectAll true, every database is marked ticked.
		/// </summary>
		private System.Threading.Tasks.Task GetDatabases(TzRow row, bool selectAll)
		{
			// Remove rows
			this.gridDatabases.ClearRows();
			this.chbAllDatabases.Checked = false;


			ObbenixSQLServer server = row.Tag as ObbenixSQLServer;

			this.tsl_Text.Text = TzLocalization.CreateText(284306, "Get databases from SQL Server '{0}'...", server.Name);
			this.tspb.Visible = true;

			int loadId = ++this._databasesLoadId;
			System.Collections.Generic.List<DradeRen> databases = null;
			return System.Threading.Tasks.Task.Run(delegate ()
			{
				databases = this._dbManagementControl.GetDatabases(server);

				// An empty backup path is filled from the control after the query, on the same
				// background thread.
				if (System.String.IsNullOrEmpty(server.BackupPath))
				{
					server.BackupPath = this._dbManagementControl.BackupPath;
				}
			}).ContinueWith((t) =>
			{
				// A stale load returns before touching the status bar, since the newer load still
				// owns it.
				if (loadId != this._databasesLoadId) { return; }

				this.tsl_Text.Text = System.String.Empty;
				this.tspb.Visible = false;

				// A connection error opens ServerProperties with the message, so the user can
				// change the credentials; that dialog works on the selected row.
				if (t.Exception != null)
				{
					System.Exception exc = t.Exception.GetBaseException();
					this.ServerProperties(exc.Message);
					return;
				}


				// Set backupPath to grid
				if (System.String.IsNullOrEmpty(row["backupPath"].StringTrimValue))
				{
					row["backupPath"].Value = server.BackupPath;
				}


				// Starts true only when there are databases, so an empty list leaves the
				// all-databases box unticked. Example: three databases with one unticked and
				// selectAll false gives false.
				bool allIsChecked = databases.Count > 0;

				// Fill grid
				this.gridDatabases.BeginUpdate();
				try
				{
					System.Collections.Generic.List<TzRow> rows = new System.Collections.Generic.List<TzRow>();

					this.gridDatabases.Rows.Clear();
					foreach (DradeRen db in databases)
					{
						TzRow rowDatabase = this.gridDatabases.NewRow();
						rowDatabase.Tag = db;

						if (selectAll)
						{
							db.Checked = true;
						}
						else
						{
							if (db.Checked == false)
							{
								allIsChecked = false;
							}

						}

						rowDatabase["checked"].Value = db.Checked;
						rowDatabase["database"].Value = db.Database;
						rowDatabase["database"].Editable = false;

						rows.Add(rowDatabase);
					}
					if (rows.Count > 0)
					{
						this.gridDatabases.Rows.AddRange(rows);
					}
				}
				finally
				{
					this.gridDatabases.EndUpdate();
				}

				// No Tag guard is set here, so if this changes the box,
				// chbAllDatabases_CheckedChanged also copies the value to the selected server row
				// and to all database rows.
				this.chbAllDatabases.Checked = allIsChecked;

			}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Opens TzFormCreateDB with the server's connection values and an empty database name. On
		/// OK it stores the new credentials on the server, reloads its databases and copies the
		/// credentials to each of them.
		/// </summary>
		private async void ServerProperties(string message)
		{
			TzRow row = this.gridServers.SelectedRow;
			if (row == null || row.Tag == null)
			{
				return;
			}

			ObbenixSQLServer server = row.Tag as ObbenixSQLServer;

			DradeRen db = new DradeRen();
			db.Instance = server.Name;
			db.Database = "";
			db.Login = server.Login;
			db.Password = server.Password;
			db.SSPI = server.SSPI;

			using (TzFormCreateDB form = new TzFormCreateDB(this._dbManagementControl.manager, db, this._settings, false, true))
			{
				form.TextID = 0;
				form.Text = server.Name;

				if (System.String.IsNullOrEmpty(message) == false)
				{
					// The warning is shown once the dialog is on screen, so it is parented to that
					// dialog.
					form.Shown += delegate (object s, System.EventArgs e)
					{
						MessageBox.Show(form, message, TzLocalization.GetEnumText(TzLocTextEnum.common_invalidsqlconnection), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					};
				}

				if (form.ShowDialog(this) != DialogResult.OK)
				{ return; }

				db = form.DB;



				server.Login = db.Login;
				server.Password = db.Password;
				server.SSPI = db.SSPI;

				// Awaited so the credential copy below runs only after the reload and its grid
				// update have finished.
				await this.GetDatabases(row, false);



				foreach (var item in server.Databases)
				{
					item.Login = server.Login;
					item.Password = server.Password;
					item.SSPI = server.SSPI;
				}


			}
		}

		private void chbAllServers_CheckedChanged(object sender, System.EventArgs e)
		{
			// A Tag of true marks a change made by code, and the handler then does nothing.
			if (sender is TzCheckBox && (sender as TzCheckBox).Tag != null && (bool)(sender as TzCheckBox).Tag)
			{
				return;
			}

			this.gridServers.BeginUpdate();
			foreach (TzRow row in this.gridServers.Rows)
			{
				row["checked"].Value = this.chbAllServers.Checked;
			}
			this.gridServers.EndUpdate();
		}

		private void chbAllDatabases_CheckedChanged(object sender, System.EventArgs e)
		{
			if (sender is TzCheckBox && (sender as TzCheckBox).Tag != null && (bool)(sender as TzCheckBox).Tag)
			{
				return;
			}

			// Ticking all databases also ticks the selected server, and unticking all unticks it.
			// This matches the rule in gridDatabases_AfterRowEdited that a server is ticked if any
			// of its databases is.
			if (gridServers.SelectedRow != null)
			{
				this.gridServers.BeginUpdate();
				gridServers.SelectedRow["checked"].Value = this.chbAllDatabases.Checked;
				this.gridServers.EndUpdate();
			}


			this.gridDatabases.BeginUpdate();
			foreach (TzRow rowDb in this.gridDatabases.Rows)
			{
				DradeRen db = rowDb.Tag as DradeRen;
				rowDb["checked"].Value = db.Checked = this.chbAllDatabases.Checked;
			}
			this.gridDatabases.EndUpdate();

		}

		private void gridServers_SelectedIndexChanged(TzRow row)
		{
			// Skips RowSearch, so only server rows trigger a load. The task is not awaited;
			// overlapping loads are resolved by _databasesLoadId.
			if (row == this.gridServers.RowSearch) { return; }

			this.GetDatabases(row, false);
		}

		private void gridServers_AfterRowEdited(TzRow row, string columnName)
		{
			if (row == this.gridServers.RowSearch) { return; }

			// Ticking a server reloads its list with every database ticked. Unticking only clears
			// the ticks on the loaded DradeRen objects, without a query.
			if (columnName == "checked")
			{
				if (row[columnName].BoolValue)
				{
					this.GetDatabases(row, true);
				}
				else
				{
					// Unselect all databases
					this.gridDatabases.BeginUpdate();
					try
					{
						foreach (TzRow rowDb in this.gridDatabases.Rows)
						{
							DradeRen db = rowDb.Tag as DradeRen;
							if (db.Checked)
							{
								db.Checked = false;
								rowDb["checked"].Value = false;
							}
						}
					}
					finally
					{
						this.gridDatabases.EndUpdate();
					}

					this.chbAllDatabases.Checked = false;
				}
			}
		}

		private void gtb_Server_ButtonClicked(object sender, System.EventArgs e)
		{
			this.ServerProperties(System.String.Empty);
		}

		private void gtb_Path_Click(object sender, System.EventArgs e)
		{
			using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
			{
				dlg.GetType().GetField("rootFolder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dlg, 18);

				// The stored path becomes the starting folder only if it exists on disk.
				var path = this.gridServers.SelectedRow["backupPath"].StringTrimValue;
				if (System.String.IsNullOrEmpty(path) == false && System.IO.Directory.Exists(path))
				{
					dlg.SelectedPath = path;
				}

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.gridServers.BeginUpdate();
					this.gridServers.SelectedRow["backupPath"].Value = dlg.SelectedPath;
					this.gridServers.EndUpdate();
				}
			}
		}

		private void gridDatabases_AfterRowEdited(TzRow row, string columnName)
		{
			if (row == this.gridDatabases.RowSearch) { return; }

			// Recomputes two flags over all database rows. Example: ticks T,F,F give
			// unSelectedAllDB false and selectedAllDB false, so the server row is ticked and the
			// all box is unticked. An empty grid gives selectedAllDB false.
			if (columnName == "checked")
			{
				DradeRen db = row.Tag as DradeRen;
				db.Checked = row["checked"].BoolValue;



				bool selectedAllDB = this.gridDatabases.Rows.Count > 0;
				bool unSelectedAllDB = true;
				foreach (TzRow rowDatabase in this.gridDatabases.Rows)
				{
					db = rowDatabase.Tag as DradeRen;

					if (unSelectedAllDB && db.Checked)
					{
						unSelectedAllDB = false;
					}

					if (selectedAllDB && db.Checked == false)
					{
						selectedAllDB = false;
					}
				}


				this.gridServers.BeginUpdate();
				try
				{
					this.gridServers.SelectedRow["checked"].Value = unSelectedAllDB == false;
				}
				finally
				{
					this.gridServers.EndUpdate();
				}


				// The Tag brackets this assignment, so chbAllDatabases_CheckedChanged returns
				// early and the single choices just made are not overwritten.
				this.chbAllDatabases.Tag = true;
				this.chbAllDatabases.Checked = selectedAllDB;
				this.chbAllDatabases.Tag = false;
			}
		}
	}
}
