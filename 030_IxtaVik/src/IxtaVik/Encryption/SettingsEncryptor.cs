/*
 * Turns a settings string into Base64 text: a SHA-256 hash of its UTF-8 bytes is appended and the
 * whole is handed to the injected encryption provider. On the way back the hash is recomputed
 * after decryption, and a mismatch raises EncryptionException.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace IxtaVik.Encryption
{
    public class SettingsEncryptor : ISettingsEncryptor
    {
        private IEncryptionProvider _encryptionProvider;

        public SettingsEncryptor(IEncryptionProvider encryptionProvider)
        {
            _encryptionProvider = encryptionProvider;
        }

        public string Encrypt(string password, string settings)
        {
            byte[] settingsBytes = Encoding.UTF8.GetBytes(settings);
            using (var sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(settingsBytes);
                // Before encryption the layout is the settings bytes followed by the 32-byte hash.
                // For example, "abc" gives 3 + 32 = 35 bytes.
                byte[] data = new byte[settingsBytes.Length + 32];
                Buffer.BlockCopy(settingsBytes, 0, data, 0, settingsBytes.Length);
                Buffer.BlockCopy(hash, 0, data, settingsBytes.Length, 32);
                return Convert.ToBase64String(_encryptionProvider.Encrypt(password, data));
            }
        }

        public string Decrypt(string password, string ecnryptedSettings)
        {
            byte[] encryptedBytes = Convert.FromBase64String(ecnryptedSettings);
            byte[] decryptedBytes = _encryptionProvider.Decrypt(password, encryptedBytes);
            // The last 32 decrypted bytes are the stored hash and everything before them is the
            // settings text.
            byte[] settingsBytes = decryptedBytes.Take(decryptedBytes.Length - 32).ToArray();
            byte[] storedHash = decryptedBytes.Skip(settingsBytes.Length).ToArray();
            using (var sha256 = SHA256.Create())
            {
                if (!sha256.ComputeHash(settingsBytes).SequenceEqual(storedHash))
                    throw new EncryptionException("Descrypted hash is not equal to computed hash");

                return Encoding.UTF8.GetString(settingsBytes);
            }
        }
    }
}
