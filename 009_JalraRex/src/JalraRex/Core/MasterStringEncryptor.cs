/*
 * Decrypts data with the master password held in TzServer.Settings, building a new
 * SettingsEncryptor over a new EncryptionProvider on each call.
 */
using Obbenix.Core.Common.Infrastructure;
using IxtaVik.Encryption;


// DevSkim: ignore DS110516

namespace JalraRex.Core
{
    public class MasterStringEncryptor : IMasterStringEncryptor
    {
        public TzNetClient TZ_CI { get; set; }

        // DevSkim: ignore DS172411
        public string Decrypt(string encryptedData)
            => new SettingsEncryptor(new EncryptionProvider()).Decrypt(TzServer.Settings.MasterPassword, encryptedData);

        public string Encrypt(string data)
        {
            throw new System.NotImplementedException();
        }
    }
}
