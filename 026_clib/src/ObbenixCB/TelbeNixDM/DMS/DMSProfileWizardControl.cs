/*
 * A WinForms wizard that lets the user pick or create a DMS profile, sign in through that
 * provider's profile control, and then configure one storage settings object of the kind passed to
 * Init. Init chooses the starting page from whether settings, a profile, or neither were supplied.
 * The CloseFromNext handlers of the choose and profile pages create the profile and the settings
 * as the user advances, and the file settings page hands CurrentSettings to the embedded storage
 * settings control. The CurrentProfile setter keeps the editor provider item in step, and
 * RefreshProfileControl and the file settings page both depend on it. Toolbar buttons exchange
 * settings with XML files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenvaVex;
using PelriDor;
using IxtaVik;

namespace TelbeNix.DMS
{
    public class DMSProfileWizardControl : UserControl
    {
        /// <summary>
        /// Replaced on every RefreshProfileControl call and null until the first one;
        /// pageProfile_ShowFromNext treats null as permission to go Next.
        /// </summary>
        DMSProfileSettingsControl loginControl { get; set; }

        /// <summary>
        /// Holds the settings most recently deserialized by btn_Load_Click.
        /// </summary>
        ISettings        _fileSettings;
        DMSManager       _manager;
        IQueryManager    _clientManager;
        /// <summary>
        /// Decides which kind of storage settings CreateSettings builds; with Profile, only the
        /// profile is edited and pageProfile becomes the finish page.
        /// </summary>
        DMSStorageType   _settingType;

        DMSEditorProviderItem   _dmsEditorProviderItem;
        DMSProfileSettings      _dMSProfileSettings;

        private IContainer components;
        private TzWizard wizard;
        private TzWizardPage pageChooseProfile;
        private TzPanel panelSPTop;
        private TzLabel lbl_Profiles;
        private ListView lv_profiles;
        private TzWizardPage pageProfile;
        private TzPanel panelLoginControl;
        private TzWizardPage pageFileSettings;
        private DMSFileSettingsControl storageSettingsControl;
        private TzContextMenuStrip menu_Profiles;
        private ToolStripMenuItem deleteProfileToolStripMenuItem;
        private TzToolStrip toolStrip;
        private TzToolStripButton btn_Load;
        private TzToolStripButton btn_Save;

        /// <summary>
        /// Setting a profile also resolves its editor provider item through the manager, so
        /// _manager must already be assigned; Init does this before its first assignment. Setting
        /// null clears the provider item too.
        /// </summary>
        public DMSProfileSettings CurrentProfile {
            get
            {
                return _dMSProfileSettings;
            }

            set
            {
                _dMSProfileSettings = value;
                _dmsEditorProviderItem = value == null ?
                    null : DMSEditorProviderItem.GetByItem(_manager.GetProvider(this.CurrentProfile), _clientManager);
            }
        }

        /// <summary>
        /// Either supplied to Init or produced by CreateSettings; it is the object edited on the
        /// file settings page, filled by Load and written by Save.
        /// </summary>
        public IDMSFileSettings CurrentSettings { get; private set; }

        public DMSProfileWizardControl()
        {
            this.InitializeComponent();
            // These assignments come after InitializeComponent, which sets the same TextID
            // properties to 0 or -1.
            this.lbl_Profiles.TextID = 311608;
            this.btn_Load.TextID = 312005;
            this.btn_Save.TextID = 312006;
            // The toolbar holding Load and Save is hidden here; the Visible changes made later to
            // the buttons themselves do not show it.
            toolStrip.Visible = false;
        }

        /// <summary>
        /// Must be called before the wizard is used. The assignment order matters: manager and
        /// client manager first, because the CurrentProfile setter and RefreshProfiles need them.
        /// </summary>
        public void Init(DMSManager manager, IQueryManager clientManager, DMSProfileSettings currentProfile,
            IDMSFileSettings settings, DMSStorageType settingsType)
        {
            this._manager = manager;
            this._clientManager = clientManager;
            this._settingType = settingsType;

            this.CurrentProfile = currentProfile;
            this.CurrentSettings = settings;

            // When settings are supplied, the profile is looked up from them and replaces the
            // currentProfile argument.
            if (this.CurrentSettings != null)
            {
                this.CurrentProfile = manager.GetProfile(this.CurrentSettings);
            }

            // Next stays disabled until exactly one list item is selected (see
            // lv_profiles_SelectedIndexChanged).
            this.wizard.NextEnabled = false;

            RefreshProfiles();

            // Three starting paths: existing settings go straight to the file settings page with
            // auto-login; a profile alone in Profile mode opens the profile page as the finish
            // page without auto-login; a profile with a storage type gets new settings and jumps
            // to the file page. With neither, the wizard stays on the choose page.
            if (this.CurrentSettings != null)
            {
                this.wizard.NextTo(pageFileSettings);
                this.wizard.BackEnabled = false;
                RefreshProfileControl(true);
                // Moving on is allowed only if the automatic login has already succeeded.
                this.wizard.NextEnabled = this.loginControl.Logined;
            }
            else if (this.CurrentProfile != null)
            {
                if (settingsType == DMSStorageType.Profile)
                {
                    RefreshProfileControl(false);
                    this.wizard.NextTo(pageProfile);
                    this.wizard.BackEnabled = false;
                    this.wizard.SetFinishPage(pageProfile, true);
                }
                else
                {
                    CreateSettings();
                    this.wizard.NextTo(pageFileSettings);
                    this.wizard.BackEnabled = false;
                    RefreshProfileControl(true);
                    this.wizard.NextEnabled = this.loginControl.Logined;
                }
            }
            else
            {
                this.btn_Load.Visible = true;
                this.btn_Save.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: one image per DMSType that has a provider item, then
        /// existing profiles in group lgExisting, then one "create" entry per licensed provider in
        /// lgNew. Each item's Tag is either a DMSProfileSettings or a DMSProviderItem, and the
        /// other handlers rely on that type to tell existing profiles from new ones.
        /// </summary>
        void RefreshProfiles()
        {
            this.lv_profiles.Clear();
            this.lv_profiles.View = View.Details;

            ImageList imageList = ImageListExtentions.Create();
            Dictionary<DMSType, int> dmsToIndex = new Dictionary<DMSType, int>();
            List<DMSProviderItem> dmsList = new List<DMSProviderItem>();

            foreach (DMSType dMSType in Enum.GetValues(typeof(DMSType)))
            {
                DMSProviderItem dmsProviderItem = DMSProviderItem.GetByType(dMSType);

                if (dmsProviderItem != null)
                {
                    DMSEditorProviderItem dmsEditorProviderItem = DMSEditorProviderItem.GetByType(this._clientManager, dMSType);
                    imageList.Images.Add(dmsEditorProviderItem.GetImage());
                    // The ImageIndex lookups further down index this map by provider type, so they
                    // expect each listed type to have received an entry here.
                    dmsToIndex.Add(dMSType, imageList.Images.Count - 1);
                    dmsList.Add(dmsProviderItem);
                }
            }

            lv_profiles.LargeImageList = imageList;
            lv_profiles.SmallImageList = imageList;
            lv_profiles.Columns.Add(new ColumnHeader { Name = "name" });
            lv_profiles.Columns.Add(new ColumnHeader { Name = "info" });
            lv_profiles.HeaderStyle = ColumnHeaderStyle.None;
            lv_profiles.HideSelection = false;
            lv_profiles.FullRowSelect = true;

            // Existing profiles are hidden only when the wizard was opened in Profile mode with
            // neither a profile nor settings, so in that case only creation entries appear.
            if (this.CurrentProfile != null || this.CurrentSettings != null || this._settingType != DMSStorageType.Profile)
            {
                foreach (DMSProfileSettings dsettings in this._manager.GetProfiles())
                {
                    if (IsLicensed(dsettings.DMSSProviderType))
                    {
                        // With no current profile the ID is compared with Guid.Empty, so no
                        // existing item starts selected.
                        bool selected = dsettings.ID == (this.CurrentProfile == null ? Guid.Empty : this.CurrentProfile.ID);
                        ListViewItem item = new ListViewItem()
                        {
                            Text = dsettings.GeneralSettings.Name,
                            Group = this.lv_profiles.Groups["lgExisting"],
                            Tag = dsettings,
                            ImageIndex = dmsToIndex[dsettings.DMSSProviderType],
                            Selected = selected
                        };

                        item.SubItems.Add(dsettings.GeneralSettings.InfoString);

                        this.lv_profiles.Items.Add(item);
                    }
                }
            }

            foreach (DMSProviderItem dMSProviderItem in dmsList)
            {
                if (IsLicensed(dMSProviderItem.Type))
                {
                    lv_profiles.Items.Add(new ListViewItem()
                    {
                        Text = dMSProviderItem.Name,
                        Group = this.lv_profiles.Groups["lgNew"],
                        Tag = dMSProviderItem,
                        ImageIndex = dmsToIndex[dMSProviderItem.Type]
                    });
                }
            }

            this.lv_profiles.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            lv_profiles.Select();
        }

        /// <summary>
        /// In designer mode everything counts as licensed. Otherwise the general profiles license
        /// allows every type, and SharePoint is also allowed by any one of three provider licenses;
        /// for example, holding only DMSSTaxProvider shows SharePoint entries and hides the rest.
        /// </summary>
        private bool IsLicensed(DMSType type)
        {
            if (ControlHelper.IsRealDesignerMode(this))
            {
                return true;
            }

            return
                TzLicenseManager.IsLicensed(TzLicenseItemType.DMSSProfiles)
                || 
                (
                    type == DMSType.SharePoint
                    && (
                        TzLicenseManager.IsLicensed(TzLicenseItemType.DMSSprovider)
                        || TzLicenseManager.IsLicensed(TzLicenseItemType.DMSSLegalProvider)
                        || TzLicenseManager.IsLicensed(TzLicenseItemType.DMSSTaxProvider)
                    )
                );
        }

        /// <summary>
        /// Needs CurrentProfile to be non-null. It creates a settings object of the _settingType
        /// kind on the profile, makes it CurrentSettings and names it
        /// "&lt;label&gt;_&lt;count&gt;". For Payables with 2 inactive settings and an active one,
        /// count is 2 + 1 = 3. Profile mode matches no case, so CurrentSettings is left unchanged.
        /// </summary>
        void CreateSettings()
        {
            int count;
            switch (this._settingType)
            {
                case DMSStorageType.Payables:
                    // Assigning to the profile's slot means a repeated call replaces the settings
                    // created earlier rather than adding another.
                    this.CurrentProfile.PayablesSettings = this.CurrentProfile.CreatePayablesSettings();
                    this.CurrentSettings = this.CurrentProfile.PayablesSettings;

                    count = this._manager.GetInactivePayablesSettings().Count() +
                        (this._manager.PayablesSettings == null ? 0 : 1);

                    this.CurrentSettings.Name = string.Format("{0}_{1}",
                                                  TzLocalization.CreateText(312009, "Payables Storage"), count);
                    break;

                case DMSStorageType.Receivables:
                    this.CurrentProfile.ReceivablesSettings = this.CurrentProfile.CreateReceivablesSettings();
                    this.CurrentSettings = this.CurrentProfile.ReceivablesSettings;

                    count = this._manager.GetInactiveReceivablesSettings().Count() +
                        (this._manager.ReceivablesSettings == null ? 0 : 1);

                    this.CurrentSettings.Name = string.Format("{0}_{1}",
                                      TzLocalization.CreateText(312010, "Receivables Storage"), count);
                    break;

                case DMSStorageType.Transactions:
                    this.CurrentProfile.TransactionSettings = this.CurrentProfile.CreateTransactionSettings();
                    this.CurrentSettings = this.CurrentProfile.TransactionSettings;

                    count = this._manager.GetInactiveTransactionSettings().Count() +
                        (this._manager.TransactionSettings == null ? 0 : 1);

                    this.CurrentSettings.Name = string.Format("{0}_{1}",
                                      TzLocalization.CreateText(312011, "Transaction Storage"), count);
                    break;
                case DMSStorageType.Client:
                    this.CurrentProfile.ClientSettings = this.CurrentProfile.CreateClientSettings();
                    this.CurrentSettings = this.CurrentProfile.ClientSettings;

                    count = this._manager.GetInactiveClientSettings().Count() +
                        (this._manager.ClientSettings == null ? 0 : 1);

                    this.CurrentSettings.Name = string.Format("{0}_{1}",
                        TzLocalization.Localize("Client Storage"), count);
                    break;
                // Report settings live in a list, so the previous CurrentSettings is removed
                // first; going back and forward again then leaves only the newest report settings
                // attached. The count here always adds 1: 2 inactive and 1 active gives suffix 4.
                case DMSStorageType.Report:
                    if (this.CurrentProfile.ReportSettings.Contains(this.CurrentSettings as IDMSReportFileSettings))
                    {
                        this.CurrentProfile.ReportSettings.Remove(this.CurrentSettings as IDMSReportFileSettings);
                    }

                    this.CurrentSettings = this.CurrentProfile.CreateReportSettings();

                    count = this._manager.GetInactiveReportSettings().Count() +
                               this._manager.GetReportSettings().Count() + 1;

                    this.CurrentSettings.Name = string.Format("{0}_{1}",
                        TzLocalization.CreateText(312012,
                        "Report Storage"), count);

                    this.CurrentProfile.ReportSettings.Add(this.CurrentSettings as IDMSReportFileSettings);

                    break;
            }
        }

        /// <summary>
        /// Needs _dmsEditorProviderItem, which is set through CurrentProfile. It builds a fresh
        /// login control for the current profile and passes autoLogin through.
        /// </summary>
        void RefreshProfileControl(bool autoLogin)
        {
            this.loginControl = this._dmsEditorProviderItem.GetProfileControl(this.CurrentProfile, autoLogin);

            // Relogin results change the Next button only while the profile page is showing, so a
            // login on another page does not enable Next there.
            this.loginControl.OnRelogin += (s, e) =>
            {
                if (this.wizard.Page == this.pageProfile)
                {
                    this.wizard.NextEnabled = this.loginControl.Logined;
                }
            };

            // Clearing first keeps only the newest login control in the panel.
            this.panelLoginControl.Controls.Clear();
            this.loginControl.Dock = DockStyle.Fill;
            this.panelLoginControl.Controls.Add(this.loginControl);
        }

        private void pageProfile_ShowFromNext(object sender, EventArgs e)
        {
            this.wizard.NextEnabled = this.loginControl == null ||
                this.loginControl.Logined;
        }

        /// <summary>
        /// Next stays off until the storage control raises Configured with true. The handler is
        /// added each time the page is entered by Next, and CloseFromBack removes it, so coming
        /// back through the choose page does not stack subscriptions.
        /// </summary>
        private void pageFileSettings_ShowFromNext(object sender, EventArgs e)
        {
            this.wizard.NextEnabled = false;

            this.storageSettingsControl.Configured += StorageSettingsControl_Configured;
            this.storageSettingsControl.Init(this.CurrentSettings, this._dmsEditorProviderItem, false);
        }

        private void pageFileSettings_CloseFromBack(object sender, PageEventArgs e)
        {
            this.storageSettingsControl.Configured -= StorageSettingsControl_Configured;
        }

        private void PageFileSettings_CloseFromNext(object sender, PageEventArgs e)
        {
            this.storageSettingsControl.Configured -= StorageSettingsControl_Configured;
        }

        /// <summary>
        /// False while CurrentProfile was created by this wizard from a creation entry; if the user
        /// then returns and picks any item, that profile is deleted before the new choice is
        /// applied.
        /// </summary>
        bool _isProfileCommited = true;

        /// <summary>
        /// Picking an existing profile sets it current with auto-login and, for storage modes,
        /// jumps past the profile page to the file settings page via e.Page. Picking a creation
        /// entry adds a new profile and lets the wizard continue to the profile page for login.
        /// </summary>
        private void pageChooseProfile_CloseFromNext(object sender, PageEventArgs e)
        {
            bool goFromNext = true;

            if (this.lv_profiles.SelectedItems.Count > 0)
            {
                DMSProfileSettings dMSProfileSettings = lv_profiles.SelectedItems[0].Tag as DMSProfileSettings;
                if (!this._isProfileCommited && this.CurrentProfile != null)
                {
                    this._manager.DeleteProfile(this.CurrentProfile);
                }

                this._isProfileCommited = true;
                this.CurrentProfile = dMSProfileSettings;

                // A null result means the Tag was a DMSProviderItem, i.e. a creation entry.
                if (this.CurrentProfile == null)
                {
                    this._isProfileCommited = false;
                    goFromNext = false;
                    DMSProviderItem dmsProviderItem = lv_profiles.SelectedItems[0].Tag as DMSProviderItem;

                    if (!this._manager.IsActive(dmsProviderItem.Type))
                    {
                        this._manager.Activate(dmsProviderItem.Type, null);
                    }
                    // The provider is fetched again from the manager after activation, and the new
                    // profile is added through that instance.
                    dmsProviderItem = this._manager.GetProvider(dmsProviderItem.Type);
                    this.CurrentProfile = dmsProviderItem.AddProfile();
                }

                RefreshProfileControl(true);
            }

            // goFromNext is false for new profiles, so they always pass through the login page
            // before any settings are created.
            if (goFromNext && this._settingType != DMSStorageType.Profile && this.CurrentProfile != null)
            {
                CreateSettings();
                e.Page = this.pageFileSettings;
            }

            // In Profile mode with no settings, the profile page becomes the last page.
            if (this.CurrentSettings == null && this._settingType == DMSStorageType.Profile)
            {
                wizard.SetFinishPage(pageProfile, true);
            }
        }

        /// <summary>
        /// Forces a fresh login; on failure e.Page keeps the user on the profile page. On success,
        /// settings for the storage mode are created (nothing happens in Profile mode).
        /// </summary>
        private void pageProfile_CloseFromNext(object sender, PageEventArgs e)
        {
            this.loginControl.Relogin();
            if (!this.loginControl.Logined)
            {
                e.Page = this.pageProfile;
                return;
            }

            this.btn_Save.Visible = true;
            CreateSettings();
        }

        private void deleteProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only existing profiles can be deleted; creation entries are ignored. After
            // confirmation the list is rebuilt.
            if (lv_profiles.SelectedItems.Count > 0 && lv_profiles.SelectedItems[0].Tag is DMSProfileSettings)
            {
                if (MessageBox.Show(this.FindForm(),
                    TzLocalization.CreateText(311607, "Do you really want to delete profile and all linked storages?"),
                    TzLocalization.CreateText(311606, "Delete Profile"),
                    MessageBoxButtons.YesNo)
                    == DialogResult.Yes)
                {
                    this._manager.DeleteProfile(lv_profiles.SelectedItems[0].Tag as DMSProfileSettings);
                    this.RefreshProfiles();
                }
            }
        }

        /// <summary>
        /// The context menu, and so Delete, is attached only while an existing profile is selected.
        /// </summary>
        private void lv_profiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.wizard.NextEnabled = lv_profiles.SelectedIndices.Count == 1;

            if (lv_profiles.SelectedIndices.Count > 0 &&
                (lv_profiles.SelectedItems[0].Tag is DMSProfileSettings))
            {
                lv_profiles.ContextMenuStrip = menu_Profiles;
            }
            else
            {
                lv_profiles.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// A double-click on a single selection behaves like pressing Next.
        /// </summary>
        private void lv_profiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lv_profiles.SelectedIndices.Count != 1)
            {
                return;
            }
            wizard.Next();
        }

        private void StorageSettingsControl_Configured(bool obj)
        {
            this.wizard.NextEnabled = obj;
        }

        /// <summary>
        /// On the choose page, a loaded file selects the creation entry whose provider type matches
        /// the file and advances without copying anything. Elsewhere, the file's settings interface
        /// must match _settingType before its values are copied into CurrentSettings.
        /// </summary>
        private void btn_Load_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "xml";
                dialog.Filter = "xml (*.xml)|*.xml";
                dialog.CheckFileExists = true;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Load

                this._fileSettings = Settings.Deserialize<ISettings>(File.ReadAllText(dialog.FileName));
                bool settingsSuccess = false;

                if (this._fileSettings != null)
                {
                    if (this.wizard.Page == this.pageChooseProfile)
                        foreach (ListViewItem item in this.lv_profiles.Items)
                        {
                            DMSProviderItem provider = item.Tag as DMSProviderItem;

                            // The deserialized type is expected to be generic; its first type
                            // argument is mapped to a DMSType through
                            // FileProxySettingsTypeAttribute.
                            if (provider != null && (FileProxySettingsTypeAttribute.GetType(this._fileSettings.GetType().GenericTypeArguments[0]) == provider.Type))
                            {
                                foreach (var i in this.lv_profiles.SelectedItems)
                                {
                                    ((ListViewItem)i).Selected = false;
                                }

                                item.Selected = true;

                                wizard.Next();

                                return;
                            }
                        }

                    // The checks form an else-if chain, so for a type implementing several of
                    // these interfaces the first match decides; for example,
                    // IDMSInvoiceFileSettings is accepted for either Payables or Receivables.
                    if (this._fileSettings is IDMSTransactionFileSettings)
                    {
                        settingsSuccess = this._settingType == DMSStorageType.Transactions;
                    }
                    else
                    if (this._fileSettings is IDMSReportFileSettings)
                    {
                        settingsSuccess = this._settingType == DMSStorageType.Report;
                    }
                    else
                    if (this._fileSettings is IDMSInvoiceFileSettings)
                    {
                        settingsSuccess = this._settingType == DMSStorageType.Payables ||
                            this._settingType == DMSStorageType.Receivables;
                    }
                    else
                    if (this._fileSettings is IDMSClientFileSettings)
                    {
                        settingsSuccess = this._settingType == DMSStorageType.Client;
                    }
                }
                // Reached when nothing was deserialized or the interface does not fit the mode;
                // the message names the loaded type when there is one.
                if (!settingsSuccess)
                {
                    MessageBox.Show(this, "Incorrect settings" + (this._fileSettings == null ? "" : (" : " + this._fileSettings.GetType().FullName)),
                        "Load settings", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;

                }

                // ID and ProfileID are saved and restored around the copy, so loaded values cannot
                // rebind the settings to another identity or profile. With no CurrentSettings,
                // nothing is copied.
                if (this.CurrentSettings != null)
                {
                    var id = this.CurrentSettings.ID;
                    var profileId = this.CurrentSettings.ProfileID;
                    this._fileSettings.CopyPropertiesTo(this.CurrentSettings, false);
                    this.CurrentSettings.ID = id;
                    this.CurrentSettings.ProfileID = profileId;
                }
            }
        }

        /// <summary>
        /// Writes CurrentSettings as ISettings XML, overwriting any existing file at the chosen
        /// path.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            if (this.CurrentSettings == null)
            {
                MessageBox.Show("Settings is null");
                return;
            }

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = "xml";
                dialog.Filter = "xml (*.xml)|*.xml";
                dialog.CheckFileExists = false;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Save

                string xml = Settings.Serialize<ISettings>(this.CurrentSettings as ISettings);
                File.WriteAllText(dialog.FileName, xml);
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
        /// Designer layout: pages are ordered choose, profile, file settings, and only the file
        /// settings page is a finish page. The group names lgExisting and lgNew are the keys
        /// RefreshProfiles uses. The page event wiring here determines which of the handlers above
        /// actually run.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewGroup groupExisting = new ListViewGroup("Existing Profiles", HorizontalAlignment.Left);
            ListViewGroup groupNew = new ListViewGroup("Create Profile", HorizontalAlignment.Left);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DMSProfileWizardControl));
            this.wizard = new TzWizard();
            this.pageChooseProfile = new TzWizardPage();
            this.lv_profiles = new ListView();
            this.panelSPTop = new TzPanel();
            this.lbl_Profiles = new TzLabel();
            this.pageProfile = new TzWizardPage();
            this.panelLoginControl = new TzPanel();
            this.pageFileSettings = new TzWizardPage();
            this.storageSettingsControl = new DMSFileSettingsControl();
            this.menu_Profiles = new TzContextMenuStrip();
            this.deleteProfileToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip = new TzToolStrip();
            this.btn_Load = new TzToolStripButton();
            this.btn_Save = new TzToolStripButton();
            this.wizard.SuspendLayout();
            this.pageChooseProfile.SuspendLayout();
            this.panelSPTop.SuspendLayout();
            this.pageProfile.SuspendLayout();
            this.pageFileSettings.SuspendLayout();
            this.menu_Profiles.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageChooseProfile);
            this.wizard.Controls.Add(this.pageFileSettings);
            this.wizard.Controls.Add(this.pageProfile);
            this.wizard.Dock = DockStyle.Fill;
            this.wizard.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.wizard.Location = new Point(0, 25);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new TzWizardPage[] { this.pageChooseProfile, this.pageProfile, this.pageFileSettings });
            this.wizard.Size = new Size(774, 500);
            this.wizard.TabIndex = 0;
            // 
            // pageChooseProfile
            // 
            this.pageChooseProfile.Controls.Add(this.lv_profiles);
            this.pageChooseProfile.Controls.Add(this.panelSPTop);
            this.pageChooseProfile.Dock = DockStyle.Fill;
            this.pageChooseProfile.IsFinishPage = false;
            this.pageChooseProfile.Location = new Point(0, 0);
            this.pageChooseProfile.Name = "pageChooseProfile";
            this.pageChooseProfile.Size = new Size(774, 452);
            this.pageChooseProfile.TabIndex = 1;
            this.pageChooseProfile.CloseFromNext += new PageEventHandler(this.pageChooseProfile_CloseFromNext);
            // 
            // lv_profiles
            // 
            this.lv_profiles.Dock = DockStyle.Fill;
            groupExisting.Header = "Existing Profiles";
            groupExisting.Name = "lgExisting";
            groupNew.Header = "Create Profile";
            groupNew.Name = "lgNew";
            this.lv_profiles.Groups.AddRange(new ListViewGroup[] { groupExisting, groupNew });
            this.lv_profiles.HideSelection = false;
            this.lv_profiles.Location = new Point(0, 53);
            this.lv_profiles.Name = "lv_profiles";
            this.lv_profiles.Size = new Size(774, 399);
            this.lv_profiles.TabIndex = 3;
            this.lv_profiles.UseCompatibleStateImageBehavior = false;
            this.lv_profiles.SelectedIndexChanged += new EventHandler(this.lv_profiles_SelectedIndexChanged);
            this.lv_profiles.MouseDoubleClick += new MouseEventHandler(this.lv_profiles_MouseDoubleClick);
            // 
            // panelSPTop
            // 
            this.panelSPTop.Controls.Add(this.lbl_Profiles);
            this.panelSPTop.Dock = DockStyle.Top;
            this.panelSPTop.Location = new Point(0, 0);
            this.panelSPTop.Name = "panelSPTop";
            this.panelSPTop.Size = new Size(774, 53);
            this.panelSPTop.TabIndex = 1;
            // 
            // lbl_Profiles
            // 
            this.lbl_Profiles.AutoEllipsis = true;
            this.lbl_Profiles.AutoSize = true;
            this.lbl_Profiles.Location = new Point(16, 11);
            this.lbl_Profiles.Name = "lbl_Profiles";
            this.lbl_Profiles.Size = new Size(46, 13);
            this.lbl_Profiles.TabIndex = 0;
            this.lbl_Profiles.Text = "Profiles:";
            this.lbl_Profiles.TextID = 0;
            this.lbl_Profiles.TooltipText = "";
            // 
            // pageProfile
            // 
            this.pageProfile.Controls.Add(this.panelLoginControl);
            this.pageProfile.Dock = DockStyle.Fill;
            this.pageProfile.IsFinishPage = false;
            this.pageProfile.Location = new Point(0, 0);
            this.pageProfile.Name = "pageProfile";
            this.pageProfile.Size = new Size(774, 477);
            this.pageProfile.TabIndex = 2;
            this.pageProfile.CloseFromNext += new PageEventHandler(this.pageProfile_CloseFromNext);
            this.pageProfile.ShowFromNext += new EventHandler(this.pageProfile_ShowFromNext);
            // 
            // panelLoginControl
            // 
            this.panelLoginControl.Dock = DockStyle.Fill;
            this.panelLoginControl.Location = new Point(0, 0);
            this.panelLoginControl.Name = "panelLoginControl";
            this.panelLoginControl.Size = new Size(774, 477);
            this.panelLoginControl.TabIndex = 0;
            // 
            // pageFileSettings
            // 
            this.pageFileSettings.Controls.Add(this.storageSettingsControl);
            this.pageFileSettings.Dock = DockStyle.Fill;
            this.pageFileSettings.IsFinishPage = true;
            this.pageFileSettings.Location = new Point(0, 0);
            this.pageFileSettings.Name = "pageFileSettings";
            this.pageFileSettings.Size = new Size(774, 452);
            this.pageFileSettings.TabIndex = 3;
            this.pageFileSettings.ShowFromNext += new EventHandler(this.pageFileSettings_ShowFromNext);
            this.pageFileSettings.CloseFromBack += new PageEventHandler(this.pageFileSettings_CloseFromBack);
            // 
            // storageSettingsControl
            // 
            this.storageSettingsControl.Dock = DockStyle.Fill;
            this.storageSettingsControl.Location = new Point(0, 0);
            this.storageSettingsControl.Name = "storageSettingsControl";
            this.storageSettingsControl.Size = new Size(774, 452);
            this.storageSettingsControl.TabIndex = 0;
            // 
            // menu_Profiles
            // 
            this.menu_Profiles.Items.AddRange(new ToolStripItem[] { this.deleteProfileToolStripMenuItem });
            this.menu_Profiles.Name = "menu_Profiles";
            this.menu_Profiles.Size = new Size(145, 26);
            // 
            // deleteProfileToolStripMenuItem
            // 
            this.deleteProfileToolStripMenuItem.Name = "deleteProfileToolStripMenuItem";
            this.deleteProfileToolStripMenuItem.Size = new Size(144, 22);
            this.deleteProfileToolStripMenuItem.Text = "Delete Profile";
            this.deleteProfileToolStripMenuItem.Click += new EventHandler(this.deleteProfileToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btn_Load, this.btn_Save });
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(774, 25);
            this.toolStrip.TabIndex = 12;
            this.toolStrip.Text = "tzToolStrip1";
            this.toolStrip.TextID = -1;
            // 
            // btn_Load
            // 
            this.btn_Load.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btn_Load.Image = (Image)resources.GetObject("btn_Load.Image");
            this.btn_Load.ImageTransparentColor = Color.Magenta;
            this.btn_Load.Name = "btn_Load";
            this.btn_Load.Size = new Size(89, 22);
            this.btn_Load.Text = "Load From File";
            this.btn_Load.TextID = -1;
            this.btn_Load.UseSelfToolTip = false;
            this.btn_Load.Click += new EventHandler(this.btn_Load_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btn_Save.Image = (Image)resources.GetObject("btn_Save.Image");
            this.btn_Save.ImageTransparentColor = Color.Magenta;
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new Size(72, 22);
            this.btn_Save.Text = "Save To File";
            this.btn_Save.TextID = -1;
            this.btn_Save.UseSelfToolTip = false;
            this.btn_Save.Click += new EventHandler(this.btn_Save_Click);
            // 
            // DMSProfileWizardControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.Controls.Add(this.toolStrip);
            this.Name = "DMSProfileWizardControl";
            this.Size = new Size(774, 525);
            this.wizard.ResumeLayout(false);
            this.pageChooseProfile.ResumeLayout(false);
            this.panelSPTop.ResumeLayout(false);
            this.panelSPTop.PerformLayout();
            this.pageProfile.ResumeLayout(false);
            this.pageFileSettings.ResumeLayout(false);
            this.menu_Profiles.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
