/*
 * Manages the one password that protects the encrypted settings strings of objects reached through
 * ISettingsProvider. Only a hash of the password is kept, through IHashStorage, and cached in
 * _hash. GetPassword loads that hash lazily; it asks for a new password when none exists, or
 * otherwise checks a cached or entered password against it. Encrypt, Decrypt and their per-object
 * variants get the password this way and delegate to ISettingsEncryptor. ChangePassword
 * re-encrypts each object's settings under the new password, while ResetPassword clears them; both
 * then save the new hash and cache the password.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace IxtaVik.Encryption
{
    public class SettingsManager : ISettingsManager
    {
        private ISettingsProvider _settingsProvider;
        private ISettingsEncryptor _settingsEncryptor;
        private IPasswordProvider _passwordProvider;
        private IHashStorage _hashStorage;
        private IHasher _hasher;
        private IPasswordCashProvider _passwordCash;
        /// <summary>
        /// Null means the hash has not yet been loaded from storage; empty or whitespace means no
        /// password has been set.
        /// </summary>
        private string _hash;

        public SettingsManager(ISettingsProvider settingsProvider,
                               ISettingsEncryptor settingsEncryptor, 
                               IPasswordProvider passwordProvider, 
                               IPasswordCashProvider passwordCash,
                               IHasher hasher,
                               IHashStorage hashStorage)
        {
            _settingsProvider = settingsProvider;
            _settingsEncryptor = settingsEncryptor;
            _passwordProvider = passwordProvider;
            _passwordCash = passwordCash;
            _hasher = hasher;
            _hashStorage = hashStorage;
        }

        public void ResetPassword()
        {
            // The old password is never asked for, so existing settings can't be decrypted and are
            // cleared to empty strings instead.
            string newPassword = _passwordProvider.ChangePasword();

            IList<object> allObjectSettings = _settingsProvider.GetSettingsObjects();
            foreach (var setting in allObjectSettings)
            {
                _settingsProvider.SetObjectSettings(setting, string.Empty);
            }
            // Settings are saved before the new hash. If saving fails, the exception leaves both
            // the stored hash and the cache unchanged.
            if (!_settingsProvider.SaveSettingsObjects(allObjectSettings))
                throw new EncryptionException(TzLocalization.CreateText(510170, "Can't save settings objects"));

            SaveHash(_hasher.GetHash(newPassword));
            _passwordCash.Password = newPassword;
        }

        public void ChangePassword()
        {
            // The old password is verified first, since GetPassword throws on a mismatch, and only
            // then is a new one requested.
            string old = GetPassword();
            string n = _passwordProvider.ChangePasword();

            IList<object> allObjectSettings = _settingsProvider.GetSettingsObjects();
            foreach (var setting in allObjectSettings)
            {
                string objSetting = _settingsProvider.GetObjectSettings(setting);
                if (!string.IsNullOrWhiteSpace(objSetting))
                {
                    // A failure to decrypt or re-encrypt one object's settings clears just that
                    // setting instead of aborting the whole change.
                    try
                    {
                        objSetting = _settingsEncryptor.Decrypt(old, objSetting);
                        objSetting = _settingsEncryptor.Encrypt(n, objSetting);
                    }
                    catch
                    {
                        objSetting = string.Empty;
                    }
                }
                _settingsProvider.SetObjectSettings(setting, objSetting);
            }

            if (!_settingsProvider.SaveSettingsObjects(allObjectSettings))
                throw new EncryptionException(TzLocalization.CreateText(510170, "Can't save settings objects"));

            // The hash and cache are updated only after every object has been saved under the new
            // password.
            SaveHash(_hasher.GetHash(n));
            _passwordCash.Password = n;
        }

        public string PasswordHash
        {
            get { return _hash; }
        }

        public string Decrypt(string setting)
        {
            // Empty or whitespace input returns an empty string without asking for a password.
            if (string.IsNullOrWhiteSpace(setting))
                return string.Empty;

            // Passing true lets a live cached password be used instead of a prompt.
            string password = GetPassword(true);
            try
            {
                return _settingsEncryptor.Decrypt(password, setting);
            }
            catch (CryptographicException ex)
            {
                // Cryptographic failures while decrypting are rethrown wrapped in
                // WrongDataException.
                throw new WrongDataException(ex);
            }
        }

        public string Encrypt(string setting)
        {
            // Empty settings are not short-circuited here as they are in Decrypt; they go to the
            // encryptor like any other text.
            string password = GetPassword(true);
            return _settingsEncryptor.Encrypt(password, setting);
        }

        public void DecryptObjectSettings(object obj)
        {
            string objSetting = _settingsProvider.GetObjectSettings(obj);
            objSetting = Decrypt(objSetting);
            _settingsProvider.SetObjectSettings(obj, objSetting);
        }

        public void EncryptObjectSettings(object obj)
        {
            string objSetting = _settingsProvider.GetObjectSettings(obj);
            objSetting = Encrypt(objSetting);
            _settingsProvider.SetObjectSettings(obj, objSetting);
        }

        /// <summary>
        /// useCache allows a live cached password. onlyCache forbids prompting, so with no live
        /// cache the empty string is checked against the hash.
        /// </summary>
        public string GetPassword(bool useCache = false, bool onlyCache = false)
        {
            if (_hash == null)
                _hash = _hashStorage.GetHash();
            
            if (string.IsNullOrWhiteSpace(_hash))
            {
                // When no hash is stored, the first password entered becomes the password without
                // any check and its hash is saved.
                string pass = _passwordProvider.ChangePasword();
                SaveHash(_hasher.GetHash(pass));
                _passwordCash.Password = pass;
                return pass;
            }
            else
            {
                string password = string.Empty;
                if (useCache && _passwordCash.IsAlive)
                    password = _passwordCash.Password;
                else if (!onlyCache)
                    password = _passwordProvider.GetPassword();

                if(_hasher.VerifyHash(password, _hash))
                {
                    // A verified password refreshes the cache, so later calls with useCache can
                    // skip the prompt.
                    _passwordCash.Password = password;
                    return password;
                }
                else
                {
                    throw new WrongPasswordException();
                }
            }
        }

        private void SaveHash(string hash)
        {
            // _hash changes only after storage succeeds, which keeps the field in step with the
            // store.
            if (!_hashStorage.SaveHash(hash))
                throw new EncryptionException(TzLocalization.CreateText(510171, "Can't save hash"));
            _hash = hash;
        }

    }
}
