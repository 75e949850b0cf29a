/*
 * Shows the license state the server returns. It sends a license-info query, optionally naming a
 * company, and parses the licenseXML of the first result row. It fills read-only boxes with the
 * key, the installation codes, the computer name, the emergency state and the validity. The
 * productgroups part of the XML is walked through AddMode, AddProduct, AddModul and AddVersion,
 * which build a four-level tree of groups, products, modules and versions. list_nodes and
 * ht_Versions are working state that lasts only for one such build, and the toolbar buttons hand
 * the form and the manager on to license dialogs.
 */
namespace IxtaVik {
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using PelriDor;

	/// <summary>
	///  Summary description for TzControlLicenseInfo.
	/// </summary>
	public class TzControlLicenseInfo : System.Windows.Forms.UserControl {
		private TzTextBox  tb_regInstallationCode;
		private TzLabel	  lbl_regInstallationCode;
		private TzTextBox  tb_ComputerName;
		private TzLabel	  lbl_ComputerName;
		private TzTextBox  tb_EmergencyMode;
		private TzTextBox  tb_LicenseValid;
		private TzTextBox  tb_installationCode;
		private TzTextBox  tb_licenseKey;
		private TzLabel	  lbl_EmergencyMode;
		private TzLabel	  lbl_LicenseValid;
		private TzLabel	  lbl_installationCode;
		private System.Windows.Forms.TreeView tv_Modes;
		private TzLabel	  lbl_licenseKey;
		private TzLocalizationString str_Version;
		private TzLocalizationString str_LicenseCount;
		private TzLocalizationString str_ErrorLoading;
		private TzLocalizationString str_Active;
		private TzLocalizationString str_Code;
		private TzLocalizationString str_InActive;
		private TzLocalizationString str_Yes;
		private TzLocalizationString str_No;
		/// <summary>
		/// Replaced by a new document on every OK result, before parsing, so a failed parse leaves
		/// it as a fresh, empty document.
		/// </summary>
		private XmlDocument xmlServerLicense;
		/// <summary>
		/// Tree nodes collected by the check passes of the Add methods and read by
		/// CheckNodeEnabled; it is created before each tree build and cleared after it.
		/// </summary>
		private ArrayList list_nodes;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		/// <summary>
		/// Maps a module tree node to an ArrayList of its "major.minor" strings, in the same order
		/// as that node's version children, so a list index is also a child index; it is null
		/// outside a build.
		/// </summary>
		private Hashtable ht_Versions;
		private TzToolStrip toolStrip;
		private TzToolStripButton tsb_UpdateLicense;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private TzToolStripButton tsb_LicenseEmergency;
		/// <summary>
		/// Must be assigned by the owner before ShowLicenseInfo runs, because the query is sent
		/// through it with no null check; the toolbar handlers pass it on as well.
		/// </summary>
		public  IQueryManager manager;

		/// <summary>
		/// Company name from the last ShowLicenseInfo call (null for the parameterless overload),
		/// handed to the update dialog.
		/// </summary>
		private string _companyName = string.Empty;

		public TzControlLicenseInfo() {
			InitializeComponent();

			this.str_Active    = new TzLocalizationString("Active");
			this.str_Code      = new TzLocalizationString("code");
			this.str_ErrorLoading = new TzLocalizationString("Error loading license");
			this.str_InActive  = new TzLocalizationString("Inactive");
			this.str_LicenseCount = new TzLocalizationString("License Count");
			this.str_No        = new TzLocalizationString("No");
			this.str_Version   = new TzLocalizationString("Version");
			this.str_Yes       = new TzLocalizationString("Yes");

			// Runs after InitializeComponent and after the str_ objects are created, because it
			// sets IDs on both.
			Localization();
		}

		/// <summary>
		/// Releases the eight localization strings and nulls them, so a second call skips them,
		/// then lets the base class dispose the designer controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(this.str_Active != null) { this.str_Active.Dispose(); this.str_Active = null;}
			if(this.str_Code != null) { this.str_Code.Dispose(); this.str_Code = null;}
			if(this.str_ErrorLoading != null) { this.str_ErrorLoading.Dispose(); this.str_ErrorLoading = null;}
			if(this.str_InActive != null) { this.str_InActive.Dispose(); this.str_InActive = null;}
			if(this.str_LicenseCount != null) { this.str_LicenseCount.Dispose(); this.str_LicenseCount = null;}
			if(this.str_No != null) { this.str_No.Dispose(); this.str_No = null;}
			if(this.str_Version != null) { this.str_Version.Dispose(); this.str_Version = null;}
			if(this.str_Yes != null) { this.str_Yes.Dispose(); this.str_Yes = null;}
			base.Dispose(disposing);
		}

		#region Manage License
		#region public methods

		public void ShowLicenseInfo() {
			this.ShowLicenseInfo(null);
		}

		public void ShowLicenseInfo(string license) {
			this._companyName = license;
			using (TzQuery query = new TzQuery(this, TzCommand.LICENSE_INFO_GET)) {
				// The LicenseInfo table is added only for a non-empty name; otherwise the query
				// goes out with no extra table.
				if (!string.IsNullOrEmpty(license)) {
					System.Data.DataTable dtLicenseInfoGetAction = query.DS.Tables.Add("LicenseInfo");
					dtLicenseInfoGetAction.Columns.Add("companyName", typeof(string));
					System.Data.DataRow row = dtLicenseInfoGetAction.NewRow();
					row["companyName"] = license;
					dtLicenseInfoGetAction.Rows.Add(row);
				}
				using (TzQuery result = this.manager.ProcessQuery(query, true, null)) {
					// On any other result the boxes and the tree keep their earlier content and no
					// message is shown.
					if (result.Result == TzCommandError.OK) {
						System.Data.DataTable dt = result.DS.Tables["LicenseInfo"];
						// Reading the table and its first row happens inside the try, so a missing
						// table, an empty table or malformed XML all end in the error box and an
						// early return before any box changes.
						try {
							this.xmlServerLicense = new System.Xml.XmlDocument();
							this.xmlServerLicense.LoadXml(dt.Rows[0]["licenseXML"].ToString());
						} catch(Exception ex) {
							MessageBox.Show(this, ex.Message, str_ErrorLoading.Text);
							return;
						}

						XmlDocument license1 = this.xmlServerLicense;

						// NodeValue gives an empty string for any missing path, so absent elements
						// show as blank boxes.
						tb_licenseKey.Text              = NodeValue("/license/installation/licensekey", license1);
						tb_installationCode.Text        = NodeValue("/license/status/currentinstallationcode", license1);
						tb_regInstallationCode.Text     = NodeValue("/license/installation/installationcode", license1);
						tb_ComputerName.Text            = NodeValue("/license/network/server/computername", license1);
						if (NodeValue("/license/status/emergencymode/active", license1) == "1") {
							double dblTo = 0.0;
							string strTo = string.Empty;
							// till holds an OLE Automation date number; if it does not parse, the
							// date part stays empty and only the code is shown.
							if (Double.TryParse(NodeValue("/license/status/emergencymode/till", license1), out dblTo)) {
								strTo = DateTime.FromOADate(dblTo).ToShortDateString();
							}
							// With code X and a parsed date this reads "Active (code: X)" followed
							// directly by the short date text, in the localized words.
							tb_EmergencyMode.Text           = str_Active.Text + " (" + str_Code.Text + ": " + NodeValue("/license/emergency/emergencycode", license1) + ")" + strTo;
						} else {
							tb_EmergencyMode.Text           = str_InActive.Text;
						}
						// Only the exact text "1" counts as valid; anything else, including a
						// missing element, shows No.
						if (NodeValue("/license/status/validinstallation", license1) == "1") {
							tb_LicenseValid.Text            = str_Yes.Text;
						} else {
							tb_LicenseValid.Text            = str_No.Text;
						}

						// BeginUpdate holds off redrawing until EndUpdate while the whole tree is
						// rebuilt.
						this.tv_Modes.BeginUpdate();
						this.tv_Modes.Nodes.Clear();
						this.ht_Versions = new Hashtable();

						this.list_nodes = new ArrayList();
						XmlNode node = this.xmlServerLicense.SelectSingleNode("/license/productgroups");
						if (node != null) {
							node = node.FirstChild;
							// Each child node of productgroups goes to AddMode in document order
							// with check false, so tree nodes are created rather than looked up.
							while(node != null) {
								this.AddMode(node, false);
								node = node.NextSibling;
							}
						}

						this.tv_Modes.ExpandAll();
						if (this.tv_Modes.Nodes.Count > 0) {
							this.tv_Modes.SelectedNode = this.tv_Modes.Nodes[0];
							this.tv_Modes.SelectedNode.EnsureVisible();
						}
						this.tv_Modes.EndUpdate();

						// The working collections are emptied and ht_Versions is dropped once the
						// tree is built, so check passes can use them only during a build.
						this.list_nodes.Clear();
						this.ht_Versions.Clear();
						this.ht_Versions = null;
					}
				}
			}
		}
		#endregion

		void Localization() {
			this.lbl_EmergencyMode.TextID		= 262502;
			this.lbl_installationCode.TextID	= 262503;
			this.lbl_regInstallationCode.TextID = 262512;
			this.lbl_licenseKey.TextID			= 262504;
			this.lbl_LicenseValid.TextID		= 262505;
			this.lbl_ComputerName.TextID        = 200129;
			this.str_Active.LocalizationID		= 262506;
			this.str_Code.LocalizationID		= 262507;
			this.str_ErrorLoading.LocalizationID= 262508;
			this.str_InActive.LocalizationID	= 262509;
			this.str_LicenseCount.LocalizationID= 262510;
			this.str_No.LocalizationID			= 262511;
			this.str_Version.LocalizationID		= 262513;
			this.str_Yes.LocalizationID			= 262514;
			this.tsb_UpdateLicense.TextID       = 284140;
			this.tsb_LicenseEmergency.TextID    = 284142;
		}

		/// <summary>
		/// Grays a node when toDisable is set or the node is not in list_nodes, and passes the flag
		/// down, so once a parent is gray every descendant is gray too; no color is ever reset
		/// here.
		/// </summary>
		private void CheckNodeEnabled(TreeNode node, bool toDisable) {
			toDisable = toDisable || !this.list_nodes.Contains(node);
			if (toDisable) {
				node.ForeColor = Color.LightGray;
			}

			foreach(TreeNode nd in node.Nodes) {
				this.CheckNodeEnabled(nd, toDisable);
			}
		}

		/// <summary>
		/// Returns the text content of the first match for an absolute XPath, or an empty string
		/// when nothing matches.
		/// </summary>
		private string NodeValue(string path, XmlDocument xml) {
			string ret = string.Empty;
			XmlNode node = xml.SelectSingleNode(path);
			if (node != null) {
				ret = node.InnerText;
			}
			return ret;
		}

		/// <summary>
		/// Unlike NodeValue, this resolves the path relative to node and returns InnerXml, so
		/// entity escapes are kept: a name stored as A &amp;amp; B comes back with &amp;amp;
		/// intact.
		/// </summary>
		private string GetValue(XmlNode node, string path) {
			string ret = string.Empty;
			node = node.SelectSingleNode(path);
			if (node != null) {
				ret = node.InnerXml;
			}
			return ret;
		}

		/// <summary>
		/// Returns the first child of parent whose text equals value exactly, searching the tree's
		/// roots when parent is null, or null if none matches.
		/// </summary>
		private TreeNode FindTreeNode(TreeNode parent, string value) {
			if (parent != null) {
				foreach(TreeNode nd in parent.Nodes) {
					if (nd.Text == value) {
						return nd;
					}
				}
			} else {
				foreach(TreeNode nd in this.tv_Modes.Nodes) {
					if (nd.Text == value) {
						return nd;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Matches children by Tag converted to int, so an untagged child counts as 0; a null
		/// parent returns null rather than searching the roots.
		/// </summary>
		private TreeNode FindTreeNode(TreeNode parent, int value) {
			if (parent != null) {
				foreach(TreeNode nd in parent.Nodes) {
					if (Convert.ToInt32(nd.Tag) == value) {
						return nd;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// With check false, a root named after the group is added. With check true, the group must
		/// already be a root, or the whole subtree is skipped, and the found node is recorded in
		/// list_nodes. Products are then handled in the same mode.
		/// </summary>
		private void AddMode(XmlNode node, bool check) {
			string name = this.GetValue(node, "name");
			if (check && this.FindTreeNode(null, name) == null) return;
			TreeNode nd = (check) ? this.FindTreeNode(null, name) : this.tv_Modes.Nodes.Add(name);
			if (check) this.list_nodes.Add(nd);

			// Walking goes from the first products/product match through NextSibling, so every
			// later sibling under products is treated as a product.
			XmlNode productNode = node.SelectSingleNode("products/product");
			while(productNode != null) {
				this.AddProduct(nd, productNode, check);

				productNode = productNode.NextSibling;
			}
		}

		private void AddProduct(TreeNode treeNode, XmlNode node, bool check) {
			// A missing nr gives an empty string, which Convert.ToInt32 rejects with a
			// FormatException. The text is "nr : name", so nr 12 and name Base give "12 : Base".
			int nr = Convert.ToInt32(this.GetValue(node, "nr"));
			string name = nr.ToString() + " : " + this.GetValue(node, "name");
			// In check mode, presence is tested by number through the Tag, while the node itself
			// is then fetched by its full text.
			if (check && this.FindTreeNode(treeNode, nr) == null) return;
			TreeNode nd = (check) ? this.FindTreeNode(treeNode, name) : treeNode.Nodes.Add(name);
			nd.Tag = nr;
			if (check) this.list_nodes.Add(nd);

			XmlNode modelNode = node.SelectSingleNode("modules/module");
			while(modelNode != null) {
				this.AddModul(nd, modelNode, check);

				modelNode = modelNode.NextSibling;
			}
		}

		private void AddModul(TreeNode treeNode, XmlNode node, bool check) {
			// Same scheme as AddProduct one level lower: text "nr : name", Tag holding nr, and a
			// check pass that needs a child with that nr.
			int nr = Convert.ToInt32(this.GetValue(node, "nr"));
			string name = nr.ToString() + " : " + this.GetValue(node, "name");
			if (check && this.FindTreeNode(treeNode, nr) == null) return;
			TreeNode nd = (check) ? this.FindTreeNode(treeNode, name) : treeNode.Nodes.Add(name);
			nd.Tag = nr;
			if (check) this.list_nodes.Add(nd);

			XmlNode versionNode = node.SelectSingleNode("versions/version");
			while(versionNode != null) {
				this.AddVersion(nd, versionNode, check);

				versionNode = versionNode.NextSibling;
			}
		}

		private void AddVersion(TreeNode treeNode, XmlNode node, bool check) {
			// A missing licensecount, major or minor attribute makes the indexer return null, and
			// the .Value access then throws.
			int licensecount = Convert.ToInt32(node.Attributes["licensecount"].Value);
			string version = node.Attributes["major"].Value + "." + node.Attributes["minor"].Value;

			// Version 3.1 with count 5 gives "Version 3.1     License Count: 5"; the count must
			// stay last, because the check pass strips it by length.
			string name = str_Version.Text + " " + version + "     " + str_LicenseCount.Text + ": " + licensecount.ToString();
			bool found = false;
			if (check) {
				// The check pass reads ht_Versions, so it works only while ShowLicenseInfo's build
				// still holds the table.
				if (treeNode.Nodes.Count == 0) return;
				ArrayList versions = (ArrayList)this.ht_Versions[treeNode];
				if (versions.Contains(version)) {
					TreeNode existing = treeNode.Nodes[versions.IndexOf(version)];
					int count = Convert.ToInt32(existing.Tag);
					// Differing counts replace the trailing count with min(max): a stored 5 and a
					// new 3 turn "... License Count: 5" into "... License Count: 3(5)".
					if (count != licensecount) {
						string text = existing.Text;
						int x = Math.Min(count, licensecount);
						int y = Math.Max(count, licensecount);
						string removeText = count.ToString();
						text = text.Remove(text.Length - removeText.Length);
						string replaceText = x.ToString() + "(" + y.ToString() + ")";
						text = text + replaceText;
						existing.Text = text;
					}
					found = true;
				}
			} else {
				// Build pass: the version string is appended to the node's list in step with
				// adding the child node below, which keeps list index and child index aligned.
				if (!this.ht_Versions.ContainsKey(treeNode)) {
					this.ht_Versions.Add(treeNode, new ArrayList());
				}
				((ArrayList)this.ht_Versions[treeNode]).Add(version);
			}
			// In check mode the node taken is the first version child, and its Tag is then
			// overwritten with the new count.
			TreeNode nd = (check) ? treeNode.Nodes[0] : treeNode.Nodes.Add(name);
			nd.Tag = licensecount;
			if (check && found) this.list_nodes.Add(nd);
		}
		#endregion

		#region Toolbar

		/// <summary>
		/// Opens the license update through TzUtils as a dialog, passing the company name from the
		/// last ShowLicenseInfo call.
		/// </summary>
		private void tsb_UpdateLicense_Click(object sender, EventArgs e) {
			TzUtils.LicenseUpdate(this.FindForm(), this.manager, TzGetLicenseType.Dialog, this._companyName);
		}

		/// <summary>
		/// Opens the license emergency handling for the containing form with the same manager.
		/// </summary>
		private void tsb_LicenseEmergency_Click(object sender, EventArgs e) {
			TzUtils.LicenseEmergency(this.FindForm(), this.manager);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IxtaVik.TzControlLicenseInfo));
			this.tv_Modes = new System.Windows.Forms.TreeView();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.lbl_licenseKey = new PelriDor.TzLabel();
			this.lbl_ComputerName = new PelriDor.TzLabel();
			this.tb_regInstallationCode = new PelriDor.TzTextBox();
			this.lbl_installationCode = new PelriDor.TzLabel();
			this.tb_EmergencyMode = new PelriDor.TzTextBox();
			this.lbl_regInstallationCode = new PelriDor.TzLabel();
			this.tb_LicenseValid = new PelriDor.TzTextBox();
			this.tb_licenseKey = new PelriDor.TzTextBox();
			this.tb_ComputerName = new PelriDor.TzTextBox();
			this.tb_installationCode = new PelriDor.TzTextBox();
			this.lbl_EmergencyMode = new PelriDor.TzLabel();
			this.lbl_LicenseValid = new PelriDor.TzLabel();
			this.toolStrip = new PelriDor.TzToolStrip();
			this.tsb_UpdateLicense = new PelriDor.TzToolStripButton();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.tsb_LicenseEmergency = new PelriDor.TzToolStripButton();
			this.tableLayoutPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// tv_Modes
			// 
			this.tv_Modes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_Modes.Location = new System.Drawing.Point(0, 25);
			this.tv_Modes.Name = "tv_Modes";
			this.tv_Modes.Size = new System.Drawing.Size(560, 221);
			this.tv_Modes.TabIndex = 26;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 5;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.lbl_licenseKey, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.lbl_ComputerName, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.tb_regInstallationCode, 3, 2);
			this.tableLayoutPanel.Controls.Add(this.lbl_installationCode, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.tb_EmergencyMode, 3, 1);
			this.tableLayoutPanel.Controls.Add(this.lbl_regInstallationCode, 2, 2);
			this.tableLayoutPanel.Controls.Add(this.tb_LicenseValid, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.tb_licenseKey, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.tb_ComputerName, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.tb_installationCode, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.lbl_EmergencyMode, 2, 1);
			this.tableLayoutPanel.Controls.Add(this.lbl_LicenseValid, 2, 0);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 246);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 3;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(560, 74);
			this.tableLayoutPanel.TabIndex = 27;
			// 
			// lbl_licenseKey
			// 
			this.lbl_licenseKey.AutoEllipsis = true;
			this.lbl_licenseKey.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_licenseKey.Location = new System.Drawing.Point(3, 0);
			this.lbl_licenseKey.Name = "lbl_licenseKey";
			this.lbl_licenseKey.Size = new System.Drawing.Size(174, 24);
			this.lbl_licenseKey.TabIndex = 14;
			this.lbl_licenseKey.Text = "License Key";
			this.lbl_licenseKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_licenseKey.TextID = 0;
			this.lbl_licenseKey.TooltipText = "";
			// 
			// lbl_ComputerName
			// 
			this.lbl_ComputerName.AutoEllipsis = true;
			this.lbl_ComputerName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_ComputerName.Location = new System.Drawing.Point(3, 24);
			this.lbl_ComputerName.Name = "lbl_ComputerName";
			this.lbl_ComputerName.Size = new System.Drawing.Size(174, 24);
			this.lbl_ComputerName.TabIndex = 22;
			this.lbl_ComputerName.Text = "Computer Name";
			this.lbl_ComputerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_ComputerName.TextID = 0;
			this.lbl_ComputerName.TooltipText = "";
			// 
			// tb_regInstallationCode
			// 
			this.tb_regInstallationCode.AllowPaste = true;
			this.tb_regInstallationCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_regInstallationCode.Location = new System.Drawing.Point(463, 51);
			this.tb_regInstallationCode.Name = "tb_regInstallationCode";
			this.tb_regInstallationCode.ReadOnly = true;
			this.tb_regInstallationCode.Size = new System.Drawing.Size(94, 20);
			this.tb_regInstallationCode.TabIndex = 25;
			this.tb_regInstallationCode.TabStop = false;
			// 
			// lbl_installationCode
			// 
			this.lbl_installationCode.AutoEllipsis = true;
			this.lbl_installationCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_installationCode.Location = new System.Drawing.Point(3, 48);
			this.lbl_installationCode.Name = "lbl_installationCode";
			this.lbl_installationCode.Size = new System.Drawing.Size(174, 26);
			this.lbl_installationCode.TabIndex = 15;
			this.lbl_installationCode.Text = "Installation Code";
			this.lbl_installationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_installationCode.TextID = 0;
			this.lbl_installationCode.TooltipText = "";
			// 
			// tb_EmergencyMode
			// 
			this.tb_EmergencyMode.AllowPaste = true;
			this.tb_EmergencyMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_EmergencyMode.Location = new System.Drawing.Point(463, 27);
			this.tb_EmergencyMode.Name = "tb_EmergencyMode";
			this.tb_EmergencyMode.ReadOnly = true;
			this.tb_EmergencyMode.Size = new System.Drawing.Size(94, 20);
			this.tb_EmergencyMode.TabIndex = 21;
			this.tb_EmergencyMode.TabStop = false;
			// 
			// lbl_regInstallationCode
			// 
			this.lbl_regInstallationCode.AutoEllipsis = true;
			this.lbl_regInstallationCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_regInstallationCode.Location = new System.Drawing.Point(283, 48);
			this.lbl_regInstallationCode.Name = "lbl_regInstallationCode";
			this.lbl_regInstallationCode.Size = new System.Drawing.Size(174, 26);
			this.lbl_regInstallationCode.TabIndex = 24;
			this.lbl_regInstallationCode.Text = "Reg Installation Code";
			this.lbl_regInstallationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_regInstallationCode.TextID = 0;
			this.lbl_regInstallationCode.TooltipText = "";
			// 
			// tb_LicenseValid
			// 
			this.tb_LicenseValid.AllowPaste = true;
			this.tb_LicenseValid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_LicenseValid.Location = new System.Drawing.Point(463, 3);
			this.tb_LicenseValid.Name = "tb_LicenseValid";
			this.tb_LicenseValid.ReadOnly = true;
			this.tb_LicenseValid.Size = new System.Drawing.Size(94, 20);
			this.tb_LicenseValid.TabIndex = 20;
			this.tb_LicenseValid.TabStop = false;
			// 
			// tb_licenseKey
			// 
			this.tb_licenseKey.AllowPaste = true;
			this.tb_licenseKey.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_licenseKey.Location = new System.Drawing.Point(183, 3);
			this.tb_licenseKey.Name = "tb_licenseKey";
			this.tb_licenseKey.ReadOnly = true;
			this.tb_licenseKey.Size = new System.Drawing.Size(94, 20);
			this.tb_licenseKey.TabIndex = 18;
			this.tb_licenseKey.TabStop = false;
			// 
			// tb_ComputerName
			// 
			this.tb_ComputerName.AllowPaste = true;
			this.tb_ComputerName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_ComputerName.Location = new System.Drawing.Point(183, 27);
			this.tb_ComputerName.Name = "tb_ComputerName";
			this.tb_ComputerName.ReadOnly = true;
			this.tb_ComputerName.Size = new System.Drawing.Size(94, 20);
			this.tb_ComputerName.TabIndex = 23;
			this.tb_ComputerName.TabStop = false;
			// 
			// tb_installationCode
			// 
			this.tb_installationCode.AllowPaste = true;
			this.tb_installationCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_installationCode.Location = new System.Drawing.Point(183, 51);
			this.tb_installationCode.Name = "tb_installationCode";
			this.tb_installationCode.ReadOnly = true;
			this.tb_installationCode.Size = new System.Drawing.Size(94, 20);
			this.tb_installationCode.TabIndex = 19;
			this.tb_installationCode.TabStop = false;
			// 
			// lbl_EmergencyMode
			// 
			this.lbl_EmergencyMode.AutoEllipsis = true;
			this.lbl_EmergencyMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_EmergencyMode.Location = new System.Drawing.Point(283, 24);
			this.lbl_EmergencyMode.Name = "lbl_EmergencyMode";
			this.lbl_EmergencyMode.Size = new System.Drawing.Size(174, 24);
			this.lbl_EmergencyMode.TabIndex = 17;
			this.lbl_EmergencyMode.Text = "Emergency Mode";
			this.lbl_EmergencyMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_EmergencyMode.TextID = 0;
			this.lbl_EmergencyMode.TooltipText = "";
			// 
			// lbl_LicenseValid
			// 
			this.lbl_LicenseValid.AutoEllipsis = true;
			this.lbl_LicenseValid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_LicenseValid.Location = new System.Drawing.Point(283, 0);
			this.lbl_LicenseValid.Name = "lbl_LicenseValid";
			this.lbl_LicenseValid.Size = new System.Drawing.Size(174, 24);
			this.lbl_LicenseValid.TabIndex = 16;
			this.lbl_LicenseValid.Text = "License Valid";
			this.lbl_LicenseValid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_LicenseValid.TextID = 0;
			this.lbl_LicenseValid.TooltipText = "";
			// 
			// toolStrip
			// 
			this.toolStrip.ConfigActive = true;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_UpdateLicense,
            this.toolStripSeparator,
            this.tsb_LicenseEmergency});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(560, 25);
			this.toolStrip.TabIndex = 28;
			this.toolStrip.Text = "tzToolStrip1";
			this.toolStrip.TextID = -1;
			// 
			// tsb_UpdateLicense
			// 
			this.tsb_UpdateLicense.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsb_UpdateLicense.Image = ((System.Drawing.Image)(resources.GetObject("tsb_UpdateLicense.Image")));
			this.tsb_UpdateLicense.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_UpdateLicense.Name = "tsb_UpdateLicense";
			this.tsb_UpdateLicense.Size = new System.Drawing.Size(88, 22);
			this.tsb_UpdateLicense.Text = "Update license";
			this.tsb_UpdateLicense.TextID = -1;
			this.tsb_UpdateLicense.UseSelfToolTip = false;
			this.tsb_UpdateLicense.Click += new System.EventHandler(this.tsb_UpdateLicense_Click);
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// tsb_LicenseEmergency
			// 
			this.tsb_LicenseEmergency.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsb_LicenseEmergency.Image = ((System.Drawing.Image)(resources.GetObject("tsb_LicenseEmergency.Image")));
			this.tsb_LicenseEmergency.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_LicenseEmergency.Name = "tsb_LicenseEmergency";
			this.tsb_LicenseEmergency.Size = new System.Drawing.Size(112, 22);
			this.tsb_LicenseEmergency.Text = "License emergency";
			this.tsb_LicenseEmergency.TextID = -1;
			this.tsb_LicenseEmergency.UseSelfToolTip = false;
			this.tsb_LicenseEmergency.Click += new System.EventHandler(this.tsb_LicenseEmergency_Click);
			// 
			// TzControlLicenseInfo
			// 
			this.Controls.Add(this.tv_Modes);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.tableLayoutPanel);
			this.MinimumSize = new System.Drawing.Size(560, 320);
			this.Name = "TzControlLicenseInfo";
			this.Size = new System.Drawing.Size(560, 320);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
