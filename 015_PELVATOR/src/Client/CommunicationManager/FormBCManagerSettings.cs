/*
 * Edits a named bank connection: its name, description and communication type, each type a
 * settings control in the combo box whose tree nodes and panels get merged into this form's tree
 * view. The constructor picks the control whose settings type matches the given settings.
 * Switching type rebuilds the tree and resizes the form. OK saves through the selected control's
 * settings, and the EBICS control also gets SaveSettings as a callback.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

using TelbeNix;
using PelriDor;
using IxtaVik;
using SelviRel;

namespace PelvaTor
{
	public partial class FormBCManagerSettings : TzForm
	{
		/// <summary>
		/// Falls back to the general help topic while no settings control is selected.
		/// </summary>
		public override TzHelpTopic HelpTopic
		{
			get
			{
				if(SettingsControl != null)
					return SettingsControl.HelpTopic;
				return TzHelpTopic.BC_GENERAL_MANAGER_SETTINGS;
			}
		}

		public FormBCManagerSettings(BankConnectionSettings namedSettings, TzClientManager manager)
			: base(false, true)
		{
			_namedSettings = namedSettings;
			_manager = manager;
			isConfigActive = false;

			InitForm();
			InitializeComponent();

			this.tb_Text.Text = namedSettings.Name;
			this.tb_Descirption.Text = namedSettings.Description;

			this.cmb_communicationType.DisplayMember = "DisplayName";
			this.cmb_communicationType.Items.Add(new SFTPManagerSettingsControl());
			// SaveSettings is passed as a delegate so this control can save the connection through
			// the form.
			this.cmb_communicationType.Items.Add(new EBICSManagerSettingsControl(_manager, SaveSettings));
			this.cmb_communicationType.SelectedIndex = 0;

			ApplySettings(namedSettings);
		}

		protected override void Localization()
		{
			base.Localization();

			this.TextID = 316323;
			this.lbl_Name.TextID = 316324;
			this.lbl_Description.TextID = 316325;
			this.lbl_communicationType.TextID = 316326;
			this.btn_OK.TextID = TzButtonTypes.OK;
			this.btn_Cancel.TextID = TzButtonTypes.CANCEL;
			TzLocalization.Localize(lineGeneral);

			treeViewPanel.LocalizeNode("rootGeneral", TzLocalization.Localize("ID_BC_GENERAL"));
		}

		protected override void OnShown( EventArgs e )
		{
			base.OnShown(e);

			treeViewPanel.SelectFirst();
			this.tb_Text.Focus();
		}

		/// <summary>
		/// Throws if settings is null or no control handles its PrivateSettings type.
		/// </summary>
		private void ApplySettings(BankConnectionSettings settings)
		{
			if(settings == null)
				throw new Exception(TzLocalization.CreateText((int)TzBCMStrings.ERROR_SETTINGS_CANT_BE_NULL, "Settings cannot be null"));

			bool found = false;
			foreach(IBCSettingsControl cc in this.cmb_communicationType.Items)
			{
				Type typeSettingsCC;

				// A control without settings yet is asked for fresh ones only to learn their
				// PrivateSettings type.
				if(cc.Settings != null)
					typeSettingsCC = cc.Settings.PrivateSettings.GetType();
				else
					typeSettingsCC = cc.CreateSettings().PrivateSettings.GetType();

				// Matching uses the exact runtime type, so a subclass of a control's settings type
				// does not match.
				found = typeSettingsCC == settings.PrivateSettings.GetType();
				if(found)
				{
					this.cmb_communicationType.SelectedItem = cc;							
					break;
				}
			}
			if(!found)
				throw new Exception(TzLocalization.CreateText((int)TzBCMStrings.ERROR_UNKNOWN_SETTINGS, "Unknown settings"));

			// Set after the selection, because the selection-change handler replaces the control's
			// settings with CreateSettings().
			SettingsControl.Settings = settings;
		}

		private async Task<bool> SaveSettings()
		{
			// Takes the selected control's settings object, so name and description are written
			// onto it, not onto the settings first passed in.
			this._namedSettings = SettingsControl.Settings;
			this._namedSettings.Name = tb_Text.Text.Trim();
			this._namedSettings.Description = tb_Descirption.Text.Trim();

			return await BankCommunicator.SaveBankConnectionSettingsAsync(_namedSettings, this, _manager);
		}

		private IBCSettingsControl SettingsControl
		{
			get { return this.cmb_communicationType != null ? this.cmb_communicationType.SelectedItem as IBCSettingsControl : null; }
		}

		async void btn_OK_Click( object sender, EventArgs e )
		{
			// Cleared first so the dialog stays open when the save returns false.
			this.DialogResult = DialogResult.None;
			if(await SaveSettings())
				this.DialogResult = DialogResult.OK;
		}

		void btn_Cancel_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void cmb_communicationType_SelectedIndexChanged( object sender, EventArgs e )
		{
			treeViewPanel.SuspendLayout();
			treeViewPanel.Nodes.Clear();
			treeViewPanel.Nodes.Add(new TreeNode() { Name = this.rootGeneral.Name, Text = "General" });

			this.treeViewPanel.Panels.Clear();
			this.treeViewPanel.Panels.Add(this.rootGeneral);

			// Each type switch discards earlier edits and starts from fresh settings.
			SettingsControl.Settings = SettingsControl.CreateSettings();

			TreeViewPanel tvp = SettingsControl.Control;
			if(tvp != null)
			{
				// Only node names and texts are copied; the panels themselves are moved over
				// below.
				BuildNodes(tvp.Nodes, this.treeViewPanel.Nodes);

				foreach(ScrollableControl sc in tvp.Panels)
				{
					this.treeViewPanel.Panels.Add(sc);
				}

				// Width is the control's minimum plus the tree's splitter distance, and height is
				// its minimum plus the button panel. For example, 500 + 200 gives 700 wide.
				this.MinimumSize = new System.Drawing.Size(SettingsControl.Control.MinimumSize.Width + this.treeViewPanel.SplitterDistance, this.pn_Buttons.Height + SettingsControl.Control.MinimumSize.Height);
			}
			else
			{
				this.MinimumSize = new System.Drawing.Size(800, 600);
			}
			treeViewPanel.ResumeLayout(true);

			// The form shrinks or grows to exactly the new minimum on every type change.
			this.Size = this.MinimumSize;
		}

		//====Private Functions==================================================================

		private void BuildNodes(TreeNodeCollection srcNodes, TreeNodeCollection dstNodes)
		{
			foreach(TreeNode tn in srcNodes)
			{
				TreeNode child = new TreeNode();
				child.Name = tn.Name;
				child.Text = tn.Text;
				dstNodes.Add(child);

				if(tn.Nodes.Count > 0)
					BuildNodes(tn.Nodes, child.Nodes);
			}
		}

		private TzClientManager _manager;
		private BankConnectionSettings _namedSettings;
	}
}
