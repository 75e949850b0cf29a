/*
 * A dialog for editing a budget's name, comment and default flag, and for choosing which
 * chart-of-accounts entries belong to each cost center. FillData loads everything from one
 * DataSet: the fiscal years, the account tree grouped under account areas, and the cost center
 * tree. It also takes a private copy of the budget-account pairs into dtBudgetAccounts, and that
 * table is the state the rest of the form shares. Checking accounts writes pairs for the selected
 * cost centers, ShowCostCenterAccounts turns pairs back into check marks, and the captions show a
 * count per cost center. For a new budget, choosing a template budget asks for its pairs, and
 * Manager_OnGetBudgetAccounts swaps them in. FillData must run before the form is shown, because
 * OnShown selects tv_CostCenter.Nodes[0].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzFormBudgetProperties : TzForm // Form
	{
		/// <summary>
		/// The whole form uses this help topic; InitForm gives the two tree group boxes a different
		/// keyword.
		/// </summary>
		public override TzHelpTopic HelpTopic	{ get { return TzHelpTopic.ht1902_BudgetProperties; } }

		#region Designer code

		private TzButton btn_Cancel;
		private TzButton btn_OK;
		private System.Windows.Forms.TreeView tv_Accounts;
		private System.Windows.Forms.Panel pnl_Bottom;
		private System.Windows.Forms.Panel pnl_Main;
		private PelriDor.TzSplitter splitterBudgetPropertiesDown;
		private System.Windows.Forms.Panel pnl_Top;
		private PelriDor.TzCheckBox cb_Default;
		private PelriDor.TzTextBox tb_Comment;
		private PelriDor.TzTextBox tb_Name;
		private PelriDor.TzLabel lbl_Comment;
		private PelriDor.TzLabel lbl_Name;
		private PelriDor.TzButtonEdit be_FiscalYear;
		private PelriDor.TzButtonEdit be_Budget;
		private PelriDor.TzGroupBox gb_name;
		private PelriDor.TzGroupBox gb_Template;
		private System.Windows.Forms.Panel pnl_Name;
		private System.Windows.Forms.Panel pnl_Template;
		private PelriDor.TzSplitter splitterBudgetPropertiesUp;
		private PelriDor.TzGroupBox gb_AllAccounts;
		private PelriDor.TzButton btn_SetAccounts;
		private PelriDor.TzCheckBox chb_updateAmounts;
		private PelriDor.TzRadioButton rb_SetAmountsFromBudget;
		private PelriDor.TzRadioButton rb_SetAmountsFromBalance;
		private PelriDor.TzRadioButton rb_SetAmountsToZero;
		private PelriDor.TzGroupBox gb_SetAmounts;
		private PelriDor.TzGroupBox gb_CostCenter;
		private TzTreeView_MultiSelect tv_CostCenter;
		private TzButton btn_ClearAllAccounts;
		private TzButton btn_SelectAllAccounts;
		private System.Windows.Forms.Splitter splitter1;

		private Hashtable ht_AccAreas; // accAreaID -> name

		/// <summary>
		/// The chart-of-accounts rows from FillData's DataSet.
		/// </summary>
		private DataTable dtAccounts;
		private DataTable dtAccArea;
		/// <summary>
		/// The budget list from FillData; be_FiscalYear_SelectedItemChanged filters it by fiscal
		/// year to fill the template budget picker.
		/// </summary>
		private DataTable dtBudgets;
		/// <summary>
		/// The working table of accountFID/costCenterFID pairs; a costCenterFID of -1 belongs to
		/// the root node, which carries no cost center row. It is null until FillData runs, and the
		/// guards in the tree handlers depend on that.
		/// </summary>
		private DataTable dtBudgetAccounts;

		#endregion

		/// <summary>
		/// Stays true while Manager_OnGetBudgetAccounts rebuilds the cost center tree, so clearing
		/// the selection there does not refresh the account tree halfway through.
		/// </summary>
		private bool afterUpdateBudgetFromTemplate;

		/// <summary>
		/// A value of -1 means a new budget. Only then does the template panel stay visible and
		/// does SaveBudget send the template and amount options.
		/// </summary>
		private int budgetID = -1;

		public TzFormBudgetProperties(int budgetID)
			: base()
		{
			this.budgetID = budgetID;
		}

		/// <summary>
		/// Builds a cSaveBudget request from two tables, the budget-account pairs and a one-row
		/// budget description, and runs it synchronously. The dialog closes with OK only when the
		/// server reports no error; otherwise it stays open with the user's edits intact.
		/// </summary>
		private void SaveBudget()
		{
			bool save = false;
			using (TzQuery query = new TzQuery(this, TzCommand.cSaveBudget))
			{
				// A copy is sent because a DataTable can belong to only one DataSet. Adding the
				// working table itself would attach it to query.DS, and a second save after a
				// failed one would then throw.
				query.DS.Tables.Add(dtBudgetAccounts.Copy());
				DataTable dt = query.DS.Tables.Add(TzMainCollections.Budget.TableName);
				dt.Columns.Add(TzBudgetFilter.budgetID.ToString(), typeof(Int32));
				dt.Columns.Add(TzBudgetFilter.name.ToString(), typeof(String));
				dt.Columns.Add(TzBudgetFilter.comment.ToString(), typeof(String));
				// Spalten der Anfrage (009 OnBudget.SaveBudget liest sie), keine Spalten der Tabelle Budget
				dt.Columns.Add("templateFID", typeof(Int32)).DefaultValue = -1;
				// Because of these defaults, a new row asks for nothing beyond name and comment
				// unless one of the branches below overwrites a column.
				dt.Columns.Add(TzBudgetFilter.fiscalYearFID.ToString(), typeof(Int32)).DefaultValue = -1;
				dt.Columns.Add("updateAmounts", typeof(Boolean)).DefaultValue = false;

				DataRow row = dt.NewRow();
				row[TzBudgetFilter.budgetID.ToString()] = budgetID;
				row[TzBudgetFilter.name.ToString()] = this.tb_Name.Text.Trim();
				row[TzBudgetFilter.comment.ToString()] = this.tb_Comment.Text.Trim();

                // The three options exclude each other. Zero sets updateAmounts to true, balance
                // sends fiscalYearFID, and a template sends templateFID; the columns left alone
                // stay -1 or false.
                if (budgetID == -1 && this.chb_updateAmounts.Checked)
				{
					if (this.rb_SetAmountsToZero.Checked) row["updateAmounts"] = true;
					else if (this.rb_SetAmountsFromBalance.Checked)
					{
						// SelectedItem is not null here, because CheckUpdateAmounts enables the
						// balance option only while a fiscal year is selected.
						int fiscalYearID = ((TzFiscalYearInfo)this.be_FiscalYear.SelectedItem.Tag)[TzFiscalYearFilter.fiscalYearID].IntValue;
						row[TzBudgetFilter.fiscalYearFID.ToString()] = fiscalYearID;
					}
					else
					{
						// This local holds the template budget's ID, not the ID of the budget
						// being saved.
						int budgetID = ((TzBudgetInfo)this.be_Budget.SelectedItem.Tag)[TzBudgetFilter.budgetID].IntValue;
						row["templateFID"] = budgetID;
					}
				}
				dt.Rows.Add(row);

				if (this.cb_Default.Checked)
				{
					// Only the presence of this table carries the default flag; no row is ever
					// added to it.
					query.DS.Tables.Add("IsDefault").Columns.Add("defBudgetFID", typeof(Int32));
				}

				// ProcessQuery returns a separate query object, which is disposed here apart from
				// the request.
				TzQuery resultQuery = TzClient.Manager.ProcessQuery(query);
				save = resultQuery.Result == TzCommandError.ceNone;
				resultQuery.Dispose();
			}

			if (save) DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Keeps the three amount options consistent with the update checkbox and with what is
		/// selected. Turning an option off this way raises rb_EnabledChanged, which moves the check
		/// back to zero if needed.
		/// </summary>
		private void CheckUpdateAmounts()
		{
			if (!this.chb_updateAmounts.Checked)
			{
				this.rb_SetAmountsToZero.Checked = true;
				rb_SetAmountsFromBalance.Enabled = rb_SetAmountsFromBudget.Enabled = rb_SetAmountsToZero.Enabled = false;
			}
			else
			{
				rb_SetAmountsToZero.Enabled = true;
				// The balance option needs a fiscal year, and the template option needs a chosen
				// budget.
				rb_SetAmountsFromBalance.Enabled = be_FiscalYear.SelectedItem != null;
				rb_SetAmountsFromBudget.Enabled = be_Budget.SelectedItem != null;
			}
		}

		/// <summary>
		/// Recursive caption refresh that visits children before their parent. A cost center node
		/// shows its count of assigned accounts in bold, for example "Sales [3 acc.]" with the
		/// default format. Group nodes keep their plain name because they return right after their
		/// children. The root, whose Tag is null, uses the budget name and costCenterFID -1.
		/// </summary>
		private void UpdateCostCenterCaption(TzTreeNode node)
		{
			// Returns early when called before FillData has loaded the pairs.
			if (dtBudgetAccounts == null) return;

			foreach (TzTreeNode n in node.Nodes) UpdateCostCenterCaption(n);

			int costCenterID = -1;
			string caption = tb_Name.Text.Trim();
			if (node.Tag != null)
			{
				TzCostCenterDataRow row = (TzCostCenterDataRow)node.Tag;
				if (row[TzCostCenterFilter.isGroup].BooleanValue) return;
				costCenterID = row.ID;
				caption = row[TzCostCenterFilter.name].StringTrimValue;
			}

			DataRow[] rows = dtBudgetAccounts.Select(TzBudgetAccountsFilter.costCenterFID.ToString() + " = " + costCenterID.ToString());
			node.Text = rows.Length == 0 ? caption : TzLocalization.CreateText(81221, "{0} [{1} acc.]", caption, rows.Length.ToString());
			node.NodeFont = new Font(tv_CostCenter.Font.FontFamily, tv_CostCenter.Font.Size, rows.Length == 0 ? FontStyle.Regular : FontStyle.Bold);
		}

		/// <summary>
		/// Expands each node whose TreeItem was saved as open. Every Tag is cast to TreeItem, so
		/// FillData calls this only below the account-area roots, whose Tags are ints.
		/// </summary>
		private void SetIsNodeOpened(TreeNode node)
		{
			if (((TreeItem)node.Tag).IsOpen) node.Expand();
			foreach (TreeNode n in node.Nodes)
			{
				SetIsNodeOpened(n);
			}
		}

        /// <summary>
        /// Builds one level of the cost center tree. Within a group, parentFID does not point to
        /// the parent. It points to the sibling that comes before, with 0 for the first, so
        /// following it from 0 gives the display order. For example, 5(0), 7(5) and 3(7) sort to 5,
        /// 7, 3. Group members are built recursively, and groupID 0 is the top level.
        /// </summary>
        private void Build(Dictionary<int, TzTreeNode> ht_ccId_node, List<int> list_groups, Dictionary<int, int> ht_ccId_parentFID, Dictionary<int, int> ht_ccId_groupFID, TzTreeNodeCollection nodes, int groupID)
		{
			// A group is struck from list_groups once built, so a group reached a second time
			// fails here just like an unknown one.
			if (groupID != 0 && !list_groups.Contains(groupID)) throw new Exception("Build Tree: group unknown");

			List<int> list = new List<int>();
			foreach (int ccId in ht_ccId_groupFID.Keys)
			{
				if (ht_ccId_groupFID[ccId] == groupID) list.Add(ccId);
			}
			if (list.Count == 0) return;

			List<int> list_sorted = new List<int>();
			Dictionary<int, int> ht_parentFID_ccId = new Dictionary<int, int>();

			if (groupID != 0) list_groups.Remove(groupID);

			foreach (int ccId in list)
			{
				int parentFID = ht_ccId_parentFID[ccId];
				// The predecessor must be a known cost center, and only one entry may start the
				// chain. Two entries with the same predecessor make the Add below throw instead.
				if (parentFID != 0 && !ht_ccId_node.ContainsKey(parentFID) || parentFID == 0 && ht_parentFID_ccId.ContainsKey(0))
					throw new Exception("Build Tree: parent duplicated problem");
				ht_parentFID_ccId.Add(parentFID, ccId);
			}

			int parentID = 0;
			while (ht_parentFID_ccId.Count > 0)
			{
				// A gap or loop in the chain leaves no entry for the current predecessor. For
				// example, 5(0) and 7(9) stop after 5.
				if (!ht_parentFID_ccId.ContainsKey(parentID)) throw new Exception("Build Tree: parent problem");
				int ccId = ht_parentFID_ccId[parentID];
				ht_parentFID_ccId.Remove(parentID);
				list_sorted.Add(ccId);
				parentID = ccId;
			}

			foreach (int ccId in list_sorted)
			{
				TzTreeNode treeNode = ht_ccId_node[ccId];
				// A group's children are attached to its node before the node joins the parent
				// collection.
				if (list_groups.Contains(ccId)) Build(ht_ccId_node, list_groups, ht_ccId_parentFID, ht_ccId_groupFID, treeNode.Nodes, ccId);
				nodes.Add(treeNode);
			}
		}

		public void FillData(string name, string comment, bool isDefault, DataSet ds)
		{
			// An existing budget gets no template: the top panel shrinks to the name group box
			// plus an 8 px margin.
			if (budgetID != -1)
			{
				gb_Template.Visible = false;
				splitterBudgetPropertiesUp.Visible = false;
				pnl_Template.Visible = false;
				pnl_Top.Height = gb_name.Height + 8;
				gb_name.Width = pnl_Name.Width - 16;
			}

			dtBudgets = ds.Tables[TzMainCollections.Budget.TableName];

			tb_Name.Text = name;
			tb_Comment.Text = comment;
			cb_Default.Checked = isDefault;
			// A budget that is already the default cannot be unchecked from here.
			if (isDefault) cb_Default.Enabled = false;

			DataTable dt = ds.Tables[TzMainCollections.FiscalYears.TableName];

			this.be_FiscalYear.BeginUpdate();
			this.be_FiscalYear.Items.Clear();
			ArrayList fiscalItems = new ArrayList();
			foreach (DataRow row in dt.Rows)
			{
				TzFiscalYearInfo fiscalYearInfo = new TzFiscalYearInfo();
				fiscalYearInfo.Import(dt, row);

				TzRow tzrow = this.be_FiscalYear.NewItem();
				tzrow["name"].Value = fiscalYearInfo["name"].StringTrimValue;
				tzrow["dateFrom"].Value = fiscalYearInfo["dateFrom"].DateTimeValue;
				tzrow["dateUntil"].Value = fiscalYearInfo["dateUntil"].DateTimeValue;
				// The Tag keeps the full fiscal-year info; SaveBudget and the budget filter read
				// the ID from it.
				tzrow.Tag = fiscalYearInfo;
				fiscalItems.Add(tzrow);
			}
			this.be_FiscalYear.Items.AddRange(fiscalItems);
			this.be_FiscalYear.EndUpdate();

			this.dtAccArea = ds.Tables[TzMainCollections.AccountArea.TableName];
			this.dtAccounts = ds.Tables[TzMainCollections.COA.TableName];

			DataTable dtTreeView = ds.Tables[TzAuxiliaryDataSet.cetvCOATreeView];
			DataTable dtTreeViewState = ds.Tables[TzAuxiliaryDataSet.cetvCOATreeViewState];

			ht_AccAreas = new Hashtable();

			tv_Accounts.Nodes.Clear();
			Dictionary<int, TreeNode> ht_accAreaId_node = new Dictionary<int, TreeNode>();
			Dictionary<int, List<TreeItem>> ht_accAreaFID_list = new Dictionary<int, List<TreeItem>>();

			tv_Accounts.BeginUpdate();
			TreeNode node;
			// Account areas become the roots. Their Tag is the int area ID, not a TreeItem, which
			// FindNode and the AfterCheck handler rely on.
			foreach (DataRow row in this.dtAccArea.Rows)
			{
				int accAreaID = Convert.ToInt32(row["accAreaID"]);
				string name1 = Convert.ToString(row["name"]).Trim();

				node = new TreeNode(name1);
				node.ImageIndex = 1;
				node.SelectedImageIndex = 1;
				node.Tag = accAreaID;
				tv_Accounts.Nodes.Add(node);

				ht_AccAreas.Add(accAreaID, name1);
				ht_accAreaId_node.Add(accAreaID, node);
			}

			foreach (DataRow row in dtTreeView.Rows)
			{
				TreeItem treeItem = new TreeItem();
				treeItem.Info.Import(row, false);

				treeItem.Update();

				// Only accounts and groups are kept, and items whose area has no root node are
				// dropped.
				if (treeItem.IsAccount || treeItem.IsGroup)
				{
					int accAreaFID = (int)treeItem.Info[TzCOATreeViewFilter.accAreaFID].IntValue;
					if (!ht_accAreaId_node.ContainsKey(accAreaFID))
                    {
						continue;
                    }

					if (!ht_accAreaFID_list.ContainsKey(accAreaFID)) ht_accAreaFID_list.Add(accAreaFID, new List<TreeItem>());
					ht_accAreaFID_list[accAreaFID].Add(treeItem);
				}
			}

			// Items are attached under their group node, or under the area when GroupID is 0. An
			// item whose group is not placed yet waits in ht_accountID_treeItem_inWork.
			foreach (int accAreaFID in ht_accAreaFID_list.Keys)
			{
				TreeNode accArea = ht_accAreaId_node[accAreaFID];

				Dictionary<int, TreeItem> ht_accountID_treeItem = new Dictionary<int, TreeItem>();
				Dictionary<int, TreeNode> ht_accountID_treeNode = new Dictionary<int, TreeNode>();
				Dictionary<int, TreeItem> ht_accountID_treeItem_inWork = new Dictionary<int, TreeItem>();
				// Two items with the same ID in one area make Add throw.
				foreach (TreeItem item in ht_accAreaFID_list[accAreaFID]) ht_accountID_treeItem.Add(item.ID, item);

				foreach (TreeItem treeItem in ht_accountID_treeItem.Values)
				{
					// Image 1 is the folder and image 0 the account icon, in the order InitForm
					// loads them.
					treeItem.Node.ImageIndex = treeItem.IsGroup ? 1 : 0;
					treeItem.Node.SelectedImageIndex = treeItem.IsGroup ? 1 : 0;

					int groupFID = treeItem.GroupID;
					if (groupFID == 0)
					{
						accArea.Nodes.Add(treeItem.Node);
						ht_accountID_treeNode.Add(treeItem.ID, treeItem.Node);
					}
					else
						if (ht_accountID_treeNode.ContainsKey(groupFID))
					{
						ht_accountID_treeNode[groupFID].Nodes.Add(treeItem.Node);
						ht_accountID_treeNode.Add(treeItem.ID, treeItem.Node);
					}
					else
					{
						ht_accountID_treeItem_inWork.Add(treeItem.ID, treeItem);
					}

					// Each time an item is placed, this breadth-first pass attaches any waiting
					// items whose group is now present, then their own waiters. For example, child
					// C seen before its group G waits, and placing G lists [G], which attaches C.
					// Items whose group never appears stay unattached.
					if (!ht_accountID_treeItem_inWork.ContainsKey(treeItem.ID))
					{
						List<int> handledItems = new List<int>();
						handledItems.Add(treeItem.ID);
						for (int i = 0; i < handledItems.Count; i++)
						{
							foreach (int tand in ht_accountID_treeItem_inWork.Keys)
							{
								if (ht_accountID_treeItem_inWork[tand].GroupID == handledItems[i])
								{
									ht_accountID_treeNode[handledItems[i]].Nodes.Add(ht_accountID_treeItem_inWork[tand].Node);
									ht_accountID_treeNode.Add(tand, ht_accountID_treeItem_inWork[tand].Node);
									handledItems.Add(tand);
								}
							}
						}
						// Removal waits until the loop ends, because removing from the dictionary
						// while its Keys are being enumerated would throw.
						foreach (int id in handledItems)
						{
							ht_accountID_treeItem_inWork.Remove(id);
						}
					}
				}
			}


			// The form edits a copy, so the caller's DataSet stays unchanged until the save.
			this.dtBudgetAccounts = ds.Tables[TzMainCollections.BudgetAccounts.TableName].Copy();

			// The saved expansion state is restored only for a budget with no accounts. Otherwise
			// ShowCostCenterAccounts collapses the tree and expands it down to the checked
			// accounts.
			if (this.dtBudgetAccounts.Rows.Count == 0)
			{
				foreach (TreeNode root in tv_Accounts.Nodes)
				{
					foreach (TreeNode n in root.Nodes) SetIsNodeOpened(n);
					root.Expand();
				}
			}
			tv_Accounts.EndUpdate();

			DataTable dtCostCenter = ds.Tables[TzMainCollections.CostCenter.TableName];
			TzTreeNode tzNode;
			// The root node has no Tag. GetListSelectedCostCenters and the caption code treat it
			// as cost center -1, the budget as a whole.
			tzNode = new TzTreeNode(TzLocalization.CreateText(81218, "{0} - all accounts", name));
			tzNode.ImageIndex = 1;
			tzNode.SelectedImageIndex = 1;
			tv_CostCenter.Nodes.Add(tzNode);

			Dictionary<int, TzTreeNode> ht_ccId_tn = new Dictionary<int, TzTreeNode>();
			List<int> groups = new List<int>();
			Dictionary<int, int> ht_ccId_parentFID = new Dictionary<int, int>();
			Dictionary<int, int> ht_ccId_groupFID = new Dictionary<int, int>();
			foreach (DataRow dr in dtCostCenter.Rows)
			{
				TzCostCenterDataRow ccRow = new TzCostCenterDataRow();
				ccRow.Import(dr, false);
				bool isGroup = ccRow[TzCostCenterFilter.isGroup].BooleanValue;
				int costcenterID = ccRow[TzCostCenterFilter.costCenterID].IntValue;
				int parentFID = ccRow[TzCostCenterFilter.parentFID].IntValue;
				int groupFID = ccRow[TzCostCenterFilter.groupFID].IntValue;
				int imageIndex = isGroup ? 1 : 0;

				tzNode = new TzTreeNode(ccRow[TzCostCenterFilter.name].StringTrimValue);
				tzNode.ImageIndex = imageIndex;
				tzNode.SelectedImageIndex = imageIndex;
				tzNode.Tag = ccRow;
				if (isGroup) groups.Add(costcenterID);
				ht_ccId_tn.Add(costcenterID, tzNode);
				ht_ccId_parentFID.Add(costcenterID, parentFID);
				ht_ccId_groupFID.Add(costcenterID, groupFID);
			}

			Build(ht_ccId_tn, groups, ht_ccId_parentFID, ht_ccId_groupFID, tv_CostCenter.Nodes, 0);

			foreach (TzTreeNode node1 in this.tv_CostCenter.Nodes) UpdateCostCenterCaption(node1);
			this.tv_CostCenter.ExpandAll();

			// A new budget always sends its amount choice; the checkbox is forced on and locked,
			// and the designer also hides it.
			if (budgetID == -1)
			{
				this.chb_updateAmounts.Checked = true;
				this.chb_updateAmounts.Enabled = false;
			}
			CheckUpdateAmounts();
		}

		/// <summary>
		/// The image list order sets the ImageIndex values used elsewhere: 0 is the account or
		/// blank icon, 1 the folder. The manager event subscribed here is removed in DoneForm.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();
			this.tv_Accounts.ImageList = ImageListExtentions.Create();
			this.tv_Accounts.ImageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccount.ico")));
			this.tv_Accounts.ImageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderOpen.ico")));
			this.tv_CostCenter.ImageList = ImageListExtentions.Create();
			this.tv_CostCenter.ImageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Blank.ico")));
			this.tv_CostCenter.ImageList.Images.Add(new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderOpen.ico")));

			this.be_FiscalYear.Columns.Add("name", "Name", 100);
			TzColumn column = new TzColumn("dateFrom", "From");
			column.Width = 50;
			column.EditControl = new TzGridDatePicker();
			this.be_FiscalYear.Columns.Add(column);
			column = new TzColumn("dateUntil", "Until");
			column.Width = 50;
			column.EditControl = new TzGridDatePicker();
			this.be_FiscalYear.Columns.Add(column);

			this.be_Budget.Columns.Add("name", "Name", 70);
			this.be_Budget.Columns.Add("comment", "Comment", 170);

			TzClient.Manager.OnGetBudgetAccounts += new DataSetEventHandler(Manager_OnGetBudgetAccounts);

			this.helpProvider.SetHelpKeyword(gb_AllAccounts, TzHelpTopic.ht1905_BudgetProperties);
			this.helpProvider.SetHelpKeyword(gb_CostCenter, TzHelpTopic.ht1905_BudgetProperties);
		}

		protected override void DoneForm()
		{
			// Removing with a new delegate works because delegate removal compares the target and
			// method.
			TzClient.Manager.OnGetBudgetAccounts -= new DataSetEventHandler(Manager_OnGetBudgetAccounts);

			base.DoneForm();
		}

		/// <summary>
		/// Swaps the designer captions for localized texts looked up by ID.
		/// </summary>
		protected override void Localization()
		{
			base.Localization();

			this.be_FiscalYear.CaptionID = 80808;
			this.be_FiscalYear.ButtonTextID = 80807;
			this.be_FiscalYear.Columns["name"].CaptionID = 80809;
			this.be_FiscalYear.Columns["dateFrom"].CaptionID = 80810;
			this.be_FiscalYear.Columns["dateUntil"].CaptionID = 80811;
			this.be_Budget.CaptionID = 81008;
			this.be_Budget.ButtonTextID = 81007;
			this.be_Budget.Columns["name"].CaptionID = 81009;
			this.be_Budget.Columns["comment"].CaptionID = 81010;
			this.btn_Cancel.TextID = 520001;
			this.btn_OK.TextID = 80800;
			this.btn_SetAccounts.TextID = 80802;
			this.cb_Default.TextID = 80803;
			this.lbl_Comment.TextID = 80805;
			this.lbl_Name.TextID = 80806;
			this.gb_name.TextID = 81208;
			this.gb_Template.TextID = 81209;
			this.gb_AllAccounts.TextID = 81210;
			this.gb_CostCenter.TextID = 81223;
			this.TextID = 81207;
			this.gb_SetAmounts.TextID = 81213;
			this.rb_SetAmountsToZero.TextID = 81214;
			this.rb_SetAmountsFromBalance.TextID = 81215;
			this.rb_SetAmountsFromBudget.TextID = 81216;
			this.chb_updateAmounts.TextID = 81217;
			this.btn_SelectAllAccounts.TextID = 81219;
			this.btn_ClearAllAccounts.TextID = 81220;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// Selects only the root, meaning all accounts of the budget, and shows its accounts. This
		/// fails if FillData has not added the root yet.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (this.tv_CostCenter.SelectedNodes.Count != 1 || this.tv_CostCenter.SelectedNodes[0] != this.tv_CostCenter.Nodes[0])
				this.tv_CostCenter.SelectedNodes = new List<TzTreeNode>(new TzTreeNode[] { tv_CostCenter.Nodes[0] });
			this.ShowCostCenterAccounts();
		}

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			SaveBudget();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Lists the budgets of the chosen fiscal year, except the one being edited, as possible
		/// templates. The fiscal year's default budget is preselected.
		/// </summary>
		private void be_FiscalYear_SelectedItemChanged(object sender, System.EventArgs e)
		{
			TzRow selected = this.be_FiscalYear.SelectedItem;
			this.be_Budget.BeginUpdate();
			this.be_Budget.Items.Clear();
			if (selected != null)
			{
				int fiscalYearID = ((TzFiscalYearInfo)selected.Tag)[TzFiscalYearFilter.fiscalYearID].IntValue;
				ArrayList budgetItems = new ArrayList();
                TzRow defBudgetRow = null;
				foreach (DataRow row in this.dtBudgets.Rows)
				{
					// This local is the listed row's ID and is compared with the field
					// this.budgetID.
					int budgetID = Convert.ToInt32(row[TzBudgetFilter.budgetID.ToString()]);
					int fiscalYearID1 = Convert.ToInt32(row[TzBudgetFilter.fiscalYearFID.ToString()]);
					if (this.budgetID != budgetID && fiscalYearID1 == fiscalYearID)
					{
						TzRow tzrow = this.be_Budget.NewItem();
						TzBudgetInfo budgetInfo = new TzBudgetInfo();
						budgetInfo.Import(dtBudgets, row);
						tzrow["name"].Value = budgetInfo["name"].StringTrimValue;
						tzrow["comment"].Value = budgetInfo["comment"].StringTrimValue;
						tzrow.Tag = budgetInfo;
						budgetItems.Add(tzrow);
                        if (budgetInfo["isDefault"].BooleanValue) defBudgetRow = tzrow;
					}
				}
				this.be_Budget.Items.AddRange(budgetItems);
                if (defBudgetRow != null) this.be_Budget.SelectedItem = defBudgetRow;
			}
			this.be_Budget.EndUpdate();
			this.CheckUpdateAmounts();
		}

		/// <summary>
		/// Requests the chosen template's budget accounts asynchronously through Manager.Query. The
		/// reply is handled by Manager_OnGetBudgetAccounts, which replaces every assignment made in
		/// the dialog.
		/// </summary>
		private void be_Budget_SelectedItemChanged(object sender, System.EventArgs e)
		{
			TzRow selected = this.be_Budget.SelectedItem;
			if (selected != null)
			{
				int budgetID = ((TzBudgetInfo)selected.Tag)[TzBudgetFilter.budgetID].IntValue;
				using (TzQuery query = new TzQuery(this, TzCommand.cGetBudgetAccounts))
				{
					DataTable dt = query.DS.Tables.Add(TzMainCollections.Budget.TableName);
					dt.Columns.Add("budgetID", typeof(Int32));
					dt.Rows.Add(new object[] { budgetID });
					TzClient.Manager.Query(query);
				}
			}
			this.btn_SetAccounts.Enabled = selected != null;
			CheckUpdateAmounts();
		}

		/// <summary>
		/// When the balance or template option gets disabled while it is checked, the check falls
		/// back to zero. For example, clearing the fiscal year while balance was chosen selects
		/// zero. With updates off, CheckUpdateAmounts has already chosen zero.
		/// </summary>
		private void rb_EnabledChanged(object sender, System.EventArgs e)
		{
			if (!this.chb_updateAmounts.Checked) return;
			if ((sender as TzRadioButton).Enabled) return;
			if (!(!rb_SetAmountsFromBudget.Enabled && rb_SetAmountsFromBudget.Checked) && !(!rb_SetAmountsFromBalance.Enabled && rb_SetAmountsFromBalance.Checked))
				return;
			rb_SetAmountsToZero.Checked = true;
		}

		private void chb_updateAmounts_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckUpdateAmounts();
		}

		/// <summary>
		/// Loads a template's pairs as the new working table, refreshes all captions, then
		/// reselects the root alone and redraws its accounts. The flag keeps AfterSelect from
		/// redrawing against the old table while the selection is cleared.
		/// </summary>
		private void Manager_OnGetBudgetAccounts(DataSet ds)
		{
			this.afterUpdateBudgetFromTemplate = true;
			this.tv_CostCenter.BeginUpdate();
			foreach (TzTreeNode node in tv_CostCenter.Nodes)
			{
				node.Checked = false;
			}
			tv_CostCenter.SelectedNode = null;
			dtBudgetAccounts = ds.Tables[TzMainCollections.BudgetAccounts.TableName].Copy();

			foreach (TzTreeNode node in tv_CostCenter.Nodes) UpdateCostCenterCaption(node);
			this.tv_CostCenter.EndUpdate();
			this.afterUpdateBudgetFromTemplate = false;
			if (this.tv_CostCenter.SelectedNodes.Count != 1 || this.tv_CostCenter.SelectedNodes[0] != this.tv_CostCenter.Nodes[0])
				this.tv_CostCenter.SelectedNodes = new List<TzTreeNode>(new TzTreeNode[] { tv_CostCenter.Nodes[0] });
			this.ShowCostCenterAccounts();
		}

		/// <summary>
		/// Designer layout. The update checkbox starts hidden and the balance and template options
		/// start disabled, so CheckUpdateAmounts sets their real state once data is loaded.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormBudgetProperties));
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.tv_Accounts = new System.Windows.Forms.TreeView();
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.gb_AllAccounts = new PelriDor.TzGroupBox();
			this.btn_ClearAllAccounts = new PelriDor.TzButton();
			this.btn_SelectAllAccounts = new PelriDor.TzButton();
			this.pnl_Main = new System.Windows.Forms.Panel();
			this.gb_CostCenter = new PelriDor.TzGroupBox();
			this.tv_CostCenter = new TzTreeView_MultiSelect();
			this.splitterBudgetPropertiesDown = new PelriDor.TzSplitter();
			this.pnl_Top = new System.Windows.Forms.Panel();
			this.pnl_Name = new System.Windows.Forms.Panel();
			this.gb_Template = new PelriDor.TzGroupBox();
			this.btn_SetAccounts = new PelriDor.TzButton();
			this.be_FiscalYear = new PelriDor.TzButtonEdit();
			this.be_Budget = new PelriDor.TzButtonEdit();
			this.gb_name = new PelriDor.TzGroupBox();
			this.lbl_Name = new PelriDor.TzLabel();
			this.cb_Default = new PelriDor.TzCheckBox();
			this.tb_Comment = new PelriDor.TzTextBox();
			this.tb_Name = new PelriDor.TzTextBox();
			this.lbl_Comment = new PelriDor.TzLabel();
			this.splitterBudgetPropertiesUp = new PelriDor.TzSplitter();
			this.pnl_Template = new System.Windows.Forms.Panel();
			this.gb_SetAmounts = new PelriDor.TzGroupBox();
			this.rb_SetAmountsFromBudget = new PelriDor.TzRadioButton();
			this.rb_SetAmountsFromBalance = new PelriDor.TzRadioButton();
			this.rb_SetAmountsToZero = new PelriDor.TzRadioButton();
			this.chb_updateAmounts = new PelriDor.TzCheckBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnl_Bottom.SuspendLayout();
			this.gb_AllAccounts.SuspendLayout();
			this.pnl_Main.SuspendLayout();
			this.gb_CostCenter.SuspendLayout();
			this.pnl_Top.SuspendLayout();
			this.pnl_Name.SuspendLayout();
			this.gb_Template.SuspendLayout();
			this.gb_name.SuspendLayout();
			this.pnl_Template.SuspendLayout();
			this.gb_SetAmounts.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.Location = new System.Drawing.Point(414, 16);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(88, 23);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = false;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.Location = new System.Drawing.Point(508, 16);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// tv_Accounts
			// 
			this.tv_Accounts.AllowDrop = true;
			this.tv_Accounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tv_Accounts.CheckBoxes = true;
			this.tv_Accounts.HideSelection = false;
			this.tv_Accounts.Location = new System.Drawing.Point(3, 16);
			this.tv_Accounts.Name = "tv_Accounts";
			this.tv_Accounts.Size = new System.Drawing.Size(368, 239);
			this.tv_Accounts.TabIndex = 6;
			this.tv_Accounts.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_Accounts_AfterCheck);
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 486);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(612, 48);
			this.pnl_Bottom.TabIndex = 8;
			// 
			// gb_AllAccounts
			// 
			this.gb_AllAccounts.Controls.Add(this.btn_ClearAllAccounts);
			this.gb_AllAccounts.Controls.Add(this.btn_SelectAllAccounts);
			this.gb_AllAccounts.Controls.Add(this.tv_Accounts);
			this.gb_AllAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_AllAccounts.Location = new System.Drawing.Point(222, 0);
			this.gb_AllAccounts.Name = "gb_AllAccounts";
			this.gb_AllAccounts.Size = new System.Drawing.Size(387, 287);
			this.gb_AllAccounts.TabIndex = 7;
			this.gb_AllAccounts.TabStop = false;
			this.gb_AllAccounts.Text = "All Accounts";
			// 
			// btn_ClearAllAccounts
			// 
			this.btn_ClearAllAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ClearAllAccounts.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ClearAllAccounts.Location = new System.Drawing.Point(286, 261);
			this.btn_ClearAllAccounts.Name = "btn_ClearAllAccounts";
			this.btn_ClearAllAccounts.Size = new System.Drawing.Size(88, 23);
			this.btn_ClearAllAccounts.TabIndex = 8;
			this.btn_ClearAllAccounts.Text = "Clear all";
			this.btn_ClearAllAccounts.TextID = 0;
			this.btn_ClearAllAccounts.TooltipText = "";
			this.btn_ClearAllAccounts.UseVisualStyleBackColor = true;
			this.btn_ClearAllAccounts.Click += new System.EventHandler(this.btn_ClearAllAccounts_Click);
			// 
			// btn_SelectAllAccounts
			// 
			this.btn_SelectAllAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SelectAllAccounts.BackColor = System.Drawing.SystemColors.Control;
			this.btn_SelectAllAccounts.Location = new System.Drawing.Point(192, 261);
			this.btn_SelectAllAccounts.Name = "btn_SelectAllAccounts";
			this.btn_SelectAllAccounts.Size = new System.Drawing.Size(88, 23);
			this.btn_SelectAllAccounts.TabIndex = 7;
			this.btn_SelectAllAccounts.Text = "Select all";
			this.btn_SelectAllAccounts.TextID = 0;
			this.btn_SelectAllAccounts.TooltipText = "";
			this.btn_SelectAllAccounts.UseVisualStyleBackColor = true;
			this.btn_SelectAllAccounts.Click += new System.EventHandler(this.btn_SelectAllAccounts_Click);
			// 
			// pnl_Main
			// 
			this.pnl_Main.Controls.Add(this.splitter1);
			this.pnl_Main.Controls.Add(this.gb_AllAccounts);
			this.pnl_Main.Controls.Add(this.gb_CostCenter);
			this.pnl_Main.Controls.Add(this.splitterBudgetPropertiesDown);
			this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Main.Location = new System.Drawing.Point(0, 199);
			this.pnl_Main.Name = "pnl_Main";
			this.pnl_Main.Size = new System.Drawing.Size(612, 287);
			this.pnl_Main.TabIndex = 12;
			// 
			// gb_CostCenter
			// 
			this.gb_CostCenter.Controls.Add(this.tv_CostCenter);
			this.gb_CostCenter.Dock = System.Windows.Forms.DockStyle.Left;
			this.gb_CostCenter.Location = new System.Drawing.Point(0, 0);
			this.gb_CostCenter.Name = "gb_CostCenter";
			this.gb_CostCenter.Size = new System.Drawing.Size(222, 287);
			this.gb_CostCenter.TabIndex = 12;
			this.gb_CostCenter.TabStop = false;
			this.gb_CostCenter.Text = "Cost Centers";
			// 
			// tv_CostCenter
			// 
			this.tv_CostCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tv_CostCenter.HideSelection = false;
			this.tv_CostCenter.Location = new System.Drawing.Point(6, 16);
			this.tv_CostCenter.Name = "tv_CostCenter";
			this.tv_CostCenter.Size = new System.Drawing.Size(210, 239);
			this.tv_CostCenter.TabIndex = 0;
			this.tv_CostCenter.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_CostCenter_AfterSelect);
			// 
			// splitterBudgetPropertiesDown
			// 
			this.splitterBudgetPropertiesDown.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterBudgetPropertiesDown.Location = new System.Drawing.Point(609, 0);
			this.splitterBudgetPropertiesDown.Name = "splitterBudgetPropertiesDown";
			this.splitterBudgetPropertiesDown.Size = new System.Drawing.Size(3, 287);
			this.splitterBudgetPropertiesDown.TabIndex = 11;
			this.splitterBudgetPropertiesDown.TabStop = false;
			// 
			// pnl_Top
			// 
			this.pnl_Top.Controls.Add(this.pnl_Name);
			this.pnl_Top.Controls.Add(this.splitterBudgetPropertiesUp);
			this.pnl_Top.Controls.Add(this.pnl_Template);
			this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Top.Location = new System.Drawing.Point(0, 0);
			this.pnl_Top.Name = "pnl_Top";
			this.pnl_Top.Size = new System.Drawing.Size(612, 199);
			this.pnl_Top.TabIndex = 13;
			// 
			// pnl_Name
			// 
			this.pnl_Name.Controls.Add(this.gb_Template);
			this.pnl_Name.Controls.Add(this.gb_name);
			this.pnl_Name.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Name.Location = new System.Drawing.Point(0, 0);
			this.pnl_Name.Name = "pnl_Name";
			this.pnl_Name.Size = new System.Drawing.Size(350, 199);
			this.pnl_Name.TabIndex = 20;
			// 
			// gb_Template
			// 
			this.gb_Template.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_Template.Controls.Add(this.btn_SetAccounts);
			this.gb_Template.Controls.Add(this.be_FiscalYear);
			this.gb_Template.Controls.Add(this.be_Budget);
			this.gb_Template.Location = new System.Drawing.Point(8, 113);
			this.gb_Template.Name = "gb_Template";
			this.gb_Template.Size = new System.Drawing.Size(336, 78);
			this.gb_Template.TabIndex = 18;
			this.gb_Template.TabStop = false;
			this.gb_Template.Text = "Template Budget";
			// 
			// btn_SetAccounts
			// 
			this.btn_SetAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SetAccounts.BackColor = System.Drawing.SystemColors.Control;
			this.btn_SetAccounts.Enabled = false;
			this.btn_SetAccounts.Location = new System.Drawing.Point(200, 80);
			this.btn_SetAccounts.Name = "btn_SetAccounts";
			this.btn_SetAccounts.Size = new System.Drawing.Size(120, 23);
			this.btn_SetAccounts.TabIndex = 17;
			this.btn_SetAccounts.Text = "Set Accounts";
			this.btn_SetAccounts.TextID = 0;
			this.btn_SetAccounts.TooltipText = "";
			this.btn_SetAccounts.UseVisualStyleBackColor = false;
			// 
			// be_FiscalYear
			// 
			this.be_FiscalYear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.be_FiscalYear.ButtonText = "Fiscal Year";
			this.be_FiscalYear.ButtonWidth = 133;
			this.be_FiscalYear.ButtonWidthPercent = 44;
			this.be_FiscalYear.Caption = "Fiscal Years";
			this.be_FiscalYear.DefaultColumnIndex = 0;
			this.be_FiscalYear.DefaultValue = null;
			this.be_FiscalYear.EditStyle = PelriDor.TzButtonEditStyle.bsReadOnly;
			this.be_FiscalYear.EditText = "";
			this.be_FiscalYear.FixedButton = false;
			this.be_FiscalYear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_FiscalYear.IsBindingGrid = false;
			this.be_FiscalYear.Location = new System.Drawing.Point(16, 16);
			this.be_FiscalYear.Name = "be_FiscalYear";
			this.be_FiscalYear.ReadOnly = false;
			this.be_FiscalYear.Selectable = true;
			this.be_FiscalYear.SelectedItem = null;
			this.be_FiscalYear.Size = new System.Drawing.Size(304, 20);
			this.be_FiscalYear.TabIndex = 14;
			this.be_FiscalYear.UpdateDataHandler = null;
			this.be_FiscalYear.Value = null;
			this.be_FiscalYear.SelectedItemChanged += new System.EventHandler(this.be_FiscalYear_SelectedItemChanged);
			// 
			// be_Budget
			// 
			this.be_Budget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.be_Budget.ButtonText = "Budget";
			this.be_Budget.ButtonWidth = 133;
			this.be_Budget.ButtonWidthPercent = 44;
			this.be_Budget.Caption = "Budget";
			this.be_Budget.DefaultColumnIndex = 0;
			this.be_Budget.DefaultValue = null;
			this.be_Budget.EditStyle = PelriDor.TzButtonEditStyle.bsReadOnly;
			this.be_Budget.EditText = "";
			this.be_Budget.FixedButton = false;
			this.be_Budget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_Budget.IsBindingGrid = false;
			this.be_Budget.Location = new System.Drawing.Point(16, 48);
			this.be_Budget.Name = "be_Budget";
			this.be_Budget.ReadOnly = false;
			this.be_Budget.Selectable = true;
			this.be_Budget.SelectedItem = null;
			this.be_Budget.Size = new System.Drawing.Size(304, 20);
			this.be_Budget.TabIndex = 13;
			this.be_Budget.UpdateDataHandler = null;
			this.be_Budget.Value = null;
			this.be_Budget.SelectedItemChanged += new System.EventHandler(this.be_Budget_SelectedItemChanged);
			// 
			// gb_name
			// 
			this.gb_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_name.Controls.Add(this.lbl_Name);
			this.gb_name.Controls.Add(this.cb_Default);
			this.gb_name.Controls.Add(this.tb_Comment);
			this.gb_name.Controls.Add(this.tb_Name);
			this.gb_name.Controls.Add(this.lbl_Comment);
			this.gb_name.Location = new System.Drawing.Point(8, 0);
			this.gb_name.Name = "gb_name";
			this.gb_name.Size = new System.Drawing.Size(336, 110);
			this.gb_name.TabIndex = 17;
			this.gb_name.TabStop = false;
			this.gb_name.Text = "Budget Properties";
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoEllipsis = true;
			this.lbl_Name.Location = new System.Drawing.Point(16, 24);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(72, 18);
			this.lbl_Name.TabIndex = 8;
			this.lbl_Name.Text = "Name";
			this.lbl_Name.TextID = 0;
			this.lbl_Name.TooltipText = "";
			// 
			// cb_Default
			// 
			this.cb_Default.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cb_Default.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cb_Default.Location = new System.Drawing.Point(16, 80);
			this.cb_Default.Name = "cb_Default";
			this.cb_Default.Size = new System.Drawing.Size(304, 24);
			this.cb_Default.TabIndex = 12;
			this.cb_Default.TabStop = false;
			this.cb_Default.Text = "Default Budget";
			this.cb_Default.TextID = 0;
			// 
			// tb_Comment
			// 
			this.tb_Comment.AllowPaste = true;
			this.tb_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Comment.Location = new System.Drawing.Point(104, 48);
			this.tb_Comment.Name = "tb_Comment";
			this.tb_Comment.Size = new System.Drawing.Size(216, 20);
			this.tb_Comment.TabIndex = 11;
			// 
			// tb_Name
			// 
			this.tb_Name.AllowPaste = true;
			this.tb_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Name.Location = new System.Drawing.Point(104, 16);
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(216, 20);
			this.tb_Name.TabIndex = 10;
			this.tb_Name.TextChanged += new System.EventHandler(this.tb_Name_TextChanged);
			// 
			// lbl_Comment
			// 
			this.lbl_Comment.AutoEllipsis = true;
			this.lbl_Comment.Location = new System.Drawing.Point(16, 56);
			this.lbl_Comment.Name = "lbl_Comment";
			this.lbl_Comment.Size = new System.Drawing.Size(72, 18);
			this.lbl_Comment.TabIndex = 9;
			this.lbl_Comment.Text = "Comment";
			this.lbl_Comment.TextID = 0;
			this.lbl_Comment.TooltipText = "";
			// 
			// splitterBudgetPropertiesUp
			// 
			this.splitterBudgetPropertiesUp.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterBudgetPropertiesUp.Location = new System.Drawing.Point(350, 0);
			this.splitterBudgetPropertiesUp.Name = "splitterBudgetPropertiesUp";
			this.splitterBudgetPropertiesUp.Size = new System.Drawing.Size(3, 199);
			this.splitterBudgetPropertiesUp.TabIndex = 22;
			this.splitterBudgetPropertiesUp.TabStop = false;
			// 
			// pnl_Template
			// 
			this.pnl_Template.Controls.Add(this.gb_SetAmounts);
			this.pnl_Template.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnl_Template.Location = new System.Drawing.Point(353, 0);
			this.pnl_Template.Name = "pnl_Template";
			this.pnl_Template.Size = new System.Drawing.Size(259, 199);
			this.pnl_Template.TabIndex = 21;
			// 
			// gb_SetAmounts
			// 
			this.gb_SetAmounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gb_SetAmounts.Controls.Add(this.rb_SetAmountsFromBudget);
			this.gb_SetAmounts.Controls.Add(this.rb_SetAmountsFromBalance);
			this.gb_SetAmounts.Controls.Add(this.rb_SetAmountsToZero);
			this.gb_SetAmounts.Controls.Add(this.chb_updateAmounts);
			this.gb_SetAmounts.Location = new System.Drawing.Point(11, 0);
			this.gb_SetAmounts.Name = "gb_SetAmounts";
			this.gb_SetAmounts.Size = new System.Drawing.Size(240, 191);
			this.gb_SetAmounts.TabIndex = 18;
			this.gb_SetAmounts.TabStop = false;
			this.gb_SetAmounts.Text = "Set Amounts";
			// 
			// rb_SetAmountsFromBudget
			// 
			this.rb_SetAmountsFromBudget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rb_SetAmountsFromBudget.Enabled = false;
			this.rb_SetAmountsFromBudget.Location = new System.Drawing.Point(6, 59);
			this.rb_SetAmountsFromBudget.Name = "rb_SetAmountsFromBudget";
			this.rb_SetAmountsFromBudget.Size = new System.Drawing.Size(222, 24);
			this.rb_SetAmountsFromBudget.TabIndex = 21;
			this.rb_SetAmountsFromBudget.Text = "Set Amounts from Budget";
			this.rb_SetAmountsFromBudget.TextID = 0;
			this.rb_SetAmountsFromBudget.UseVisualStyleBackColor = true;
			this.rb_SetAmountsFromBudget.EnabledChanged += new System.EventHandler(this.rb_EnabledChanged);
			// 
			// rb_SetAmountsFromBalance
			// 
			this.rb_SetAmountsFromBalance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rb_SetAmountsFromBalance.Enabled = false;
			this.rb_SetAmountsFromBalance.Location = new System.Drawing.Point(6, 39);
			this.rb_SetAmountsFromBalance.Name = "rb_SetAmountsFromBalance";
			this.rb_SetAmountsFromBalance.Size = new System.Drawing.Size(222, 24);
			this.rb_SetAmountsFromBalance.TabIndex = 20;
			this.rb_SetAmountsFromBalance.Text = "Set Amounts from Balance";
			this.rb_SetAmountsFromBalance.TextID = 0;
			this.rb_SetAmountsFromBalance.UseVisualStyleBackColor = true;
			this.rb_SetAmountsFromBalance.EnabledChanged += new System.EventHandler(this.rb_EnabledChanged);
			// 
			// rb_SetAmountsToZero
			// 
			this.rb_SetAmountsToZero.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rb_SetAmountsToZero.Checked = true;
			this.rb_SetAmountsToZero.Location = new System.Drawing.Point(6, 18);
			this.rb_SetAmountsToZero.Name = "rb_SetAmountsToZero";
			this.rb_SetAmountsToZero.Size = new System.Drawing.Size(222, 24);
			this.rb_SetAmountsToZero.TabIndex = 19;
			this.rb_SetAmountsToZero.Text = "Set Amounts to Zero";
			this.rb_SetAmountsToZero.TextID = 0;
			this.rb_SetAmountsToZero.UseVisualStyleBackColor = true;
			this.rb_SetAmountsToZero.EnabledChanged += new System.EventHandler(this.rb_EnabledChanged);
			// 
			// chb_updateAmounts
			// 
			this.chb_updateAmounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.chb_updateAmounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chb_updateAmounts.Location = new System.Drawing.Point(6, 114);
			this.chb_updateAmounts.Name = "chb_updateAmounts";
			this.chb_updateAmounts.Size = new System.Drawing.Size(224, 24);
			this.chb_updateAmounts.TabIndex = 18;
			this.chb_updateAmounts.TabStop = false;
			this.chb_updateAmounts.Text = "Update Amounts";
			this.chb_updateAmounts.TextID = 0;
			this.chb_updateAmounts.Visible = false;
			this.chb_updateAmounts.CheckedChanged += new System.EventHandler(this.chb_updateAmounts_CheckedChanged);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(222, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 287);
			this.splitter1.TabIndex = 13;
			this.splitter1.TabStop = false;
			// 
			// TzFormBudgetProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(612, 534);
			this.Controls.Add(this.pnl_Main);
			this.Controls.Add(this.pnl_Bottom);
			this.Controls.Add(this.pnl_Top);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(488, 552);
			this.Name = "TzFormBudgetProperties";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Budget Properties";
			this.pnl_Bottom.ResumeLayout(false);
			this.gb_AllAccounts.ResumeLayout(false);
			this.pnl_Main.ResumeLayout(false);
			this.gb_CostCenter.ResumeLayout(false);
			this.pnl_Top.ResumeLayout(false);
			this.pnl_Name.ResumeLayout(false);
			this.gb_Template.ResumeLayout(false);
			this.gb_name.ResumeLayout(false);
			this.gb_name.PerformLayout();
			this.pnl_Template.ResumeLayout(false);
			this.gb_SetAmounts.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Ignores selection changes made while a template's accounts are being loaded.
		/// </summary>
		private void tv_CostCenter_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.afterUpdateBudgetFromTemplate) return;
			if (e.Node == null) return;
			ShowCostCenterAccounts();
		}

		/// <summary>
		/// Refreshes only the root caption after a name edit; cost center nodes keep their own
		/// names.
		/// </summary>
		private void UpdateBudgetTreeNode()
		{
			// During FillData, tb_Name is set before the root node exists and before
			// dtBudgetAccounts is loaded, and this guard makes that first TextChanged call return.
			if (tv_CostCenter.Nodes.Count == 0) return;
			string caption = tb_Name.Text.Trim();
			TzTreeNode node = tv_CostCenter.Nodes[0];
			int costCenterID = -1;
			DataRow[] rows = dtBudgetAccounts.Select(TzBudgetAccountsFilter.costCenterFID.ToString() + " = " + costCenterID.ToString());
			node.Text = rows.Length == 0 ? caption : TzLocalization.CreateText(81221, "{0} [{1} acc.]", caption, rows.Length.ToString());
		}

		private void tb_Name_TextChanged(object sender, System.EventArgs e)
		{
			UpdateBudgetTreeNode();
		}

		/// <summary>
		/// Adds the IDs of all non-group cost centers below a node, skipping duplicates. Groups
		/// themselves never own pairs.
		/// </summary>
		private void AddAllCostCentersToList(TreeNode node, List<int> list)
		{
			foreach (TreeNode n in node.Nodes) AddAllCostCentersToList(n, list);
			if (node.Tag != null)
			{
				TzCostCenterDataRow row = (TzCostCenterDataRow)node.Tag;
				if (!row[TzCostCenterFilter.isGroup].BooleanValue && !list.Contains(row[TzCostCenterFilter.costCenterID].IntValue))
					list.Add(row[TzCostCenterFilter.costCenterID].IntValue);
			}
		}

		/// <summary>
		/// Turns the selection into cost center IDs: the root becomes -1, a cost center its own ID,
		/// and a group all its leaf descendants. For example, selecting group G with leaves 4 and 6
		/// plus leaf 6 itself gives [4, 6].
		/// </summary>
		private List<int> GetListSelectedCostCenters()
		{
			List<int> list = new List<int>();
			foreach (TzTreeNode node in tv_CostCenter.SelectedNodes)
			{
				if ((node).Tag == null)
					list.Add(-1);
				else
				{
					TzCostCenterDataRow ccdr = (TzCostCenterDataRow)(node).Tag;
					if (!ccdr[TzCostCenterFilter.isGroup].BooleanValue)
					{
						if(!list.Contains(ccdr[TzCostCenterFilter.costCenterID].IntValue))
							list.Add(ccdr[TzCostCenterFilter.costCenterID].IntValue);
					}
					else AddAllCostCentersToList(node, list);
				}
			}
			return list;
		}

		/// <summary>
		/// When an account node is checked or unchecked outside a refresh, a pair for that account
		/// is added or removed for every selected cost center. The check then cascades to child
		/// nodes, and each child raises this handler again, so checking a group updates every
		/// account under it.
		/// </summary>
		private void tv_Accounts_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node == null) return;
			if (!this.isRefreshingAccounts && dtBudgetAccounts != null)
			{
				if (e.Node.Tag is TreeItem)
				{
					if (((TreeItem)e.Node.Tag).IsAccount)
					{
						List<int> ccIDs = GetListSelectedCostCenters();
						if (ccIDs.Count > 0)
						{
							bool isDelete = !e.Node.Checked;
							int accountID = ((TreeItem)e.Node.Tag).Info[TzCOATreeViewFilter.accountFID].IntValue;
							foreach (int ccID in ccIDs)
							{
								DataRow[] rows = dtBudgetAccounts.Select(TzBudgetAccountsFilter.costCenterFID.ToString() + " = " + ccID.ToString() + " AND " + TzBudgetAccountsFilter.accountFID.ToString() + " = " + accountID.ToString());
								if (isDelete)
								{
									// Each cost center and account pair is stored once. Unchecking
									// is reached only for accounts shown as checked, which
									// ShowCostCenterAccounts limits to accounts all selected cost
									// centers share, so exactly one row is expected.
									if (rows.Length != 1) throw new Exception("AHTUNG! tv_Accounts_AfterCheck");
									foreach (DataRow row in rows) dtBudgetAccounts.Rows.Remove(row);
								}
								else
								{
									// Checking an account that is already assigned adds no
									// duplicate row.
									if (rows.Length == 0)
									{
										DataRow row = dtBudgetAccounts.NewRow();
										row[TzBudgetAccountsFilter.accountFID.ToString()] = accountID;
										row[TzBudgetAccountsFilter.costCenterFID.ToString()] = ccID;
										dtBudgetAccounts.Rows.Add(row);
									}
								}
							}
						}
					}
				}
			}

			foreach (System.Windows.Forms.TreeNode n in e.Node.Nodes)
			{
				CheckNode(n, e.Node.Checked);
			}
			// Captions are recomputed once for the node the user clicked. Cascaded child checks
			// report TreeViewAction.Unknown, and select-all refreshes the captions itself when it
			// finishes.
			if (!this.isSelectingAll && !this.isRefreshingAccounts)
				if (e.Action != TreeViewAction.Unknown)
				{
					foreach (TzTreeNode node in tv_CostCenter.Nodes) UpdateCostCenterCaption(node);
				}
		}

		private void CheckNode(TreeNode node, bool value)
		{
			// Setting Checked only when it changes avoids extra AfterCheck calls for nodes already
			// in the target state.
			if (node.Checked != value) node.Checked = value;
			foreach (TreeNode n in node.Nodes)
			{
				CheckNode(n, value);
			}
		}

		/// <summary>
		/// Set while the select-all or clear-all buttons cascade checks, so captions are recomputed
		/// once afterwards instead of once per node.
		/// </summary>
		bool isSelectingAll;

		private void btn_ClearAllAccounts_Click(object sender, System.EventArgs e)
		{
			this.isSelectingAll = true;
			SelectAllAccounts(false);
			this.isSelectingAll = false;
			foreach (TzTreeNode node in tv_CostCenter.Nodes) UpdateCostCenterCaption(node);
		}

		private void btn_SelectAllAccounts_Click(object sender, System.EventArgs e)
		{
			this.isSelectingAll = true;
			SelectAllAccounts(true);
			this.isSelectingAll = false;
			foreach (TzTreeNode node in tv_CostCenter.Nodes) UpdateCostCenterCaption(node);
		}

		/// <summary>
		/// Only the area roots are set; the AfterCheck cascade carries the value down to every
		/// account and updates the pairs.
		/// </summary>
		private void SelectAllAccounts(bool value)
		{
			foreach (TreeNode node in tv_Accounts.Nodes)
			{
				node.Checked = value;
			}
		}

		/// <summary>
		/// Depth-first search for the first node whose TreeItem has the given accountFID. Area
		/// roots are not matched but their subtrees are searched.
		/// </summary>
		private TreeNode FindNode(TreeNode node, int id)
		{
			if (node.Tag is TreeItem)
			{
				if (((TreeItem)node.Tag).Info[TzCOATreeViewFilter.accountFID].IntValue == id) return node;
			}
			TreeNode temp = null;
			foreach (TreeNode n in node.Nodes)
			{
				TreeNode result = FindNode(n, id);
				if (result != null)
				{
					temp = result;
					break;
				}
			}
			return temp;
		}

		private void ExpandNode(TreeNode node)
		{
			if (!node.IsExpanded) node.Expand();
			if (node.Parent != null) ExpandNode(node.Parent);
		}

		/// <summary>
		/// Set while ShowCostCenterAccounts rewrites check marks, so AfterCheck does not turn those
		/// display changes into added or removed pairs.
		/// </summary>
		bool isRefreshingAccounts;

		/// <summary>
		/// Shows the accounts shared by every selected cost center. For example, cost center 4 with
		/// {10, 11, 12} and cost center 6 with {11, 12, 13} leave 11 and 12 checked. The tree is
		/// cleared and collapsed first, then expanded down to each checked account.
		/// </summary>
		private void ShowCostCenterAccounts()
		{
			List<int> ccIDs = GetListSelectedCostCenters();
			if (this.dtBudgetAccounts != null)
			{
				this.isRefreshingAccounts = true;
				this.tv_Accounts.BeginUpdate();
				SelectAllAccounts(false);
				this.tv_Accounts.CollapseAll();
				this.tv_Accounts.SelectedNode = tv_Accounts.Nodes[0];
				List<int> total = new List<int>();
				foreach (int ccID in ccIDs)
				{
					DataRow[] rows = this.dtBudgetAccounts.Select(TzBudgetAccountsFilter.costCenterFID.ToString() + " = " + ccID.ToString());
					List<int> thisAccIDs = new List<int>();
					foreach (DataRow row in rows)
					{
						int accountID = Convert.ToInt32(row[TzBudgetAccountsFilter.accountFID.ToString()]);
						thisAccIDs.Add(accountID);
					}
					// The first cost center seeds the set, and each later one removes accounts it
					// lacks. The list has no duplicates, so IndexOf finds the first entry only at
					// position 0.
					if (ccIDs.IndexOf(ccID) == 0) total.AddRange(thisAccIDs);
					else
					{
						int index = 0;
						while (index < total.Count)
						{
							if (thisAccIDs.Contains(total[index])) index++;
							else total.RemoveAt(index);
						}
					}
				}
				foreach (int accountID in total)
				{
					TreeNode result = null;
					foreach (TreeNode n in tv_Accounts.Nodes)
					{
						TreeNode temp = FindNode(n, accountID);
						if (temp != null)
						{
							result = temp;
							break;
						}
					}
					if (result != null)
					{
						result.Checked = true;
						if (result.Parent != null) ExpandNode(result.Parent);
					}
				}
				// Expands everything when every node fits in the visible rows. For example, a
				// height of 239 with 16 px items gives 14 rows, so 14 or fewer nodes are all
				// expanded.
				if ((this.tv_Accounts.Height / this.tv_Accounts.ItemHeight) >= this.tv_Accounts.GetNodeCount(true)) this.tv_Accounts.ExpandAll();
				this.tv_Accounts.EndUpdate();
				this.isRefreshingAccounts = false;
			}
		}
	}
}
