/*
 * Runs a two-page wizard that downloads exchange rates and imports them for the clients the user
 * selects. The first page chooses monthly average or daily rates. Entering the second page loads
 * the client table from the server into a checkable grid, and each row is tagged with its source
 * DataRow. Finishing groups the checked clients by currency, fetches one rate table per currency,
 * and sends each table with its client GUIDs in an import query. The form closes when this ends,
 * whether it succeeded, failed or threw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using PelvaTor;
using DradeRia.Types;
using PelriDor;

namespace IxtaVik
{
	public class TzFormSyncCurrency : PelriDor.TzForm
	{
		private readonly TzSyncProcessState m_currentState;
		/// <summary>
		/// Captured when the form is constructed and passed as the rate date for every currency
		/// download.
		/// </summary>
		private readonly DateTime m_dateRate = DateTime.Today;
		/// <summary>
		/// Server connection used both to load the client table and to send each import query.
		/// </summary>
		private readonly TzClient netClient;
		private System.ComponentModel.IContainer components;
		private TzWizard wizard;
		private TzWizardPage pageDownload;
		private TzRadioButton rb_Monthly;
		private TzRadioButton rb_Daily;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel lb_Process;
		private ToolStripProgressBar progressBar;
		private TzWizardPage pageClients;
		protected TzGrid gridClients;
		private TzPanel tzPanel1;
		private TzButton btn_deSelectAll;
		private TzButton btn_SelectAll;
		private TzPanel tzPanel3;
		private Line line_Clients;
		private TzGroupBox gb_RateKind;

		public TzFormSyncCurrency(TzClient netClient)
		{
			this.netClient = netClient;
		}

		/// <summary>
		/// The column Name values set here are the keys used by Localization and by every row
		/// access in this class.
		/// </summary>
		protected override void InitForm()
		{
			InitializeComponent();
			TzColumn checkColumn = new TzColumn();
			TzColumn clientColumn = new TzColumn();
			TzColumn nameColumn = new TzColumn();
			TzColumn currencyColumn = new TzColumn();
			checkColumn.AllowEdit = true;
			checkColumn.AllowFiltering = true;
			checkColumn.AllowResize = true;
			checkColumn.AllowSort = true;
			checkColumn.BackColor = System.Drawing.Color.Empty;
			checkColumn.Caption = "Synchronize";
			checkColumn.ExportAsDate = false;
			checkColumn.Name = "process";
			checkColumn.SearchEntryEnabled = true;
			checkColumn.SortType = System.Windows.Forms.SortOrder.None;
			checkColumn.Tag = null;
			checkColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			checkColumn.Visible = true;
			checkColumn.Width = 40;
			clientColumn.AllowEdit = false;
			clientColumn.AllowFiltering = true;
			clientColumn.AllowResize = true;
			clientColumn.AllowSort = true;
			clientColumn.BackColor = System.Drawing.Color.Empty;
			clientColumn.Caption = "Client#";
			clientColumn.ExportAsDate = false;
			clientColumn.Name = "code";
			clientColumn.SearchEntryEnabled = true;
			clientColumn.SortType = System.Windows.Forms.SortOrder.None;
			clientColumn.Tag = null;
			clientColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			clientColumn.Visible = true;
			clientColumn.Width = 45;
			nameColumn.AllowEdit = false;
			nameColumn.AllowFiltering = true;
			nameColumn.AllowResize = true;
			nameColumn.AllowSort = true;
			nameColumn.BackColor = System.Drawing.Color.Empty;
			nameColumn.Caption = "Client Name";
			nameColumn.ExportAsDate = false;
			nameColumn.Name = "name";
			nameColumn.SearchEntryEnabled = true;
			nameColumn.SortType = System.Windows.Forms.SortOrder.None;
			nameColumn.Tag = null;
			nameColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			nameColumn.Visible = true;
			nameColumn.Width = 150;
			currencyColumn.AllowEdit = true;
			currencyColumn.AllowFiltering = true;
			currencyColumn.AllowResize = true;
			currencyColumn.AllowSort = true;
			currencyColumn.BackColor = System.Drawing.Color.Empty;
			currencyColumn.Caption = "Curr.";
			currencyColumn.ExportAsDate = false;
			currencyColumn.Name = "currency";
			currencyColumn.SearchEntryEnabled = true;
			currencyColumn.SortType = System.Windows.Forms.SortOrder.None;
			currencyColumn.Tag = null;
			currencyColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			currencyColumn.Visible = true;
			currencyColumn.Width = 50;
			gridClients.Columns.AddRange(new TzColumn[]
			{
				checkColumn,
				clientColumn,
				nameColumn,
				currencyColumn
			});
			// Only the "process" column gets a checkbox editor, and that column is what Select
			// All, Deselect All and the finish handler read.
			TzGridCheckBox col_processEdit = new TzGridCheckBox();
			gridClients.Columns["process"].EditControl = col_processEdit;
			base.InitForm();
		}

		protected override void Localization()
		{
			btn_SelectAll.TextID = 282009;
			btn_deSelectAll.TextID = 282010;
			gridClients.Columns["process"].CaptionID = 282011;
			gridClients.Columns["name"].CaptionID = 282013;
			gridClients.Columns["code"].CaptionID = 282012;
			gridClients.Columns["currency"].CaptionID = 3004;
			TextID = 301100;
			gb_RateKind.TextID = 301101;
			rb_Daily.TextID = 301102;
			rb_Monthly.TextID = 301103;
			line_Clients.TextID = 301105;
			base.Localization();
		}

		/// <summary>
		/// Expects a percentage from 0 to 100: the label and bar stay visible below 100 and are
		/// hidden at 100. DoEvents lets the status strip repaint while the handler is still running
		/// on the UI thread.
		/// </summary>
		private void SetProcessState(int progressPercent)
		{
			progressBar.Minimum = 0;
			progressBar.Maximum = 100;
			progressBar.Value = progressPercent;
			lb_Process.Visible = progressPercent < progressBar.Maximum;
			progressBar.Visible = progressPercent < progressBar.Maximum;
			Application.DoEvents();
		}

		private void btn_SelectAll_Click(object sender, EventArgs e)
		{
			foreach (TzRow rowRead in gridClients.Rows)
			{
				rowRead["process"].Value = true;
			}
		}

		private void btn_deSelectAll_Click(object sender, EventArgs e)
		{
			foreach (TzRow rowRead in gridClients.Rows)
			{
				rowRead["process"].Value = false;
			}
		}

		/// <summary>
		/// If the query fails or returns no "Client" table, the wizard steps back to the rate page
		/// instead of showing an empty grid.
		/// </summary>
		private void pageClients_ShowFromNext(object sender, EventArgs e)
		{
			DataTable clientList = null;

			using (TzQuery clientQuery = new TzQuery(this, TzCommand.BLGetClientTable))
			{
				using (TzQuery clientListQuery = netClient.ProcessQuery(clientQuery))
				{
					if (clientListQuery.Result == TzCommandError.None)
					{
						clientList = clientListQuery.DS.Tables["Client"];
					}
				}
			}
			if (clientList == null)
			{
				wizard.Back();
				return;
			}
			// Earlier rows are cleared, so revisiting the page reloads them, and the new rows are
			// added in one batch between BeginUpdate and EndUpdate.
			gridClients.BeginUpdate();
			gridClients.Rows.Clear();
			List<TzRow> rows = new List<TzRow>();
			foreach (DataRow clientRow in clientList.Rows)
			{
				TzRow newRow = gridClients.NewRow();
				// The finish handler reads "currency" and "GUID" from this DataRow, and GUID has
				// no grid column.
				newRow.Tag = clientRow;
				newRow["code"].Value = clientRow["code"];
				newRow["name"].Value = clientRow["name"];
				newRow["currency"].Value = clientRow["currency"];
				newRow["process"].Editable = true;
				rows.Add(newRow);
			}
			gridClients.Rows.AddRange(rows);
			gridClients.EndUpdate();
		}

		private async void pageClients_BeforeCloseFromNext(object sender, PageEventArgs e)
		{
			// This is set before the first await, because the handler returns to the wizard at
			// that point. The wizard's own close is cancelled, and the form closes itself in the
			// finally block.
			e.Cancel = true;
			try
			{
				SetProcessState(0);
				Dictionary<string, List<Guid>> clientsPerCurrency = new Dictionary<string, List<Guid>>();
				Dictionary<string, List<Guid>> clientsPerOptionsCurrency = new Dictionary<string, List<Guid>>();
				foreach (TzRow row in gridClients.Rows)
				{
					if (row["process"].BoolValue)
					{
						// Currency comes from the tagged DataRow, not from the grid cell. For
						// example, three checked EUR clients and one USD client give two keys.
						string currency = (string)(row.Tag as DataRow)["currency"];
						if (!clientsPerCurrency.TryGetValue(currency, out var clientGuides))
						{
							clientGuides = new List<Guid>();
							clientsPerCurrency.Add(currency, clientGuides);
						}
						clientGuides.Add((Guid)(row.Tag as DataRow)["GUID"]);
					}
				}
				bool failed = false;
				int current = 0;
				foreach (string currency in clientsPerCurrency.Keys)
				{
					// Progress uses integer division and advances before each download. For three
					// currencies it reports 33, 66 and then 100, which hides the bar before the
					// last import runs.
					SetProcessState(++current * 100 / (clientsPerCurrency.Count));

					var dtRates = await CurrencyTableRetreiver.GetCurrencyTable(currency, rb_Monthly.Checked, m_dateRate, System.Threading.CancellationToken.None);

					using (TzQuery query = new TzQuery(this, TzCommand.BLImportCurrencies))
					{
						// One query carries a "Client" table of GUIDs plus the downloaded rate
						// table, so it updates every client of this currency.
						DataTable tClients = query.DS.Tables.Add("Client");
						tClients.Columns.Add("GUID", typeof(System.Guid));
						foreach (Guid clientGUID in clientsPerCurrency[currency])
						{
							tClients.Rows.Add(clientGUID);
						}
						query.DS.Tables.Add(dtRates);

						using (TzQuery qResult = netClient.ProcessQuery(query, true))
						{
							if (qResult.Result != TzCommandError.None)
							{
								// A failed import only suppresses the success message, and the
								// loop still goes on to the remaining currencies.
								failed = true;
							}
						}
					}
				}
				if (!failed)
				{
					MessageBox.Show(TzClient.MainForm, TzLocalization.CreateText(301106, "Synchronisation of Exchange Rates has been finished successfully"), TzLocalization.CreateToolTipText(301106, "Exchange Rate Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				SetProcessState(100);
			}
			catch (Exception ex)
			{
				// Any exception, including one from a download, shows its message and ends the run
				// without processing the remaining currencies.
				MessageBox.Show(TzClient.MainForm, ex.Message, TzLocalization.CreateToolTipText(301106, "Exchange Rate Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// pageDownload comes before pageClients, and monthly rates are checked by default.
		/// pageClients is the finish page, and its ShowFromNext and BeforeCloseFromNext handlers
		/// drive the loading and the import.
		/// </summary>
		private void InitializeComponent()
		{
			wizard = new PelriDor.TzWizard();
			pageDownload = new PelriDor.TzWizardPage();
			gb_RateKind = new PelriDor.TzGroupBox();
			rb_Daily = new PelriDor.TzRadioButton();
			rb_Monthly = new PelriDor.TzRadioButton();
			pageClients = new PelriDor.TzWizardPage();
			gridClients = new PelriDor.TzGrid();
			tzPanel3 = new PelriDor.TzPanel();
			line_Clients = new PelriDor.Line();
			tzPanel1 = new PelriDor.TzPanel();
			btn_deSelectAll = new PelriDor.TzButton();
			btn_SelectAll = new PelriDor.TzButton();
			statusStrip = new StatusStrip();
			lb_Process = new ToolStripStatusLabel();
			progressBar = new ToolStripProgressBar();
			wizard.SuspendLayout();
			pageDownload.SuspendLayout();
			gb_RateKind.SuspendLayout();
			pageClients.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(gridClients)).BeginInit();
			tzPanel3.SuspendLayout();
			tzPanel1.SuspendLayout();
			statusStrip.SuspendLayout();
			SuspendLayout();
			// 
			// wizard
			// 
			wizard.Controls.Add(pageClients);
			wizard.Controls.Add(pageDownload);
			wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			wizard.Font = new System.Drawing.Font("Tahoma", 8.25F);
			wizard.Location = new System.Drawing.Point(0, 0);
			wizard.Name = "wizard";
			wizard.Pages.AddRange(new TzWizardPage[] {
            pageDownload,
            pageClients});
			wizard.Size = new System.Drawing.Size(600, 285);
			wizard.TabIndex = 0;
			// 
			// pageDownload
			// 
			pageDownload.Controls.Add(gb_RateKind);
			pageDownload.Dock = System.Windows.Forms.DockStyle.Fill;
			pageDownload.IsFinishPage = false;
			pageDownload.Location = new System.Drawing.Point(0, 0);
			pageDownload.Name = "pageDownload";
			pageDownload.Size = new System.Drawing.Size(600, 237);
			pageDownload.TabIndex = 0;
			// 
			// gb_RateKind
			// 
			gb_RateKind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			gb_RateKind.Controls.Add(rb_Daily);
			gb_RateKind.Controls.Add(rb_Monthly);
			gb_RateKind.Location = new System.Drawing.Point(3, 3);
			gb_RateKind.Name = "gb_RateKind";
			gb_RateKind.Size = new System.Drawing.Size(594, 75);
			gb_RateKind.TabIndex = 0;
			gb_RateKind.TabStop = false;
			gb_RateKind.Text = "Update Rates";
			gb_RateKind.TextID = 0;
			// 
			// rb_Daily
			// 
			rb_Daily.Location = new System.Drawing.Point(9, 44);
			rb_Daily.Name = "rb_Daily";
			rb_Daily.Size = new System.Drawing.Size(576, 24);
			rb_Daily.TabIndex = 1;
			rb_Daily.Text = "Daily Rates";
			rb_Daily.TextID = 0;
			rb_Daily.UseVisualStyleBackColor = true;
			// 
			// rb_Monthly
			// 
			rb_Monthly.Checked = true;
			rb_Monthly.Location = new System.Drawing.Point(9, 20);
			rb_Monthly.Name = "rb_Monthly";
			rb_Monthly.Size = new System.Drawing.Size(576, 18);
			rb_Monthly.TabIndex = 0;
			rb_Monthly.Text = "Average Monthly Rates";
			rb_Monthly.TextID = 0;
			rb_Monthly.UseVisualStyleBackColor = true;
			// 
			// pageClients
			// 
			pageClients.Controls.Add(gridClients);
			pageClients.Controls.Add(tzPanel3);
			pageClients.Controls.Add(tzPanel1);
			pageClients.Dock = System.Windows.Forms.DockStyle.Fill;
			pageClients.IsFinishPage = true;
			pageClients.Location = new System.Drawing.Point(0, 0);
			pageClients.Name = "pageClients";
			pageClients.Size = new System.Drawing.Size(600, 237);
			pageClients.TabIndex = 3;
			pageClients.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageClients_BeforeCloseFromNext);
			pageClients.ShowFromNext += new System.EventHandler(this.pageClients_ShowFromNext);
			// 
			// gridClients
			// 
			gridClients.ActivateFirstCellOnEnter = true;
			gridClients.AllowDelete = false;
			gridClients.AllowDrop = true;
			gridClients.AllowFiltering = true;
			gridClients.AllowMultiSelect = false;
			gridClients.BackColor = System.Drawing.Color.White;
			gridClients.CanAddNewRow = false;
			gridClients.CanSearch = false;
			gridClients.ColumnBackColor = System.Drawing.Color.LightGray;
			gridClients.ConfigActive = true;
			gridClients.ConfirmDelete = false;
			gridClients.CopyCellVisibleWhenCreateNewRow = false;
			gridClients.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			gridClients.Dock = System.Windows.Forms.DockStyle.Fill;
			gridClients.DoNotShowCaptionCreateNewRow = false;
			gridClients.FirstVisibleRowNumber = 0;
			gridClients.LineColor = System.Drawing.Color.LightGray;
			gridClients.Location = new System.Drawing.Point(0, 28);
			gridClients.Name = "gridClients";
			gridClients.ReadOnly = false;
			gridClients.RowsCount = 0;
			gridClients.RowsCountToSendRequest = 5;
			gridClients.ShowExportExcel = true;
			gridClients.Size = new System.Drawing.Size(600, 175);
			gridClients.Sortable = true;
			gridClients.TabIndex = 6;
			gridClients.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			gridClients.VirtualSorting = false;
			// 
			// tzPanel3
			// 
			tzPanel3.Controls.Add(line_Clients);
			tzPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			tzPanel3.Location = new System.Drawing.Point(0, 0);
			tzPanel3.Name = "tzPanel3";
			tzPanel3.Size = new System.Drawing.Size(600, 28);
			tzPanel3.TabIndex = 8;
			// 
			// line_Clients
			// 
			line_Clients.Caption = "Update Clients:";
			line_Clients.ForeColor = System.Drawing.Color.Blue;
			line_Clients.LineColor = System.Drawing.Color.DarkGray;
			line_Clients.LineOrientation = PelriDor.LineOrientation.Horizontal;
			line_Clients.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			line_Clients.LineWidth = 1;
			line_Clients.Location = new System.Drawing.Point(3, 7);
			line_Clients.Name = "line_Clients";
			line_Clients.Size = new System.Drawing.Size(585, 18);
			line_Clients.TabIndex = 30;
			line_Clients.Text = "Update Clients:";
			line_Clients.TextID = 0;
			// 
			// tzPanel1
			// 
			tzPanel1.Controls.Add(btn_deSelectAll);
			tzPanel1.Controls.Add(btn_SelectAll);
			tzPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			tzPanel1.Location = new System.Drawing.Point(0, 203);
			tzPanel1.Name = "tzPanel1";
			tzPanel1.Size = new System.Drawing.Size(600, 34);
			tzPanel1.TabIndex = 7;
			// 
			// btn_deSelectAll
			// 
			btn_deSelectAll.BackColor = System.Drawing.SystemColors.Control;
			btn_deSelectAll.Location = new System.Drawing.Point(98, 6);
			btn_deSelectAll.Name = "btn_deSelectAll";
			btn_deSelectAll.Size = new System.Drawing.Size(75, 23);
			btn_deSelectAll.TabIndex = 1;
			btn_deSelectAll.Text = "Deselect All";
			btn_deSelectAll.TextID = 0;
			btn_deSelectAll.TooltipText = "";
			btn_deSelectAll.UseVisualStyleBackColor = true;
			btn_deSelectAll.Click += new System.EventHandler(this.btn_deSelectAll_Click);
			// 
			// btn_SelectAll
			// 
			btn_SelectAll.BackColor = System.Drawing.SystemColors.Control;
			btn_SelectAll.Location = new System.Drawing.Point(3, 6);
			btn_SelectAll.Name = "btn_SelectAll";
			btn_SelectAll.Size = new System.Drawing.Size(75, 23);
			btn_SelectAll.TabIndex = 0;
			btn_SelectAll.Text = "Select All";
			btn_SelectAll.TextID = 0;
			btn_SelectAll.TooltipText = "";
			btn_SelectAll.UseVisualStyleBackColor = true;
			btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
			// 
			// statusStrip
			// 
			statusStrip.Items.AddRange(new ToolStripItem[] {
            lb_Process,
            progressBar});
			statusStrip.Location = new System.Drawing.Point(0, 285);
			statusStrip.Name = "statusStrip";
			statusStrip.Size = new System.Drawing.Size(600, 22);
			statusStrip.TabIndex = 1;
			statusStrip.Text = "statusStrip1";
			// 
			// lb_Process
			// 
			lb_Process.Name = "lb_Process";
			lb_Process.Size = new System.Drawing.Size(47, 17);
			lb_Process.Text = "Process";
			lb_Process.Visible = false;
			// 
			// progressBar
			// 
			progressBar.Name = "progressBar";
			progressBar.Size = new System.Drawing.Size(100, 16);
			progressBar.Visible = false;
			// 
			// TzFormSyncCurrency
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(600, 307);
			Controls.Add(wizard);
			Controls.Add(statusStrip);
			MinimumSize = new System.Drawing.Size(400, 240);
			Name = "TzFormSyncCurrency";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Exchange Rate Sinchronization";
			wizard.ResumeLayout(false);
			pageDownload.ResumeLayout(false);
			gb_RateKind.ResumeLayout(false);
			pageClients.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(gridClients)).EndInit();
			tzPanel3.ResumeLayout(false);
			tzPanel1.ResumeLayout(false);
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
