/*
 * Lets the user pick several reports by dragging them from a source tree into a flat target list,
 * then returns the picked IDs and names through List. LoadData must run before the form is shown:
 * it finds the current report language row, deserializes that row's tree layout and fills the
 * source tree, hiding report groups the user may not print. A drop into the target copies every
 * report under the dropped node as a top-level entry. A drop back onto the source or the Delete
 * key removes an entry. On OK, List is filled from the target's nodes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;

using IxtaVik;
using PelriDor;
using ZenveRa;

namespace PelvaTor
{
	public class TzFormPrintSeveralReports : TzForm
	{
		private TzPanel pnl_Bottom;
		private TzButton btn_Cancel;
		private TzButton btn_OK;
		private TzGroupBox gb_ReportsFrom;
		private TzReportTree tv_From;
		private TzGroupBox gb_ReportsTo;
		private TzReportTree tv_To;
		private TzPanel pnl_main;
		private TzReportGroup reportGroup;
		public Dictionary<int, string> List
		{
			get
			{
				return list;
			}
		}
		/// <summary>
		/// Written only by btn_OK_Click and keyed by report ID, so a report dropped twice yields
		/// one entry. It is not cleared between OK clicks.
		/// </summary>
		private Dictionary<int, string> list = new Dictionary<int, string>();
	
		public TzFormPrintSeveralReports()
		{
			InitializeComponent();
			
			ImageList imgListReports = new ImageList();
			imgListReports.ImageSize = new Size(16, 16);
			// Index 0 is the group icon and index 1 the report icon, which is why LoadData sets
			// both report image indexes to 1.
			imgListReports.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.ReportGroup.ico")));
			imgListReports.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Report.ico")));
			tv_From.ImageList = imgListReports;
			tv_From.NodeFromOtherTreeDropped += new NodeFromOtherTreeDroppedEventHandler(tv_From_NodeFromOtherTreeDropped);
			tv_From.LabelEdit = false;
		
			imgListReports = new ImageList();
			imgListReports.ImageSize = new Size(16, 16);
			// The target list holds only the report icon, at index 0, which AddNode assigns to
			// every node it creates.
			imgListReports.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Report.ico")));
			tv_To.ImageList = imgListReports;
			tv_To.NodeFromOtherTreeDropped += new NodeFromOtherTreeDroppedEventHandler(tv_To_NodeFromOtherTreeDropped);
			tv_To.KeyDown += new KeyEventHandler(tv_To_KeyDown);
			tv_To.DeletePressed += new TreeViewEventHandler(tv_To_DeletePressed);
			tv_To.FlagNotReDragDrop = true;
			tv_To.LabelEdit = false;
		}
	
		public void LoadData(DataSet ds, TzReportGroup reportGroup)
		{
			this.reportGroup = reportGroup;
			DataTable dt_Reports = ds.Tables["Report"];
			DataTable dt_RepLanguages = ds.Tables["RepLanguage"];
			DataTable dt_FullReportList = ds.Tables["FullReportList"];
		
			// report language
			tv_From.BeginUpdate();
			tv_From.Nodes.Clear();
			TzRepLanguageDataRow selectedReportLanguage = null;
			// The loop stops at the first row whose ID equals this value; if no row matches, the
			// method throws below.
			int iCurrentID = TzClient.Instance.ReportLanguageFID;
			foreach (DataRow dr in dt_RepLanguages.Rows)
			{
				TzRepLanguageDataRow row = new TzRepLanguageDataRow();
				row.Import(dr);
				// Only when no language is selected (-1) are the name fields of each row checked
				// replaced with localized "None" text.
				if (iCurrentID == -1)
				{
					row[TzRepLanguageFilter.LanguageName].Value = TzLocalization.CreateText(532800, "None");
					row[TzRepLanguageFilter.CountryName].Value = TzLocalization.CreateText(532801, "None");
				}
				if (row[TzRepLanguageFilter.ID].IntValue == iCurrentID)
				{
					selectedReportLanguage = row;
					break;
				}
			}
			if (selectedReportLanguage == null)
				throw new Exception("Internal error: there is no selected report language");

			string sReportTreeConfig = selectedReportLanguage[TzRepLanguageFilter.ReportTreeConfig].StringTrimValue;
			TzReportTreeConfig reportTreeConfig = new TzReportTreeConfig();
			// The tree layout comes from the selected language row, so each report language can
			// arrange the source tree differently.
			TzConfigManager.Deserialize(reportTreeConfig, sReportTreeConfig);
			TzTreeConfigManager treeConfigManager = new TzTreeConfigManager(reportTreeConfig);
			treeConfigManager.ReportImageIndex = 1;
			treeConfigManager.ReportFramesImageIndex = 1;
			List<TzReportInfo> reports = new List<TzReportInfo>();
			List<TzReportInfo> fullReportList = new List<TzReportInfo>();
			foreach (DataRow dr in dt_Reports.Rows)
			{
				TzReportInfo rootReportGroup = new TzReportInfo();
				rootReportGroup.Import(dt_Reports, dr);
				reports.Add(rootReportGroup);
			}
			foreach (DataRow dr in dt_FullReportList.Rows)
			{
				TzReportInfo fullReportInfo = new TzReportInfo();
				fullReportInfo.Import(dt_FullReportList, dr);
				fullReportList.Add(fullReportInfo);
			}
		
			// Groups the user may not print are passed to Load and are not shown in the source
			// tree.
			List<TzReportGroup> hidedGroups = GetHidedGroups();
			// The empty row list is passed in place of extra data rows, so only the two report
			// lists feed the tree.
			treeConfigManager.Load(tv_From, this.reportGroup, reports, fullReportList, new List<TzDataRow>(), hidedGroups);
			tv_From.EndUpdate();
		}
	
		protected override void Localization()
		{
			base.Localization();

			// Zeroing the text IDs leaves the designer texts such as "Source Reports" and "OK" in
			// place.
			TextID = 0;
			this.btn_OK.TextID = 0;
			this.btn_Cancel.TextID = 0;
			this.gb_ReportsFrom.TextID = 0;
			this.gb_ReportsTo.TextID = 0;
		}

		private List<TzReportGroup> GetHidedGroups()
		{
			List<TzReportGroup> list = new List<TzReportGroup>();
			// Filtering applies only when the whole report set is shown; for a single group the
			// list stays empty and nothing is hidden.
			if (reportGroup == TzReportGroup.All)
			{
				if (!TzClient.Instance.SaR.Access(TzAccessArea.AccountingPlan, TzAccessMethod.Print))
					list.Add(TzReportGroup.AccountingPlan);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.BalanceSheet, TzAccessMethod.Print))
					list.Add(TzReportGroup.BalanceSheet);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.BusinessResult, TzAccessMethod.Print))
					list.Add(TzReportGroup.BusinessResult);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.Cashbook, TzAccessMethod.Print))
					list.Add(TzReportGroup.Cashbook);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.CashBalanceSheet, TzAccessMethod.Print))
					list.Add(TzReportGroup.CashBalanceSheet);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.JournalEntries, TzAccessMethod.Print))
					list.Add(TzReportGroup.JournalEntries);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.TaxJournal, TzAccessMethod.Print))
					list.Add(TzReportGroup.TaxJournal);
				if (!TzClient.Instance.SaR.Access(TzAccessArea.Vat, TzAccessMethod.Print))
					list.Add(TzReportGroup.VAT);
			}
			return list;
		}

		private void AddNode(TreeNode node)
		{
			// Nodes without a report tag, such as groups, are not copied, but their children still
			// are. Dropping a group holding two subgroups of three reports each adds six flat
			// entries.
			if (node.Tag != null && node.Tag is TzReportInfo)
			{
				TzReportInfo src = node.Tag as TzReportInfo;
				TreeNode newNode = new TreeNode(src["name"].StringTrimValue);
				newNode.Tag = src;
				newNode.ImageIndex = 0;
				newNode.SelectedImageIndex = 0;
				tv_To.Nodes.Add(newNode);
			}
			foreach (TreeNode t in node.Nodes)
			{
				AddNode(t);
			}
		}

		private void CheckCanSave()
		{
			btn_OK.Enabled = tv_To.Nodes.Count > 0;
		}

		private void tv_To_NodeFromOtherTreeDropped(TreeNode node)
		{
			AddNode(node);
			CheckCanSave();
		}

		private void tv_From_NodeFromOtherTreeDropped(TreeNode node)
		{
			// Returning a node to the source only takes it out of the target; the source tree is
			// not changed.
			tv_To.Nodes.Remove(node);
			CheckCanSave();
		}

		private void tv_To_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && tv_To.SelectedNode != null)
				tv_To.Nodes.Remove(tv_To.SelectedNode);
			// Runs after every key, so the OK button also reflects removals made by the Delete
			// key.
			CheckCanSave();
		}

		private void tv_To_DeletePressed(object sender, TreeViewEventArgs e)
		{
			if (e.Node == null)
				return;
			// This path does not call CheckCanSave, so the OK button is not refreshed here.
			e.Node.Remove();
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			foreach (TreeNode node in tv_To.Nodes)
			{
				// The cast relies on AddNode, which only adds nodes tagged with a report. Setting
				// DialogResult then closes the modal dialog.
				TzReportInfo src = (TzReportInfo)node.Tag;
				list[src.ID.IntValue] = src["name"].StringTrimValue;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.pnl_main = new PelriDor.TzPanel();
			this.gb_ReportsTo = new PelriDor.TzGroupBox();
			this.tv_To = new ZenveRa.TzReportTree();
			this.gb_ReportsFrom = new PelriDor.TzGroupBox();
			this.tv_From = new ZenveRa.TzReportTree();
			this.pnl_Bottom = new PelriDor.TzPanel();
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.pnl_main.SuspendLayout();
			this.gb_ReportsTo.SuspendLayout();
			this.gb_ReportsFrom.SuspendLayout();
			this.pnl_Bottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_main
			// 
			this.pnl_main.Controls.Add(this.gb_ReportsTo);
			this.pnl_main.Controls.Add(this.gb_ReportsFrom);
			this.pnl_main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_main.Location = new System.Drawing.Point(0, 0);
			this.pnl_main.Name = "pnl_main";
			this.pnl_main.Size = new System.Drawing.Size(498, 425);
			this.pnl_main.TabIndex = 0;
			// 
			// gb_ReportsTo
			// 
			this.gb_ReportsTo.Controls.Add(this.tv_To);
			this.gb_ReportsTo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_ReportsTo.Location = new System.Drawing.Point(250, 0);
			this.gb_ReportsTo.Name = "gb_ReportsTo";
			this.gb_ReportsTo.Size = new System.Drawing.Size(248, 425);
			this.gb_ReportsTo.TabIndex = 4;
			this.gb_ReportsTo.TabStop = false;
			this.gb_ReportsTo.Text = "Target Reports";
			// 
			// tv_To
			// 
			this.tv_To.AfterCreateNewFolder = false;
			this.tv_To.AllowDrop = true;
			this.tv_To.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tv_To.CheckBoxes = false;
			this.tv_To.ConfigManager = null;
			this.tv_To.FlagNotReDragDrop = false;
			this.tv_To.HideSelection = true;
			this.tv_To.ImageList = null;
			this.tv_To.LabelEdit = true;
			this.tv_To.Location = new System.Drawing.Point(6, 20);
			this.tv_To.Name = "tv_To";
			this.tv_To.ReportGroup = IxtaVik.TzReportGroup.All;
			this.tv_To.Scrollable = true;
			this.tv_To.SelectedNode = null;
			this.tv_To.ShowPlusMinus = true;
			this.tv_To.Size = new System.Drawing.Size(233, 399);
			this.tv_To.TabIndex = 1;
			// 
			// gb_ReportsFrom
			// 
			this.gb_ReportsFrom.Controls.Add(this.tv_From);
			this.gb_ReportsFrom.Dock = System.Windows.Forms.DockStyle.Left;
			this.gb_ReportsFrom.Location = new System.Drawing.Point(0, 0);
			this.gb_ReportsFrom.Name = "gb_ReportsFrom";
			this.gb_ReportsFrom.Size = new System.Drawing.Size(250, 425);
			this.gb_ReportsFrom.TabIndex = 3;
			this.gb_ReportsFrom.TabStop = false;
			this.gb_ReportsFrom.Text = "Source Reports";
			// 
			// tv_From
			// 
			this.tv_From.AfterCreateNewFolder = false;
			this.tv_From.AllowDrop = true;
			this.tv_From.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tv_From.CheckBoxes = false;
			this.tv_From.ConfigManager = null;
			this.tv_From.FlagNotReDragDrop = false;
			this.tv_From.HideSelection = true;
			this.tv_From.ImageList = null;
			this.tv_From.LabelEdit = false;
			this.tv_From.Location = new System.Drawing.Point(6, 20);
			this.tv_From.Name = "tv_From";
			this.tv_From.ReportGroup = IxtaVik.TzReportGroup.All;
			this.tv_From.Scrollable = true;
			this.tv_From.SelectedNode = null;
			this.tv_From.ShowPlusMinus = true;
			this.tv_From.Size = new System.Drawing.Size(238, 399);
			this.tv_From.TabIndex = 0;
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 425);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(498, 51);
			this.pnl_Bottom.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.Enabled = false;
			this.btn_OK.Location = new System.Drawing.Point(330, 16);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(411, 16);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 0;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// TzFormPrintSeveralReports
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(498, 476);
			this.Controls.Add(this.pnl_main);
			this.Controls.Add(this.pnl_Bottom);
			this.MinimizeBox = false;
			this.Name = "TzFormPrintSeveralReports";
			this.pnl_main.ResumeLayout(false);
			this.gb_ReportsTo.ResumeLayout(false);
			this.gb_ReportsFrom.ResumeLayout(false);
			this.pnl_Bottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
