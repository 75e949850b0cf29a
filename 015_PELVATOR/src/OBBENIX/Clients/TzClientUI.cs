/*
 * Event handlers of the main client window route user input and network-client events to the
 * shared netClient object. Selection handlers for fiscal years and VAT periods forward a choice
 * only while the matching locker is not locked. Menu and toolbar handlers read settings, templates
 * or links from each item's Tag and hand them to netClient, or open dialogs, keeping some forms in
 * fields that are cleared on close so one instance is reused. Handlers for netClient's send, read
 * and wait events switch to the UI thread with Invoke before updating the status bar, progress bar
 * and abort button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;

using IxtaVik;
using DradaVel;
using PelriDor;

using PelvaTor;

namespace PelvaTor
{
	public partial class TzClientUI : PelriDor.UI
	{
		#region declarations

		/// <summary>
		/// One locker per list-backed control; the fiscal-year and VAT-period selection handlers
		/// below check theirs before passing a selection on to netClient.
		/// </summary>
		private TzEventLocker m_LockClients = new TzEventLocker(true, null);
		private TzEventLocker m_LockFiscalYears = new TzEventLocker(true, null);
		private TzEventLocker m_LockVATPeriods = new TzEventLocker(true, null);
		private TzEventLocker m_LockLanguageDesign = new TzEventLocker(true, null);
		private TzEventLocker m_LockSchema = new TzEventLocker(true, null);

		private readonly object syncObj = new object();
		private BlockingCollection<ActionMessage> actionHandlers = new BlockingCollection<ActionMessage>();
		private System.Windows.Forms.Timer animationTimer = new Timer();
		#endregion declarations

		#region cbo_events
		private void tcb_FiscalYears_SelectedItemChanged(object sender, EventArgs e)
		{
			// Index -1 means no item is selected, for example after the list is cleared, so there
			// is nothing to cast or forward.
			if(tcb_FiscalYears.SelectedIndex == -1)
				return;

			if(!m_LockFiscalYears.Locked)
			{
				FiscalYear fiscalYear = (FiscalYear)tcb_FiscalYears.SelectedItem;
				netClient.SetGlobalFiscalYear(fiscalYear);
			}
		}

		private void tcb_VATPeriods_SelectedItemChanged(object sender, EventArgs e)
		{
			if(tcb_VATPeriods.SelectedIndex == -1)
				return;
			
			// Same guard as for fiscal years: the selection reaches netClient only while this
			// locker reports unlocked.
			if(m_LockVATPeriods.Unlocked)
			{
				// User manipulates the combo.

				VATPeriod period = (VATPeriod)tcb_VATPeriods.SelectedItem;
				netClient.SetGlobalVATPeriod(period);
			}
		}

		#endregion cbo_events

		#region button_events
		private void btn_Abort_Click(object sender, EventArgs e)
		{
			netClient.Abort();
		}
		#endregion button_events

		#region toolbar_events

		private void formRules_Disposed(object sender, EventArgs e)
		{
			// Clearing the field lets later code tell that the rules form is gone and build a new
			// one.
			formRules = null;
		}

		private void importItem_Click(object sender, EventArgs e)
		{
			TelbeNix.TzImportSettings settings = (sender as TzMenuItem).Tag as TelbeNix.TzImportSettings;
			netClient.Import(false, false, settings);
		}

		private void editImportItem_Click(object sender, EventArgs e)
		{
			ToolStripItem toolStripItem = sender as TzMenuItem;
			TelbeNix.TzImportSettings settings = toolStripItem.Tag as TelbeNix.TzImportSettings;
			// The plain import handler passes false, false; here the first argument is true, and
			// custom is true only for the item with exactly this name, so renaming that item
			// changes which import path runs.
			bool custom = (toolStripItem.Name == "newCustomImportTemplateItem");
			netClient.Import(true, custom, settings);
		}

		private void delImportItem_Click(object sender, EventArgs e)
		{
			// Both delete handlers read the Tag as TzTemplateSettings, so the same netClient call
			// serves import and export menu items.
			TelbeNix.TzTemplateSettings settings = (sender as TzMenuItem).Tag as TelbeNix.TzTemplateSettings;
			netClient.DeleteTemplateSettings(settings);
		}

		private void exportItem_Click(object sender, EventArgs e)
		{
			TelbeNix.TzExportSettings settings = (sender as TzMenuItem).Tag as TelbeNix.TzExportSettings;
			netClient.Export(false, settings, null);
		}

		private void editExportItem_Click(object sender, EventArgs e)
		{
			TelbeNix.TzExportSettings settings = (sender as TzMenuItem).Tag as TelbeNix.TzExportSettings;
			netClient.Export(true, settings, null);
		}

		private void delExportItem_Click(object sender, EventArgs e)
		{
			TelbeNix.TzTemplateSettings settings = (sender as TzMenuItem).Tag as TelbeNix.TzTemplateSettings;
			netClient.DeleteTemplateSettings(settings);
		}
		#endregion

		#region menu_events
		private void mi_RecentClient_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				// Recent-client menu items carry their Client in Tag; the cast throws if some
				// other object is stored there.
				DradaVel.Client client = (DradaVel.Client)item.Tag;
				netClient.SetGlobalClient(client);
			}
		}
		private void mbi_ClientVerify_Click(object sender, System.EventArgs e)
		{
			netClient.VerifyClient(true);
		}

		private void mi_Tool_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			// Items whose Tag is not a TzTool are ignored.
			if(item != null && item.Tag is TzTool)
				TzTypesSettings.StartTool(item.Tag as TzTool);
		}
		
		private void mi_COAMigration_Click(object sender, EventArgs e)
		{
			using (var migrationForm = new COAMigrationTool.MigrationForm())
			{
				migrationForm.Manager = netClient;
				migrationForm.ShowDialog();
			}
		}

		private void mi_SageMigration_Click(object sender, EventArgs e)
		{
			// _formMigration is non-null only while the modal dialog runs. The finally block
			// clears it even if construction or ShowDialog throws, so a later click opens a fresh
			// form instead of activating a disposed one.
			if (_formMigration != null)
			{
				_formMigration.Activate();
			}
			else
			{
				try
				{
					using (var migrationForm = new PelvaTor.Features.Migration.FormMigration(netClient))
					{
						_formMigration = migrationForm;
						migrationForm.ShowDialog(this);
					}
				}
				finally
				{
					_formMigration = null;
				}
			}
		}

		private void mbi_ToolsSettings_Click(object sender, System.EventArgs e)
		{
			if (formExternalTools != null)
				formExternalTools.Activate();
			else
			{
				// Modeless form: the Disposed handler resets the field, so the next click creates
				// a new window instead of activating a closed one.
				formExternalTools = new TzFormExternalTools();
				formExternalTools.Name = "TzFormExternalTools";
				formExternalTools.OnApplyHandler = FillExternalTools;
				formExternalTools.Disposed += new EventHandler((s, a) => { formExternalTools = null; });
				formExternalTools.Show(TzClient.MainForm);
			}
		}

		private void mbi_DeleteVATPeriods_Click(object sender, System.EventArgs e)
		{
			using (TzFormVATDeletePeriods dialog = new TzFormVATDeletePeriods())
				dialog.ShowDialog();
		}

		private void mbi_CreateBackPostingsBalanceCF_Click(object sender, System.EventArgs e)
		{
			using (TzFormBackPostingsCF dialog = new TzFormBackPostingsCF())
				dialog.ShowDialog();
		}
		#endregion menu_events
		
		#region timer_events
		private void beamTimer_Tick(object sender, EventArgs e)
		{
			// Each tick triggers a monitor pass with true.
			OnMonitor(true);
		}
		#endregion timer_events

		#region toolbar_events

		private void tcb_Templates_SelectedItemChanged(object sender, EventArgs e)
		{
			if(tcb_Templates.SelectedIndex == -1 || netClient == null)
				return;

			// The item is captured before the reset below. Setting SelectedIndex to -1 raises this
			// event again, and that nested call returns at the -1 check, so the combo acts as a
			// one-shot template picker.
			TemplateItem tBuilder = tcb_Templates.SelectedItem as TemplateItem;
            tcb_Templates.SelectedIndex = -1;
			tcb_Templates.Text = "";
			
			TzTransactionForm transactionForm = netClient.FormTransaction;
			if(transactionForm != null)
			{
				// The editor mode is set before RunTemplate so the template runs in the mode that
				// matches its editor type.
				InitModeByEditorType(tBuilder.editorType);
				transactionForm.RunTemplate(tBuilder);
			}
		}

		private void btn_shortcut_Click(object sender, EventArgs e)
		{
			if(netClient == null)
				return;

			TemplateItem item = ((TzToolStripButton)sender).Tag as TemplateItem;			
			TzTransactionForm transactionForm = netClient.FormTransaction;
			if(transactionForm != null)
			{
				InitModeByEditorType(item.editorType);
				transactionForm.RunTemplate(item);
			}
		}

		private void mbi_ObbenixMap_Click(object sender, System.EventArgs e)
		{
			if ((sender as TzMenuItem).Checked)
				ShowTreeMap();
			else
				HideTreeMap();
		}

		private void btn_Map_Click(object sender, System.EventArgs e)
		{
			ShowTreeMap();
		}

		private void mbi_TemplateEdit_Click(object sender, EventArgs e)
		{
			using(TzFormTemplate dialog = new TzFormTemplate(TzTransactionEditorType.General))
			{
				// GetTemplates returning 0 is taken as success; any other value skips showing the
				// dialog.
				if(dialog.GetTemplates("") == 0)
					dialog.ShowDialog(TzClient.MainForm);
			}
		}

		#endregion toolbar_events

		#region ObbenixTreeMap_events

		private void obbenixTreeMap_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode node = obbenixTreeMap.SelectedNode;
			if(node == null || node.Tag == null)
				return;

			ISpeedLink currLink = node.Tag as ISpeedLink;
			// The link runs first; the map closes only when the double-clicked link is the
			// currently selected one.
			currLink.Go();

			if(currLink == selectedLink)
				HideTreeMap();
		}

		#endregion ObbenixTreeMap_events

		#region others
		private void loc_Version_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			loc_Version.Text = args.Text;
			if(sbl_Version != null)
				FillVersion();
		}

		private void sbl_Version_Click(object sender, EventArgs e)
		{
			About();
		}

		#endregion others
		
		#region netClient_events

		private void mbi_RunSecondClient_Click(object sender, EventArgs e)
		{
			// A second process of the same program starts with this session's server address,
			// login, pass key and ID on its command line.
			System.Diagnostics.Process.Start(TzTypesSettings.PelvaTorPath, string.Format("-ip={0} -login={1} -passkey={2} -pid={3}", netClient.ServerAddress, netClient.LoginName, netClient.PassKey, netClient.ID));
		}

		private void mbi_ExcelTemplates_Click(object sender, EventArgs e)
		{
			string languageName = string.Empty;

			using(TzQuery query = new TzQuery(this, TzCommand.SqlOperMisc)) // LSA_CF_INIT_REPORTING
			{
				using(TzQuery ret = netClient.ProcessQuery(query))
				{
					// languageName stays empty unless the query returns 0 and the RepLanguage
					// table has at least one row, and only the first row's name is used.
					if(ret.Result == 0 && ret.DS.Tables["RepLanguage"].Rows.Count > 0)
						languageName = ret.DS.Tables["RepLanguage"].Rows[0]["name"].ToString();
				}
			}

			TzUtils.RunExcelTemplate(languageName);
		}

		private void Manager_OnSendData(TzQuery query)
		{
			// Called from a network thread, the handler re-runs itself synchronously on the UI
			// thread and returns, so control updates below happen only on the UI thread.
			if (InvokeRequired)
			{
				this.Invoke(new QueryEventHandler(Manager_OnSendData), new object[] {query});
				return;
			}

			sendTime = query.Time;
			
			sbi_Cmd.Value = query.Cmd.GetName();
			sbi_Size.Value = query.DataSize.ToString();
			// The elapsed-time field is cleared on send and filled later by Manager_OnWaitData.
			sbi_Time.Value = "";
			tpb_Progress.Style = ProgressBarStyle.Marquee;
			btn_Abort.Enabled = true;
		}

		private void Manager_OnReadData(TzQuery query)
		{
			if (InvokeRequired)
			{
				this.Invoke(new QueryEventHandler(Manager_OnReadData), new object[] {query});
				return;
			}

			readTime = query.Time;

			sbi_Cmd.Value = query.Cmd.GetName();
			sbi_Size.Value = query.DataSize.ToString();
			// While netClient is still processing, for example with further queries pending, the
			// marquee and abort button stay active.
			if(!netClient.IsProcessing)
			{
				tpb_Progress.Style = ProgressBarStyle.Blocks;
				btn_Abort.Enabled = false;
			}
		}

		private void Manager_OnWaitData(TimeSpanEventArgs args)
		{
			if (InvokeRequired)
			{
				this.Invoke(new TimeSpanEventHandler(Manager_OnWaitData), new object[] {args});
				return;
			}

			sbi_Time.Value = args.ToString();
		}

		private void AccessManager_AccessUpdated()
		{
			RefreshPicture();
		}
		#endregion netClient_events

		#region bar_Management_events

		private void TopToolStripPanel_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				// Dropping on the panel itself is refused; dragging a speed link over it only
				// reveals the management bar as a target.
				if (node.Tag != null && node.Tag is ISpeedLink)
				{
					e.Effect = DragDropEffects.None;
					ShowBarManagement();
				}
			}
		}

		private void TopToolStripPanel_DragLeave(object sender, EventArgs e)
		{
			Point p = PointToClient(Cursor.Position);
			// The bar hides only when it has no items and the cursor has left its bounds, so a bar
			// holding links stays visible.
			if (bar_Management.Items.Count == 0)
				if (!bar_Management.Bounds.Contains(p))
					bar_Management.Visible = false;

		}

		private void bar_Management_Changed()
		{
			// Every change to the management bar is saved to the user configuration at once.
			if(netClient != null)
				netClient.SaveUserConfig();
		}

		#endregion bar_Management_events

		#region status_bar_events

		private void sbi_Warnings_Click(object sender, EventArgs e)
		{
			HandleWarningHandlers();
		}

		private void sbi_Notification_Collapsed(object sender, EventArgs e)
		{
			DataPane.Control2Remove(sbi_Notification.NotificationPanel, false);
		}

		private void sbi_Notification_Expanded(object sender, EventArgs e)
		{
			var panel = sbi_Notification.NotificationPanel;

			// Position and size are set before the panel is added; Dock Fill, applied after
			// adding, then makes it fill its container.
			panel.Location = Point.Empty;
			panel.Height = DataPane.Height;
			panel.Width = 320;

			DataPane.Control2Add(panel);
			panel.Dock = DockStyle.Fill;
		}
		#endregion status_bar_events
	}
}
