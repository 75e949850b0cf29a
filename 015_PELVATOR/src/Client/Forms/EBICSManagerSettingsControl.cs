/*
 * A WinForms settings panel for one EBICS bank connection. Assigning Settings fills the text
 * boxes, combo boxes and check boxes from a working copy of the connection, and reading Settings
 * writes the controls back into that copy before returning it. A lock keeps the write-back off
 * while the controls are being filled. CheckFileSettings runs after every load and update. It
 * colours empty fields red and enables the key-exchange, print and bank-certificate buttons only
 * when the values each step needs are present. The button handlers load and save the user's keys,
 * send the HIA, INI and HPB orders, and print the initialisation letters, all against the same
 * settings object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using IxtaVik;
using SelviRel;
using PelvaTor.Classes.BC.EBICS;
using LanviRa.EBICS.Keys;
using IxtaVik;
using PelriDor;
using System.IO;
using PelvaTor.Features.BC;
using PelvaTor.Features.BC.EBICS;
using System.Linq;
using PelvaTor.Classes.BC.EBICS.PrintLetter;

namespace PelvaTor
{
    public partial class EBICSManagerSettingsControl : UserControl, IBCSettingsControl
    {
        /// <summary>
        /// Exposes the edited connection; only values of the bank-settings type are accepted.
        /// </summary>
        public BankConnectionSettings Settings { 
            get
            {
                // Pushes the current control values into _settings first, so callers always get
                // what the user sees and never a stale copy.
                UpdateBankSettings();
                return _settings;
            }
            set 
            {
                // The lock makes UpdateBankSettings return at once, so change events raised while
                // the controls are filled below do not write half-loaded values back into
                // _settings.
                bankSettingsLocker.Lock();

                // A null value also takes this branch: value?.PrivateSettings is then null, and
                // "is" gives false for null, so a null assignment throws the same exception as a
                // wrong type.
                if (value?.PrivateSettings is LanviRa.EBICS.EBICSBankSettings == false)
                    throw new Exception("Wrong settings type!");

                // Keeps a new BankConnectionSettings around the result of
                // BankCommunicator.CloneSettings rather than the object passed in, and every later
                // edit goes to this field.
                _settings = new BankConnectionSettings(value.Id, BankCommunicator.CloneSettings(value.PrivateSettings), value.PublicSettings, value.Name, value.Description);

                tb_ServerUrl.Text = EbicsSettings.Url;
                tb_Port.Text = EbicsSettings.Port.ToString();
                tb_HostID.Text = EbicsSettings.HostID;
                tb_UserID.Text = EbicsSettings.UserID;
                tb_ParnerID.Text = EbicsSettings.PartnerID;
                // Single needs exactly one combo item with the stored version; if none or more
                // than one match, it throws.
                cmb_Version.SelectedItem = EbicsVersionComboItem.Items.Single(i => i.EbicsVersion == EbicsSettings.Version);
                cmb_SignVersion.SelectedItem = EbicsSettings.SignatureVersion;
                cmb_LanaguageCode.Text = EbicsSettings.LanguageCode;
                cmb_CountryCode.Text = EbicsSettings.CountryCode;

                SetComboboxText(cb_Pain001OrderType, EbicsSettings.pain001OrderType);
                SetComboboxText(cmb_Pain008Order, EbicsSettings.pain008OrderType);
                SetComboboxText(cmb_Pain002Order, EbicsSettings.pain002OrderType);
                SetComboboxText(cmb_Camt53Order, EbicsSettings.camt53OrderType);
                SetComboboxText(cmb_Camt54Order, EbicsSettings.camt54OrderType);

                // A missing service-parameter block shows as empty text; SetComboboxText then adds
                // "" as an item the first time, so an empty Pain001ServiceParams leaves six blank
                // combos.
                SetComboboxText(cb_Pain001Container, EbicsSettings?.Pain001ServiceParams?.Container ?? string.Empty);
                SetComboboxText(cb_Pain001ServiceName, EbicsSettings?.Pain001ServiceParams?.ServiceName ?? string.Empty);
                SetComboboxText(cb_Pain001ServiceOption, EbicsSettings?.Pain001ServiceParams?.ServiceOption ?? string.Empty);
                SetComboboxText(cb_Pain001ServiceScope, EbicsSettings?.Pain001ServiceParams?.Scope ?? string.Empty);
                SetComboboxText(cb_Pain001MessageName, EbicsSettings?.Pain001ServiceParams?.MsgName ?? string.Empty);
                SetComboboxText(cb_Pain001MessageVersion, EbicsSettings?.Pain001ServiceParams?.MsgVersion ?? string.Empty);

                SetComboboxText(cb_Pain002Container, EbicsSettings?.Pain002ServiceParams?.Container ?? string.Empty);
                SetComboboxText(cb_Pain002ServiceName, EbicsSettings?.Pain002ServiceParams?.ServiceName ?? string.Empty);
                SetComboboxText(cb_Pain002ServiceOption, EbicsSettings?.Pain002ServiceParams?.ServiceOption ?? string.Empty);
                SetComboboxText(cb_Pain002ServiceScope, EbicsSettings?.Pain002ServiceParams?.Scope ?? string.Empty);
                SetComboboxText(cb_Pain002MessageName, EbicsSettings?.Pain002ServiceParams?.MsgName ?? string.Empty);
                SetComboboxText(cb_Pain002MessageVersion, EbicsSettings?.Pain002ServiceParams?.MsgVersion ?? string.Empty);


                SetComboboxText(cb_Pain008Container, EbicsSettings?.Pain008ServiceParams?.Container ?? string.Empty);
                SetComboboxText(cb_Pain008ServiceName, EbicsSettings?.Pain008ServiceParams?.ServiceName ?? string.Empty);
                SetComboboxText(cb_Pain008ServiceOption, EbicsSettings?.Pain008ServiceParams?.ServiceOption ?? string.Empty);
                SetComboboxText(cb_Pain008ServiceScope, EbicsSettings?.Pain008ServiceParams?.Scope ?? string.Empty);
                SetComboboxText(cb_Pain008MessageName, EbicsSettings?.Pain008ServiceParams?.MsgName ?? string.Empty);
                SetComboboxText(cb_Pain008MessageVersion, EbicsSettings?.Pain008ServiceParams?.MsgVersion ?? string.Empty);

                SetComboboxText(cb_Camt53Container, EbicsSettings?.Camt053ServiceParams?.Container ?? string.Empty);
                SetComboboxText(cb_Camt53ServiceName, EbicsSettings?.Camt053ServiceParams?.ServiceName ?? string.Empty);
                SetComboboxText(cb_Camt53ServiceOption, EbicsSettings?.Camt053ServiceParams?.ServiceOption ?? string.Empty);
                SetComboboxText(cb_Camt53ServiceScope, EbicsSettings?.Camt053ServiceParams?.Scope ?? string.Empty);
                SetComboboxText(cb_Camt53MessageName, EbicsSettings?.Camt053ServiceParams?.MsgName ?? string.Empty);
                SetComboboxText(cb_Camt53MessageVersion, EbicsSettings?.Camt053ServiceParams?.MsgVersion ?? string.Empty);


                SetComboboxText(cb_Camt54Container, EbicsSettings?.Camt054ServiceParams?.Container ?? string.Empty);
                SetComboboxText(cb_Camt54ServiceName, EbicsSettings?.Camt054ServiceParams?.ServiceName ?? string.Empty);
                SetComboboxText(cb_Camt54ServiceOption, EbicsSettings?.Camt054ServiceParams?.ServiceOption ?? string.Empty);
                SetComboboxText(cb_Camt54ServiceScope, EbicsSettings?.Camt054ServiceParams?.Scope ?? string.Empty);
                SetComboboxText(cb_Camt54MessageName, EbicsSettings?.Camt054ServiceParams?.MsgName ?? string.Empty);
                SetComboboxText(cb_Camt54MessageVersion, EbicsSettings?.Camt054ServiceParams?.MsgVersion ?? string.Empty);

                // A missing auto-detect value checks its box, so detection is on by default for a
                // connection that never stored the flag.
                сhb_Pain001AutoDetect.Checked = EbicsSettings?.AutoDetectPain001Params ?? true;
                сhb_Pain002AutoDetect.Checked = EbicsSettings?.AutoDetectPain002Params ?? true;
                сhb_Pain008AutoDetect.Checked = EbicsSettings?.AutoDetectPain008Params ?? true;
                сhb_Camt53AutoDetect.Checked = EbicsSettings?.AutoDetectCamt053Params ?? true;
                сhb_Camt54AutoDetect.Checked = EbicsSettings?.AutoDetectCamt054Params ?? true;

                tb_BankName.Text = EbicsSettings.BankName;
                chb_SendX509.Checked = EbicsSettings.SendX509Data;
                chb_enableEDS.Checked = EbicsSettings.EnableEDS;
                chb_UseSameCert.Checked = EbicsSettings.UseAuthenticationSerfForEncryption;

                // Bank keys are shown before CheckFileSettings runs, because the validation reads
                // the bank certificate text boxes that ShowBankKeys fills.
                ShowBankKeys();
                CheckFileSettings();

                // KeyHelper combines the three user keys into one date.
                var expirationDate = KeyHelper.GetExpirationDate(EbicsSettings.AuthenticationKey, EbicsSettings.EncryptionKey, EbicsSettings.SignKey);
                // DateTime.MaxValue counts as "no date to show" and hides the label and box; any
                // other date is shown as a short date.
                lbl_KeyExpDate.Visible = tb_CurrentDate.Visible = expirationDate != DateTime.MaxValue;
                tb_CurrentDate.Text = KeyHelper.GetExpirationDate(EbicsSettings.AuthenticationKey, EbicsSettings.EncryptionKey, EbicsSettings.SignKey).ToShortDateString();

                bankSettingsLocker.Unlock();
            }
        }

        /// <summary>
        /// Typed view of the private settings; the "as" cast gives null if the object is some other
        /// type.
        /// </summary>
        private EBICSServerSettings EbicsSettings => _settings.PrivateSettings as EBICSServerSettings;

        /// <summary>
        /// Adds the value as an item when it is not listed yet, so stored values outside the
        /// designer's list still appear; the Contains check stops repeated loads from adding
        /// duplicates.
        /// </summary>
        private void SetComboboxText(ComboBox cmb, string text)
        {
            if (!cmb.Items.Contains(text))
                cmb.Items.Add(text);
            cmb.Text = text;
        }

        /// <summary>
        /// Template for a new connection: Id -1 and empty private and public settings; name and
        /// description stay null until assigned.
        /// </summary>
        public BankConnectionSettings CreateSettings()
        {
            return new BankConnectionSettings(-1, null, null, null, null)
            {
                PrivateSettings = new EBICSServerSettings(),
                PublicSettings = new PublicSettings(),
            };
        }

        #region Private Methods
        /// <summary>
        /// Writes one of the user's keys to a file the user picks. The file name stored in the
        /// settings is offered as the default.
        /// </summary>
        void SaveKey(string certificateCaption, IKey key, string fileName)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = TzLocalization.Localize("ID_KEY_DIALOG_FILTER");
                dialog.FileName = fileName;
                // Asks for a password with confirmation, then saves the key with it. Cancelling
                // either dialog returns without writing anything.
                dialog.Title = TzLocalization.CreateText(0, "Save Key File for {0}", certificateCaption);
                //Show Save Dialog
                if (dialog.ShowObbenixDialog(this) != DialogResult.OK)
                    return;

                //Get Password
                using (FormPasswordWithConfirmation form = new FormPasswordWithConfirmation())
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return;

                    //Save Key
                    KeyHelper.SaveKeyToFile(EbicsSettings.Version, dialog.FileName, form.Password, key);
                }
            };
        }

        /// <summary>
        /// Shows digests of the bank's two public keys. A key in certificate form uses its
        /// certificate digest; otherwise the plain key digest is used.
        /// </summary>
        void ShowBankKeys()
        {
            // The type labels are cleared first so a key removed since the last call leaves no old
            // version text behind.
            lbl_AuthKeyType.Text = string.Empty;
            lbl_EncKeyType.Text = string.Empty;

            byte[] authKey = null;
            byte[] sigKey = null;
            if (EbicsSettings.AuthenticationPubKey != null)
            {
                authKey = EbicsSettings.AuthenticationPubKey.IsCertificate ?
                    EbicsSettings.AuthenticationPubKey.GetCertificateDigest() :
                    EbicsSettings.AuthenticationPubKey.GetDigest();
            }
            if (EbicsSettings.EncryptionPubKey != null)
            {
                // Despite its name, sigKey holds the digest of the bank's encryption key.
                sigKey = EbicsSettings.EncryptionPubKey.IsCertificate ?
                    EbicsSettings.EncryptionPubKey.GetCertificateDigest() :
                    EbicsSettings.EncryptionPubKey.GetDigest();
            }

            if (authKey != null)
            {
                lbl_AuthKeyType.Text = EbicsSettings.AuthenticationPubKey.Version.ToString();
                // The second argument is half the digest length, so a 32-byte digest is passed as
                // FormatHEX(authKey, 16).
                tb_BankAuthCert.Text = PublicKeyHelper.FormatHEX(authKey, authKey.Length / 2);
            }
            else
                tb_BankAuthCert.Text = string.Empty;

            if (sigKey != null)
            {
                lbl_EncKeyType.Text = EbicsSettings.EncryptionPubKey.Version.ToString();
                tb_BankEncryptionCert.Text = PublicKeyHelper.FormatHEX(sigKey, sigKey.Length / 2);
            }
            else
                tb_BankEncryptionCert.Text = string.Empty;
        }

        //Update Bank From Controls
        void UpdateBankSettings()
        {
            // Returns while the Settings setter is filling the controls.
            if (bankSettingsLocker.Locked)
                return;

            //MainEbicsSettings
            EbicsSettings.Url = tb_ServerUrl.Text;
            int port;
            // Invalid port text keeps the last good port: typing "80a" after 443 leaves Port at
            // 443, while the empty-text check below still marks the label.
            if (int.TryParse(tb_Port.Text, out port))
                EbicsSettings.Port = port;
            EbicsSettings.HostID = tb_HostID.Text;
            EbicsSettings.UserID = tb_UserID.Text;
            EbicsSettings.PartnerID = tb_ParnerID.Text;
            EbicsSettings.BankName = tb_BankName.Text;
            EbicsSettings.LanguageCode = cmb_LanaguageCode.Text;
            EbicsSettings.CountryCode = cmb_CountryCode.Text;
            EbicsSettings.pain001OrderType = cb_Pain001OrderType.Text;
            EbicsSettings.pain008OrderType = cmb_Pain008Order.Text;
            EbicsSettings.pain002OrderType = cmb_Pain002Order.Text;
            EbicsSettings.camt53OrderType = cmb_Camt53Order.Text;
            EbicsSettings.camt54OrderType = cmb_Camt54Order.Text;

            EbicsSettings.SendX509Data = chb_SendX509.Checked;
            EbicsSettings.EnableEDS = chb_enableEDS.Checked;

            // Each service block is rebuilt on every call from its six combos. The constructor
            // order is service name, scope, option, message name, message version, container,
            // which is not the order used when the combos are filled.
            EbicsSettings.Pain001ServiceParams = new LanviRa.EBICS.ServiceParams(cb_Pain001ServiceName.Text, cb_Pain001ServiceScope.Text, 
                cb_Pain001ServiceOption.Text, cb_Pain001MessageName.Text, cb_Pain001MessageVersion.Text, cb_Pain001Container.Text);

            EbicsSettings.Pain002ServiceParams = new LanviRa.EBICS.ServiceParams(cb_Pain002ServiceName.Text, cb_Pain002ServiceScope.Text,
                cb_Pain002ServiceOption.Text, cb_Pain002MessageName.Text, cb_Pain002MessageVersion.Text, cb_Pain002Container.Text);

            EbicsSettings.Pain008ServiceParams = new LanviRa.EBICS.ServiceParams(cb_Pain008ServiceName.Text, cb_Pain008ServiceScope.Text,
                cb_Pain008ServiceOption.Text, cb_Pain008MessageName.Text, cb_Pain008MessageVersion.Text, cb_Pain008Container.Text);

            EbicsSettings.Camt053ServiceParams = new LanviRa.EBICS.ServiceParams(cb_Camt53ServiceName.Text, cb_Camt53ServiceScope.Text,
                cb_Camt53ServiceOption.Text, cb_Camt53MessageName.Text, cb_Camt53MessageVersion.Text, cb_Camt53Container.Text);

            EbicsSettings.Camt054ServiceParams = new LanviRa.EBICS.ServiceParams(cb_Camt54ServiceName.Text, cb_Camt54ServiceScope.Text,
                cb_Camt54ServiceOption.Text, cb_Camt54MessageName.Text, cb_Camt54MessageVersion.Text, cb_Camt54Container.Text);

            EbicsSettings.AutoDetectPain001Params = сhb_Pain001AutoDetect.Checked;
            EbicsSettings.AutoDetectPain002Params = сhb_Pain002AutoDetect.Checked;
            EbicsSettings.AutoDetectPain008Params = сhb_Pain008AutoDetect.Checked;
            EbicsSettings.AutoDetectCamt053Params = сhb_Camt53AutoDetect.Checked;
            EbicsSettings.AutoDetectCamt054Params = сhb_Camt54AutoDetect.Checked;

            // Needs a version item to be selected; a null SelectedItem makes the as-cast null and
            // the property access throws.
            EbicsSettings.Version = (cmb_Version.SelectedItem as EbicsVersionComboItem).EbicsVersion;

            // Unboxes the selected item, so the sign-version combo must hold SecurityVersion
            // values.
            EbicsSettings.SignatureVersion = (LanviRa.EBICS.SecurityVersion)cmb_SignVersion.SelectedItem;
            EbicsSettings.UseAuthenticationSerfForEncryption = chb_UseSameCert.Checked;

            // Revalidates after every write so highlights and button states follow each keystroke.
            CheckFileSettings();
        }
        #endregion


        /// <summary>
        /// ПРоверка заполнения настроек
        /// </summary>
        private bool CheckFileSettings()
        {
            var connectionGroup = true;
            var orderNamesGroup = true;
            var configGroup = true;
            var keysGroup = true;
            var certsGroup = true;


            connectionGroup = CheckTextValue(lbl_server, tb_ServerUrl) && connectionGroup;
            connectionGroup = CheckTextValue(lbl_Port, tb_Port) && connectionGroup;
            connectionGroup = CheckTextValue(lbl_HostID, tb_HostID) && connectionGroup;
            connectionGroup = CheckTextValue(lbl_PartnerID, tb_ParnerID) && connectionGroup;
            connectionGroup = CheckTextValue(lbl_UserID, tb_UserID) && connectionGroup;

            // Set before the bank name is added to the group, so the connection check button needs
            // only server, port, host, partner and user IDs.
            btn_Check.Enabled = connectionGroup;

            connectionGroup = CheckTextValue(lbl_BankName, tb_BankName) && connectionGroup;

            orderNamesGroup = CheckTextValue(lbl_Pain001OrderType, cb_Pain001OrderType) && orderNamesGroup;
            orderNamesGroup = CheckTextValue(lbl_Pain008OrderType, cmb_Pain008Order) && orderNamesGroup;
            orderNamesGroup = CheckTextValue(lbl_Pain002OrderType, cmb_Pain002Order) && orderNamesGroup;
            orderNamesGroup = CheckTextValue(lbl_Camt53OrderType, cmb_Camt53Order) && orderNamesGroup;
            orderNamesGroup = CheckTextValue(lbl_Camt54OrderType, cmb_Camt54Order) && orderNamesGroup;

            configGroup = CheckTextValue(lbl_LanguageCode, cmb_LanaguageCode) && configGroup;
            configGroup = CheckTextValue(lbl_CountryCode, cmb_CountryCode) && configGroup;

            // When the authentication key is also used for encryption, a separate encryption key
            // cannot be loaded or saved.
            btn_EncKeysLoad.Enabled = btn_EncKeysSave.Enabled = !chb_UseSameCert.Checked;

            // keysGroup builds up in steps: authentication key, then the encryption key unless it
            // is shared, then the signature key. Each button is enabled from the state of the
            // group at the step where it is read.
            keysGroup = EbicsSettings.AuthenticationKey != null;
            btn_AuthorizationCert.ForeColor = GetControlColor(EbicsSettings.AuthenticationKey != null);
            btn_SelectEncryptionCert.ForeColor = GetControlColor(EbicsSettings.EncryptionKey != null);

            if (chb_UseSameCert.Checked)
            {
                // A shared key counts as present, so the encryption button is never red in this
                // mode.
                btn_SelectEncryptionCert.ForeColor = GetControlColor(true);
            }
            else
            {
                keysGroup = keysGroup && EbicsSettings.EncryptionKey != null;
                btn_SelectEncryptionCert.ForeColor = GetControlColor(EbicsSettings.EncryptionKey != null);
            }

            // HIA sending and printing need the authentication and encryption keys plus complete
            // connection data, including the bank name.
            btn_SendHIA.Enabled = btn_HIAPrint.Enabled = keysGroup && connectionGroup;

            keysGroup = keysGroup && EbicsSettings.SignKey != null;

            btn_SelectSignCert.ForeColor = GetControlColor(EbicsSettings.SignKey != null);
            // INI depends only on the signature key and connection data; the other keys are not
            // required.
            btn_SendINI.Enabled = btn_PrintINI.Enabled = EbicsSettings.SignKey != null && connectionGroup;

            // The bank certificate boxes are filled only by ShowBankKeys, so this group turns true
            // after a confirmed HPB download.
            certsGroup = CheckTextValue(lbl_BankAuthCertificate, tb_BankAuthCert);
            certsGroup = CheckTextValue(lbl_BankEncryptionCert, tb_BankEncryptionCert) && certsGroup;

            // Downloading bank certificates requires all of the user's keys. The button turns red
            // until certificates are present, even while it is enabled.
            btn_GetBankCerts.Enabled = keysGroup && connectionGroup;
            btn_GetBankCerts.ForeColor = GetControlColor(certsGroup);

            return connectionGroup && configGroup && keysGroup && certsGroup && orderNamesGroup;
        }


        /// <summary>
        /// Whitespace-only text counts as empty. The label turns red and false is returned.
        /// </summary>
        private bool CheckTextValue(TzLabel label, Control control)
        {
            bool res = !string.IsNullOrWhiteSpace(control.Text);
            label.ForeColor = GetControlColor(res);
            return res;
        }

        /// <summary>
        /// Red marks a missing value; otherwise the normal system text colour is used.
        /// </summary>
        Color GetControlColor(bool correct)
        {
            if (!correct)
                return Color.Red;
            return SystemColors.ControlText;
        }

        #region Get & Save Key
        /// <summary>
        /// Loads a key file and returns null when the user cancels or the file cannot be read.
        /// </summary>
        IKey GetKey(string certificateCaption)
        {
            //Show Open File Dialog
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = TzLocalization.CreateText(520146, "Choose Key File for {0}", certificateCaption);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return null;

                try
                {
                    var master = new Encryption.TzSettingsManager(this, TzClient.Manager);
                    // The first attempt uses the password cached from an earlier successful manual
                    // entry. If none is cached, it asks the settings manager for one.
                    string password = _masterPassword ?? master.GetPassword(true, true);
                    return KeyProvider.GetKeyFromBytes(File.ReadAllBytes(dialog.FileName), password);
                }
                catch (Exception)
                {
                    //Show Password Dialog
                    using (FormPassword formPassword = new FormPassword())
                    {
                        if (formPassword.ShowDialog(this) != DialogResult.OK)
                            return null;

                        try
                        {
                            var res= KeyProvider.GetKeyFromBytes(File.ReadAllBytes(dialog.FileName), formPassword.Password);
                            // A password that worked is cached for this control, so the next key
                            // load tries it before prompting.
                            _masterPassword = formPassword.Password;
                            return res;
                        }
                        catch (CantReadPrivateKeyExeption)
                        {
                            MessageBox.Show(this, TzLocalization.CreateText(316401, "Can't read private key"),
                                          TzLocalization.CreateToolTipText(316401, "Read key file error"),
                                          MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return null;
                        }
                    }
                }
            }
        }

        #endregion
        #region MessageBoxes
        /// <summary>
        /// isOK picks both the text and the icon: information for success, error for failure.
        /// </summary>
        void ShowOrderMessage(bool isOK, string orderName)
        {
            MessageBox.Show(this,
                            isOK ? TzLocalization.CreateToolTipText(520147, "{0} order has been sent successfully", orderName)
                                 : TzLocalization.CreateToolTipText(0, "{0} order has not been sent", orderName),
                            TzLocalization.CreateText(520147, "Sending order: {0}", orderName),
                            MessageBoxButtons.OK, isOK ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }
        #endregion
        #region Events

        private void btn_Check_Click(object sender, EventArgs e)
        {
            // Runs the HEV check with the working settings object, not the Settings getter.
            EbicsUtils.CheckHEVAsync(this, _settings);
        }

        /// <summary>
        /// Shared change handler; skipped while the lock is held.
        /// </summary>
        private void bankSettingsControlsTextChanged(object sender, EventArgs e)
        {
            UpdateBankSettings();
        }

        private void chb_UseSameCert_CheckedChanged(object sender, EventArgs e)
        {
            UpdateBankSettings();
        }

        private async void btn_GetBankCerts_Click(object sender, EventArgs e)
        {
            // The HPB reply is expected to place the bank keys into EbicsSettings, and the
            // confirmation form shows them from there.
            if (await EbicsUtils.CreateServer(_settings).SendHPBAsync())
            {
                using (FormBankPubKeyConfirmation form = new FormBankPubKeyConfirmation())
                {
                    form.AuthenticationPubKey = EbicsSettings.AuthenticationPubKey;
                    form.EncryptionPubKey = EbicsSettings.EncryptionPubKey;

                    // Any answer other than Yes removes both bank keys, so unconfirmed keys are
                    // not kept and the certificate boxes become empty.
                    if (form.ShowDialog(this) != DialogResult.Yes)
                    {
                        EbicsSettings.AuthenticationPubKey = null;
                        EbicsSettings.EncryptionPubKey = null;
                    }
                }
                // Refreshes the digests after either answer; the final CheckFileSettings then
                // updates button state for success and failure alike.
                ShowBankKeys();
            }
            else
            {
                ShowOrderMessage(false, "HPB");
            }
            CheckFileSettings();
        }

        private async void btn_SendHIA_Click(object sender, EventArgs e)
        {
            // Sends HIA with the current settings and reports the boolean result.
            ShowOrderMessage(await EbicsUtils.CreateServer(_settings).SendHIAAsync(), "HIA");
        }

        private async void btn_SendINI_Click(object sender, EventArgs e)
        {
            ShowOrderMessage(await EbicsUtils.CreateServer(_settings).SendINIAsync(), "INI");
        }


        private void btn_HIAPrint_Click(object sender, EventArgs e)
        {
            // Prints the HIA letter from the current settings, with _userName as the printed user.
            PrintKeysHelper key = new PrintKeysHelper(EbicsSettings);
            key.PrintHia(this, _userName);
        }

        private void btn_PrintINI_Click(object sender, EventArgs e)
        {
            // Same as the HIA print but for the INI letter.
            PrintKeysHelper key = new PrintKeysHelper(EbicsSettings);
            key.PrintIni(this, _userName);
        }

        private void btn_AuthKeysSave_Click(object sender, EventArgs e)
        {
            // The caption names the key in the dialog title; the stored authorization file name is
            // the default.
            SaveKey(TzLocalization.CreateText(520149, "Authorization"), EbicsSettings.AuthenticationKey, EbicsSettings.AuthorizationFileName);
        }

        private void btn_EncKeysSave_Click(object sender, EventArgs e)
        {
            // Encryption counterpart; the button is disabled when the authentication key is
            // shared.
            SaveKey(TzLocalization.CreateText(520150, "Encryption"), EbicsSettings.EncryptionKey, EbicsSettings.EncryptionFileName);
        }

        private void btn_SignSave_Click(object sender, EventArgs e)
        {
            // Signature counterpart, using the stored signature file name.
            SaveKey(TzLocalization.CreateText(520151, "Signature"), EbicsSettings.SignKey, EbicsSettings.SignatureFileName);
        }

        private void btn_AuthKeysLoad_Click(object sender, EventArgs e)
        {
            var newKey = GetKey(TzLocalization.CreateText(520149, "Authorization"));
            // A null result, from cancel or a read failure, leaves the existing key in place.
            if (newKey != null)
            {
                EbicsSettings.AuthenticationKey = newKey;

            }
            // Runs even when nothing was loaded. Through CheckFileSettings it recolours the key
            // buttons and re-enables the dependent orders.
            UpdateBankSettings();
        }

        private void btn_EncKeysLoad_Click(object sender, EventArgs e)
        {
            var newKey = GetKey(TzLocalization.CreateText(520150, "Encryption"));

            if (newKey != null)
            {
                // Replaces the encryption key only on a successful load; otherwise it works as in
                // the authentication handler.
                EbicsSettings.EncryptionKey = newKey;
            }

            UpdateBankSettings();
        }
        #endregion
    }
}
