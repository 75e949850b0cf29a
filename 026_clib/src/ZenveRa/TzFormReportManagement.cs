/*
 * Runs a two-page wizard that imports reports into a report set, restores one from embedded
 * resources, exports reports to XML or deletes them. LoadData hands in the report sets and stored
 * reports. The first page sets choosedType and, for XML or resources, loads the source reports at
 * once. Closing that page fills tv_From with the source and, for imports, tv_To with the target
 * set, linking the two trees through ht_reportsFrom and ht_reportsTo, both keyed by report type.
 * The user edits the mapping by drag and drop, context menu or buttons, and closing the main page
 * turns the trees into the result tables read through the public properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZenveRa
{
	/// <summary>
	/// Holds all wizard state in fields. LoadData has to run before the form is shown, because
	/// OnLoad and the page handlers read ReportSets, systemReports, reportGroup and toReportSetFID,
	/// which only LoadData sets.
	/// </summary>
	public class TzFormReportManagement : PelriDor.TzForm
	{
		#region Private classes

		/// <summary>
		/// Report row with two extra fields: the report text and the id of the report set it
		/// belongs to. Its ToString returns the trimmed name, so the report name appears wherever
		/// the object is turned into text.
		/// </summary>
		private class ReportInfo : IxtaVik.TzReportInfo
		{
			protected override void InitFields()
			{
				base.InitFields();

				// report string !
				AddField("reportBody", typeof(string), string.Empty);

				// CheckReportsToReportSet reads this as an int and keeps only reports whose value
				// equals the source or target set id.
				AddField("repLanguageFID", typeof(string), string.Empty);
			}

			#region Override methods

			public override string ToString()
			{
				return this["name"].StringTrimValue;
			}
			#endregion
		}

		/// <summary>
		/// Working entry held in ht_reportsFrom and ht_reportsTo. ReportAction tracks the mapping
		/// state. TreeNode is the node the entry belongs to. ReportIdTo on a source entry names the
		/// target report it overrides. ReportIdFrom on a target entry names its source. TreeNodeTo
		/// on a source entry is the new node created for it in tv_To.
		/// </summary>
		private class RepInfo : ReportInfo
		{
			public TzReportAction ReportAction;
			public TreeNode TreeNode;
			public Guid ReportIdFrom = Guid.Empty;
			public Guid ReportIdTo = Guid.Empty;
			public TreeNode TreeNodeTo;
			public bool IsFolder;
		}

		/// <summary>
		/// None means a source report is not placed yet. New means it is copied as a new target
		/// report. Override pairs a source with an existing target report. Existing marks a target
		/// report left as it is; ImportReportsByDefault sets it on every target entry that is still
		/// None.
		/// </summary>
		private enum TzReportAction
		{
			None = 0,
			New,
			Override,
			Existing
		}

		#endregion Private classes

		#region Private fields

		/// <summary>
		/// Id of the target report set, set by LoadData. The set with id -1 gets localized "None"
		/// texts for display, and its code and name are blanked in the results.
		/// </summary>
		private int toReportSetFID = -2;

		/// <summary>
		/// Source reports grouped by type, rebuilt from tv_From by FillHash in import modes only.
		/// AddNode, the clear methods and FindImportNode look entries up here by type, so a type
		/// that is missing raises KeyNotFoundException.
		/// </summary>
		private Dictionary<IxtaVik.TzReportType, List<RepInfo>> ht_reportsFrom = new Dictionary<IxtaVik.TzReportType, List<RepInfo>>();

		/// <summary>
		/// Target reports grouped by type. FillReportsTo fills it from tv_To, and AddNode and
		/// menuItem_Click append entries as reports are added or overridden.
		/// </summary>
		private Dictionary<IxtaVik.TzReportType, List<RepInfo>> ht_reportsTo = new Dictionary<IxtaVik.TzReportType, List<RepInfo>>();


		private PelriDor.TzWizardPage page_Choose;
		private PelriDor.TzWizardPage page_Main;

		/// <summary>
		/// Set by rb_Choose_CheckedChanged. It decides which first-page controls are enabled,
		/// whether tv_To is built and which result tables page_Main_CloseFromNext produces.
		/// </summary>
		private enum ChoosedType
		{
			None = 0,
			ImportFromXML,
			ExportToXML,
			RestoreFromResources,
			ImportFromOtherSets,
			Delete
		}

		private PelriDor.TzGroupBox gb_ChooseAction;
		private PelriDor.TzRadioButton rb_RestoreResources;
		private PelriDor.TzRadioButton rb_importFromOtherSet;
		private PelriDor.TzRadioButton rb_ExportToXML;
		private PelriDor.TzRadioButton rb_ImportFromXML;
		private PelriDor.TzTextBox tb_FileNameImport;
		private PelriDor.TzButton btn_FileNameImport;
		private PelriDor.TzWizard wizard;
		private PelriDor.TzLabel lbl_ChooseReportSet;
		private PelriDor.TzComboBox cmb_ReportSets;
		private PelriDor.TzGroupBox gb_Main_Grid;

		private string currentReportSetName = string.Empty;
		private PelriDor.TzGroupBox gb_Main_Action;
		private TzReportTreeControlBase tv_From;
		private TzReportTreeControlBase tv_To;
		private PelriDor.TzButton btn_Default;
		private PelriDor.TzButton btn_ClearAll;
		private PelriDor.TzPopupButton btn_Override;
		private PelriDor.TzButton btn_Clear;
		private PelriDor.TzGroupBox gb_ReportsTo;
		private PelriDor.TzGroupBox gb_ReportsFrom;
		private PelriDor.TzLabel lbl_SelectFileImport;

		/// <summary>
		/// Source report set. ParseXMLFile, LoadReportsFromResources or page_Choose_CloseFromNext
		/// assign it. Its ID is written into every result row, and its ReportConfig gives the
		/// folder layout of tv_From.
		/// </summary>
		private IxtaVik.TzRepLanguageDataRow fromLanguageSet;
		private List<IxtaVik.TzRepLanguageDataRow> ReportSets;

		/// <summary>
		/// Reports from LoadData after the group filter. They are the source for other-set, export
		/// and delete runs, and FillReportsTo filters them down to the target set.
		/// </summary>
		private List<ReportInfo> systemReports;
		/// <summary>
		/// Source reports for the current run. For other-set, export and delete this becomes the
		/// same list object as systemReports, which is why callers copy it before filtering in
		/// place.
		/// </summary>
		private List<ReportInfo> fromReports;

		private ContextMenuStrip contextMenu = new ContextMenuStrip();
		private PelriDor.TzButton btn_FileNameExport;
		private PelriDor.TzTextBox tb_FileNameExport;
		private PelriDor.TzLabel lbl_SelectFileExport;
		private PelriDor.TzTextBox tb_ResourcesReportSet;

		private ChoosedType choosedType;
		private bool isBackAllow = true;

		private string importPath = string.Empty;
		private string exportPath = string.Empty;

		private IxtaVik.TzReportGroup reportGroup;
		/// <summary>
		/// Copy of the ReportString table from the XML file or the resources, or null when there is
		/// none. Null disables the text-variable checkbox on import and keeps the table out of the
		/// import result.
		/// </summary>
		private DataTable dtReportString;
		private PelriDor.TzRadioButton rb_DeleteReports;

		/// <summary>
		/// Groups that CheckReportsToGroup drops and that the tree config managers are told to
		/// hide.
		/// </summary>
		private List<IxtaVik.TzReportGroup> list_groupToHide;

		#region Reports

		/// <summary>
		/// Icons that tell new and overridden target reports apart from plain ones. Most handlers
		/// branch on a node's ImageIndex compared with these values.
		/// </summary>
		private int imageIndexReportNew = (int)IxtaVik.TzFolderImage.FolderReportNew;
		private int imageIndexReportOverride = (int)IxtaVik.TzFolderImage.FolderReportOverride;

		private DataSet resultExportDataSet;
		private DataSet resultImportDataSet;
		private DataTable resultDeleteDataTable;
		private DataTable resultConfigDataTable;

		#endregion Reports

		private PelriDor.TzCheckBox chb_ImportTextVariables;
		/// <summary>
		/// When true, the wizard presses Next by itself on each page whose Next button is enabled.
		/// </summary>
		private bool autoNext;

		#endregion Private fields

		#region Public Properties

		/// <summary>
		/// False disables the Back button once the user has moved past the first page.
		/// </summary>
		public bool IsBackAllow
		{
			set
			{
				this.isBackAllow = value;
			}
			get
			{
				return this.isBackAllow;
			}
		}

		/// <summary>
		/// Starting folder of the open dialog. ParseXMLFile replaces it with the folder of each
		/// file it reads.
		/// </summary>
		public string DefaultImportPath
		{
			set
			{
				this.importPath = value;
			}
		}

		public string DefaultExportPath
		{
			set
			{
				this.exportPath = value;
			}
		}

		/// <summary>
		/// Null until the main page closes in export mode. It then holds a Report table of ids plus
		/// the source set row with its layout.
		/// </summary>
		public DataSet ResultExportDataSet
		{
			get
			{
				return this.resultExportDataSet;
			}
		}

		/// <summary>
		/// Trimmed text of the export path box, filled by the save dialog.
		/// </summary>
		public string ExportFileName
		{
			get
			{
				return this.tb_FileNameExport.Text.Trim();
			}
		}

		public string ImportFileName
		{
			get
			{
				return this.tb_FileNameImport.Text.Trim();
			}
		}

		/// <summary>
		/// Null until the main page closes in an import mode.
		/// </summary>
		public DataSet ResultImportDataSet
		{
			get
			{
				return this.resultImportDataSet;
			}
		}

		/// <summary>
		/// Single reportID column listing the reports checked for deletion.
		/// </summary>
		public DataTable ResultDeleteDataTable
		{
			get
			{
				return this.resultDeleteDataTable;
			}
		}

		/// <summary>
		/// Source set row carrying the tree layout saved after deletion.
		/// </summary>
		public DataTable ResultConfigDataTable
		{
			get
			{
				return this.resultConfigDataTable;
			}
		}

		public bool AutoPressNext
		{
			set
			{
				this.autoNext = value;
			}
			get
			{
				return this.autoNext;
			}
		}

		/// <summary>
		/// Reads the checkbox live, so its value reflects any change made after the wizard closes.
		/// </summary>
		public bool ImportTextVariables
		{
			get
			{
				return this.chb_ImportTextVariables.Checked;
			}
		}

		public override IxtaVik.TzHelpTopic HelpTopic => IxtaVik.TzHelpTopic.ManageReports;

		#endregion Public Properties

		#region Override methods

		/// <summary>
		/// InitializeComponent has to come before the event wiring and the image changes, because
		/// it creates the controls they use.
		/// </summary>
		protected override void InitForm()
		{
			this.withHelp = false;
			base.InitForm();

			this.InitializeComponent();

			// Checking this radio fires rb_Choose_CheckedChanged, so the form starts in
			// ImportFromXML mode with the file controls enabled.
			this.rb_ImportFromXML.Checked = true;
			this.tv_From.NodeFromOtherTreeDropped += new NodeFromOtherTreeDroppedEventHandler(tv_From_NodeFromOtherTreeDropped);
			this.tv_To.NodeFromOtherTreeDropped += new NodeFromOtherTreeDroppedEventHandler(tv_To_NodeFromOtherTreeDropped);
			// Appends two icons from the assembly's manifest resources to the tv_To image list.
			// The buttons below then take images by the index fields, so those indices must point
			// at positions that exist in this list.
			this.tv_To.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.ReportNew.ico")));
			this.tv_To.ImageList.Images.Add(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TelbeNix.Resources.Icons.ReportOverride.ico")));
			this.btn_Override.Image = this.tv_To.ImageList.Images[this.imageIndexReportOverride];
			this.btn_Clear.Image = this.tv_To.ImageList.Images[this.tv_To.ImageIndexReport];
		}

		/// <summary>
		/// Detaches the drop handlers, then clears and disposes both trees. Nulling the fields
		/// makes a repeated call skip the cleanup.
		/// </summary>
		protected override void DoneForm()
		{
			base.DoneForm();
			if (this.tv_From != null)
			{
				this.tv_From.NodeFromOtherTreeDropped -= new NodeFromOtherTreeDroppedEventHandler(tv_From_NodeFromOtherTreeDropped);
				this.tv_From.Nodes.Clear();
				this.tv_From.Dispose();
				this.tv_From = null;
			}
			if (this.tv_To != null)
			{
				this.tv_To.NodeFromOtherTreeDropped -= new NodeFromOtherTreeDroppedEventHandler(tv_To_NodeFromOtherTreeDropped);
				this.tv_To.Nodes.Clear();
				this.tv_To.Dispose();
				this.tv_To = null;
			}
		}

		/// <summary>
		/// When LoadData asked for a restore from resources, the first page is skipped at once.
		/// Otherwise AutoPressNext decides whether to move on.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.rb_RestoreResources.Checked)
			{
				this.wizard.Next();
			}
			else
			{
				this.CheckCanNextAuto();
			}
		}


		/// <summary>
		/// Each control gets a resource text id, which replaces the designer's default text with
		/// localized text.
		/// </summary>
		protected override void Localization()
		{
			base.Localization ();

			TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.Reports_Manager;
			gb_ChooseAction.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ChooseInformation;
			this.rb_ImportFromXML.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ImportFromXml;
			this.rb_importFromOtherSet.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ImportFromOtherReportSet;
			this.rb_RestoreResources.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.RestoreReportSet;
			this.rb_ExportToXML.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ExportToXml;
			this.lbl_SelectFileImport.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.SelectFile;
			this.lbl_SelectFileExport.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.SelectFile;
			this.lbl_ChooseReportSet.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.SelectSourceReportSet;
			this.gb_Main_Grid.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ListOfReports;
			this.gb_Main_Action.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ActionsWithReports;
			this.gb_ReportsFrom.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.SourceReports;
			this.gb_ReportsTo.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.DestinationReports;
			this.btn_Clear.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.Clear;
			this.btn_ClearAll.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ClearAll;
			this.btn_Default.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.Default;
			this.btn_Override.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.Override_as;
			this.rb_DeleteReports.TextID = (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.Delete_Report_Set;
		}
		#endregion Override methods

		#region Public Methods
		/// <summary>
		/// Entry point that a caller uses before showing the form. ds has to contain "RepLanguage"
		/// and "Report" tables. The method resets the wizard to the first page, passes the group
		/// filter to both trees, builds ReportSets and systemReports, and can switch the form to
		/// resource restore.
		/// </summary>
		public void LoadData(int currentReportSetFID, DataSet ds, IxtaVik.TzReportGroup reportGroup, bool importFromResources, List<IxtaVik.TzReportGroup> list_groupToHide)
		{

			this.list_groupToHide = list_groupToHide;


			this.reportGroup = reportGroup;
			this.toReportSetFID = currentReportSetFID;

			DataTable dt_LanguageSets = ds.Tables["RepLanguage"];
			DataTable dt_Reports = ds.Tables["Report"];

			// Returns to the first page when the form is loaded again with new data.
			wizard.ActivatePage(0);

			// config stays
			this.tv_To.ReportGroup = reportGroup;
			this.tv_From.ReportGroup = reportGroup;



			// ReportSets
			this.ReportSets = new List<IxtaVik.TzRepLanguageDataRow>();
			foreach (DataRow dbRow in dt_LanguageSets.Rows)
			{
				IxtaVik.TzRepLanguageDataRow rl = new IxtaVik.TzRepLanguageDataRow();
				rl.Import(dbRow, false);
				// The set with id -1 gets localized "None" texts so the combo box and resource box
				// show a readable name.
				if (rl.ID == -1)
				{
					rl[IxtaVik.TzRepLanguageFilter.LanguageCode].Value = IxtaVik.TzLocalization.CreateText(532800, "None");
					rl[IxtaVik.TzRepLanguageFilter.Name].Value = IxtaVik.TzLocalization.CreateText(532801, "None");
				}
				this.ReportSets.Add(rl);
			}


			// Create Report
			this.systemReports = new List<ReportInfo>();
			foreach (DataRow dbRow in dt_Reports.Rows)
			{
				ReportInfo rInfo = new ReportInfo();
				rInfo.Import(dt_Reports, dbRow);
				this.systemReports.Add(rInfo);
			}
			// Filter Reports
			this.CheckReportsToGroup(this.systemReports);

			// Checking the radio runs rb_Choose_CheckedChanged and from there
			// LoadReportsFromResources. That call reads toReportSetFID and ReportSets, so it has
			// to come after both are set above.
			if (importFromResources)
			{
				this.rb_RestoreResources.Checked = true;
			}
		}
		#endregion Public Methods


		#region Private methods
		/// <summary>
		/// Fills the combo only in ImportFromOtherSets mode and leaves out the target set. Example:
		/// sets -1, 1 and 2 with target 1 list -1 and 2, and nothing is preselected. A single
		/// remaining set is selected automatically, which enables Next through the combo's
		/// TextChanged handler.
		/// </summary>
		private void ParseReportSets()
		{
			// Fill ReportSets
			this.cmb_ReportSets.Items.Clear();
			if (this.choosedType == ChoosedType.ImportFromOtherSets)
			{
				foreach (IxtaVik.TzRepLanguageDataRow rlInfo in ReportSets)
				{
					int rlInfoID = rlInfo.ID;
					if (this.toReportSetFID != rlInfoID)
					{
						this.cmb_ReportSets.Items.Add(rlInfo);
					}
				}
				if (this.cmb_ReportSets.Items.Count == 1)
				{
					this.cmb_ReportSets.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Filters the list in place. It snapshots the items, clears the list and adds back the
		/// ones that pass. A report passes when the form group is All and the report is not in
		/// EditorDocument, or when its group equals the form group. It is still dropped if its
		/// group is in list_groupToHide.
		/// </summary>
		private void CheckReportsToGroup(List<ReportInfo> list)
		{
			Object[] objs = list.ToArray();
			list.Clear();

			foreach (ReportInfo info in objs)
			{
				IxtaVik.TzReportGroup group = IxtaVik.TzReportUtils.GetReportGroup((IxtaVik.TzReportType) info["reportType"].IntValue);

				if ((((this.reportGroup == IxtaVik.TzReportGroup.All) && (group != IxtaVik.TzReportGroup.EditorDocument))) ||
					(this.reportGroup == group))
				{
					if (!list_groupToHide.Contains(group))
					{
						list.Add(info);
					}
				}
			}
		}

		/// <summary>
		/// Filters in place like CheckReportsToGroup. With from true it keeps reports of
		/// fromLanguageSet, which must be non-null then. With false it keeps reports of
		/// toReportSetFID.
		/// </summary>
		private void CheckReportsToReportSet(List<ReportInfo> list, bool from)
		{
			Object[] objs = list.ToArray();
			list.Clear();

			foreach (ReportInfo info in objs)
			{
				int repLanguageFID = info["repLanguageFID"].IntValue;
				if ((from && (repLanguageFID == this.fromLanguageSet.ID)) ||
					(!from && repLanguageFID == this.toReportSetFID)
					)
				{
					list.Add(info);
				}
			}
		}

		/// <summary>
		/// Returns the first sibling that stands for the same folder, or null. In the condition,
		/// &amp;&amp; binds tighter than ||, so a match is either a node without a report tag and
		/// with the same text (case-sensitive), or two nodes tagged with equal TzReportGroup
		/// values.
		/// </summary>
		private TreeNode FindFolder(TreeNodeCollection parentNodes, TreeNode nodeFolder)
		{
			foreach (TreeNode node in parentNodes)
			{
				if (((node.Tag == null) || !(node.Tag is IxtaVik.TzReportInfo)) && (node.Text == nodeFolder.Text) ||
					((node.Tag != null) && (nodeFolder.Tag != null) && (node.Tag is IxtaVik.TzReportGroup) && (nodeFolder.Tag is IxtaVik.TzReportGroup) && ((IxtaVik.TzReportGroup) node.Tag == (IxtaVik.TzReportGroup) nodeFolder.Tag)))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds in tv_To the folder path that a source report node has in tv_From and returns
		/// the folder that should hold the copy. It can return null, and callers then add the copy
		/// at the root. Ancestors are collected nearest first, so the last entry is the outermost
		/// one.
		/// </summary>
		private TreeNode FindParentFolder(TreeNode node)
		{
			List<TreeNode> nodes = new List<TreeNode>();
			TreeNode currentNode = node.Parent;
			while (currentNode != null)
			{
				nodes.Add(currentNode);
				currentNode = currentNode.Parent;
			}

			// Node.Tag must be a TzReportInfo here, because its report type picks the group node.
			IxtaVik.TzReportGroup group = IxtaVik.TzReportUtils.GetReportGroup((IxtaVik.TzReportType) ((node.Tag as IxtaVik.TzReportInfo)["reportType"].IntValue));
			TreeNode groupNode = this.tv_To.ConfigManager.GetGroupNode(group); // may be null !

			// Report has exactly one ancestor. The group node is reused if it matches that
			// ancestor by text (ignoring case) or by group tag. Otherwise a root folder with the
			// same name is reused, or a new one is created and saved.
			if (nodes.Count == 1)
			{
				if (groupNode != null)
				{
					if ((nodes[0].Text.ToLowerInvariant() == groupNode.Text.ToLowerInvariant()) &&
						((nodes[0].Tag == null) || !(nodes[0].Tag is IxtaVik.TzReportInfo))
						||
						((groupNode.Tag != null) && (nodes[0].Tag != null) && (groupNode.Tag is IxtaVik.TzReportGroup) && (nodes[0].Tag is IxtaVik.TzReportGroup) && (IxtaVik.TzReportGroup) groupNode.Tag == (IxtaVik.TzReportGroup) nodes[0].Tag))
					{
						return groupNode;
					}
				}

				foreach (TreeNode node2 in tv_To.Nodes)
				{
					// Only root nodes with no tag and image index 1 count, the same image index
					// used when folders are created in this method.
					if ((node2.Tag == null) && (node2.ImageIndex == 1))
					{
						if (node2.Text.ToLowerInvariant() == nodes[0].Text.ToLowerInvariant())
						{
							return node2;
						}
					}
				}

				node = new TreeNode(nodes[0].Text, 1, 1);
				this.tv_To.Nodes.Add(node);
				((TzReportTreeBase)node.TreeView).ConfigManager.SaveNode(node, node.Text);
				return node;

			} // 1

			// Deeper paths: when a group node exists it replaces the outermost ancestor, so the
			// walk starts one level lower. Example: Group > A > B > report gives nodes [B, A,
			// Group], i starts at 1, A is found or made under the group node, then B under A, and
			// B is returned.
			TreeNode currentFolder = groupNode;
			TreeNodeCollection parentNodes;

			int i;
			// With no ancestors the loop does not run, and the method returns the report's null
			// parent, so the copy goes to the root.
			for (i = ((currentFolder == null) ? (nodes.Count - 1) : (nodes.Count - 2)); i >= 0; i--)
			{
				parentNodes = (currentFolder == null) ? this.tv_To.Nodes : currentFolder.Nodes;
				currentNode = FindFolder(parentNodes, nodes[i]);
				if (currentNode == null)
				{
					currentNode = new TreeNode(nodes[i].Text, 1, 1);
					parentNodes.Add(currentNode);
					((TzReportTreeBase)currentNode.TreeView).ConfigManager.SaveNode(currentNode, currentNode.Text);
				}
				currentFolder = currentNode;
			}
			return currentNode;
		}


		/// <summary>
		/// Copies a dragged tv_From node and everything beneath it into tv_To.
		/// ImportReportsByDefault uses it for every root as well. Report nodes go through the
		/// override check. Folder nodes without a tag are recreated by name. Group nodes fall
		/// through both branches, but their children are still handled by the recursion at the end.
		/// </summary>
		private void AddNode(TreeNode node)
		{
			// adding node
			if ((node.Tag != null) && (node.Tag is IxtaVik.TzReportInfo))
			{
				IxtaVik.TzReportInfo info = node.Tag as IxtaVik.TzReportInfo;
				RepInfo repInfo = null;
				IxtaVik.TzReportType reportType = (IxtaVik.TzReportType) info["reportType"].IntValue;
				// Relies on FillHash having added every report type found in tv_From, since the
				// indexer throws for a missing type.
				foreach (RepInfo repInfo2 in this.ht_reportsFrom[reportType])
				{
					if (repInfo2.TreeNode == node)
					{
						repInfo = repInfo2;
						break;
					}
				}
				// A report that is not tracked, or that already overrides a target, is left alone.
				if ((repInfo == null) || (repInfo.ReportIdTo != Guid.Empty))
				{
					return;
				}
				bool toCheckForOverride = this.ht_reportsTo.ContainsKey(reportType);
				List<RepInfo> listPossibleReportTo = null;
				if (toCheckForOverride)
				{
					listPossibleReportTo = this.ht_reportsTo[reportType];
				}

				AddNode(repInfo, listPossibleReportTo, toCheckForOverride, reportType);

			} // adding node

			// Folder node: its ancestor chain is recreated in tv_To from the outermost ancestor
			// inward, then a folder with the same name is added unless the parent already has one.
			if (node.Tag == null)
			{
				List<TreeNode> nodes = new List<TreeNode>();
				TreeNode currentNode = node.Parent;
				while (currentNode != null)
				{
					nodes.Add(currentNode);
					currentNode = currentNode.Parent;
				}

				TreeNodeCollection parentNodes = null;
				bool alreadyThere = false;

				// i runs from the outermost ancestor down to the nearest one, so each FindFolder
				// searches inside the folder found or created in the step before.
				if (nodes.Count > 0)
				{
					int i = nodes.Count - 1;
					currentNode = null;
					while (i >= 0)
					{
						TreeNode node2 = nodes[i];
						parentNodes = (currentNode == null) ? this.tv_To.Nodes : currentNode.Nodes;
						currentNode = FindFolder(parentNodes, node2);
						if (currentNode == null)
						{
							currentNode = new TreeNode(node2.Text, 1, 1);
							parentNodes.Add(currentNode);
							this.tv_To.ConfigManager.SaveNode(currentNode, currentNode.Text);
						}
						i--;
					}
					if (currentNode != null)
					{
						if (FindFolder(currentNode.Nodes, node) != null)
						{
							alreadyThere = true;
						}
					}
				}
				else
				{
					currentNode = FindFolder(this.tv_To.Nodes, node);
					if (currentNode != null)
					{
						alreadyThere = true;
					}
				}

				if (!alreadyThere)
				{
					TreeNode node3 = new TreeNode(node.Text, 1, 1);
					parentNodes = (currentNode == null) ? this.tv_To.Nodes : currentNode.Nodes;
					parentNodes.Add(node3);
					this.tv_To.ConfigManager.SaveNode(node3, node3.Text);
				}

			} // null tag

			// Recursing into children means that dropping a folder imports every report inside it.
			foreach (TreeNode treeNode in node.Nodes)
			{
				AddNode(treeNode);
			}
		}

		/// <summary>
		/// Places one source report in tv_To. When a target report of the same type has the same
		/// trimmed name (compared case-sensitively), the two are linked as Override, the target
		/// gets the override icon and is moved to match the source's folder. Otherwise a new target
		/// node is created. Only the first name match is used.
		/// </summary>
		private void AddNode(RepInfo info, List<RepInfo> listPossibleReportTo, bool toCheckForOverride, IxtaVik.TzReportType reportType)
		{
			TzReportAction reportAction = TzReportAction.New;
			bool toAdd = true;


			if (toCheckForOverride)
			{
				foreach (RepInfo info2 in listPossibleReportTo)
				{
					if (info["name"].StringTrimValue == info2["name"].StringTrimValue)
					{
						reportAction = TzReportAction.Override;
						info2.ReportAction = reportAction;
						info2.ReportIdFrom = info.ID.GuidValue;
						info2.TreeNode.ImageIndex = info2.TreeNode.SelectedImageIndex = this.imageIndexReportOverride;
						toAdd = false;
						info.ReportAction = reportAction;
						info.ReportIdTo = info2.ID.GuidValue;

						// change place ?
						TreeNode newFolderNode = this.FindParentFolder(info.TreeNode);
						// The target already sits in the matching folder, so the link alone is
						// enough.
						if (newFolderNode == info2.TreeNode.Parent)
						{
							break;
						}

						// The node is removed from both the tree and the config before it is
						// reinserted, so the SaveNode call below records its new position.
						info2.TreeNode.Remove();
						this.tv_To.ConfigManager.DeleteNode(info2.TreeNode);
						if (newFolderNode != null)
						{
							newFolderNode.Nodes.Add(info2.TreeNode);
						}
						else
						{
							this.tv_To.Nodes.Add(info2.TreeNode);
						}
						this.tv_To.ConfigManager.SaveNode(info2.TreeNode, string.Empty);
						break;
					}
				}
			}

			if (toAdd)
			{
				// Add new Entry (s)
				RepInfo rInfo = new RepInfo();
				// The copy gets Guid.Empty as its ID, and FindImportNode writes that into
				// targetReportFID to mark a report still to be created. ReportIdFrom keeps the
				// source id.
				info.CopyTo(rInfo);

				TreeNode treeNode = new TreeNode(info.TreeNode.Text, (int) IxtaVik.TzFolderImage.ItemNew, (int) IxtaVik.TzFolderImage.ItemNew);
				info.ReportAction = reportAction;
				info.TreeNodeTo = treeNode;

				rInfo.ReportAction = reportAction;
				rInfo.ID.Value = Guid.Empty;
				rInfo.ReportIdFrom = info.ID.GuidValue;
				rInfo.TreeNode = treeNode;
				treeNode.Tag = rInfo;

				// Exchange-rate tables become children of the first GenericTable target node. If
				// there is no GenericTable target yet, the first GenericTable source is first
				// copied in as new under the ColumnDefinition group. That needs a GenericTable
				// source entry and that group node to exist, or the lookups throw.
				if (reportType == IxtaVik.TzReportType.ExchangeRateTable)
				{
					if (!this.ht_reportsTo.ContainsKey(IxtaVik.TzReportType.GenericTable))
					{
						RepInfo repInfo2 =  this.ht_reportsFrom[IxtaVik.TzReportType.GenericTable][0];
						TreeNode treeNode2 = new TreeNode(repInfo2.TreeNode.Text, (int) IxtaVik.TzFolderImage.ItemNew, (int) IxtaVik.TzFolderImage.ItemNew);
						this.tv_To.ConfigManager.GetGroupNode(IxtaVik.TzReportGroup.ColumnDefinition).Nodes.Add(treeNode2);

						RepInfo rInfo3 = new RepInfo();
						repInfo2.CopyTo(rInfo3);
						rInfo3.ReportAction = reportAction;
						rInfo3.ID.Value = Guid.Empty;
						rInfo3.ReportIdFrom = repInfo2.ID.GuidValue;
						rInfo3.TreeNode = treeNode2;
						treeNode2.Tag = rInfo3;
						this.tv_To.ConfigManager.SaveNode(treeNode2, string.Empty);
						repInfo2.ReportAction = reportAction;
						repInfo2.TreeNodeTo = treeNode2;

						this.ht_reportsTo.Add(IxtaVik.TzReportType.GenericTable, new List<RepInfo>());
						this.ht_reportsTo[IxtaVik.TzReportType.GenericTable].Add(rInfo3);
					}
					this.ht_reportsTo[IxtaVik.TzReportType.GenericTable][0].TreeNode.Nodes.Add(treeNode);
				}
				else
				{
					TreeNode treeNode3 = this.FindParentFolder(info.TreeNode);
					if (treeNode3 != null)
					{
						treeNode3.Nodes.Add(treeNode);
					}
					else
					{
						this.tv_To.Nodes.Add(treeNode);
					}

					this.tv_To.ConfigManager.SaveNode(rInfo.TreeNode, string.Empty);
				}

				// Registers the new target entry so that later drops and the clear methods find it
				// by type.
				if (!this.ht_reportsTo.ContainsKey(reportType))
				{
					this.ht_reportsTo.Add(reportType, new List<RepInfo>());
				}

				this.ht_reportsTo[reportType].Add(rInfo);
			}
		}

		/// <summary>
		/// Builds both trees and then sends every root of tv_From through AddNode, so each source
		/// report is either matched to a same-named target or added as new. Target reports still
		/// marked None afterwards become Existing. BeginUpdate and EndUpdate hold off redrawing
		/// while nodes are added.
		/// </summary>
		private void ImportReportsByDefault(List<ReportInfo> reports)
		{
			this.FillReportsFrom(reports);
			this.FillReportsTo();

			this.tv_To.BeginUpdate();
			foreach (TreeNode node in this.tv_From.Nodes)
			{
				this.AddNode(node);
			}
			foreach (List<RepInfo> listInHt in this.ht_reportsTo.Values)
			{
				foreach (RepInfo info in listInHt)
				{
					if (info.ReportAction == TzReportAction.None)
					{
						info.ReportAction = TzReportAction.Existing;
					}
				}
			}
			this.tv_To.EndUpdate();
		}

		/// <summary>
		/// Rebuilds the right-click menu on every click. The previous items' Click handlers are
		/// detached before the items are cleared. It offers New folder, then either one override
		/// entry for each unplaced source report of the same type, or an undo entry for new or
		/// overridden nodes.
		/// </summary>
		private void tv_To_MouseDown(object sender, MouseEventArgs e)
		{
			if ((e.Button == MouseButtons.Right) && (this.tv_To.SelectedNode != null))
			{
				foreach (PelriDor.TzMenuItem item in this.contextMenu.Items)
				{
					item.Click -= new EventHandler(this.menuItem_Click);
				}
				this.contextMenu.Items.Clear();
				PelriDor.TzMenuItem menuItem = new PelriDor.TzMenuItem(IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.NewFolder, "New folder"));
				menuItem.Click += new EventHandler(this.menuNewFolder_Click);
				this.contextMenu.Items.Add(menuItem);
				if (this.tv_To.SelectedNode.ImageIndex == this.tv_To.ImageIndexReport)
				{
					IxtaVik.TzReportType reportType = (IxtaVik.TzReportType)((IxtaVik.TzReportInfo)tv_To.SelectedNode.Tag)["reportType"].IntValue;
					// When the selected report's type has no source reports, or none of them is
					// free, the method returns before Show, so no menu appears at all, not even
					// New folder.
					if (!this.ht_reportsFrom.ContainsKey(reportType))
					{
						return;
					}

					List<RepInfo> reports = this.ht_reportsFrom[reportType];
					List<RepInfo> repInfos = new List<RepInfo>();
					foreach (RepInfo repInfo2 in reports)
					{
						if (repInfo2.ReportAction == TzReportAction.None)
						{
							repInfos.Add(repInfo2);
						}
					}
					if (repInfos.Count == 0)
					{
						return;
					}
					foreach (RepInfo repInfo3 in repInfos)
					{
						menuItem = new PelriDor.TzMenuItem(IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.Override_with_0, "Override with '{0}'", repInfo3["name"].StringTrimValue));
						menuItem.Tag = repInfo3;
						menuItem.Click += new EventHandler(this.menuItem_Click);
						this.contextMenu.Items.Add(menuItem);
					}

				} // report new/existing
				else if (this.tv_To.SelectedNode.ImageIndex == this.imageIndexReportNew)
				{
					menuItem = new PelriDor.TzMenuItem(IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.DoNotImport, "Do not import"));
					menuItem.Click += new EventHandler(this.menuItem_Click);
					this.contextMenu.Items.Add(menuItem);
				}
				else if (this.tv_To.SelectedNode.ImageIndex == this.imageIndexReportOverride)
				{
					menuItem = new PelriDor.TzMenuItem(IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.DoNotOverride, "Do not override"));
					menuItem.Click += new EventHandler(this.menuItem_Click);
					this.contextMenu.Items.Add(menuItem);
				}

				if (this.contextMenu.Items.Count > 0)
				{
					this.contextMenu.Show(this.tv_To, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Adds a "New Folder" node next to the selected node, or inside it when it is a root node
		/// without a report tag, such as a group. It then starts label editing with
		/// AfterCreateNewFolder raised during BeginEdit and saves the node to the tree config.
		/// </summary>
		private void menuNewFolder_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode nodeSelected = this.tv_To.SelectedNode;
			bool tv_ToSelectReportGroup = (nodeSelected.Tag == null) || ((nodeSelected.Tag as IxtaVik.TzReportInfo) == null);
			System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.NewFolder, "New Folder"));
			if ((nodeSelected != null) && (nodeSelected.Parent != null))
			{
				nodeSelected.Parent.Nodes.Insert(nodeSelected.Parent.Nodes.IndexOf(nodeSelected) + 1, node);
			}
			else if (((nodeSelected != null) && (nodeSelected.Parent == null)) && !tv_ToSelectReportGroup)
			{
				this.tv_To.Nodes.Insert(this.tv_To.Nodes.IndexOf(nodeSelected) + 1, node);
			}
			else if (((nodeSelected != null) && (nodeSelected.Parent == null)) && tv_ToSelectReportGroup)
			{
				nodeSelected.Nodes.Add(node);
			}
			else if (((nodeSelected) == null) && !tv_ToSelectReportGroup)
			{
				this.tv_To.Nodes.Add(node);
			}
			else
			{
				if (this.tv_To.Nodes.Count == 0)
				{
					return;
				}
				nodeSelected = this.tv_To.Nodes[(this.tv_To.Nodes.Count - 1)];
				nodeSelected.Expand();
				nodeSelected.Nodes.Add(node);
			}
			this.tv_To.SelectedNode = node;
			this.tv_To.AfterCreateNewFolder = true;
			node.BeginEdit();
			this.tv_To.AfterCreateNewFolder = false;
			this.tv_To.ConfigManager.SaveNode(node, node.Text);
		}

		/// <summary>
		/// Shared click handler for the context menu and the Override button's dropdown. It acts on
		/// the selected tv_To node according to that node's image index, then calls
		/// tv_To_AfterSelect so the buttons match the new state.
		/// </summary>
		private void menuItem_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.TreeNode node = this.tv_To.SelectedNode;
			TzReportAction ra = TzReportAction.New;
			IxtaVik.TzReportType reportType = default(IxtaVik.TzReportType);
			RepInfo toInfo = null;
			RepInfo repInfo = null;

			switch (node.ImageIndex)
			{
				// Override: the source entry arrives in the clicked item's Tag. A target entry
				// copied from the node's tag is linked to it both ways, and the node gets the
				// override icon. FindImportNode later finds the pair through the source's
				// ReportIdTo.
				case 2:
				{
					IxtaVik.TzReportInfo info = (IxtaVik.TzReportInfo) node.Tag;
					if (sender is System.Windows.Forms.Control)
					{
						repInfo = (RepInfo) ((sender as System.Windows.Forms.Control).Tag);
					}
					else
					{
						repInfo = (RepInfo) ((sender as System.Windows.Forms.ToolStripMenuItem).Tag);
					}
					ra = TzReportAction.Override;
					toInfo = new RepInfo();
					info.CopyTo(toInfo);

					toInfo.ReportAction = ra;
					toInfo.ReportIdFrom = repInfo.ID.GuidValue;
					toInfo.TreeNode = node;
					toInfo.TreeNode.ImageIndex = toInfo.TreeNode.SelectedImageIndex = this.imageIndexReportOverride;

					repInfo.ReportAction = ra;
					repInfo.ReportIdTo = toInfo.ID.GuidValue;

					reportType = (IxtaVik.TzReportType) toInfo["reportType"].IntValue;

					if (!ht_reportsTo.ContainsKey(reportType))
					{
						ht_reportsTo.Add(reportType, new List<RepInfo>());
					}

					ht_reportsTo[reportType].Add(toInfo);


					break;
				}

				// Undo of a new report; true also removes the node from the tree.
				case 3:
					this.ClearNewNode(node, true);
					break;

				case 4:
					this.ClearOverrideNode(node);
					break;
			} // end Switch


			this.tv_To_AfterSelect(sender, null);

		}

		/// <summary>
		/// Walks the whole subtree. Every node tagged with a TzReportInfo gets a new RepInfo filled
		/// by CopyTo that points back at the node, grouped by report type. Folder and group nodes
		/// only add their descendants.
		/// </summary>
		private void FillHash(Dictionary<IxtaVik.TzReportType, List<RepInfo>> hash, TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (((node.Tag != null) && (node.Tag is IxtaVik.TzReportInfo)))
				{
					IxtaVik.TzReportInfo info = (IxtaVik.TzReportInfo) node.Tag;
					IxtaVik.TzReportType reportType = (IxtaVik.TzReportType) info["reportType"].IntValue;
					if (!hash.ContainsKey(reportType))
					{
						hash.Add(reportType, new List<RepInfo>());
					}
					RepInfo repInfo = new RepInfo();
					info.CopyTo(repInfo);
					repInfo.TreeNode = node;
					hash[reportType].Add(repInfo);
				}

				this.FillHash(hash, node.Nodes);
			}
		}

		/// <summary>
		/// Deserializes the source set's ReportConfig into a new config manager for tv_From and
		/// loads the tree from it. A report whose reportType integer matches no TzReportType member
		/// is left out. ht_reportsFrom is rebuilt only in import modes, since export and delete use
		/// checkboxes and no mapping.
		/// </summary>
		private void FillReportsFrom(List<ReportInfo> reports)
		{
			this.tv_From.BeginUpdate();
			// Get config
			string config = this.fromLanguageSet[IxtaVik.TzRepLanguageFilter.ReportConfig].StringTrimValue;
			IxtaVik.TzReportTreeConfig reportTreeConfig = new IxtaVik.TzReportTreeConfig();
			IxtaVik.TzConfigManager.Deserialize(reportTreeConfig, config);
			this.tv_From.ConfigManager = new TzTreeConfigManager(reportTreeConfig);

			// Fill reportSet From according type
			List<ReportInfo> reportsWithType = new List<ReportInfo>();
			foreach (ReportInfo info in reports)
			{
				IxtaVik.TzReportType repType = (IxtaVik.TzReportType) info["reportType"].IntValue;
				Array repTypes = Enum.GetValues(typeof(IxtaVik.TzReportType));
				bool add = false;
				foreach (IxtaVik.TzReportType typeValid in repTypes)
				{
					if (typeValid == repType)
					{
						add = true;
						break;
					}
				}
				if (add)
				{
					ReportInfo newInfo = new ReportInfo();
					info.CopyToSafly(newInfo);
					reportsWithType.Add(newInfo);
				}
			}

			this.tv_From.ConfigManager.Load(this.tv_From, this.reportGroup, reportsWithType, new List<IxtaVik.TzReportInfo>(), new List<IxtaVik.TzDataRow>(), list_groupToHide);

			// Fill hash
			if ((this.choosedType != ChoosedType.ExportToXML) && (this.choosedType != ChoosedType.Delete))
			{				
				this.ht_reportsFrom.Clear();
				this.FillHash(this.ht_reportsFrom, this.tv_From.Nodes);
			}
			this.tv_From.EndUpdate();
		}

		/// <summary>
		/// Loads tv_To with the target set's reports and layout. The list is a copy, because
		/// CheckReportsToReportSet clears and refills its argument and would otherwise shrink
		/// systemReports. A target id with no row in ReportSets falls back to an empty config
		/// string.
		/// </summary>
		private void FillReportsTo()
		{
			this.tv_To.BeginUpdate();
			List<ReportInfo> list;
			Object[] objs = this.systemReports.ToArray();
			list = new List<ReportInfo>();
			foreach (ReportInfo sri in objs)
			{
				list.Add(sri);
			}
			this.CheckReportsToReportSet(list, false);

			// Get config


			IxtaVik.TzRepLanguageDataRow repLanguageSet = null;
			foreach (IxtaVik.TzRepLanguageDataRow repSet in this.ReportSets)
			{
				if (repSet.ID == this.toReportSetFID)
				{
					repLanguageSet = repSet;
					break;
				}
			}
			string config = repLanguageSet != null ? repLanguageSet[IxtaVik.TzRepLanguageFilter.ReportConfig].StringTrimValue : "";

			IxtaVik.TzReportTreeConfig reportTreeConfig = new IxtaVik.TzReportTreeConfig();
			IxtaVik.TzConfigManager.Deserialize(reportTreeConfig, config);
			this.tv_To.ConfigManager = new TzTreeConfigManager(reportTreeConfig);

			List<IxtaVik.TzReportInfo> reportsWithType = new List<IxtaVik.TzReportInfo>();
			foreach (IxtaVik.TzReportInfo info in list)
			{
				reportsWithType.Add(info);
			}

			this.tv_To.ConfigManager.Load(this.tv_To, this.reportGroup, reportsWithType, new List<IxtaVik.TzReportInfo>(), new List<IxtaVik.TzDataRow>(), list_groupToHide);

			// Fill hash
			this.ht_reportsTo.Clear();
			// Rebuilt after every reload, so any earlier New or Override target entries are
			// dropped together with the old nodes.
			this.FillHash(this.ht_reportsTo, this.tv_To.Nodes);
			this.tv_To.EndUpdate();
		}


		/// <summary>
		/// In import modes it builds both trees and the automatic mapping. In export and delete
		/// modes it builds only tv_From and checks every root, and tv_From_AfterCheck passes the
		/// check down to all descendants.
		/// </summary>
		private void FillTreesWithData(List<ReportInfo> reports)
		{
			if ((this.choosedType != ChoosedType.ExportToXML) && (this.choosedType != ChoosedType.Delete))
			{
				this.ImportReportsByDefault(reports);
			}
			else
			{
				// pre-check
				this.FillReportsFrom(reports);
				foreach (TreeNode node in this.tv_From.Nodes)
				{
					node.Checked = true;
				}
			}
		}

		/// <summary>
		/// Loads the source reports from the embedded resources that match the target set's name. A
		/// target of -1, or one missing from ReportSets, passes an empty name. fromLanguageSet
		/// comes from a single RepLanguage row; zero or several rows give a default set with id -1
		/// and "None" texts. Reports are read only when reportID is a Guid column; otherwise
		/// fromReports stays empty and the name box is not filled.
		/// </summary>
		private void LoadReportsFromResources()
		{
			this.dtReportString = null;

			string nameProcedure = "";
			if (this.toReportSetFID != -1)
			{
				foreach (IxtaVik.TzRepLanguageDataRow info in ReportSets)
				{
					if (info.ID == this.toReportSetFID)
					{
						nameProcedure = info[IxtaVik.TzRepLanguageFilter.Name].StringTrimValue;
						break;
					}
				}
			}

			DataSet ds = IxtaVik.TzReportUtils.GetReportSetFromRecources(nameProcedure);

			DataTable dtRepLangSet = ds.Tables["RepLanguage"];
			this.dtReportString = ds.Tables["ReportString"];
			if (dtReportString != null)
			{
				// A DataTable can belong to only one DataSet. The copy is what
				// page_Main_CloseFromNext can later add to the result DataSet.
				dtReportString = dtReportString.Copy();
			}

			this.fromLanguageSet = new IxtaVik.TzRepLanguageDataRow();
			if ((dtRepLangSet != null) && (dtRepLangSet.Rows.Count == 1))
			{
				fromLanguageSet.Import(dtRepLangSet.Rows[0], false);
				if (fromLanguageSet[IxtaVik.TzRepLanguageFilter.ID].IntValue == -1)
				{
					fromLanguageSet["code"].Value = IxtaVik.TzLocalization.CreateText(532800, "None");
					fromLanguageSet["name"].Value = IxtaVik.TzLocalization.CreateText(532801, "None");
				}
			}
			else
			{
				// default empty !
				fromLanguageSet[IxtaVik.TzRepLanguageFilter.ID].Value = -1;
				fromLanguageSet["code"].Value = IxtaVik.TzLocalization.CreateText(532800, "None");
				fromLanguageSet["name"].Value = IxtaVik.TzLocalization.CreateText(532801, "None");
			}

			DataTable dtRep = ds.Tables["Report"];
			this.fromReports = new List<ReportInfo>();
			if (dtRep.Columns["reportID"].DataType == typeof(Guid))
			{
				foreach (DataRow dbRow in dtRep.Rows)
				{
					ReportInfo rInfo = new ReportInfo();
					rInfo.Import(dtRep, dbRow);
					this.fromReports.Add(rInfo);
				}
				this.tb_ResourcesReportSet.Text = fromLanguageSet[IxtaVik.TzRepLanguageFilter.Name].StringTrimValue;
				this.CheckReportsToGroup(this.fromReports);
			}
		}
		#endregion Private methods

		/// <summary>
		/// Reads an XML file into a DataSet and accepts it only if a Report table is present. With
		/// DtdProcessing.Prohibit, a file containing a DTD throws, and the message lands in
		/// errorString. importPath changes even when the file is rejected. On failure, the earlier
		/// fromReports and file name stay as they were.
		/// </summary>
		private bool ParseXMLFile(string fileName)
		{
			// Lets pending window messages run, such as repainting after the file dialog closes,
			// before the file is read.
			Application.DoEvents();
			this.importPath = Path.GetDirectoryName(fileName);

			this.dtReportString = null;

			bool isReportFile = false;
			string errorString = string.Empty;
			using (DataSet ds = new DataSet())
			{
				try
				{
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.DtdProcessing = DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					using (XmlReader reader = XmlReader.Create(fileName, settings))
					{
						ds.ReadXml(reader);
					}
					if (ds.Tables.IndexOf("Report") != -1)
					{
						isReportFile = true;
					}
					else
					{
						errorString = "No report found";
					}

				}
				catch (Exception ex)
				{
					errorString = ex.Message;
				}

				if (isReportFile)
				{
					DataTable dtRepLangSet = ds.Tables["RepLanguage"];
					if ((dtRepLangSet != null) && (dtRepLangSet.Rows.Count == 1))
					{
						this.fromLanguageSet = new IxtaVik.TzRepLanguageDataRow();
						this.fromLanguageSet.Import(dtRepLangSet.Rows[0], false);
					}
					else
					{
						// Without exactly one RepLanguage row the source set gets id -1. Only
						// reports whose repLanguageFID is -1 then pass the btn_Default_Click
						// filter.
						this.fromLanguageSet = new IxtaVik.TzRepLanguageDataRow();
						fromLanguageSet[IxtaVik.TzRepLanguageFilter.ID].Value = -1;
					}

					DataTable dt = ds.Tables["Report"];

					this.dtReportString = ds.Tables["ReportString"];
					if (dtReportString != null)
					{
						dtReportString = dtReportString.Copy();
					}

					fromReports = new List<ReportInfo>();
					foreach (DataRow dbRow in dt.Rows)
					{
						ReportInfo info = new ReportInfo();
						info.Import(dt, dbRow);
						this.fromReports.Add(info);
					}
					// Filter Report
					this.CheckReportsToGroup(this.fromReports);
					this.tb_FileNameImport.Text = fileName;
				}
				else
				{
					MessageBox.Show(this, IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.XmlFileIsNotCorrect, "Sorry, but XML file is not correct !") + Environment.NewLine + errorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return isReportFile;
			}
		}

		/// <summary>
		/// Enables Next according to the mode: file modes need a path, the other-set mode needs a
		/// combo selection, and restore and delete are always ready. With no mode chosen the button
		/// keeps its state.
		/// </summary>
		private void CheckNextEnabled()
		{
			switch (this.choosedType)
			{
				case ChoosedType.ExportToXML:
					this.wizard.NextEnabled = (this.tb_FileNameExport.Text.Length > 0);
					break;

				case ChoosedType.ImportFromOtherSets:
					this.wizard.NextEnabled = (this.cmb_ReportSets.SelectedIndex != -1);
					break;

				case ChoosedType.ImportFromXML:
					this.wizard.NextEnabled = (this.tb_FileNameImport.Text.Length > 0);
					break;

				case ChoosedType.RestoreFromResources:
					this.wizard.NextEnabled = true;
					break;

				case ChoosedType.Delete:
					this.wizard.NextEnabled = true;
					break;
			}
		}

		/// <summary>
		/// Moves on only while Next is enabled. The first time it is not, autoNext is cleared for
		/// good, so later pages no longer advance by themselves.
		/// </summary>
		private void CheckCanNextAuto()
		{
			if (this.autoNext && this.wizard.NextEnabled)
			{
				this.wizard.Next();
			}
			else
			{
				this.autoNext = false;
			}
		}

		/// <summary>
		/// Dropping from tv_From onto tv_To imports the dropped node and its subtree.
		/// </summary>
		private void tv_To_NodeFromOtherTreeDropped(TreeNode node)
		{
			this.AddNode(node);
		}

		/// <summary>
		/// Dropping a tv_To node back on tv_From undoes it. Only new, overridden and group-folder
		/// nodes qualify, and the node itself is kept in the tree (false).
		/// </summary>
		private void tv_From_NodeFromOtherTreeDropped(TreeNode node)
		{
			if ((node.ImageIndex != imageIndexReportOverride) && 
				(node.ImageIndex != imageIndexReportNew) && 
				(node.ImageIndex != tv_To.ImageIndexFolderGroup))
			{
				return;
			}
			this.ClearNode(node, false);
		}


		/// <summary>
		/// Resets the mapping to the automatic one. A copy of fromReports is filtered to the source
		/// set's id and the trees are rebuilt. The copy matters because fromReports can be the
		/// systemReports list itself.
		/// </summary>
		private void btn_Default_Click(object sender, EventArgs e)
		{
			Object[] objs = this.fromReports.ToArray();
			List<ReportInfo> list = new List<ReportInfo>();
			foreach (ReportInfo rInfo in objs)
			{
				list.Add(rInfo);
			}
			this.CheckReportsToReportSet(list, true);
			this.FillTreesWithData(list);
		}

		/// <summary>
		/// Undoes a New mapping. It finds the source whose TreeNodeTo is this node, sets it back to
		/// None, deletes the node through its tree unless the node is already detached, and drops
		/// and disposes the target entry. The node's Tag must be a RepInfo. Clearing Tag keeps
		/// ClearNode from handling the node a second time.
		/// </summary>
		private void ClearNewNode(TreeNode node, bool toRemove)
		{
			RepInfo rInfo = (RepInfo) node.Tag;
			IxtaVik.TzReportType repType = (IxtaVik.TzReportType) rInfo["reportType"].IntValue;
			List<RepInfo> reps = this.ht_reportsFrom[repType];
			foreach (RepInfo g in reps)
			{
				if (g.TreeNodeTo == node)
				{
					rInfo.TreeNode = null;
					g.TreeNodeTo = null;
					g.ReportAction = TzReportAction.None;
					if (node.TreeView == null)
					{
						break;
					}
					((TzReportTreeBase)node.TreeView).DeleteNode(node, toRemove);
					break;
				}
			}
			this.ht_reportsTo[repType].Remove(rInfo);
			rInfo.Dispose();
			node.Tag = null;
		}

		/// <summary>
		/// Undoes an Override. It finds the node's target entry and the source whose ReportIdTo
		/// equals its ID, sets the target back to Existing and the source to None, and restores the
		/// plain report icon. With no matching pair nothing changes.
		/// </summary>
		private void ClearOverrideNode(TreeNode node)
		{
			IxtaVik.TzReportType repType = (IxtaVik.TzReportType) ((IxtaVik.TzReportInfo) node.Tag)["reportType"].IntValue;
			List<RepInfo> toTypes = this.ht_reportsTo[repType];
			List<RepInfo> fromTypes = this.ht_reportsFrom[repType];
			foreach (RepInfo to in toTypes)
			{
				if (to.TreeNode == node)
				{
					foreach (RepInfo from in fromTypes)
					{
						if (from.ReportIdTo == to.ID.GuidValue)
						{
							to.ReportAction = TzReportAction.Existing;
							to.ReportIdFrom = Guid.Empty;
							from.TreeNodeTo = null;
							from.ReportAction = TzReportAction.None;
							from.ReportIdTo = Guid.Empty;
							node.ImageIndex = node.SelectedImageIndex = this.tv_From.ImageIndexReport;
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Counts the node and its descendants whose icon is not the new-report icon, added to
		/// index. Example: a folder holding two new reports counts 1 (itself); one holding an
		/// existing report counts 2. With toRemove set, new-report nodes met on the way are
		/// removed.
		/// </summary>
		private int FindOverrideableNodeCount(TreeNode node, int index, bool toRemove)
		{
			int countNode = index;
			foreach (TreeNode node2 in node.Nodes)
			{
				countNode += this.FindOverrideableNodeCount(node2, 0, toRemove);
			}

			if (node.ImageIndex != this.imageIndexReportNew)
			{
				countNode++;
			}
			else if (toRemove)
			{
				node.Remove();
			}
			return countNode;
		}

		/// <summary>
		/// Recursive undo used by the Clear buttons and by drops onto tv_From. New nodes are
		/// cleared and removed, overridden nodes are unlinked, and a folder is removed when it
		/// holds nothing but new reports (count below 2). Children are visited from the last one
		/// back, so removals do not shift indices still to be visited. The node itself is removed
		/// only after its children are handled.
		/// </summary>
		private void ClearNode(TreeNode node, bool toRemove)
		{
			if (node == null)
			{
				return;
			}
			bool toRemoveNode = false;
			if ((node.ImageIndex == this.imageIndexReportNew) && (node.Tag != null))
			{
				this.ClearNewNode(node, toRemove);
				toRemoveNode = true;
			}
			else if ((node.ImageIndex == this.imageIndexReportOverride) && (node.Tag != null))
			{
				this.ClearOverrideNode(node);
			}
			else if ((node.ImageIndex == this.tv_From.ImageIndexFolder) && (this.FindOverrideableNodeCount(node, 0, false) < 2))
			{
				toRemoveNode = true;
			}

			for (int i = node.Nodes.Count - 1; i >= 0; i--)
			{
				this.ClearNode(node.Nodes[i], toRemove);
			}

			// Removes any new-report descendants that are still left under a new node before the
			// node goes.
			if (node.ImageIndex == this.imageIndexReportNew)
			{
				this.FindOverrideableNodeCount(node, 0, true);
			}

			if (toRemoveNode)
			{
				node.Remove();
			}
		}


		/// <summary>
		/// Clear All. In export and delete modes it unchecks the roots, and AfterCheck carries that
		/// down. In import modes it undoes every root of tv_To, which resets the source entries,
		/// and then reloads tv_To from the target set.
		/// </summary>
		private void btn_Clear_Click(object sender, EventArgs e)
		{
			if ((this.choosedType == ChoosedType.ExportToXML) || (this.choosedType == ChoosedType.Delete))
			{
				foreach (TreeNode node in this.tv_From.Nodes)
				{
					node.Checked = false;
				}
			}
			else
			{
				foreach (TreeNode node in this.tv_To.Nodes)
				{
					this.ClearNode(node, false);
				}
				this.FillReportsTo();
			}
		}

		/// <summary>
		/// Clear button: undoes only the selected node and its subtree, then refreshes the button
		/// states.
		/// </summary>
		private void btn_Clear_Click_1(object sender, EventArgs e)
		{
			if (this.tv_To.SelectedNode != null)
			{
				this.ClearNode(this.tv_To.SelectedNode, true);
			}
			this.tv_To_AfterSelect(sender, null);
		}

		/// <summary>
		/// Rebuilds the Override dropdown and enables the buttons for the selected node. Clear
		/// applies to new, overridden and folder nodes. Override applies to a plain report that has
		/// unplaced source reports of its type, one dropdown item each. Other handlers also call it
		/// with a null event argument.
		/// </summary>
		private void tv_To_AfterSelect(object sender, TreeViewEventArgs e)
		{
			foreach (ToolStripItem item in this.btn_Override.Items)
			{
				item.Click -= new EventHandler(this.menuItem_Click);
			}
			this.btn_Override.Items.Clear();
			bool over = false;
			bool clear = false;
			if (this.tv_To.SelectedNode != null)
			{
				int imageIndex = this.tv_To.SelectedNode.ImageIndex;
				if ((imageIndex == this.imageIndexReportOverride) || (imageIndex == this.imageIndexReportNew) || (imageIndex == this.tv_To.ImageIndexFolder))
				{
					clear = true;
				}
				else if (imageIndex == this.tv_To.ImageIndexReport)
				{
					IxtaVik.TzReportType reportType = (IxtaVik.TzReportType) ((IxtaVik.TzReportInfo) tv_To.SelectedNode.Tag)["reportType"].IntValue;
					if (this.ht_reportsFrom.ContainsKey(reportType))
					{
						List<RepInfo> reports = this.ht_reportsFrom[reportType];
						List<RepInfo> repInfos = new List<RepInfo>();
						foreach (RepInfo repInfo in reports)
						{
							if (repInfo.ReportAction == TzReportAction.None)
							{
								repInfos.Add(repInfo);
							}
						}
						if (repInfos.Count > 0)
						{
							over = true;
							foreach (RepInfo repInfo2 in repInfos)
							{
								ToolStripMenuItem item = new ToolStripMenuItem(repInfo2["name"].StringTrimValue);
								item.Tag = repInfo2;
								item.Click += new EventHandler(this.menuItem_Click);
								this.btn_Override.Items.Add(item);
							}
						}
					} // if ht_reportsFrom contains key
				}
			}
			this.btn_Override.Enabled = over;
			this.btn_Clear.Enabled = clear;
		}

		/// <summary>
		/// Ignores an emptied path box of the current mode, as when rb_Choose_CheckedChanged clears
		/// it. In that case Next keeps its state.
		/// </summary>
		private void tb_FileName_TextChanged(object sender, EventArgs e)
		{
			if (((this.choosedType == ChoosedType.ImportFromXML) && (this.tb_FileNameImport.Text.Trim().Length == 0)) ||
				((this.choosedType == ChoosedType.ExportToXML) && (this.tb_FileNameExport.Text.Trim().Length == 0)))
			{
				return;
			}

			if (this.choosedType == ChoosedType.ImportFromXML)
			{
				this.ParseReportSets();
			}

			this.CheckNextEnabled();
		}


		/// <summary>
		/// Shared by both "..." buttons. In export mode the save dialog only stores the chosen
		/// path. Otherwise the open dialog's file is parsed at once, and a valid file then enables
		/// Next through the path box.
		/// </summary>
		private void btn_FileName_Click(object sender, EventArgs e)
		{
			if (this.choosedType == ChoosedType.ExportToXML)
			{
				SaveFileDialog fd = new SaveFileDialog();
				fd.InitialDirectory = this.exportPath;
				fd.Title = IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ExportReports, "Export Reports");
				fd.Filter = "xml files (*.xml)|*.xml";
				fd.FilterIndex = 2;
				fd.RestoreDirectory = true;
				if (fd.ShowDialog(this) == DialogResult.OK)
				{
					this.tb_FileNameExport.Text = fd.FileName;
				}
			} // Choosed = ExportXML
			else
			{
				OpenFileDialog od = new OpenFileDialog();
				od.InitialDirectory = this.importPath;
				od.Title = IxtaVik.TzLocalization.CreateText((int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ImportReports, "Import Reports");
				od.Filter = "xml files (*.xml)|*.xml";
				od.FilterIndex = 2;
				od.RestoreDirectory = true;

				if (od.ShowDialog(this) == DialogResult.OK)
				{
					this.ParseXMLFile(od.FileName);
				}
			}
		}


		private void cmb_ReportSets_TextChanged(object sender, EventArgs e)
		{
			this.CheckNextEnabled();
		}

		/// <summary>
		/// Runs for both the radio that loses its check and the one that gains it. The losing side
		/// only clears its own path box. The gaining side sets choosedType from whichever radio is
		/// checked now, with resource restore as the fallback branch that loads its reports at
		/// once. It then enables only the controls of that mode.
		/// </summary>
		private void rb_Choose_CheckedChanged(object sender, EventArgs e)
		{
			// concern last
			if (!((sender as PelriDor.TzRadioButton).Checked))
			{
				PelriDor.TzRadioButton rb = sender as PelriDor.TzRadioButton;
				if (sender as PelriDor.TzRadioButton == this.rb_ExportToXML)
				{
					this.tb_FileNameExport.Text = string.Empty;
				}
				if (rb == this.rb_ImportFromXML)
				{
					this.tb_FileNameImport.Text = string.Empty;
				}
				return;
			} // concern not checked

			if ((sender as PelriDor.TzRadioButton).Checked)
			{
				this.cmb_ReportSets.Items.Clear();
				bool parseRepSet = true;
				// Choosed
				if (this.rb_ExportToXML.Checked)
				{
					this.choosedType = ChoosedType.ExportToXML;
				}
				else if (this.rb_DeleteReports.Checked)
				{
					this.choosedType = ChoosedType.Delete;
				}
				else if (this.rb_importFromOtherSet.Checked)
				{
					this.choosedType = ChoosedType.ImportFromOtherSets;
				}
				else if (this.rb_ImportFromXML.Checked)
				{
					parseRepSet = false;
					this.choosedType = ChoosedType.ImportFromXML;
				}
				else
				{
					this.choosedType = ChoosedType.RestoreFromResources;
					LoadReportsFromResources();
				}

				this.lbl_SelectFileExport.Enabled = this.tb_FileNameExport.Enabled = this.btn_FileNameExport.Enabled = (this.choosedType == ChoosedType.ExportToXML);
				this.lbl_SelectFileImport.Enabled = this.tb_FileNameImport.Enabled = this.btn_FileNameImport.Enabled = (this.choosedType == ChoosedType.ImportFromXML);
				this.lbl_ChooseReportSet.Enabled = this.cmb_ReportSets.Enabled = (this.choosedType == ChoosedType.ImportFromOtherSets);
				this.tb_ResourcesReportSet.Enabled = this.choosedType == ChoosedType.RestoreFromResources;
				this.tb_FileNameImport.BackColor = this.tb_FileNameImport.Enabled ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;
				this.tb_FileNameExport.BackColor = this.tb_FileNameExport.Enabled ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;

				if (parseRepSet)
				{
					this.ParseReportSets();
				}
			} // concern checked
			this.CheckNextEnabled();
		}

		/// <summary>
		/// Prepares the main page from the chosen mode. Export and delete show only tv_From, full
		/// width with checkboxes. Imports show both trees side by side. The other-set mode takes
		/// the source set from the combo, export and delete use the target set itself, and XML and
		/// resource runs keep the set they parsed. The trees are then built through
		/// btn_Default_Click.
		/// </summary>
		private void page_Choose_CloseFromNext(object sender, PelriDor.PageEventArgs e)
		{
			bool noSmart = this.choosedType == ChoosedType.ExportToXML || this.choosedType == ChoosedType.Delete;

			this.btn_Clear.Visible = !noSmart;
			this.btn_Override.Visible = !noSmart;
			this.btn_Clear.Enabled = false;
			this.btn_Override.Enabled = false;

			if (this.choosedType == ChoosedType.ImportFromOtherSets)
			{
				fromLanguageSet = (IxtaVik.TzRepLanguageDataRow) cmb_ReportSets.SelectedItem;
			}
			else if(noSmart) // Export/Delete
			{
				foreach (IxtaVik.TzRepLanguageDataRow rli in ReportSets)
				{
					if (rli.ID == toReportSetFID)
					{
						fromLanguageSet = rli;
						break;
					}
				}
			}

			this.gb_ReportsTo.Visible = !noSmart;
			this.tv_From.CheckBoxes = noSmart;

			if (noSmart)
			{
				this.gb_ReportsFrom.Dock = DockStyle.Fill;
			}
			else
			{
				this.gb_ReportsFrom.Dock = DockStyle.Left;
				this.gb_ReportsFrom.Width = 250;
			}

			// Fill data
			if (noSmart || this.choosedType == ChoosedType.ImportFromOtherSets)
			{
				this.fromReports = this.systemReports;
			}

			this.btn_Default_Click(sender, EventArgs.Empty);

			if (this.autoNext || !this.isBackAllow)
			{
				this.wizard.BackEnabled = false;
			}

		}

		/// <summary>
		/// Adds a row for each checked report node: report id, source set id and the text-variables
		/// flag. Unchecked nodes are skipped, but their children are still visited.
		/// </summary>
		private void FindExportNode(DataTable dt, TreeNode node)
		{
			// must we add ?
			if ((node.Checked) && (node.Tag != null) && (node.Tag is IxtaVik.TzReportInfo))
			{
				IxtaVik.TzReportInfo info = (IxtaVik.TzReportInfo) node.Tag;
				dt.Rows.Add(new object[]{info.ID.GuidValue, this.fromLanguageSet.ID, this.chb_ImportTextVariables.Checked });

			} // must we add

			// makes childs
			foreach (TreeNode node2 in node.Nodes)
			{
				this.FindExportNode(dt, node2);
			} // childs
		}

		/// <summary>
		/// Walks tv_To and writes one ImportItem row per mapped report, linking source and target
		/// ids. Report rows carrying the body are added only for XML and resource runs, whose
		/// sources are not stored yet. The RepInfo test must come before the TzReportInfo test,
		/// because a RepInfo is also a TzReportInfo. Plain target reports with no linked source add
		/// nothing.
		/// </summary>
		private void FindImportNode(DataTable dtReport, DataTable dtItem, TreeNode node)
		{
			bool needReport = this.choosedType == ChoosedType.ImportFromXML || this.choosedType == ChoosedType.RestoreFromResources;

			// must we add ?
			if (node.Tag != null)
			{
				if (node.Tag is IxtaVik.TzReportInfo || node.Tag is RepInfo)
				{
					DataRow dataRow = null;
					// for new
					if (node.Tag is RepInfo)
					{
						RepInfo rInfo = (RepInfo) node.Tag;
						IxtaVik.TzReportType repType = (IxtaVik.TzReportType) rInfo["reportType"].IntValue;
						List<RepInfo> reps = this.ht_reportsFrom[repType];
						RepInfo rInfoFound = null;
						// find source from target
						foreach (RepInfo g in reps)
						{
							if (g.TreeNodeTo == node)
							{
								rInfoFound = g;
								break;
							}
						}

						// add report itself !
						if (needReport)
						{
							dataRow = dtReport.NewRow();
							dataRow["reportID"] = rInfoFound["reportID"].GuidValue;
							dataRow["repLanguageFID"] = fromLanguageSet.ID;
							dataRow["name"] = rInfoFound["name"].StringValue;
							dataRow["reportType"] = rInfoFound["reportType"].IntValue;
							dataRow["reportBody"] = rInfoFound["reportBody"].StringValue;
							dtReport.Rows.Add(dataRow);
						}

						// add relation
						dataRow = dtItem.NewRow();
						dataRow["sourceReportFID"] = rInfoFound["reportID"].GuidValue;
						dataRow["sourceRepLanguageFID"] = fromLanguageSet.ID;
						// For new reports this is the Guid.Empty that AddNode set, marking a
						// report still to be created.
						dataRow["targetReportFID"] = rInfo.ID.GuidValue;
						dataRow["targetRepLanguageFID"] = this.toReportSetFID;
						dtItem.Rows.Add(dataRow);

					} // for new
					else if (node.Tag is IxtaVik.TzReportInfo)
					{
						// add relation
						IxtaVik.TzReportInfo info = (IxtaVik.TzReportInfo) node.Tag;

						IxtaVik.TzReportType repType = (IxtaVik.TzReportType) info["reportType"].IntValue;

						if (this.ht_reportsFrom.ContainsKey(repType))
						{
							List<RepInfo> reps = this.ht_reportsFrom[repType];
							RepInfo rInfoFound = null;
							foreach (RepInfo rInfoCur in reps)
							{
								if (rInfoCur.ReportIdTo == info.ID.GuidValue)
								{
									rInfoFound = rInfoCur;
									break;
								}
							}

							if (rInfoFound != null)
							{
								// add report itself !
								if (needReport)
								{
									dataRow = dtReport.NewRow();
									dataRow["reportID"] = rInfoFound["reportID"].GuidValue;
									dataRow["repLanguageFID"] = fromLanguageSet.ID;
									dataRow["name"] = rInfoFound["name"].StringValue;
									dataRow["reportType"] = rInfoFound["reportType"].IntValue;
									dataRow["reportBody"] = rInfoFound["reportBody"].StringValue;
									dtReport.Rows.Add(dataRow);
								}


								dataRow = dtItem.NewRow();
								dataRow["sourceReportFID"] = rInfoFound["reportID"].GuidValue;
								dataRow["sourceRepLanguageFID"] = fromLanguageSet.ID;
								dataRow["targetReportFID"] = info.ID.GuidValue;
								dataRow["targetRepLanguageFID"] = this.toReportSetFID;
								dtItem.Rows.Add(dataRow);
							}
						}
					}
				}
			} // must we add

			// makes childs
			foreach (TreeNode node2 in node.Nodes)
			{
				this.FindImportNode(dtReport, dtItem, node2);
			} // childs
		}
		/// <summary>
		/// Each checked report node adds its id. Every checked node, folder or report, is removed
		/// from the tree config so the saved layout drops it. Children are visited whether or not
		/// the parent is checked.
		/// </summary>
		private void ParseTreeForDelete(DataTable dt, TreeNode node)
		{
			// must we add ?
			if (node.Checked)
			{
				if ((node.Tag != null) && (node.Tag is IxtaVik.TzReportInfo))
				{
					Guid id = (node.Tag as IxtaVik.TzReportInfo).ID.GuidValue;
					dt.Rows.Add(id);
				}

				this.tv_From.ConfigManager.DeleteNode(node);
			} // must we add

			// makes childs
			foreach (TreeNode node2 in node.Nodes)
			{
				this.ParseTreeForDelete(dt, node2);
			} // childs
		}
		/// <summary>
		/// Builds the result for the chosen mode when Next or Finish leaves the main page. Delete
		/// gives the id table plus the source set row with the remaining layout. Export gives a
		/// DataSet of checked ids plus that row. Imports give ImportItem, Report and settings
		/// tables for file and resource runs, the target set row with the tv_To layout, and the
		/// ReportString table when there is one.
		/// </summary>
		private void page_Main_CloseFromNext(object sender, PelriDor.PageEventArgs e)
		{
			DataTable dt = null;
			if (this.choosedType == ChoosedType.Delete)
			{
				this.resultDeleteDataTable = new DataTable("Report");
				resultDeleteDataTable.Columns.Add("reportID", typeof(Guid));

				foreach (TreeNode node in this.tv_From.Nodes)
				{
					this.ParseTreeForDelete(this.resultDeleteDataTable, node);
				}

				// Saving after the deletions means the serialized layout no longer holds the
				// removed nodes.
				this.tv_From.ConfigManager.Save(this.tv_From);


				string result = IxtaVik.TzConfigManager.Serialize(this.tv_From.ConfigManager.reportTreeConfig);
				this.fromLanguageSet[IxtaVik.TzRepLanguageFilter.ReportConfig].Value = result;


				this.resultConfigDataTable = this.fromLanguageSet.ExportToDataTable();

				// The set with id -1 goes out with empty code and name, in place of the localized
				// "None" texts shown in the form.
				if (this.fromLanguageSet.ID == -1)
				{
					resultConfigDataTable.Rows[0]["code"] = string.Empty;
					resultConfigDataTable.Rows[0]["name"] = string.Empty;
				}

				return;
			}

			else if (this.choosedType == ChoosedType.ExportToXML)
			{
				this.resultExportDataSet = new DataSet();

				// report		
				dt = resultExportDataSet.Tables.Add("Report");

				// only needed fields
				dt.Columns.Add("reportID", typeof(Guid));
				dt.Columns.Add("repLanguageFID", typeof(int));
				dt.Columns.Add("exportString", typeof(bool));

				foreach (TreeNode node in this.tv_From.Nodes)
				{
					this.FindExportNode(dt, node);
				}


				string result = IxtaVik.TzConfigManager.Serialize(this.tv_From.ConfigManager.reportTreeConfig);
				this.fromLanguageSet[IxtaVik.TzRepLanguageFilter.ReportConfig].Value = result;


				dt = this.fromLanguageSet.ExportToDataTable();

				if (this.fromLanguageSet.ID == -1)
				{
					dt.Rows[0]["code"] = string.Empty;
					dt.Rows[0]["name"] = string.Empty;
				}

				resultExportDataSet.Tables.Add(dt);
				return;
			}

			// type import
			resultImportDataSet = new DataSet();
			if (this.choosedType == ChoosedType.ImportFromXML || this.choosedType == ChoosedType.RestoreFromResources)
			{
				// only on fields
				dt = resultImportDataSet.Tables.Add("Report");
				dt.Columns.Add("reportID", typeof(Guid));
				dt.Columns.Add("repLanguageFID", typeof(int));
				dt.Columns.Add("name", typeof(string));
				dt.Columns.Add("reportType", typeof(int));
				dt.Columns.Add("reportBody", typeof(string));

				// extra parameter !
				dt = resultImportDataSet.Tables.Add("ReportImportSettings");
				dt.Columns.Add("overwriteStrings", typeof(bool));
				// True only when the source supplied text strings and the checkbox is ticked.
				dt.Rows.Add(new object[] { this.dtReportString != null && this.chb_ImportTextVariables.Checked });

			}

			// all
			dt = resultImportDataSet.Tables.Add("ImportItem");
			dt.Columns.Add("sourceReportFID", typeof(Guid));
			dt.Columns.Add("sourceRepLanguageFID", typeof(int));
			dt.Columns.Add("targetReportFID", typeof(Guid));
			dt.Columns.Add("targetRepLanguageFID", typeof(int));

			foreach (TreeNode node in this.tv_To.Nodes)
			{
				// For other-set imports there is no Report table, so this passes null;
				// FindImportNode touches it only in XML and resource runs.
				this.FindImportNode(resultImportDataSet.Tables["Report"], dt, node);
			}

			// rep language part
			IxtaVik.TzRepLanguageDataRow repLang = null;
			// Copies the resource set's import procedure name onto the target set row, so the
			// result records which resource set restored it.
			string resourceName = (this.choosedType == ChoosedType.RestoreFromResources) ? fromLanguageSet[IxtaVik.TzRepLanguageFilter.CsvImportProcedureName].StringTrimValue : string.Empty;

			foreach (IxtaVik.TzRepLanguageDataRow rl in ReportSets)
			{
				if (rl.ID == this.toReportSetFID)
				{
					repLang = rl;
					break;
				}
			}

			if (this.choosedType == ChoosedType.RestoreFromResources)
			{
				repLang[IxtaVik.TzRepLanguageFilter.CsvImportProcedureName].Value = resourceName;
			}
			if (repLang == null)
			{
				throw new Exception("Internal!");
			}
			if (repLang.ID == -1)
			{
				repLang[IxtaVik.TzRepLanguageFilter.LanguageCode].Value = string.Empty;
				repLang[IxtaVik.TzRepLanguageFilter.Name].Value = string.Empty;
			}
			this.tv_To.ConfigManager.Save(this.tv_To);

			string results = IxtaVik.TzConfigManager.Serialize(this.tv_To.ConfigManager.reportTreeConfig);
			repLang[IxtaVik.TzRepLanguageFilter.ReportConfig].Value = results;
			dt = repLang.ExportToDataTable();

			resultImportDataSet.Tables.Add(dt);

			if (this.dtReportString != null)
			{
				this.resultImportDataSet.Tables.Add(dtReportString);
			}
		}

		/// <summary>
		/// Shows the text-variables checkbox for export, XML import and restore. On import it is
		/// disabled and unticked when the source has no ReportString table, and its label changes
		/// between the export and import wording. Afterwards auto-next gets its chance.
		/// </summary>
		private void page_Main_ShowFromNext(object sender, EventArgs e)
		{
			this.chb_ImportTextVariables.Visible = this.choosedType == TzFormReportManagement.ChoosedType.ExportToXML || this.choosedType == TzFormReportManagement.ChoosedType.ImportFromXML || this.choosedType == TzFormReportManagement.ChoosedType.RestoreFromResources;

			if (chb_ImportTextVariables.Visible)
			{
				if (dtReportString == null && this.choosedType != ChoosedType.ExportToXML)
				{
					this.chb_ImportTextVariables.Enabled = false;
					this.chb_ImportTextVariables.Checked = false;
				}
				else
				{
					this.chb_ImportTextVariables.Enabled = true;
				}

				this.chb_ImportTextVariables.TextID = this.choosedType == ChoosedType.ExportToXML ? (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.WithTextVariables: (int) IxtaVik.TzWin32Applic.TzMessage.wmResourceTextID.ImportTextVariables;
			}

			if (this.autoNext || !this.isBackAllow)
			{
				this.wizard.BackEnabled = false;
			}

			this.CheckCanNextAuto();
		}

		/// <summary>
		/// Gives every descendant the same check state. Setting Checked fires AfterCheck again for
		/// each child, which repeats the walk below it and leaves the same state.
		/// </summary>
		private void CheckTreeNode(TreeNode node, bool isChecked)
		{
			foreach (TreeNode node2 in node.Nodes)
			{
				node2.Checked = isChecked;
				this.CheckTreeNode(node2, isChecked);
			}
		}
		/// <summary>
		/// A checked or unchecked node in tv_From applies its state to the whole subtree.
		/// </summary>
		private void tv_From_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Node != null)
			{
				this.CheckTreeNode(e.Node, e.Node.Checked);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.wizard = new PelriDor.TzWizard();
			this.page_Choose = new PelriDor.TzWizardPage();
			this.gb_ChooseAction = new PelriDor.TzGroupBox();
			this.rb_DeleteReports = new PelriDor.TzRadioButton();
			this.tb_ResourcesReportSet = new PelriDor.TzTextBox();
			this.btn_FileNameExport = new PelriDor.TzButton();
			this.tb_FileNameExport = new PelriDor.TzTextBox();
			this.lbl_SelectFileExport = new PelriDor.TzLabel();
			this.lbl_ChooseReportSet = new PelriDor.TzLabel();
			this.btn_FileNameImport = new PelriDor.TzButton();
			this.cmb_ReportSets = new PelriDor.TzComboBox();
			this.tb_FileNameImport = new PelriDor.TzTextBox();
			this.lbl_SelectFileImport = new PelriDor.TzLabel();
			this.rb_RestoreResources = new PelriDor.TzRadioButton();
			this.rb_importFromOtherSet = new PelriDor.TzRadioButton();
			this.rb_ExportToXML = new PelriDor.TzRadioButton();
			this.rb_ImportFromXML = new PelriDor.TzRadioButton();
			this.page_Main = new PelriDor.TzWizardPage();
			this.gb_Main_Grid = new PelriDor.TzGroupBox();
			this.gb_ReportsTo = new PelriDor.TzGroupBox();
			this.tv_To = new TzReportTreeControlBase();
			this.gb_ReportsFrom = new PelriDor.TzGroupBox();
			this.tv_From = new TzReportTreeControlBase();
			this.gb_Main_Action = new PelriDor.TzGroupBox();
			this.chb_ImportTextVariables = new PelriDor.TzCheckBox();
			this.btn_Clear = new PelriDor.TzButton();
			this.btn_Override = new PelriDor.TzPopupButton();
			this.btn_ClearAll = new PelriDor.TzButton();
			this.btn_Default = new PelriDor.TzButton();
			this.wizard.SuspendLayout();
			this.page_Choose.SuspendLayout();
			this.gb_ChooseAction.SuspendLayout();
			this.page_Main.SuspendLayout();
			this.gb_Main_Grid.SuspendLayout();
			this.gb_ReportsTo.SuspendLayout();
			this.gb_ReportsFrom.SuspendLayout();
			this.gb_Main_Action.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard
			// 
			this.wizard.Controls.Add(this.page_Choose);
			this.wizard.Controls.Add(this.page_Main);
			this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizard.Location = new System.Drawing.Point(0, 0);
			this.wizard.Name = "wizard";
			this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.page_Choose,
            this.page_Main});
			this.wizard.Size = new System.Drawing.Size(592, 466);
			this.wizard.TabIndex = 0;
			// 
			// page_Choose
			// 
			this.page_Choose.Controls.Add(this.gb_ChooseAction);
			this.page_Choose.Dock = System.Windows.Forms.DockStyle.Fill;
			this.page_Choose.IsFinishPage = false;
			this.page_Choose.Location = new System.Drawing.Point(0, 0);
			this.page_Choose.Name = "page_Choose";
			this.page_Choose.Size = new System.Drawing.Size(592, 418);
			this.page_Choose.TabIndex = 1;
			this.page_Choose.CloseFromNext += new PelriDor.PageEventHandler(this.page_Choose_CloseFromNext);
			// 
			// gb_ChooseAction
			// 
			this.gb_ChooseAction.Controls.Add(this.rb_DeleteReports);
			this.gb_ChooseAction.Controls.Add(this.tb_ResourcesReportSet);
			this.gb_ChooseAction.Controls.Add(this.btn_FileNameExport);
			this.gb_ChooseAction.Controls.Add(this.tb_FileNameExport);
			this.gb_ChooseAction.Controls.Add(this.lbl_SelectFileExport);
			this.gb_ChooseAction.Controls.Add(this.lbl_ChooseReportSet);
			this.gb_ChooseAction.Controls.Add(this.btn_FileNameImport);
			this.gb_ChooseAction.Controls.Add(this.cmb_ReportSets);
			this.gb_ChooseAction.Controls.Add(this.tb_FileNameImport);
			this.gb_ChooseAction.Controls.Add(this.lbl_SelectFileImport);
			this.gb_ChooseAction.Controls.Add(this.rb_RestoreResources);
			this.gb_ChooseAction.Controls.Add(this.rb_importFromOtherSet);
			this.gb_ChooseAction.Controls.Add(this.rb_ExportToXML);
			this.gb_ChooseAction.Controls.Add(this.rb_ImportFromXML);
			this.gb_ChooseAction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_ChooseAction.Location = new System.Drawing.Point(0, 0);
			this.gb_ChooseAction.Name = "gb_ChooseAction";
			this.gb_ChooseAction.Size = new System.Drawing.Size(592, 418);
			this.gb_ChooseAction.TabIndex = 1;
			this.gb_ChooseAction.TabStop = false;
			this.gb_ChooseAction.Text = "Choose Action";
			// 
			// rb_DeleteReports
			// 
			this.rb_DeleteReports.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.rb_DeleteReports.Location = new System.Drawing.Point(9, 262);
			this.rb_DeleteReports.Name = "rb_DeleteReports";
			this.rb_DeleteReports.Size = new System.Drawing.Size(567, 18);
			this.rb_DeleteReports.TabIndex = 13;
			this.rb_DeleteReports.TabStop = true;
			this.rb_DeleteReports.Text = "Delete Reports";
			this.rb_DeleteReports.TextID = 0;
			this.rb_DeleteReports.UseVisualStyleBackColor = true;
			this.rb_DeleteReports.CheckedChanged += new System.EventHandler(this.rb_Choose_CheckedChanged);
			// 
			// tb_ResourcesReportSet
			// 
			this.tb_ResourcesReportSet.AllowPaste = true;
			this.tb_ResourcesReportSet.Location = new System.Drawing.Point(199, 165);
			this.tb_ResourcesReportSet.Name = "tb_ResourcesReportSet";
			this.tb_ResourcesReportSet.ReadOnly = true;
			this.tb_ResourcesReportSet.Size = new System.Drawing.Size(146, 21);
			this.tb_ResourcesReportSet.TabIndex = 12;
			this.tb_ResourcesReportSet.TabStop = false;
			// 
			// btn_FileNameExport
			// 
			this.btn_FileNameExport.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_FileNameExport.BackColor = System.Drawing.SystemColors.Control;
			this.btn_FileNameExport.Location = new System.Drawing.Point(536, 221);
			this.btn_FileNameExport.Name = "btn_FileNameExport";
			this.btn_FileNameExport.Size = new System.Drawing.Size(44, 23);
			this.btn_FileNameExport.TabIndex = 11;
			this.btn_FileNameExport.Text = "...";
			this.btn_FileNameExport.TextID = 0;
			this.btn_FileNameExport.TooltipText = "";
			this.btn_FileNameExport.UseVisualStyleBackColor = true;
			this.btn_FileNameExport.Click += new System.EventHandler(this.btn_FileName_Click);
			// 
			// tb_FileNameExport
			// 
			this.tb_FileNameExport.AllowPaste = true;
			this.tb_FileNameExport.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.tb_FileNameExport.Enabled = false;
			this.tb_FileNameExport.Location = new System.Drawing.Point(199, 223);
			this.tb_FileNameExport.Name = "tb_FileNameExport";
			this.tb_FileNameExport.ReadOnly = true;
			this.tb_FileNameExport.Size = new System.Drawing.Size(331, 21);
			this.tb_FileNameExport.TabIndex = 10;
			this.tb_FileNameExport.TabStop = false;
			this.tb_FileNameExport.TextChanged += new System.EventHandler(this.tb_FileName_TextChanged);
			// 
			// lbl_SelectFileExport
			// 
			this.lbl_SelectFileExport.AutoEllipsis = true;
			this.lbl_SelectFileExport.Location = new System.Drawing.Point(51, 226);
			this.lbl_SelectFileExport.Name = "lbl_SelectFileExport";
			this.lbl_SelectFileExport.Size = new System.Drawing.Size(101, 18);
			this.lbl_SelectFileExport.TabIndex = 9;
			this.lbl_SelectFileExport.Text = "Select File";
			this.lbl_SelectFileExport.TextID = 0;
			this.lbl_SelectFileExport.TooltipText = "";
			// 
			// lbl_ChooseReportSet
			// 
			this.lbl_ChooseReportSet.AutoEllipsis = true;
			this.lbl_ChooseReportSet.Location = new System.Drawing.Point(51, 106);
			this.lbl_ChooseReportSet.Name = "lbl_ChooseReportSet";
			this.lbl_ChooseReportSet.Size = new System.Drawing.Size(128, 18);
			this.lbl_ChooseReportSet.TabIndex = 4;
			this.lbl_ChooseReportSet.Text = "Choose Report Set";
			this.lbl_ChooseReportSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_ChooseReportSet.TextID = 0;
			this.lbl_ChooseReportSet.TooltipText = "";
			// 
			// btn_FileNameImport
			// 
			this.btn_FileNameImport.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_FileNameImport.BackColor = System.Drawing.SystemColors.Control;
			this.btn_FileNameImport.Location = new System.Drawing.Point(536, 41);
			this.btn_FileNameImport.Name = "btn_FileNameImport";
			this.btn_FileNameImport.Size = new System.Drawing.Size(44, 23);
			this.btn_FileNameImport.TabIndex = 8;
			this.btn_FileNameImport.Text = "...";
			this.btn_FileNameImport.TextID = 0;
			this.btn_FileNameImport.TooltipText = "";
			this.btn_FileNameImport.UseVisualStyleBackColor = true;
			this.btn_FileNameImport.Click += new System.EventHandler(this.btn_FileName_Click);
			// 
			// cmb_ReportSets
			// 
			this.cmb_ReportSets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_ReportSets.FormattingEnabled = true;
			this.cmb_ReportSets.IsLocalizableItems = true;
			this.cmb_ReportSets.Location = new System.Drawing.Point(199, 103);
			this.cmb_ReportSets.Name = "cmb_ReportSets";
			this.cmb_ReportSets.Size = new System.Drawing.Size(146, 21);
			this.cmb_ReportSets.TabIndex = 3;
			this.cmb_ReportSets.TextChanged += new System.EventHandler(this.cmb_ReportSets_TextChanged);
			// 
			// tb_FileNameImport
			// 
			this.tb_FileNameImport.AllowPaste = true;
			this.tb_FileNameImport.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.tb_FileNameImport.Enabled = false;
			this.tb_FileNameImport.Location = new System.Drawing.Point(199, 43);
			this.tb_FileNameImport.Name = "tb_FileNameImport";
			this.tb_FileNameImport.ReadOnly = true;
			this.tb_FileNameImport.Size = new System.Drawing.Size(331, 21);
			this.tb_FileNameImport.TabIndex = 7;
			this.tb_FileNameImport.TabStop = false;
			this.tb_FileNameImport.TextChanged += new System.EventHandler(this.tb_FileName_TextChanged);
			// 
			// lbl_SelectFileImport
			// 
			this.lbl_SelectFileImport.AutoEllipsis = true;
			this.lbl_SelectFileImport.Location = new System.Drawing.Point(51, 46);
			this.lbl_SelectFileImport.Name = "lbl_SelectFileImport";
			this.lbl_SelectFileImport.Size = new System.Drawing.Size(101, 18);
			this.lbl_SelectFileImport.TabIndex = 5;
			this.lbl_SelectFileImport.Text = "Select File";
			this.lbl_SelectFileImport.TextID = 0;
			this.lbl_SelectFileImport.TooltipText = "";
			// 
			// rb_RestoreResources
			// 
			this.rb_RestoreResources.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.rb_RestoreResources.Location = new System.Drawing.Point(9, 142);
			this.rb_RestoreResources.Name = "rb_RestoreResources";
			this.rb_RestoreResources.Size = new System.Drawing.Size(567, 18);
			this.rb_RestoreResources.TabIndex = 4;
			this.rb_RestoreResources.TabStop = true;
			this.rb_RestoreResources.Text = "Restore From Resources";
			this.rb_RestoreResources.TextID = 0;
			this.rb_RestoreResources.UseVisualStyleBackColor = true;
			this.rb_RestoreResources.CheckedChanged += new System.EventHandler(this.rb_Choose_CheckedChanged);
			// 
			// rb_importFromOtherSet
			// 
			this.rb_importFromOtherSet.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.rb_importFromOtherSet.Location = new System.Drawing.Point(9, 82);
			this.rb_importFromOtherSet.Name = "rb_importFromOtherSet";
			this.rb_importFromOtherSet.Size = new System.Drawing.Size(567, 18);
			this.rb_importFromOtherSet.TabIndex = 3;
			this.rb_importFromOtherSet.TabStop = true;
			this.rb_importFromOtherSet.Text = "Import From Other Set";
			this.rb_importFromOtherSet.TextID = 0;
			this.rb_importFromOtherSet.UseVisualStyleBackColor = true;
			this.rb_importFromOtherSet.CheckedChanged += new System.EventHandler(this.rb_Choose_CheckedChanged);
			// 
			// rb_ExportToXML
			// 
			this.rb_ExportToXML.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.rb_ExportToXML.Location = new System.Drawing.Point(9, 202);
			this.rb_ExportToXML.Name = "rb_ExportToXML";
			this.rb_ExportToXML.Size = new System.Drawing.Size(567, 18);
			this.rb_ExportToXML.TabIndex = 1;
			this.rb_ExportToXML.TabStop = true;
			this.rb_ExportToXML.Text = "Export To XML";
			this.rb_ExportToXML.TextID = 0;
			this.rb_ExportToXML.UseVisualStyleBackColor = true;
			this.rb_ExportToXML.CheckedChanged += new System.EventHandler(this.rb_Choose_CheckedChanged);
			// 
			// rb_ImportFromXML
			// 
			this.rb_ImportFromXML.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.rb_ImportFromXML.Location = new System.Drawing.Point(9, 22);
			this.rb_ImportFromXML.Name = "rb_ImportFromXML";
			this.rb_ImportFromXML.Size = new System.Drawing.Size(567, 18);
			this.rb_ImportFromXML.TabIndex = 0;
			this.rb_ImportFromXML.TabStop = true;
			this.rb_ImportFromXML.Text = "Import From XML";
			this.rb_ImportFromXML.TextID = 0;
			this.rb_ImportFromXML.UseVisualStyleBackColor = true;
			this.rb_ImportFromXML.CheckedChanged += new System.EventHandler(this.rb_Choose_CheckedChanged);
			// 
			// page_Main
			// 
			this.page_Main.Controls.Add(this.gb_Main_Grid);
			this.page_Main.Controls.Add(this.gb_Main_Action);
			this.page_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.page_Main.IsFinishPage = true;
			this.page_Main.Location = new System.Drawing.Point(0, 0);
			this.page_Main.Name = "page_Main";
			this.page_Main.Size = new System.Drawing.Size(592, 418);
			this.page_Main.TabIndex = 2;
			this.page_Main.CloseFromNext += new PelriDor.PageEventHandler(this.page_Main_CloseFromNext);
			this.page_Main.ShowFromNext += new System.EventHandler(this.page_Main_ShowFromNext);
			// 
			// gb_Main_Grid
			// 
			this.gb_Main_Grid.Controls.Add(this.gb_ReportsTo);
			this.gb_Main_Grid.Controls.Add(this.gb_ReportsFrom);
			this.gb_Main_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_Main_Grid.Location = new System.Drawing.Point(0, 0);
			this.gb_Main_Grid.Name = "gb_Main_Grid";
			this.gb_Main_Grid.Size = new System.Drawing.Size(592, 339);
			this.gb_Main_Grid.TabIndex = 2;
			this.gb_Main_Grid.TabStop = false;
			this.gb_Main_Grid.Text = "List of Reports";
			// 
			// gb_ReportsTo
			// 
			this.gb_ReportsTo.Controls.Add(this.tv_To);
			this.gb_ReportsTo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_ReportsTo.Location = new System.Drawing.Point(253, 17);
			this.gb_ReportsTo.Name = "gb_ReportsTo";
			this.gb_ReportsTo.Size = new System.Drawing.Size(336, 319);
			this.gb_ReportsTo.TabIndex = 3;
			this.gb_ReportsTo.TabStop = false;
			this.gb_ReportsTo.Text = "Target Reports";
			// 
			// tv_To
			// 
			this.tv_To.AfterCreateNewFolder = false;
			this.tv_To.AllowDrop = true;
			this.tv_To.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tv_To.CheckBoxes = false;
			this.tv_To.ConfigManager = null;
			this.tv_To.FlagNotReDragDrop = false;
			this.tv_To.HideSelection = true;
			this.tv_To.LabelEdit = true;
			this.tv_To.Location = new System.Drawing.Point(6, 20);
			this.tv_To.Name = "tv_To";
			this.tv_To.ReportGroup = IxtaVik.TzReportGroup.All;
			this.tv_To.Scrollable = true;
			this.tv_To.SelectedNode = null;
			this.tv_To.ShowPlusMinus = true;
			this.tv_To.Size = new System.Drawing.Size(321, 293);
			this.tv_To.TabIndex = 1;
			this.tv_To.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_To_AfterSelect);
			this.tv_To.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_To_MouseDown);
			// 
			// gb_ReportsFrom
			// 
			this.gb_ReportsFrom.Controls.Add(this.tv_From);
			this.gb_ReportsFrom.Dock = System.Windows.Forms.DockStyle.Left;
			this.gb_ReportsFrom.Location = new System.Drawing.Point(3, 17);
			this.gb_ReportsFrom.Name = "gb_ReportsFrom";
			this.gb_ReportsFrom.Size = new System.Drawing.Size(250, 319);
			this.gb_ReportsFrom.TabIndex = 2;
			this.gb_ReportsFrom.TabStop = false;
			this.gb_ReportsFrom.Text = "Source Reports";
			// 
			// tv_From
			// 
			this.tv_From.AfterCreateNewFolder = false;
			this.tv_From.AllowDrop = true;
			this.tv_From.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tv_From.CheckBoxes = false;
			this.tv_From.ConfigManager = null;
			this.tv_From.FlagNotReDragDrop = false;
			this.tv_From.HideSelection = true;
			this.tv_From.LabelEdit = false;
			this.tv_From.Location = new System.Drawing.Point(6, 20);
			this.tv_From.Name = "tv_From";
			this.tv_From.ReportGroup = IxtaVik.TzReportGroup.All;
			this.tv_From.Scrollable = true;
			this.tv_From.SelectedNode = null;
			this.tv_From.ShowPlusMinus = true;
			this.tv_From.Size = new System.Drawing.Size(238, 293);
			this.tv_From.TabIndex = 0;
			this.tv_From.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_From_AfterCheck);
			// 
			// gb_Main_Action
			// 
			this.gb_Main_Action.Controls.Add(this.chb_ImportTextVariables);
			this.gb_Main_Action.Controls.Add(this.btn_Clear);
			this.gb_Main_Action.Controls.Add(this.btn_Override);
			this.gb_Main_Action.Controls.Add(this.btn_ClearAll);
			this.gb_Main_Action.Controls.Add(this.btn_Default);
			this.gb_Main_Action.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gb_Main_Action.Location = new System.Drawing.Point(0, 339);
			this.gb_Main_Action.Name = "gb_Main_Action";
			this.gb_Main_Action.Size = new System.Drawing.Size(592, 79);
			this.gb_Main_Action.TabIndex = 3;
			this.gb_Main_Action.TabStop = false;
			this.gb_Main_Action.Text = "Actions with Reports";
			// 
			// chb_ImportTextVariables
			// 
			this.chb_ImportTextVariables.AutoSize = true;
			this.chb_ImportTextVariables.Location = new System.Drawing.Point(12, 57);
			this.chb_ImportTextVariables.Name = "chb_ImportTextVariables";
			this.chb_ImportTextVariables.Size = new System.Drawing.Size(15, 14);
			this.chb_ImportTextVariables.TabIndex = 4;
			this.chb_ImportTextVariables.TabStop = false;
			this.chb_ImportTextVariables.TextID = 0;
			this.chb_ImportTextVariables.UseVisualStyleBackColor = true;
			// 
			// btn_Clear
			// 
			this.btn_Clear.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Clear.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Clear.Enabled = false;
			this.btn_Clear.Location = new System.Drawing.Point(470, 20);
			this.btn_Clear.Name = "btn_Clear";
			this.btn_Clear.Size = new System.Drawing.Size(110, 25);
			this.btn_Clear.TabIndex = 3;
			this.btn_Clear.Text = "Clear";
			this.btn_Clear.TextID = 0;
			this.btn_Clear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Clear.TooltipText = "";
			this.btn_Clear.UseVisualStyleBackColor = true;
			this.btn_Clear.Visible = false;
			this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click_1);
			// 
			// btn_Override
			// 
			this.btn_Override.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Override.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Override.Enabled = false;
			this.btn_Override.Location = new System.Drawing.Point(354, 20);
			this.btn_Override.Name = "btn_Override";
			this.btn_Override.Size = new System.Drawing.Size(110, 25);
			this.btn_Override.TabIndex = 2;
			this.btn_Override.Text = "Override with";
			this.btn_Override.TextID = 0;
			this.btn_Override.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Override.TooltipText = "";
			this.btn_Override.UseVisualStyleBackColor = true;
			this.btn_Override.Visible = false;
			// 
			// btn_ClearAll
			// 
			this.btn_ClearAll.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ClearAll.Location = new System.Drawing.Point(128, 20);
			this.btn_ClearAll.Name = "btn_ClearAll";
			this.btn_ClearAll.Size = new System.Drawing.Size(110, 25);
			this.btn_ClearAll.TabIndex = 1;
			this.btn_ClearAll.Text = "Clear All";
			this.btn_ClearAll.TextID = 0;
			this.btn_ClearAll.TooltipText = "";
			this.btn_ClearAll.UseVisualStyleBackColor = true;
			this.btn_ClearAll.Click += new System.EventHandler(this.btn_Clear_Click);
			// 
			// btn_Default
			// 
			this.btn_Default.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Default.Location = new System.Drawing.Point(12, 20);
			this.btn_Default.Name = "btn_Default";
			this.btn_Default.Size = new System.Drawing.Size(110, 25);
			this.btn_Default.TabIndex = 0;
			this.btn_Default.Text = "Default";
			this.btn_Default.TextID = 0;
			this.btn_Default.TooltipText = "";
			this.btn_Default.UseVisualStyleBackColor = true;
			this.btn_Default.Click += new System.EventHandler(this.btn_Default_Click);
			// 
			// TzFormReportManagement
			// 
			this.ClientSize = new System.Drawing.Size(592, 466);
			this.Controls.Add(this.wizard);
			this.MinimumSize = new System.Drawing.Size(560, 400);
			this.Name = "TzFormReportManagement";
			this.Text = "Manage Reports";
			this.wizard.ResumeLayout(false);
			this.page_Choose.ResumeLayout(false);
			this.gb_ChooseAction.ResumeLayout(false);
			this.gb_ChooseAction.PerformLayout();
			this.page_Main.ResumeLayout(false);
			this.gb_Main_Grid.ResumeLayout(false);
			this.gb_ReportsTo.ResumeLayout(false);
			this.gb_ReportsFrom.ResumeLayout(false);
			this.gb_Main_Action.ResumeLayout(false);
			this.gb_Main_Action.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
