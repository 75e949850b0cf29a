/*
 * Replaces the EBICS keys of a bank connection, using either keys the view model generates or
 * private key files the user picks for each role, in a fixed-size wizard dialog that can be
 * dragged. ShowDialog stores the settings and a save callback. OnShown then runs Init, which
 * builds the KeyViewModel on a worker thread, binds controls to it and shows the current and new
 * expiration dates. Next sends an HCS order with the three keys. Only if the bank accepts it are
 * the keys copied into the settings, the callback awaited and the page turned into a finish page.
 * The last password entered is kept and reused for later key files and for saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using PelvaTor;
using LanviRa.EBICS;
using PelvaTor.Features.BC;
using PelvaTor.Features.BC.ViewModel;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using LanviRa.EBICS.Keys;
using System.Drawing;
using System.Threading.Tasks;
using IxtaVik;
using Obbenix.Core.Bcl.EBICS.Keys;

namespace SelviRel
{
    public partial class FormUpdateKeys : TzForm
    {
        /// <summary>
        /// Last password entered. GetKey tries it first on every new file, and SaveKeys overwrites
        /// it.
        /// </summary>
        private string _keyPass;
        private Func<Task<bool>> _saveSettingsHandler;
        private BankConnectionSettings _settings;
        /// <summary>
        /// True only while the HCS order is in flight. OnClosing and the CheckedChanged handler in
        /// Init read it.
        /// </summary>
        private bool _isSending;
        /// <summary>
        /// Assigned by Init after background construction. Next stays disabled until then.
        /// </summary>
        private KeyViewModel _keyViewModel;

        public FormUpdateKeys()
        {
            InitializeComponent();

            // Pressing on the form, the wizard or these labels starts a window drag through
            // HandleCapture.
            foreach (var control in new Control[] { this, wizard, panelKeys, lbl_AddCreateNewCertificate, lbl_CertificateUpdate, lbl_CurrentExpDate, lbl_NewExpDate, lbl_SuccessMessage, pageSelect })
            {
                control.MouseDown += HandleCapture; //can drag form
            }
            IsConfigActive = false;
            // Equal minimum and maximum sizes keep the dialog from being resized.
            MaximumSize = MinimumSize = Size;

            btn_SaveKeys.Visible = false;
            panelKeys.Visible = false;
            lbl_SuccessMessage.Visible = false;
            lbl_SuccessMessage.TextChanged += lbl_SuccessMessage_TextChanged;
        }

        /// <summary>
        /// Toggling AutoSize makes the label remeasure for its new text. It is then right-aligned
        /// with a 10 pixel margin: with a page width of 500 and a label width of 120, Left becomes
        /// 370.
        /// </summary>
        private void lbl_SuccessMessage_TextChanged(object sender, EventArgs e)
        {
            lbl_SuccessMessage.AutoSize = false;
            lbl_SuccessMessage.AutoSize = true;
            lbl_SuccessMessage.Left = pageSelect.Width - lbl_SuccessMessage.Width - 10;
        }

        /// <summary>
        /// The caller must use this overload, because OnShown and the key methods cast
        /// PrivateSettings to EBICSServerSettings.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, BankConnectionSettings settings, Func<Task<bool>> saveSettingsHandler)
        {
            _settings = settings;
            _saveSettingsHandler = saveSettingsHandler;
            
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Runs Init after the form is visible, so the progress bar shows while keys are prepared.
        /// The key size is fixed at 2048.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await Init(((EBICSServerSettings)_settings.PrivateSettings).Version, 2048);
        }

        protected override void Localization()
        {
            base.Localization();

            TzLocalization.Localize(rb_CreateNewCertificate, "ID_CREATE_NEW_CERTIFICATE");
            TzLocalization.Localize(rb_AddCertificateCreated, "ID_ADD_CERTIFICATE_CREATED");
            TzLocalization.Localize(lbl_CertificateUpdate, "ID_CERTIFICATE_UPDATE");
            TzLocalization.Localize(lbl_EbicsProfile, "ID_EBICS_PROFILE");
            TzLocalization.Localize(lbl_AddCreateNewCertificate, "ID_ADD_CREATE_NEW_CETIFICATE");
            TzLocalization.Localize(lbl_SelectCertificate, "ID_SELECT_CERTIFICATE");
            TzLocalization.Localize(btn_AuthorizationKeys, "ID_BTN_AUTHORIZATION_KEYS");
            TzLocalization.Localize(btn_EncryptionKeys, "ID_BTN_ENCRYPTION_KEYS");
            TzLocalization.Localize(btn_SignatureKeys, "ID_BTN_SIGNATURE_KEYS");
            TzLocalization.Localize(lbl_CurrentExpDate, "ID_CURRENT_EXP_DATE");
            TzLocalization.Localize(lbl_NewExpDate, "ID_NEW_EXP_DATE");
            TzLocalization.Localize(lbl_SuccessMessage, "ID_YOUR_KEY_ACCEPTED");
            TzLocalization.Localize(btn_SaveKeys, "ID_SAVE_KEYS");
            chb_UseSameCert.TextID = 316343; 
            TzLocalization.Localize(this, "ID_UPDATEKEYS");
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling after the base call keeps the dialog open, including via the X button,
            // while an order is being sent.
            base.OnClosing(e);

            if (_isSending)
            {
                e.Cancel = true;
            }
        }

        public async Task Init(EbicsVersion version, int keySize)
        {
            wizard.BackVisible = false;
            wizard.NextEnabled = false;
            wizard.ShowProgressBar(true);

            // This handler is added before the bindings, so the value the binding later pushes
            // into Checked also sets the panel's visibility.
            rb_CreateNewCertificate.CheckedChanged += (s, e) => { panelKeys.Visible = !rb_CreateNewCertificate.Checked; };

            // Building the view model off the UI thread keeps the form responsive. It receives the
            // client's certificate validity period in days.
            await Task.Run(() => { _keyViewModel = new KeyViewModel(version, TzClient.ClientSettings.CertExpPeriodDays, keySize); });

            //CHECK if Form is Closed while loading the Keys
            if (this.IsDisposed)
            {
                return;
            }

            // OnPropertyChanged writes each checkbox change into the view model at once. The
            // button colours and the encryption button's Enabled state follow view model
            // properties.
            chb_UseSameCert.DataBindings.Add("Checked", _keyViewModel, "UseAuthenticationSerfForEncryption", true, DataSourceUpdateMode.OnPropertyChanged);
            rb_CreateNewCertificate.DataBindings.Add("Checked", _keyViewModel, "AutoGenerateKeys", true, DataSourceUpdateMode.OnPropertyChanged);

            btn_AuthorizationKeys.DataBindings.Add("ForeColor", _keyViewModel, "AuthenticationColor", true, DataSourceUpdateMode.OnPropertyChanged);
            btn_EncryptionKeys.DataBindings.Add("ForeColor", _keyViewModel, "EncryptionColor", true, DataSourceUpdateMode.OnPropertyChanged);
            btn_EncryptionKeys.DataBindings.Add("Enabled", _keyViewModel, "IsEncryptionKeyInUse", true, DataSourceUpdateMode.OnPropertyChanged);
            btn_SignatureKeys.DataBindings.Add("ForeColor", _keyViewModel, "SignColor", true, DataSourceUpdateMode.OnPropertyChanged);

            // In auto mode Next is always allowed. In manual mode it is allowed only once the
            // picked keys are valid. This is skipped during sending so Next cannot be re-enabled
            // mid-send.
            rb_CreateNewCertificate.CheckedChanged += (s, e) =>
            {
                if (!_isSending)
                {
                    wizard.NextEnabled = _keyViewModel.AutoGenerateKeys || _keyViewModel.KeysValid;
                }
            };

            FillExpirationDates();
            wizard.SetNextCaption(TzLocalization.Localize("ID_SEND"));
            // Next is enabled here in either mode. Later mode changes and key picks recompute it.
            wizard.NextEnabled = true;
            wizard.ShowProgressBar(false);
        }

        #region Form dragging

        private void HandleCapture(object sender, MouseEventArgs e)
        {
            // Releasing capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat
            // the press as a title-bar press, which moves the window.
            if (e.Button == MouseButtons.Left)
            {
                IxtaVik.NativeWindowMethods.ReleaseCapture();
                IxtaVik.NativeWindowMethods.SendMessage(Handle, IxtaVik.NativeWindowMethods.WM_NCLBUTTONDOWN, IxtaVik.NativeWindowMethods.HT_CAPTION, 0);
            }
        }

        #endregion

        #region Keys

        /// <summary>
        /// Returns null if the file or password dialog is cancelled or the file cannot be read.
        /// Callers store that null into the view model.
        /// </summary>
        private IKey GetKey(string certificateCaption)
        {
            string filePath;
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = TzLocalization.CreateText(520146, "Choose private key for {0}", certificateCaption);
                if (ofd.ShowDialog(this) != DialogResult.OK)
                {
                    return null;
                }
                filePath = ofd.FileName;
            }

            // The lambda reads _keyPass when invoked, so the second call uses the newly entered
            // password.
            Func<IKey> read = () =>
                CreateKeyFromBytes(((EBICSServerSettings)_settings.PrivateSettings).Version, File.ReadAllBytes(filePath), _keyPass);

            // A failure with the cached password is swallowed and falls through to asking for a
            // new one.
            if (_keyPass != null)
            {
                try
                {
                    return read();
                }
                catch
                {
                }
            }

            using (var form = new FormPassword())
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return null;
                }
                // The new password is cached even if reading then fails.
                _keyPass = form.Password;
            }

            try
            {
                return read();
            }
            catch (Exception ex)
            {
                TzClient.LogException("FormUpdateKeys.GetKey", ex);
                MessageBox.Show(this, TzLocalization.CreateText(316401, "Can't read private key"), TzLocalization.CreateToolTipText(316401, "Read key file error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        private IKey CreateKeyFromBytes(EbicsVersion version, byte[] bytes, string password)
        {
            // Versions before H005 parse the bytes through KeyProvider. H005 and later import them
            // as an X509 collection and use its first entry. An empty collection throws, which
            // GetKey catches and reports.
            if (version < EbicsVersion.H005)
            {
                return KeyProvider.GetKeyFromBytes(bytes, password);
            }

            var certificateCollection = new X509Certificate2Collection();
            // Exportable lets the key be exported again, as GetBytesFromPrivateKey does.
            certificateCollection.Import(bytes, password, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.MachineKeySet);
            return new CertificateKey(certificateCollection[0]);
        }

        public byte[] GetBytesFromPrivateKey(IKey key, string password)
        {
            // Works only for CertificateKey instances. Any other IKey fails the cast.
            return ((CertificateKey)key).Export(password);
        }

        public string GetStringFromPrivateKey(IKey key, string password)
        {
            return new KeyWriter().ExportPrivateKey(key, password);
        }

        /// <summary>
        /// The result stays Error if SendOrderAsync returns false or throws. It becomes SentToBank
        /// on acceptance, and SentAndSaved if the save callback also returns true.
        /// </summary>
        private async Task<SaveKeysResult> SendKeys()
        {
            var result = SaveKeysResult.Error;
            var server = EbicsUtils.CreateServer(_settings);

            _isSending = true;
            var ebicsSettings = (EBICSServerSettings)_settings.PrivateSettings;
            try
            {
                if (await server.SendOrderAsync(new EbicsOrderHCS(ebicsSettings, _keyViewModel.SignKey, _keyViewModel.EncryptionKey, _keyViewModel.AuthenticationKey)))
                {
                    result = SaveKeysResult.SentToBank;
                }
            }
            catch (Exception ex)
            {
                TzClient.LogException("FormUpdateKeys.SendKeys", ex);
                MessageBox.Show(this, ex.Message, "Send keys", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This is reset before the settings are saved, so closing is allowed again during
                // the save.
                _isSending = false;
            }

            if (result != SaveKeysResult.SentToBank)
            {
                return result;
            }

            // The settings object is changed only after the bank accepted the keys. If the
            // callback then returns false, the object still holds the new keys while the result
            // stays SentToBank.
            ebicsSettings.SignKey = _keyViewModel.SignKey;
            ebicsSettings.EncryptionKey = _keyViewModel.EncryptionKey;
            ebicsSettings.AuthenticationKey = _keyViewModel.AuthenticationKey;
            ebicsSettings.UseAuthenticationSerfForEncryption = _keyViewModel.UseAuthenticationSerfForEncryption;

            if (await _saveSettingsHandler())
            {
                result = SaveKeysResult.SentAndSaved;
            }

            return result;
        }

        /// <summary>
        /// Cancelling either dialog writes nothing. The confirmed password replaces the cached one.
        /// The keys are taken from the connection settings, which SendKeys has just updated.
        /// </summary>
        private void SaveKeys()
        {
            string pathToSave;

            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = TzLocalization.Localize("ID_PLEASE_SELECT_PATH_TO_SAVE_PRIVATE_KEYS");
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                pathToSave = dialog.SelectedPath;
            }

            using (var form = new FormPasswordWithConfirmation())
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                _keyPass = form.Password;
            }

            KeyHelper.SaveKeysToFile((EBICSServerSettings)_settings.PrivateSettings, pathToSave, _keyPass);
            btn_SaveKeys.ForeColor = Color.Black;
        }

        #endregion

        #region Methods

        private void CheckCanNextEnabled()
        {
            // Unlike the CheckedChanged handler, this enables Next only in manual mode, and only
            // when the picked keys are valid.
            wizard.NextEnabled = !_keyViewModel.AutoGenerateKeys && _keyViewModel.KeysValid;
        }

        private void FillExpirationDates()
        {
            var ebicsSettings = (EBICSServerSettings)_settings.PrivateSettings;
            // Each date comes from KeyHelper over all three keys, first for the installed set,
            // then for the new one.
            tb_CurrentDate.Text = KeyHelper.GetExpirationDate(new[]
            {
                ebicsSettings.AuthenticationKey, ebicsSettings.EncryptionKey, ebicsSettings.SignKey
            }).ToShortDateString();

            tb_NewDate.Text = KeyHelper.GetExpirationDate(new[]
            {
                _keyViewModel.AuthenticationKey, _keyViewModel.EncryptionKey, _keyViewModel.SignKey
            }).ToShortDateString();
        }

        #endregion

        #region Event Handling
        private void btn_AuthorizationCert_Click(object sender, EventArgs e)
        {
            // Every pick replaces the key, and a cancelled pick sets it to null. Next is then
            // recomputed.
            _keyViewModel.AuthenticationKey = GetKey(TzLocalization.CreateText(520149, "Authorization"));
            CheckCanNextEnabled();
        }

        private void btn_SelectEncryptionCert_Click(object sender, EventArgs e)
        {
            _keyViewModel.EncryptionKey = GetKey(TzLocalization.CreateText(520150, "Encryption"));
            CheckCanNextEnabled();
        }

        private void btn_SelectSignCert_Click(object sender, EventArgs e)
        {
            _keyViewModel.SignKey = GetKey(TzLocalization.CreateText(520151, "Signature"));
            CheckCanNextEnabled();
        }

        private void btn_SaveKeys_Click(object sender, EventArgs e)
        {
            this.SaveKeys();
        }

        private async void pageSelect_BeforeCloseFromNext(object sender, PageEventArgs e)
        {
            // The first Next press cancels the page change and sends the keys. After success the
            // page becomes a finish page, so the next press passes this check and closes the
            // wizard normally.
            if (!pageSelect.IsFinishPage)
            {
                e.Cancel = true;
                wizard.NextEnabled = false;
                var result = await SendKeys();
                // this was closed with "X" from the user while the Result is not set => no Result
                if (this.IsDisposed)
                {
                    return;
                }
                // Success counts even if saving the settings failed. The save button is shown only
                // for generated keys, since the user has no key files for them.
                if ((result == SaveKeysResult.SentToBank) || (result == SaveKeysResult.SentAndSaved))
                {
                    wizard.SetNextCaption(TzLocalization.CreateText(520030, "Finish"));
                    wizard.SetFinishCaption(TzLocalization.CreateText(520030, "Finish"));
                    pageSelect.IsFinishPage = true;
                    lbl_SuccessMessage.Visible = true;
                    btn_SaveKeys.Visible = rb_CreateNewCertificate.Checked;
                }
                // Next is also re-enabled after a failure, so the user can try sending again.
                wizard.NextEnabled = true;
            }
        }
        #endregion
    }
}
