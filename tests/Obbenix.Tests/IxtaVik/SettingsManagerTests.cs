using System;
using System.Collections.Generic;
using IxtaVik.Encryption;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    // Der Aufbau wie TzSettingsManager (015): SettingsEncryptor(EncryptionProvider), Sha256SaltedHasher, PasswordCashProvider
    public class SettingsManagerTests
    {
        class Password : IPasswordProvider
        {
            public string Entered;
            public string ChangePasword() { return Entered; }
            public string GetPassword() { return Entered; }
        }

        class HashStore : IHashStorage
        {
            public string Hash = string.Empty;
            public string GetHash() { return Hash; }
            public bool SaveHash(string masterPassHash) { Hash = masterPassHash; return true; }
        }

        class Settings : ISettingsProvider
        {
            public IList<object> GetSettingsObjects() { return new List<object>(); }
            public string GetObjectSettings(object obj) { return string.Empty; }
            public void SetObjectSettings(object obj, string settings) { }
            public bool SaveSettingsObjects(IList<object> settingsObjects) { return true; }
        }

        static SettingsManager Create(Password password, HashStore store)
        {
            return new SettingsManager(new Settings(), new SettingsEncryptor(new EncryptionProvider()), password,
                new PasswordCashProvider(0, Guid.NewGuid().ToString()), new Sha256SaltedHasher(1000), store);
        }

        [Fact]
        public void EncryptDecrypt_RoundTrip_WithMasterPassword()
        {
            var password = new Password { Entered = "Geheim-123" };
            var store = new HashStore();
            string encrypted = Create(password, store).Encrypt("<EBICS HostID=\"BANK\" />");
            Assert.NotEqual(string.Empty, store.Hash);
            Assert.DoesNotContain("EBICS", encrypted);

            Assert.Equal("<EBICS HostID=\"BANK\" />", Create(password, store).Decrypt(encrypted));
        }

        [Fact]
        public void Decrypt_WrongPassword_Throws()
        {
            var password = new Password { Entered = "Geheim-123" };
            var store = new HashStore();
            string encrypted = Create(password, store).Encrypt("Einstellung");

            password.Entered = "falsch";
            Assert.Throws<WrongPasswordException>(() => Create(password, store).Decrypt(encrypted));
        }

        [Fact]
        public void Decrypt_ChangedData_Throws()
        {
            var password = new Password { Entered = "Geheim-123" };
            var store = new HashStore();
            byte[] data = Convert.FromBase64String(Create(password, store).Encrypt("Einstellung"));
            data[data.Length - 40] ^= 0x55;

            Assert.ThrowsAny<EncryptionException>(() => Create(password, store).Decrypt(Convert.ToBase64String(data)));
        }
    }
}
