/*
 * Builds the EBICS bank-connection settings page that is exposed through IBCSettingsControl. The
 * Control property hands out the inner tree-view panel rather than this UserControl. The
 * constructor requires a client manager and an asynchronous save callback, runs the designer
 * setup, and fills the EBICS version and signature-version lists with defaults. It then applies
 * localized texts to labels, buttons, separator lines and tree nodes. _settings starts as a
 * default connection-settings object, and it is handed together with the save callback to the
 * key-update dialog in the key-handling part of this class. The five message-type panels (Pain001,
 * Pain002, Pain008, Camt53, Camt54) share the same resource keys for their labels.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using TelbeNix;
using PelvaTor.Features.BC.EBICS;
using PelriDor;
using IxtaVik;
using SelviRel;
using LanviRa.EBICS;

namespace PelvaTor
{
    public partial class EBICSManagerSettingsControl : UserControl, IBCSettingsControl
    {
        /// <summary>
        /// This default instance means _settings is non-null from construction, with an
        /// EBICSServerSettings as PrivateSettings and a fresh PublicSettings. btn_UpdateKeys_Click
        /// passes this same instance to FormUpdateKeys.ShowDialog.
        /// </summary>
        private BankConnectionSettings _settings = new BankConnectionSettings(-1, null, null, null, null)
        {
            PrivateSettings = new EBICSServerSettings(),
            PublicSettings = new PublicSettings()
        };

        private string _masterPassword;
        /// <summary>
        /// This is required by the constructor and set only there, where its ClientName is copied
        /// into _userName.
        /// </summary>
        private TzClientManager _manager;
        /// <summary>
        /// The owner supplies this async save callback; a null value is rejected in the
        /// constructor, and the callback is forwarded unchanged to the key-update dialog.
        /// </summary>
        private Func<Task<bool>> _saveSettingsHandler;
        /// <summary>
        /// It is created with true and then locked and unlocked around the constructor's initial
        /// combo-box filling and selection; keep every Lock paired with an Unlock so it is not left
        /// locked.
        /// </summary>
        private TzEventLocker bankSettingsLocker = new TzEventLocker(true);
        /// <summary>
        /// The value is copied once from _manager.ClientName during construction, so a later change
        /// to the manager's name is not reflected here.
        /// </summary>
        private string _userName;

        /// <summary>
        /// This designer container is released by the Dispose override in the key-handling part,
        /// and only when disposing is true and it is not null.
        /// </summary>
        private IContainer components;
        private TzCheckBox2 chb_SendX509;
        private Line line_INI_HIA;
        private Line line_Localization;
        private TzComboBox cmb_Camt54Order;
        private TzLabel lbl_LanguageCode;
        private TzLabel lbl_Camt54OrderType;
        private TzComboBox cmb_LanaguageCode;
        private TzComboBox cmb_Camt53Order;
        private TzLabel lbl_CountryCode;
        private TzLabel lbl_Camt53OrderType;
        private TzComboBox cmb_CountryCode;
        private Line line_OrderType;
        private TzLabel lbl_Pain001OrderType;
        private TzComboBox cb_Pain001OrderType;
        private TzComboBox cmb_Pain002Order;
        private TzLabel lbl_Pain002OrderType;
        private TzLabel lbl_EncKeyType;
        private TzLabel lbl_AuthKeyType;
        private TzButton btn_GetBankCerts;
        private TzTextBox tb_BankEncryptionCert;
        private TzTextBox tb_BankAuthCert;
        private TzTextBox tb_BankName;
        private TzTextBox tb_ParnerID;
        private TzTextBox tb_UserID;
        private TzTextBox tb_HostID;
        private TzTextBox tb_Port;
        private TzTextBox tb_ServerUrl;
        private TzLabel lbl_BankEncryptionCert;
        private TzLabel lbl_BankAuthCertificate;
        private Line line_BankKeys;
        private TzButton btn_PrintINI;
        private TzButton btn_SendINI;
        private TzButton btn_HIAPrint;
        private TzButton btn_SendHIA;
        private TzCheckBox2 chb_UseSameCert;
        private Line lineSignature;
        private Line line_AuthEncr;
        private TzLabel btn_SelectSignCert;
        private TzLabel btn_SelectEncryptionCert;
        private TzLabel btn_AuthorizationCert;
        private TzLabel lbl_BankName;
        private TzButton btn_Check;
        private TzLabel lbl_PartnerID;
        private TzLabel lbl_UserID;
        private TzLabel lbl_HostID;
        private Line lineBankConnectionSettings;
        /// <summary>
        /// The constructor fills this with EbicsVersionComboItem objects and selects the H004 entry
        /// initially.
        /// </summary>
        private TzComboBox cmb_Version;
        private TzLabel lblVersion;
        private TzLabel lbl_Port;
        private TzLabel lbl_server;
        private TzLabel lbl_Version;
        /// <summary>
        /// This is a plain ComboBox rather than a TzComboBox; it holds the SecurityVersion values
        /// A005 and A006 directly, and A005 is preselected.
        /// </summary>
        private ComboBox cmb_SignVersion;
        private TzLabel lbl_Pain008OrderType;
        private TzComboBox cmb_Pain008Order;
        private TzCheckBox2 chb_enableEDS;
        /// <summary>
        /// Callers of the interface get this panel from the Control property; its section nodes are
        /// addressed by literal strings equal to the panel field names below.
        /// </summary>
        private TreeViewPanel treeViewPanel;
        /// <summary>
        /// These are the top-level sections; each one gets a localized tree-node caption at the end
        /// of the constructor.
        /// </summary>
        private ScrollableControl panelBankSettings;
        private ScrollableControl panelOtherSettings;
        private ScrollableControl panelHIA;
        private ScrollableControl panelBankPublicKeys;
        private ScrollableControl panelUserSettings;
        private Line lineUserSettings;
        private TzButton btn_EncKeysSave;
        private TzButton btn_EncKeysLoad;
        private TzButton btn_AuthKeysSave;
        private TzButton btn_AuthKeysLoad;
        private TzButton btn_SignLoad;
        private TzButton btn_SignSave;
        private Line lineBankSettings;
        /// <summary>
        /// There is one panel per message type, and the combo, label and check-box fields below
        /// repeat the same naming pattern for each type.
        /// </summary>
        private ScrollableControl panelPain001;
        private ScrollableControl panelPain008;
        private ScrollableControl panelPain002;
        private ScrollableControl panelCamt53;
        private ScrollableControl panelCamt54;
        /// <summary>
        /// These are five numbered pairs of separator lines, with the 3.0 line captioned from
        /// ID_EBICS_30 and the 2.5 line from ID_EBICS_25 in the constructor.
        /// </summary>
        private Line line1_EBICS30;
        private Line line1_EBICS25;
        private Line line2_EBICS30;
        private Line line2_EBICS25;
        private Line line3_EBICS30;
        private Line line3_EBICS25;
        private Line line4_EBICS30;
        private Line line4_EBICS25;
        private Line line5_EBICS30;
        private Line line5_EBICS25;
        private TzLabel lbl_Pain001MessageVersion;
        private TzComboBox cb_Pain001MessageVersion;
        private TzLabel lbl_Pain001MessageName;
        private TzComboBox cb_Pain001MessageName;
        private TzLabel lbl_Pain001ServiceOption;
        private TzComboBox cb_Pain001ServiceOption;
        private TzLabel lbl_Pain001ServiceScope;
        private TzComboBox cb_Pain001ServiceScope;
        private TzLabel lbl_Pain001ServiceName;
        private TzComboBox cb_Pain001ServiceName;
        private TzLabel lbl_Pain008Container;
        private TzComboBox cb_Pain008Container;
        private TzLabel lbl_Pain008MessageName;
        private TzComboBox cb_Pain008MessageName;
        private TzLabel lbl_Pain008ServiceOption;
        private TzComboBox cb_Pain008ServiceOption;
        private TzLabel lbl_Pain008ServiceScope;
        private TzComboBox cb_Pain008ServiceScope;
        private TzLabel lbl_Pain008ServiceName;
        private TzComboBox cb_Pain008ServiceName;
        private TzLabel lbl_Pain002Container;
        private TzComboBox cb_Pain002Container;
        private TzLabel lbl_Pain002MessageName;
        private TzComboBox cb_Pain002MessageName;
        private TzLabel lbl_Pain002ServiceOption;
        private TzComboBox cb_Pain002ServiceOption;
        private TzLabel lbl_Pain002ServiceScope;
        private TzComboBox cb_Pain002ServiceScope;
        private TzLabel lbl_Pain002ServiceName;
        private TzComboBox cb_Pain002ServiceName;
        private TzLabel lbl_Camt53Container;
        private TzComboBox cb_Camt53Container;
        private TzLabel lbl_Camt53MessageName;
        private TzComboBox cb_Camt53MessageName;
        private TzLabel lbl_Camt53ServiceOption;
        private TzComboBox cb_Camt53ServiceOption;
        private TzLabel lbl_Camt53ServiceScope;
        private TzComboBox cb_Camt53ServiceScope;
        private TzLabel lbl_Camt53ServiceName;
        private TzComboBox cb_Camt53ServiceName;
        private TzLabel lbl_Camt54Container;
        private TzComboBox cb_Camt54Container;
        private TzLabel lbl_Camt54MessageName;
        private TzComboBox cb_Camt54MessageName;
        private TzLabel lbl_Camt54ServiceOption;
        private TzComboBox cb_Camt54ServiceOption;
        private TzLabel lbl_Camt54ServiceScope;
        private TzComboBox cb_Camt54ServiceScope;
        private TzLabel lbl_Camt54ServiceName;
        private TzComboBox cb_Camt54ServiceName;
        private TzLabel lbl_Pain001Container;
        private TzComboBox cb_Pain001Container;
        private TzLabel lbl_Pain008MessageVersion;
        private TzComboBox cb_Pain008MessageVersion;
        private TzLabel lbl_Pain002MessageVersion;
        private TzComboBox cb_Pain002MessageVersion;
        private TzLabel lbl_Camt53MessageVersion;
        private TzComboBox cb_Camt53MessageVersion;
        private TzLabel lbl_Camt54MessageVersion;
        private TzComboBox cb_Camt54MessageVersion;
        /// <summary>
        /// The click handler in the key-handling part disables this button while the key-update
        /// dialog is open.
        /// </summary>
        private TzButton btn_UpdateKeys;
        private TzLabel lbl_KeyExpDate;
        private TzTextBox tb_CurrentDate;
        /// <summary>
        /// There is one autodetect check box per message type, and all five are captioned from the
        /// same ID_AUTODETECT_PARAMETERS key.
        /// </summary>
        private TzCheckBox2 сhb_Pain001AutoDetect;
        private TzCheckBox2 сhb_Pain008AutoDetect;
        private TzCheckBox2 сhb_Pain002AutoDetect;
        private TzCheckBox2 сhb_Camt53AutoDetect;
        private TzCheckBox2 сhb_Camt54AutoDetect;

        /// <summary>
        /// Both arguments are checked before InitializeComponent, so a null argument throws
        /// ArgumentNullException before any child control is created.
        /// </summary>
        public EBICSManagerSettingsControl(TzClientManager manager, Func<Task<bool>> saveSettingsHandler)
        {
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _saveSettingsHandler = saveSettingsHandler ?? throw new ArgumentNullException(nameof(saveSettingsHandler));
            // InitializeComponent creates every designer field referenced below, so nothing that
            // touches a control may move above this call.
            InitializeComponent();

            // The initial filling and selection of both version lists happen while
            // bankSettingsLocker is locked, and the Unlock further down must come after both
            // selections are made.
            bankSettingsLocker.Lock();

            _userName = _manager.ClientName;

            foreach (var item in EbicsVersionComboItem.Items)
            {
                // The combo holds the EbicsVersionComboItem objects themselves, so the
                // SelectedItem assigned below must be one of these same instances, which Single
                // returns.
                cmb_Version.Items.Add(item);
            }
            // Single throws InvalidOperationException if EbicsVersionComboItem.Items has no entry
            // or more than one entry with EbicsVersion.H004, so that list must contain exactly
            // one.
            cmb_Version.SelectedItem = EbicsVersionComboItem.Items.
                    Single(i => i.EbicsVersion == EbicsVersion.H004);

            cmb_SignVersion.Items.Add(SecurityVersion.A005);
            cmb_SignVersion.Items.Add(SecurityVersion.A006);
            cmb_SignVersion.SelectedItem = SecurityVersion.A005;

            bankSettingsLocker.Unlock();

            // Localization
            lbl_HostID.TextID = 316332;
            // The connection, certificate, bank-key and localization controls take their text from
            // numeric TextIDs, while the later calls use string resource keys through
            // TzLocalization.Localize.
            lbl_server.TextID = 316333;
            lbl_UserID.TextID = 316334;
            lbl_Port.TextID = 316335;
            lblVersion.TextID = 316336;
            lbl_PartnerID.TextID = 316337;
            btn_Check.TextID = 316338;
            lbl_BankName.TextID = 316340;
            line_AuthEncr.TextID = 316341;
            chb_UseSameCert.TextID = 316343;
            btn_SendHIA.TextID = 316345;
            btn_HIAPrint.TextID = 316346;
            lineSignature.TextID = 316347;
            btn_SendINI.TextID = 316348;
            btn_PrintINI.TextID = 316349;
            line_BankKeys.TextID = 316350;
            lbl_BankAuthCertificate.TextID = 316351;
            lbl_BankEncryptionCert.TextID = 316352;
            btn_GetBankCerts.TextID = 316353;
            line_Localization.TextID = 316354;
            lbl_LanguageCode.TextID = 316355;
            lbl_CountryCode.TextID = 316356;
            line_OrderType.TextID = 316357;

            // Here a control is paired with a string key. Each key from here on is repeated for
            // the matching control on all five message panels, so editing one resource text
            // changes all five captions.
            TzLocalization.Localize(btn_UpdateKeys, "ID_UPDATEKEYS");

            TzLocalization.Localize(lbl_Pain001Container, "ID_CONTAINER");
            TzLocalization.Localize(lbl_Pain002Container, "ID_CONTAINER");
            TzLocalization.Localize(lbl_Pain008Container, "ID_CONTAINER");
            TzLocalization.Localize(lbl_Camt53Container, "ID_CONTAINER");
            TzLocalization.Localize(lbl_Camt54Container, "ID_CONTAINER");

            TzLocalization.Localize(lbl_Pain001OrderType, "ID_ORDER_TYPE");
            TzLocalization.Localize(lbl_Pain002OrderType, "ID_ORDER_TYPE");
            TzLocalization.Localize(lbl_Pain008OrderType, "ID_ORDER_TYPE");
            TzLocalization.Localize(lbl_Camt53OrderType, "ID_ORDER_TYPE");
            TzLocalization.Localize(lbl_Camt54OrderType, "ID_ORDER_TYPE");

            TzLocalization.Localize(lbl_Pain001MessageName, "ID_MESSAGE_NAME");
            TzLocalization.Localize(lbl_Pain002MessageName, "ID_MESSAGE_NAME");
            TzLocalization.Localize(lbl_Pain008MessageName, "ID_MESSAGE_NAME");
            TzLocalization.Localize(lbl_Camt53MessageName, "ID_MESSAGE_NAME");
            TzLocalization.Localize(lbl_Camt54MessageName, "ID_MESSAGE_NAME");

            TzLocalization.Localize(lbl_Pain001MessageVersion, "ID_MESSAGE_VERSION");
            TzLocalization.Localize(lbl_Pain002MessageVersion, "ID_MESSAGE_VERSION");
            TzLocalization.Localize(lbl_Pain008MessageVersion, "ID_MESSAGE_VERSION");
            TzLocalization.Localize(lbl_Camt53MessageVersion, "ID_MESSAGE_VERSION");
            TzLocalization.Localize(lbl_Camt54MessageVersion, "ID_MESSAGE_VERSION");

            TzLocalization.Localize(lbl_Pain001ServiceName, "ID_SERVICE_NAME");
            TzLocalization.Localize(lbl_Pain002ServiceName, "ID_SERVICE_NAME");
            TzLocalization.Localize(lbl_Pain008ServiceName, "ID_SERVICE_NAME");
            TzLocalization.Localize(lbl_Camt53ServiceName, "ID_SERVICE_NAME");
            TzLocalization.Localize(lbl_Camt54ServiceName, "ID_SERVICE_NAME");

            TzLocalization.Localize(lbl_Pain001ServiceScope, "ID_SERVICE_SCOPE");
            TzLocalization.Localize(lbl_Pain002ServiceScope, "ID_SERVICE_SCOPE");
            TzLocalization.Localize(lbl_Pain008ServiceScope, "ID_SERVICE_SCOPE");
            TzLocalization.Localize(lbl_Camt53ServiceScope, "ID_SERVICE_SCOPE");
            TzLocalization.Localize(lbl_Camt54ServiceScope, "ID_SERVICE_SCOPE");

            TzLocalization.Localize(lbl_Pain001ServiceOption, "ID_SERVICE_OPTION");
            TzLocalization.Localize(lbl_Pain002ServiceOption, "ID_SERVICE_OPTION");
            TzLocalization.Localize(lbl_Pain008ServiceOption, "ID_SERVICE_OPTION");
            TzLocalization.Localize(lbl_Camt53ServiceOption, "ID_SERVICE_OPTION");
            TzLocalization.Localize(lbl_Camt54ServiceOption, "ID_SERVICE_OPTION");

            TzLocalization.Localize(сhb_Pain001AutoDetect, "ID_AUTODETECT_PARAMETERS");
            TzLocalization.Localize(сhb_Pain002AutoDetect, "ID_AUTODETECT_PARAMETERS");
            TzLocalization.Localize(сhb_Pain008AutoDetect, "ID_AUTODETECT_PARAMETERS");
            TzLocalization.Localize(сhb_Camt53AutoDetect, "ID_AUTODETECT_PARAMETERS");
            TzLocalization.Localize(сhb_Camt54AutoDetect, "ID_AUTODETECT_PARAMETERS");

            TzLocalization.Localize(line1_EBICS25, "ID_EBICS_25");
            TzLocalization.Localize(line2_EBICS25, "ID_EBICS_25");
            TzLocalization.Localize(line3_EBICS25, "ID_EBICS_25");
            TzLocalization.Localize(line4_EBICS25, "ID_EBICS_25");
            TzLocalization.Localize(line5_EBICS25, "ID_EBICS_25");

            TzLocalization.Localize(line1_EBICS30, "ID_EBICS_30");
            TzLocalization.Localize(line2_EBICS30, "ID_EBICS_30");
            TzLocalization.Localize(line3_EBICS30, "ID_EBICS_30");
            TzLocalization.Localize(line4_EBICS30, "ID_EBICS_30");
            TzLocalization.Localize(line5_EBICS30, "ID_EBICS_30");

            // Node keys are literal strings equal to the panel field names; renaming a panel means
            // updating these strings as well.
            treeViewPanel.LocalizeNode("panelPain001", TzLocalization.Localize("ID_PAIN_001"));
            treeViewPanel.LocalizeNode("panelPain002", TzLocalization.Localize("ID_PAIN_002"));
            treeViewPanel.LocalizeNode("panelPain008", TzLocalization.Localize("ID_PAIN_008"));
            treeViewPanel.LocalizeNode("panelCamt53", TzLocalization.Localize("ID_CAMT_053"));
            treeViewPanel.LocalizeNode("panelCamt54", TzLocalization.Localize("ID_CAMT_054"));

            // The INI/HIA separator and the X.509 check box are also captioned by TextID, and so
            // is lbl_Version just below.
            line_INI_HIA.TextID = 316367;
            chb_SendX509.TextID = 316368;

            lbl_Version.TextID = 316400;

            TzLocalization.Localize(chb_enableEDS, "ID_ENABLE_ELECTRONIC_DISTRIBUTED_SIGNATURE");

            // Only the control is passed here, with no explicit key, as for the other certificate
            // labels and the section lines and lbl_KeyExpDate further down.
            TzLocalization.Localize(btn_AuthorizationCert);

            // The load and save buttons get localized tooltips instead of captions, and each key
            // kind (authentication, encryption, signature) has its own pair of resource keys.
            btn_AuthKeysLoad.TooltipText = TzLocalization.Localize("ID_LOAD_AUTH_KEY");
            btn_AuthKeysSave.TooltipText = TzLocalization.Localize("ID_SAVE_AUTH_KEY");

            TzLocalization.Localize(btn_SelectEncryptionCert);

            btn_EncKeysLoad.TooltipText = TzLocalization.Localize("ID_LOAD_ENC_KEY");
            btn_EncKeysSave.TooltipText = TzLocalization.Localize("ID_SAVE_ENC_KEY");

            TzLocalization.Localize(btn_SelectSignCert);

            btn_SignLoad.TooltipText = TzLocalization.Localize("ID_LOAD_SIGN_KEY");
            btn_SignSave.TooltipText = TzLocalization.Localize("ID_SAVE_SIGN_KEY");

            TzLocalization.Localize(lineBankSettings);
            TzLocalization.Localize(lineBankConnectionSettings);
            TzLocalization.Localize(lineUserSettings);
            TzLocalization.Localize(lbl_KeyExpDate);

            // These are captions for the five top-level section nodes, using the same name-keyed
            // LocalizeNode lookup as the message-type nodes above.
            treeViewPanel.LocalizeNode("panelUserSettings", TzLocalization.Localize("ID_BC_USER_SETTINGS"));
            treeViewPanel.LocalizeNode("panelBankSettings", TzLocalization.Localize("ID_BC_BANK_SETTINGS"));
            treeViewPanel.LocalizeNode("panelHIA", TzLocalization.Localize("ID_BC_HIA_SETTINGS"));
            treeViewPanel.LocalizeNode("panelOtherSettings", TzLocalization.Localize("ID_BC_ORDER_TYPES"));
            treeViewPanel.LocalizeNode("panelBankPublicKeys", TzLocalization.Localize("ID_BC_BANK_PUB_KEYS"));
        }

        #region IBCSettingsControl implementation

        /// <summary>
        /// This returns treeViewPanel rather than this UserControl, so interface callers receive
        /// the tree-view panel directly.
        /// </summary>
        public TreeViewPanel Control
        {
            get { return treeViewPanel; }
        }

        public string DisplayName
        {
            // On every read, TzLocalization.CreateText builds the text from the fixed id and an
            // English default.
            get { return TzLocalization.CreateText(520145, "EBICS Communication"); }
        }

        public TzHelpTopic HelpTopic
        {
            // This is a fixed help topic and does not depend on any setting or state of the
            // control.
            get { return TzHelpTopic.BCSSettingsEbics; }
        }
        #endregion
    }
}
