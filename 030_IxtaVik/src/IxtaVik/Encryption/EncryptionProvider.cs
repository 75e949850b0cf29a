/*
 * Encrypts and decrypts byte arrays with a passphrase. Each Encrypt call derives a 256-bit key
 * from the passphrase and a fresh random salt with Rfc2898DeriveBytes. It then encrypts with
 * Rijndael in CBC mode, using a 256-bit block and PKCS7 padding, and puts the 32-byte salt and
 * 32-byte IV in front of the ciphertext. Decrypt splits those prefixes off, derives the same key
 * again and decrypts the rest, so it accepts only data laid out by Encrypt with the same
 * constants.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace IxtaVik.Encryption
{
    public class EncryptionProvider : IEncryptionProvider
    {
        /// <summary>
        /// Used both as key size and as block size in bits. Keysize / 8 = 32 bytes is the length of
        /// the key, the salt, the IV and each prefix in the output.
        /// </summary>
        private const int Keysize = 256;
        /// <summary>
        /// Encrypt and Decrypt must derive with the same count, or the keys differ and decryption
        /// fails.
        /// </summary>
        private const int DerivationIterations = 1000;

        public byte[] Encrypt(string passPhrase, byte[] data)
        {
            // A new salt and IV on each call means encrypting the same data twice gives different
            // output.
            var saltStringBytes = Generate256BitsOfRandomEntropy();
            var ivStringBytes = Generate256BitsOfRandomEntropy();
            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
            {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged())
                {
                    // The block size equals Keysize, so the IV must be 32 bytes, which matches
                    // Generate256BitsOfRandomEntropy.
                    symmetricKey.BlockSize = Keysize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var encryptor = symmetricKey.CreateEncryptor(keyBytes, ivStringBytes))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(data, 0, data.Length);
                                // Writes the final padded block; without it the last block would
                                // be missing from memoryStream when it is read below.
                                cryptoStream.FlushFinalBlock();
                                // Output layout is bytes 0-31 salt, 32-63 IV, then ciphertext from
                                // 64 on. For example, 10 data bytes pad to one 32-byte block,
                                // giving 96 bytes in total.
                                var cipherTextBytes = saltStringBytes.Concat(ivStringBytes).ToArray().Concat(memoryStream.ToArray()).ToArray();
                                memoryStream.Close();
                                cryptoStream.Close();
                                return cipherTextBytes;
                            }
                        }
                    }
                }
            }
        }

        public byte[] Decrypt(string passPhrase, byte[] data)
        {
            var cipherTextBytesWithSaltAndIv = data;
            // Reverses Encrypt's layout: the first 32 bytes are the salt, the next 32 the IV, and
            // everything from byte 64 on is the ciphertext.
            var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
            var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((Keysize / 8) * 2).Take(cipherTextBytesWithSaltAndIv.Length - ((Keysize / 8) * 2)).ToArray();
            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
            {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.BlockSize = Keysize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes))
                    {
                        using (var memoryStream = new MemoryStream(cipherTextBytes))
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                // Padding only adds bytes, so the ciphertext length is enough room
                                // for the plaintext. The result is trimmed to the byte count the
                                // read reports.
                                var plainTextBytes = new byte[cipherTextBytes.Length];
                                var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                memoryStream.Close();
                                cryptoStream.Close();
                                return plainTextBytes.Take(decryptedByteCount).ToArray();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills 32 bytes from the cryptographic random generator; used for both salt and IV.
        /// </summary>
        private static byte[] Generate256BitsOfRandomEntropy()
        {
            var randomBytes = new byte[32];
            using (var rngCsp = new RNGCryptoServiceProvider())
            {
                rngCsp.GetBytes(randomBytes);
            }
            return randomBytes;
        }
    }
}
