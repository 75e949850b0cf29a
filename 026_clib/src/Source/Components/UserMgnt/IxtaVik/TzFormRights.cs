/*
 * Lets the user view and edit the access rights of one user group in a tree. FillData reads the
 * group row, parses its access string into a SaR object, and builds tree nodes whose Tag holds the
 * object each node stands for: a group, a kind, a report group, a single right item or a module.
 * Selecting a node shows one of three right-hand panels and sets the check boxes from the right
 * items under that node. The check box handlers write access flags straight into those same items.
 * Finish serialises the SaR back into a string and sends it through the query manager. Event
 * lockers stop the handlers from rewriting rights while the form sets the boxes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using System.Drawing;
using System.Linq;

namespace IxtaVik
{
	public class TzFormRights : TzForm
	{
		/// <summary>
		/// Stays empty until FillData runs; with an empty name, Finish closes the form without
		/// sending anything.
		/// </summary>
		private string userGroupName = String.Empty;
		private TzButton btn_Cancel;
		private TzButton btn_Finish;
		private Panel pnl_Bottom;
		private SplitContainer splitContainer;
		private TreeView tv_Rights;
		private Panel pnl_Sar;
		private TzCheckBox chb_Delete;
		private TzCheckBox chb_Update;
		private TzCheckBox chb_Insert;
		private TzCheckBox chb_Select;
		private TextBox tb_SarDescription;
		private Panel pnl_Up;
		private TzTextBox tb_SarModule;
		private TzLabel lbl_SarModule;
		private TzButton btn_GoToModule;
		private Panel pnl_Modules;
		private Panel pnl_None;
		private TextBox tb_ModuleDescription;
		private TzCheckBox chb_AvailableLicense;
		private TzCheckBox chb_AvailableGroup;
		private IContainer components;
		/// <summary>
		/// Used only by Finish to send the rights; the parameterless constructor leaves it null.
		/// </summary>
		private IQueryManager manager;
		/// <summary>
		/// Shared by FillData and every handler. Tree node tags point at its items, so the check
		/// box handlers change it in place, and Finish serialises whatever state it then holds.
		/// </summary>
		private SaR sar;
		private TzEventLocker lockRadioButtons = new TzEventLocker(true);
		/// <summary>
		/// Raised while code sets the Select/Insert/Update/Delete boxes, so
		/// chb_Access_CheckedChanged returns at once instead of writing those values back into the
		/// rights.
		/// </summary>
		private TzEventLocker lockCheckBoxes = new TzEventLocker(true);
		/// <summary>
		/// Raised while AfterSelect sets chb_AvailableGroup, so its handler does not grant or
		/// revoke module rights during display.
		/// </summary>
		private TzEventLocker lockCheckAvailable = new TzEventLocker(true);
		private Panel panelGotoModule;
		private Panel panelSIUD;
		private Panel panelDescription;
		private TzStatusStrip tzStatusStrip1;

		/// <summary>
		/// Does not call InitForm, unlike the other constructor, and leaves manager null.
		/// </summary>
		public TzFormRights()
		{
		}

		/// <summary>
		/// Creates the controls through InitForm. FillData must still be called to fill the tree
		/// and create sar, which the selection and check box handlers use.
		/// </summary>
		public TzFormRights(IQueryManager manager) : base(false)
		{
			this.manager = manager;
			InitForm();
		}

		protected override void InitForm()
		{
			base.InitForm();

			// Creates the controls that Localization, FillData and the handlers reference.
			InitializeComponent();
		}

		protected override void DoneForm()
		{
			base.DoneForm();
		}

		protected override void Localization()
		{
			base.Localization();

			chb_AvailableGroup.TextID = 280601;
			chb_AvailableLicense.TextID = 280602;
			chb_Delete.TextID = 280603;
			chb_Insert.TextID = 280604;
			chb_Select.TextID = 280605;
			chb_Update.TextID = 280606;
			lbl_SarModule.TextID = 280609;
			btn_Cancel.TextID = 205003;
			btn_Finish.TextID = 205004;
		}

		/// <summary>
		/// Expects ds to hold a USER_GROUP table with at least one row and uses only the first row.
		/// </summary>
		public void FillData(DataSet ds)
		{
			TzDataRow userGroup = (new TzDataTable(TzTable.USER_GROUP, ds)).Rows[0];
			userGroupName = userGroup[TzUserGroupFilter.Name].StringTrimValue;
			sar = new SaR(userGroup[TzUserGroupFilter.Query_Access].StringValue);	// user rights

			// A group named Administrator, in any letter case, can still browse the tree, but the
			// editing side is disabled.
			this.splitContainer.Panel2.Enabled = !TzIxtaVikHelper.EqualNoCase(userGroupName, "Administrator");	// default administrator's rights

			Dictionary<TzGroupAccessArea, TreeNode> groupcollect = new Dictionary<TzGroupAccessArea, TreeNode>();
			Dictionary<TzReportGroup, TreeNode> groupreports = new Dictionary<TzReportGroup, TreeNode>();

			List<TzGroupAccessArea> gag = TzAttributProvider.GetEnums(typeof(TzGroupAccessArea)).OfType<TzGroupAccessArea>().ToList();
			gag.RemoveAt(0);	// removing None

			// create TreeNodes of Types Objects
			try {
				tv_Rights.BeginUpdate();
				foreach (TzGroupAccessArea gac in gag) // groups creation
				{
					if (gac == TzGroupAccessArea.EndOfGroups) continue;	// Endmarke des Modells, keine Gruppe
					TzSarGroup currg = sar[gac];
					TreeNode node = new TreeNode(currg.Name);
					// The group's own SaR entry becomes the tag, so AfterSelect can read its
					// IsSimple flag.
					node.Tag = sar[currg.GroupArea];

					groupcollect.Add(gac, node);
					// A parent group must come earlier in enum order than its children; otherwise
					// the dictionary lookup below throws KeyNotFoundException.
					if (currg.ParentGroupArea == TzGroupAccessArea.None)
					{
						tv_Rights.Nodes.Add(node);
					}
					else
					{
						TreeNode currNode = groupcollect[currg.ParentGroupArea];
						if (currNode == null) throw new NullReferenceException("currNode");
						currNode.Nodes.Add(node);
					}
				}

				List<TzAccessArea> aa = TzAttributProvider.GetEnums(typeof(TzAccessArea)).OfType<TzAccessArea>().ToList();
				aa.RemoveAt(0); // removing None

				foreach (TzAccessArea item in aa)
				{
					// Outside debug mode the report area is left out here, and reports are added
					// per report group further down.
					if (TzTypesSettings.isDebugMode == false && item == TzAccessArea.SAR_GROUP_MODULES_REPORTS) continue;	// reports are collected in different way

					TzSarInfo sarItem = sar[item];
					// Each access area must belong to a group created in the loop above.
					if (groupcollect.ContainsKey(sarItem.GroupAccessArea) == false) throw new Exception("Group Access Area not found");
					TreeNode group = groupcollect[sarItem.GroupAccessArea];

					TreeNode sarNode = new TreeNode(sarItem.GetAreaName());
					sarNode.Tag = sarItem;
					// Module and license areas appear only in debug mode; otherwise the node is
					// built and then dropped.
					if ((sarItem.AccessArea == TzAccessArea.SAR_GROUP_MODULES_MODULE || sarItem.AccessArea == TzAccessArea.SAR_GROUP_MODULES_LICENSE) && TzTypesSettings.isDebugMode == false)
					{
						continue;
					}
					else
					{
						group.Nodes.Add(sarNode);
					}
				}

				// collecting reports
				TreeNode reports = new TreeNode(TzLocalization.CreateText(280613, "Report Types"));
				// A TzReportGroup tag makes AfterSelect treat this node like a kind node: it shows
				// all four boxes and gathers every report item beneath it.
				reports.Tag = TzReportGroup.None;
				groupcollect[TzGroupAccessArea.Reports].Nodes.Add(reports);
				foreach (TzSarInfo item in sar.ReportItems)
				{
					TreeNode rg = null;
					// Each report group node is created once, the first time one of its items
					// appears, and reused for later items.
					if (groupreports.ContainsKey(item.ReportGroup))
					{
						rg = groupreports[item.ReportGroup];
					}
					else
					{
						rg = new TreeNode(item.GetGroupAreaName());
						rg.Tag = item.ReportGroup;
						reports.Nodes.Add(rg);
						groupreports.Add(item.ReportGroup, rg);
					}
					TreeNode sarNode = new TreeNode(item.GetAreaName());
					sarNode.Tag = item;
					rg.Nodes.Add(sarNode);
				}

				TreeNode grpMenu = groupcollect[TzGroupAccessArea.Menu];
				// Replacing the group tags with TzSarKind values makes Menu and Toolbar always use
				// the four-box view, whatever the group's IsSimple flag says.
				grpMenu.Tag = TzSarKind.CATALOG;
				grpMenu.Expand();

				TreeNode grpToolbar = groupcollect[TzGroupAccessArea.Toolbar];
				grpToolbar.Tag = TzSarKind.TOOLBAR;
				grpToolbar.Expand();

				TreeNode grpModules = groupcollect[TzGroupAccessArea.Modules];
				grpModules.Collapse();

				// collecting modules
				grpModules.Tag = TzAccessModule.None;
				// Each module node carries its enum value. The Modules group itself is tagged
				// None, which the module handlers read as "all modules".
				foreach (TzAccessModule item in TzAttributProvider.GetEnums(typeof(TzAccessModule)).OfType<TzAccessModule>())
				{
					if (item == TzAccessModule.None) continue;

					TreeNode node = new TreeNode(TzLocalization.GetEnumText(item));
					node.Tag = item;
					grpModules.Nodes.Add(node);
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
			finally
			{
				// Selecting the first root node raises AfterSelect, which fills the right-hand
				// panel for the first view.
				tv_Rights.SelectedNode = tv_Rights.Nodes[0];
				tv_Rights.EndUpdate();
			}

			TextID = -1;
			// The caption becomes the localised "Group rights" followed by " / " and the group
			// name.
			Text = TzLocalization.LocalizeDef("280600", "Group rights") + " / " + userGroupName;
		}

		/// <summary>
		/// Collects every TzSarInfo in the subtree, the node itself included, in depth-first
		/// pre-order. Nodes tagged with anything else add nothing, but their children are still
		/// visited.
		/// </summary>
		private List<TzSarInfo> GetSarItems(TreeNode node)
		{
			List<TzSarInfo> list = new List<TzSarInfo>();
			GetSarItems(list, node);
			return list;
		}

		private void GetSarItems(List<TzSarInfo> list, TreeNode node)
		{
			if (node.Tag is TzSarInfo)
			{
				list.Add(node.Tag as TzSarInfo);
			}
			foreach (TreeNode item in node.Nodes)
			{
				GetSarItems(list, item);
			}
		}

		/// <summary>
		/// In simple mode only the Select box is shown, relabelled "Allowed", in a 32-pixel panel.
		/// Otherwise all four boxes are shown in a 100-pixel panel. The boxes are then set from the
		/// single item, or summed up over all items under the node.
		/// </summary>
		private void CheckboxProcessing(bool isSimple, TreeNode node)
		{
			if (isSimple)
			{
				this.panelSIUD.Height = 32;
				this.chb_Select.Visible = true;
				this.chb_Insert.Visible = false;
				this.chb_Update.Visible = false;
				this.chb_Delete.Visible = false;

				this.chb_Select.Text = "Allowed";
				this.chb_Select.TextID = 280614;
			}
			else
			{
				this.panelSIUD.Height = 100;
				this.chb_Select.Visible = true;
				this.chb_Insert.Visible = true;
				this.chb_Update.Visible = true;
				this.chb_Delete.Visible = true;

				this.chb_Select.Text = "Select";
				this.chb_Select.TextID = 280605;
			}

			// Without this lock, every assignment below would fire chb_Access_CheckedChanged and
			// overwrite the rights being shown.
			this.lockCheckBoxes.Lock();

			if (node.Tag is TzSarInfo)
			{
				TzSarInfo saritem = node.Tag as TzSarInfo;

				// setting check boxes
				if (isSimple)
				{
					// Simple items count as allowed if any bit of All is set. For example, access
					// holding only SELECT makes the box checked.
					chb_Select.Checked = chb_Insert.Checked = chb_Update.Checked = chb_Delete.Checked = Convert.ToBoolean(saritem.access & TzAccessMethod.All);
				}
				else
				{
					chb_Select.Checked = Convert.ToBoolean(saritem.access & TzAccessMethod.SELECT);
				}
				chb_Select.CheckState = chb_Select.Checked ? CheckState.Checked : CheckState.Unchecked;

				chb_Insert.Checked = Convert.ToBoolean(saritem.access & TzAccessMethod.INSERT);
				chb_Insert.CheckState = chb_Insert.Checked ? CheckState.Checked : CheckState.Unchecked;

				chb_Update.Checked = Convert.ToBoolean(saritem.access & TzAccessMethod.UPDATE);
				chb_Update.CheckState = chb_Update.Checked ? CheckState.Checked : CheckState.Unchecked;

				chb_Delete.Checked = Convert.ToBoolean(saritem.access & TzAccessMethod.DELETE);
				chb_Delete.CheckState = chb_Delete.Checked ? CheckState.Checked : CheckState.Unchecked;
			}
			else
			{
				// isX stays true only if every item has the bit, and isXCh becomes true if any
				// item has it. Example: 3 items, 2 with SELECT, gives isReadCh = true and isRead =
				// false, so Select shows Indeterminate.
				bool isRead = true;
				bool isReadCh = false;
				bool isInsert = true;
				bool isInsertCh = false;
				bool isUpdate = true;
				bool isUpdateCh = false;
				bool isDelete = true;
				bool isDeleteCh = false;
				foreach (TzSarInfo item in this.GetSarItems(node))
				{
					if (Convert.ToBoolean(item.access & TzAccessMethod.SELECT))
					{
						isReadCh = true;
					}
					else
					{
						isRead = false;
					}
					if (Convert.ToBoolean(item.access & TzAccessMethod.INSERT))
					{
						isInsertCh = true;
					}
					else
					{
						isInsert = false;
					}
					if (Convert.ToBoolean(item.access & TzAccessMethod.UPDATE))
					{
						isUpdateCh = true;
					}
					else
					{
						isUpdate = false;
					}
					if (Convert.ToBoolean(item.access & TzAccessMethod.DELETE))
					{
						isDeleteCh = true;
					}
					else
					{
						isDelete = false;
					}
				}
				if (isSimple)
				{
					CheckState cs = CheckState.Indeterminate;
					// Checked only when every item holds all four bits; Unchecked only when no
					// item holds any. An empty subtree leaves the is-flags true and the Ch-flags
					// false, so it falls to Indeterminate here, but shows Unchecked in the
					// four-box branch below.
					if (isReadCh && isInsertCh && isUpdateCh && isDeleteCh && isRead && isInsert && isUpdate && isDelete)
					{
						cs = CheckState.Checked;
					}
					else
					{
						if (!isReadCh && !isInsertCh && !isUpdateCh && !isDeleteCh && !isRead && !isInsert && !isUpdate && !isDelete)
						{
							cs = CheckState.Unchecked;
						}
						else
						{
							cs = CheckState.Indeterminate;
						}
					}
					chb_Select.CheckState = chb_Insert.CheckState = chb_Update.CheckState = chb_Delete.CheckState = cs;
				}
				else
				{
					chb_Select.CheckState = isReadCh ? isRead ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
					chb_Insert.CheckState = isInsertCh ? isInsert ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
					chb_Update.CheckState = isUpdateCh ? isUpdate ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
					chb_Delete.CheckState = isDeleteCh ? isDelete ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
				}
			}
			this.lockCheckBoxes.Unlock();
		}

		/// <summary>
		/// Chooses the panel and check box mode by the type of the selected node's Tag.
		/// </summary>
		private void tv_Rights_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.DesignMode)
			{
				this.pnl_Sar.BringToFront();
				return;
			}

			TreeNode node = e.Node;

			// Kind and report group nodes always use the four-box view and hide the module row.
			if (node.Tag is TzSarKind ||
				node.Tag is TzReportGroup)
			{
				this.tb_SarDescription.Text = node.Text;

				this.pnl_Sar.BringToFront();

				this.lbl_SarModule.Visible = this.tb_SarModule.Visible = this.btn_GoToModule.Visible = false;

				this.CheckboxProcessing(false, node);
			}
			else
			{
				// Group nodes use the group's own IsSimple flag for the view.
				if (node.Tag is TzSarGroup)
				{
					this.tb_SarDescription.Text = node.Text;

					TzSarGroup saritem = (TzSarGroup)node.Tag;

					this.pnl_Sar.BringToFront();

					this.lbl_SarModule.Visible = this.tb_SarModule.Visible = this.btn_GoToModule.Visible = false;

					this.CheckboxProcessing(saritem.IsSimple, node);
				}
				else
				{
					// A single right item also shows its module. The module value is kept in
					// tb_SarModule.Tag for btn_GoToModule_Click.
					if (node.Tag is TzSarInfo)
					{
						this.tb_SarDescription.Text = node.Text;

						this.pnl_Sar.BringToFront();

						this.lbl_SarModule.Visible = this.tb_SarModule.Visible = this.btn_GoToModule.Visible = true;

						TzSarInfo saritem = (TzSarInfo)node.Tag;

						this.CheckboxProcessing(saritem.IsSimple, node);

						this.tb_SarModule.Text = saritem.GetModuleName();
						this.tb_SarModule.Tag = saritem.module;
					}
					else
					{
						if (node.Tag is TzAccessModule)
						{
							this.tb_ModuleDescription.Text = node.Text;

							TzAccessModule module = (TzAccessModule)node.Tag;

							bool isAccessedCh = false;
							bool isAccessed = true;
							bool isAvailableCh = false;
							bool isAvailable = true;

							// For the Modules group, each box sums up over all items whose kind is
							// not NONE: checked if all items qualify, indeterminate if some do,
							// unchecked if none do.
							if (module == TzAccessModule.None)
							{
								// looking for the rull rights for Modules group (none)
								foreach (TzSarInfo item in this.sar)
								{
									if (item.kind == TzSarKind.NONE) continue;

									if (item.Accessed)
									{
										isAccessedCh = true;
									}
									else
									{
										isAccessed = false;
									}

									if (sar.IsModuleLicensed(item.module))
									{
										isAvailableCh = true;
									}
									else
									{
										isAvailable = false;
									}
								}
								this.chb_AvailableLicense.CheckState = isAvailableCh ? isAvailable ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
								// Only the group box needs the lock, because the license box has
								// no change handler and is disabled.
								lockCheckAvailable.Lock();
								this.chb_AvailableGroup.CheckState = isAccessedCh ? isAccessed ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
								lockCheckAvailable.Unlock();

								this.chb_AvailableGroup.Enabled = true;	// true - for the rights by dialog box; false- set by license
							}
							else
							{
								// For one module, only that module's items decide the group box,
								// and the license box follows IsModuleLicensed for that module
								// alone.
								foreach (var item in sar)
								{
									if (item.kind == TzSarKind.NONE) continue;

									if (item.module != module) continue;

									if (item.Accessed)
									{
										isAccessedCh = true;
									}
									else
									{
										isAccessed = false;
									}
								}
								// checking by license
								isAvailable = sar.IsModuleLicensed(module);

								this.chb_AvailableLicense.CheckState = isAvailable ? CheckState.Checked : CheckState.Unchecked;
								lockCheckAvailable.Lock();
								this.chb_AvailableGroup.CheckState = isAccessedCh ? isAccessed ? CheckState.Checked : CheckState.Indeterminate : CheckState.Unchecked;
								lockCheckAvailable.Unlock();
								
								if (TzTypesSettings.isDebugMode)	// if admin, then should have the possibility to see all the rights
								{
									this.chb_AvailableGroup.Enabled = true;
								}
								else
								{
									this.chb_AvailableGroup.Enabled = module != default(TzAccessModule);
								}
							}
							this.pnl_Modules.BringToFront();
							return;
						}
						// Any node whose Tag matches none of the types above gets the empty panel.
						this.pnl_None.BringToFront();
					}
				}
			}
		}

		/// <summary>
		/// Shared by all four access boxes. It first keeps the boxes consistent with each other,
		/// then writes their state into every right item the selected node covers.
		/// </summary>
		private void chb_Access_CheckedChanged(object sender, EventArgs e)
		{
			TreeNode node = this.tv_Rights.SelectedNode;
			if (node == null)
			{
				return;
			}
			if (this.lockCheckBoxes.Locked)
			{
				return;
			}

			// Checking Select on a simple item or group also checks the other three, and
			// unchecking it clears them. Checking any other box turns Select on, for example
			// Delete on while Select is off sets Select. The locks stop these nested changes from
			// running this logic again.
			if (Equals(this.chb_Select, sender))
			{
				if (this.chb_Select.Checked)
				{
					if ((node.Tag is TzSarInfo && (node.Tag as TzSarInfo).IsSimple) ||
						(node.Tag is TzSarGroup && (node.Tag as TzSarGroup).IsSimple))
					{
						this.lockCheckBoxes.Lock();
						this.chb_Insert.Checked = true;
						this.chb_Update.Checked = true;
						this.chb_Delete.Checked = true;
						this.lockCheckBoxes.Unlock();
					}
				}
				else
				{
					this.lockCheckBoxes.Lock();
					this.chb_Insert.Checked = false;
					this.chb_Update.Checked = false;
					this.chb_Delete.Checked = false;
					this.lockCheckBoxes.Unlock();
				}
			}
			else
			{
				if ((sender is TzCheckBox) && (sender as TzCheckBox).Checked)
				{
					if (!this.chb_Select.Checked)
					{
						this.lockCheckBoxes.Lock();
						this.chb_Select.Checked = true;
						this.lockCheckBoxes.Unlock();
					}
				}
			}

			// Every item in the subtree is overwritten with the current boxes, so items that
			// differed before (shown as Indeterminate) all end up the same. Example: Select and
			// Insert checked gives NONE to simple items and SELECT|INSERT to the others.
			if (node.Tag is TzSarKind ||
				node.Tag is TzReportGroup)
			{
				foreach (TzSarInfo currsar in GetSarItems(node))
				{
					if (currsar.IsSimple)
					{
						currsar.access = (this.chb_Select.Checked && this.chb_Insert.Checked && this.chb_Update.Checked && this.chb_Delete.Checked ? TzAccessMethod.All : TzAccessMethod.NONE);
					}
					else
					{
						currsar.access = TzAccessMethod.NONE;
						if (this.chb_Select.Checked)
						{
							currsar.access |= TzAccessMethod.SELECT;
						}
						if (this.chb_Insert.Checked)
						{
							currsar.access |= TzAccessMethod.INSERT;
						}
						if (this.chb_Update.Checked)
						{
							currsar.access |= TzAccessMethod.UPDATE;
						}
						if (this.chb_Delete.Checked)
						{
							currsar.access |= TzAccessMethod.DELETE;
						}
					}
				}
			}
			else
			{
				// Groups write the current boxes to every item beneath them, by the same rule.
				if (node.Tag is TzSarGroup)
				{
					foreach (TzSarInfo currsar in GetSarItems(node))
					{
						if (currsar.IsSimple)
						{
							currsar.access = (this.chb_Select.Checked && this.chb_Insert.Checked && this.chb_Update.Checked && this.chb_Delete.Checked ? TzAccessMethod.All : TzAccessMethod.NONE);
						}
						else
						{
							currsar.access = TzAccessMethod.NONE;
							if (this.chb_Select.Checked)
							{
								currsar.access |= TzAccessMethod.SELECT;
							}
							if (this.chb_Insert.Checked)
							{
								currsar.access |= TzAccessMethod.INSERT;
							}
							if (this.chb_Update.Checked)
							{
								currsar.access |= TzAccessMethod.UPDATE;
							}
							if (this.chb_Delete.Checked)
							{
								currsar.access |= TzAccessMethod.DELETE;
							}
						}
					}
				}
				else
				{
					// A single item: simple items get All only when all four boxes are checked,
					// and NONE otherwise.
					if (node.Tag is TzSarInfo)
					{
						TzSarInfo saritem = (TzSarInfo)node.Tag;

						if (saritem.IsSimple)
						{
							saritem.access = (this.chb_Select.Checked && this.chb_Insert.Checked && this.chb_Update.Checked && this.chb_Delete.Checked ? TzAccessMethod.All : TzAccessMethod.NONE);
						}
						else
						{
							saritem.access = TzAccessMethod.NONE;
							if (this.chb_Select.Checked)
							{
								saritem.access |= TzAccessMethod.SELECT;
							}
							if (this.chb_Insert.Checked)
							{
								saritem.access |= TzAccessMethod.INSERT;
							}
							if (this.chb_Update.Checked)
							{
								saritem.access |= TzAccessMethod.UPDATE;
							}
							if (this.chb_Delete.Checked)
							{
								saritem.access |= TzAccessMethod.DELETE;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The cast relies on the selected node being a module node, the only kind for which
		/// pnl_Modules is shown. Each item of that module, or each item of any module when the tag
		/// is None, gets all four methods or none; items of kind NONE are skipped.
		/// </summary>
		private void chb_AvailableGroup_CheckedChanged(object sender, EventArgs e)
		{
			TreeNode node = this.tv_Rights.SelectedNode;
			if (node == null) return;
			if (lockCheckAvailable.Locked) return;
			TzAccessModule module = (TzAccessModule)node.Tag;
			foreach (TzSarInfo item in this.sar)
			{
				if (item.kind == TzSarKind.NONE) continue;

				if (item.module == module || module == TzAccessModule.None)
				{
					item.access = this.chb_AvailableGroup.Checked ? TzAccessMethod.SELECT | TzAccessMethod.INSERT | TzAccessMethod.UPDATE | TzAccessMethod.DELETE : TzAccessMethod.NONE;
				}
			}
		}

		/// <summary>
		/// Looks for the module among the children of the third root node, which assumes the
		/// Modules group is third at root level and all its children carry TzAccessModule tags. If
		/// nothing matches, the selection stays as it is.
		/// </summary>
		private void btn_GoToModule_Click(object sender, EventArgs e)
		{
			TzAccessModule module = (TzAccessModule)this.tb_SarModule.Tag;

			foreach (TreeNode currNode in this.tv_Rights.Nodes[2].Nodes)
			{
				if ((TzAccessModule)currNode.Tag == module)
				{
					// Collapses the branch being left before moving the selection to the module
					// node, which fires AfterSelect.
					tv_Rights.SelectedNode.Parent.Collapse();
					tv_Rights.SelectedNode = currNode;
					break;
				}
			}
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Sends one USER_GROUP row holding only the name and the serialised rights. The form
		/// closes only if the result reports no error; otherwise it stays open so the user can try
		/// again or cancel.
		/// </summary>
		private void btn_Finish_Click(object sender, EventArgs e)
		{
			if (String.IsNullOrEmpty(userGroupName))
			{
				Close();
				return;
			}
			using (TzQuery query = new TzQuery(this, TzCommand.SET_GROUP_RIGHTS))
			{
				TzDataRow ug = new TzDataRow(TzTable.USER_GROUP);
				ug[TzUserGroupFilter.Name].Value = userGroupName;
				ug[TzUserGroupFilter.Query_Access].Value = this.sar.SarToString();
				query.DS.Tables.Add(ug.ExportToDataTable(TzFilter.EmptyFilter | TzUserGroupFilter.Name | TzUserGroupFilter.Query_Access));
				using (TzQuery result = manager.ProcessQuery(query))
				{
					if (result.Result == TzCommandError.None)
					{
						Close();
					}
				}
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.btn_Finish = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.tv_Rights = new System.Windows.Forms.TreeView();
			this.pnl_Sar = new System.Windows.Forms.Panel();
			this.panelGotoModule = new System.Windows.Forms.Panel();
			this.lbl_SarModule = new PelriDor.TzLabel();
			this.tb_SarModule = new PelriDor.TzTextBox();
			this.btn_GoToModule = new PelriDor.TzButton();
			this.panelSIUD = new System.Windows.Forms.Panel();
			this.chb_Select = new PelriDor.TzCheckBox();
			this.chb_Update = new PelriDor.TzCheckBox();
			this.chb_Delete = new PelriDor.TzCheckBox();
			this.chb_Insert = new PelriDor.TzCheckBox();
			this.panelDescription = new System.Windows.Forms.Panel();
			this.tb_SarDescription = new System.Windows.Forms.TextBox();
			this.pnl_None = new System.Windows.Forms.Panel();
			this.pnl_Modules = new System.Windows.Forms.Panel();
			this.tb_ModuleDescription = new System.Windows.Forms.TextBox();
			this.chb_AvailableLicense = new PelriDor.TzCheckBox();
			this.chb_AvailableGroup = new PelriDor.TzCheckBox();
			this.pnl_Up = new System.Windows.Forms.Panel();
			this.tzStatusStrip1 = new PelriDor.TzStatusStrip();
			this.pnl_Bottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.pnl_Sar.SuspendLayout();
			this.panelGotoModule.SuspendLayout();
			this.panelSIUD.SuspendLayout();
			this.panelDescription.SuspendLayout();
			this.pnl_Modules.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_Finish);
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 416);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(584, 48);
			this.pnl_Bottom.TabIndex = 3;
			// 
			// btn_Finish
			// 
			this.btn_Finish.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Finish.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Finish.Location = new System.Drawing.Point(355, 13);
			this.btn_Finish.Name = "btn_Finish";
			this.btn_Finish.Size = new System.Drawing.Size(104, 23);
			this.btn_Finish.TabIndex = 1;
			this.btn_Finish.Text = "Finish";
			this.btn_Finish.TextID = 0;
			this.btn_Finish.TooltipText = "";
			this.btn_Finish.UseVisualStyleBackColor = false;
			this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(471, 13);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(104, 23);
			this.btn_Cancel.TabIndex = 0;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// splitContainer
			// 
			this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 16);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.tv_Rights);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.pnl_Modules);
			this.splitContainer.Panel2.Controls.Add(this.pnl_Sar);
			this.splitContainer.Panel2.Controls.Add(this.pnl_None);
			this.splitContainer.Size = new System.Drawing.Size(584, 400);
			this.splitContainer.SplitterDistance = 278;
			this.splitContainer.TabIndex = 4;
			// 
			// tv_Rights
			// 
			this.tv_Rights.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tv_Rights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_Rights.HideSelection = false;
			this.tv_Rights.Location = new System.Drawing.Point(0, 0);
			this.tv_Rights.Name = "tv_Rights";
			this.tv_Rights.Size = new System.Drawing.Size(276, 398);
			this.tv_Rights.TabIndex = 0;
			this.tv_Rights.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_Rights_AfterSelect);
			// 
			// pnl_Sar
			// 
			this.pnl_Sar.Controls.Add(this.panelGotoModule);
			this.pnl_Sar.Controls.Add(this.panelSIUD);
			this.pnl_Sar.Controls.Add(this.panelDescription);
			this.pnl_Sar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Sar.Location = new System.Drawing.Point(0, 0);
			this.pnl_Sar.Name = "pnl_Sar";
			this.pnl_Sar.Size = new System.Drawing.Size(300, 398);
			this.pnl_Sar.TabIndex = 1;
			// 
			// panelGotoModule
			// 
			this.panelGotoModule.Controls.Add(this.lbl_SarModule);
			this.panelGotoModule.Controls.Add(this.tb_SarModule);
			this.panelGotoModule.Controls.Add(this.btn_GoToModule);
			this.panelGotoModule.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelGotoModule.Location = new System.Drawing.Point(0, 138);
			this.panelGotoModule.Name = "panelGotoModule";
			this.panelGotoModule.Size = new System.Drawing.Size(300, 64);
			this.panelGotoModule.TabIndex = 13;
			// 
			// lbl_SarModule
			// 
			this.lbl_SarModule.AutoEllipsis = true;
			this.lbl_SarModule.Location = new System.Drawing.Point(8, 8);
			this.lbl_SarModule.Name = "lbl_SarModule";
			this.lbl_SarModule.Size = new System.Drawing.Size(273, 23);
			this.lbl_SarModule.TabIndex = 8;
			this.lbl_SarModule.Text = "Module";
			this.lbl_SarModule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_SarModule.TextID = 0;
			this.lbl_SarModule.TooltipText = "";
			// 
			// tb_SarModule
			// 
			this.tb_SarModule.AllowPaste = true;
			this.tb_SarModule.Location = new System.Drawing.Point(8, 32);
			this.tb_SarModule.Name = "tb_SarModule";
			this.tb_SarModule.ReadOnly = true;
			this.tb_SarModule.Size = new System.Drawing.Size(222, 20);
			this.tb_SarModule.TabIndex = 9;
			this.tb_SarModule.TabStop = false;
			// 
			// btn_GoToModule
			// 
			this.btn_GoToModule.BackColor = System.Drawing.SystemColors.Control;
			this.btn_GoToModule.Location = new System.Drawing.Point(242, 32);
			this.btn_GoToModule.Name = "btn_GoToModule";
			this.btn_GoToModule.Size = new System.Drawing.Size(42, 23);
			this.btn_GoToModule.TabIndex = 10;
			this.btn_GoToModule.Text = "...";
			this.btn_GoToModule.TextID = 0;
			this.btn_GoToModule.TooltipText = "";
			this.btn_GoToModule.UseVisualStyleBackColor = true;
			this.btn_GoToModule.Click += new System.EventHandler(this.btn_GoToModule_Click);
			// 
			// panelSIUD
			// 
			this.panelSIUD.Controls.Add(this.chb_Select);
			this.panelSIUD.Controls.Add(this.chb_Update);
			this.panelSIUD.Controls.Add(this.chb_Delete);
			this.panelSIUD.Controls.Add(this.chb_Insert);
			this.panelSIUD.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSIUD.Location = new System.Drawing.Point(0, 38);
			this.panelSIUD.Name = "panelSIUD";
			this.panelSIUD.Size = new System.Drawing.Size(300, 100);
			this.panelSIUD.TabIndex = 11;
			// 
			// chb_Select
			// 
			this.chb_Select.Location = new System.Drawing.Point(13, 3);
			this.chb_Select.Name = "chb_Select";
			this.chb_Select.Size = new System.Drawing.Size(231, 18);
			this.chb_Select.TabIndex = 2;
			this.chb_Select.TabStop = false;
			this.chb_Select.Text = "Select";
			this.chb_Select.TextID = 0;
			this.chb_Select.UseVisualStyleBackColor = true;
			this.chb_Select.CheckedChanged += new System.EventHandler(this.chb_Access_CheckedChanged);
			// 
			// chb_Update
			// 
			this.chb_Update.Location = new System.Drawing.Point(13, 49);
			this.chb_Update.Name = "chb_Update";
			this.chb_Update.Size = new System.Drawing.Size(231, 18);
			this.chb_Update.TabIndex = 4;
			this.chb_Update.TabStop = false;
			this.chb_Update.Text = "Update";
			this.chb_Update.TextID = 0;
			this.chb_Update.UseVisualStyleBackColor = true;
			this.chb_Update.CheckedChanged += new System.EventHandler(this.chb_Access_CheckedChanged);
			// 
			// chb_Delete
			// 
			this.chb_Delete.Location = new System.Drawing.Point(13, 72);
			this.chb_Delete.Name = "chb_Delete";
			this.chb_Delete.Size = new System.Drawing.Size(231, 18);
			this.chb_Delete.TabIndex = 5;
			this.chb_Delete.TabStop = false;
			this.chb_Delete.Text = "Delete";
			this.chb_Delete.TextID = 0;
			this.chb_Delete.UseVisualStyleBackColor = true;
			this.chb_Delete.CheckedChanged += new System.EventHandler(this.chb_Access_CheckedChanged);
			// 
			// chb_Insert
			// 
			this.chb_Insert.Location = new System.Drawing.Point(13, 26);
			this.chb_Insert.Name = "chb_Insert";
			this.chb_Insert.Size = new System.Drawing.Size(231, 18);
			this.chb_Insert.TabIndex = 3;
			this.chb_Insert.TabStop = false;
			this.chb_Insert.Text = "Insert";
			this.chb_Insert.TextID = 0;
			this.chb_Insert.UseVisualStyleBackColor = true;
			this.chb_Insert.CheckedChanged += new System.EventHandler(this.chb_Access_CheckedChanged);
			// 
			// panelDescription
			// 
			this.panelDescription.Controls.Add(this.tb_SarDescription);
			this.panelDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDescription.Location = new System.Drawing.Point(0, 0);
			this.panelDescription.Name = "panelDescription";
			this.panelDescription.Size = new System.Drawing.Size(300, 38);
			this.panelDescription.TabIndex = 12;
			// 
			// tb_SarDescription
			// 
			this.tb_SarDescription.Location = new System.Drawing.Point(8, 8);
			this.tb_SarDescription.Name = "tb_SarDescription";
			this.tb_SarDescription.ReadOnly = true;
			this.tb_SarDescription.Size = new System.Drawing.Size(284, 20);
			this.tb_SarDescription.TabIndex = 0;
			// 
			// pnl_None
			// 
			this.pnl_None.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_None.Location = new System.Drawing.Point(0, 0);
			this.pnl_None.Name = "pnl_None";
			this.pnl_None.Size = new System.Drawing.Size(300, 398);
			this.pnl_None.TabIndex = 2;
			// 
			// pnl_Modules
			// 
			this.pnl_Modules.Controls.Add(this.tb_ModuleDescription);
			this.pnl_Modules.Controls.Add(this.chb_AvailableLicense);
			this.pnl_Modules.Controls.Add(this.chb_AvailableGroup);
			this.pnl_Modules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Modules.Location = new System.Drawing.Point(0, 0);
			this.pnl_Modules.Name = "pnl_Modules";
			this.pnl_Modules.Size = new System.Drawing.Size(300, 398);
			this.pnl_Modules.TabIndex = 1;
			// 
			// tb_ModuleDescription
			// 
			this.tb_ModuleDescription.ReadOnly = true;
			this.tb_ModuleDescription.Location = new System.Drawing.Point(8, 8);
			this.tb_ModuleDescription.Name = "tb_ModuleDescription";
			this.tb_ModuleDescription.Size = new System.Drawing.Size(284, 20);
			this.tb_ModuleDescription.TabIndex = 4;
			// 
			// chb_AvailableLicense
			// 
			this.chb_AvailableLicense.Enabled = false;
			this.chb_AvailableLicense.Location = new System.Drawing.Point(13, 41);
			this.chb_AvailableLicense.Name = "chb_AvailableLicense";
			this.chb_AvailableLicense.Size = new System.Drawing.Size(231, 18);
			this.chb_AvailableLicense.TabIndex = 6;
			this.chb_AvailableLicense.TabStop = false;
			this.chb_AvailableLicense.Text = "Available in License";
			this.chb_AvailableLicense.TextID = 0;
			this.chb_AvailableLicense.UseVisualStyleBackColor = true;
			// 
			// chb_AvailableGroup
			// 
			this.chb_AvailableGroup.Location = new System.Drawing.Point(13, 64);
			this.chb_AvailableGroup.Name = "chb_AvailableGroup";
			this.chb_AvailableGroup.Size = new System.Drawing.Size(231, 18);
			this.chb_AvailableGroup.TabIndex = 7;
			this.chb_AvailableGroup.TabStop = false;
			this.chb_AvailableGroup.Text = "Available for Group";
			this.chb_AvailableGroup.TextID = 0;
			this.chb_AvailableGroup.UseVisualStyleBackColor = true;
			this.chb_AvailableGroup.CheckedChanged += new System.EventHandler(this.chb_AvailableGroup_CheckedChanged);
			// 
			// pnl_Up
			// 
			this.pnl_Up.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Up.Location = new System.Drawing.Point(0, 0);
			this.pnl_Up.Name = "pnl_Up";
			this.pnl_Up.Size = new System.Drawing.Size(584, 16);
			this.pnl_Up.TabIndex = 5;
			// 
			// tzStatusStrip1
			// 
			this.tzStatusStrip1.Location = new System.Drawing.Point(0, 464);
			this.tzStatusStrip1.Name = "tzStatusStrip1";
			this.tzStatusStrip1.Size = new System.Drawing.Size(584, 22);
			this.tzStatusStrip1.TabIndex = 6;
			this.tzStatusStrip1.Text = "tzStatusStrip1";
			this.tzStatusStrip1.TextID = -1;
			// 
			// TzFormRights
			// 
			this.AcceptButton = this.btn_Finish;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(584, 486);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.pnl_Bottom);
			this.Controls.Add(this.pnl_Up);
			this.Controls.Add(this.tzStatusStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(600, 480);
			this.Name = "TzFormRights";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set rights of this client";
			this.pnl_Bottom.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.pnl_Sar.ResumeLayout(false);
			this.panelGotoModule.ResumeLayout(false);
			this.panelGotoModule.PerformLayout();
			this.panelSIUD.ResumeLayout(false);
			this.panelDescription.ResumeLayout(false);
			this.panelDescription.PerformLayout();
			this.pnl_Modules.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
