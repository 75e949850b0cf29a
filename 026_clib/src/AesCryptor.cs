using System;
using System.Linq;
using System.Text;

using System.Security.Cryptography;
using System.IO;


//class for crypt with Aes algorithm

namespace IxtaVik
{
    /// <summary>
    /// Key and IV are fixed at construction, and each Encrypt call builds a fresh cipher from them,
    /// so equal plaintexts always give equal ciphertexts.
    /// </summary>
    public class AesCryptor
    {
        private byte[] encryptstr;
        private string plainstr;

        /// <summary>
        /// The size of the IV(initial vector) property of the AesManaged object.
        /// </summary>
        private const int iVSize = 128;

        /// <summary>
        /// Gets the cipher mode used for encryption.
        /// </summary>
        private const CipherMode ciphermode = CipherMode.CBC;

        /// <summary>
        /// Gets the block size of the cryptographic operation in bits.
        /// </summary>
        private const int blockSize = 128;

        /// <summary>
        /// Gets the key size.
        /// </summary>
        private int keySize;

        /// <summary>
        /// The key value of the current SymmetricAlgorithm object.
        /// </summary>
        private byte[] key;

        /// <summary>
        /// The initial vector (<see cref="IV"/>) for the symmetric algorithm.
        /// </summary>
        private byte[] iv;

        /// <summary>
        /// The symmetric encryptor object.
        /// </summary>
        private ICryptoTransform encryptor;

        /// <summary>
        /// The symmetric decryptor object.
        /// </summary>
        private ICryptoTransform decryptor;

        #region " Properties "

        /// <summary>
        /// Gets the key size.
        /// </summary>
        /// <value>
        /// Block size of the key.
        /// </value>
        /// <remarks></remarks>
        public int KeySize
        {
            get { return keySize; }
        }

        /// <summary>
        /// Gets the size of the IV.
        /// </summary>
        /// <value>
        /// The size of the IV.
        /// </value>
        /// <remarks></remarks>
        public int IVSize
        {
            get { return iVSize; }
        }

        /// <summary>
        /// Gets the block size of the cryptographic operation in bits.
        /// </summary>
        /// <value>
        /// The block size.
        /// </value>
        /// <remarks></remarks>
        public int BlockSize
        {
            get { return blockSize; }
        }

        /// <summary>
        /// Gets the cipher mode used for encryption.
        /// </summary>
        /// <value>
        /// The cipher mode.
        /// </value>
        /// <remarks></remarks>
        public CipherMode Mode
        {
            get { return ciphermode; }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="AesCryptor"/> class with password.
        /// </summary>
        /// <param name="keySize">Keysize must be in range 128,192,256 bits</param>
        /// <param name="passphrase">Pass the password(passphrase)</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Keysize must be in range 128,192,256 bits</exception>
        /// <exception cref="System.ArgumentNullException">Enter password</exception>
        /// <remarks></remarks>
        public AesCryptor(int keySize, string passphrase)
        {
            // Only the three AES key sizes are accepted, because MakeKey and CreateCipher size the
            // key from this value.
            if (!(keySize == 128 | keySize == 192 | keySize == 256))
            {
                throw new ArgumentOutOfRangeException("Keysize must be in range 128,192,256 bits");
            }
            if (passphrase == null)
            {
                throw new ArgumentNullException("Enter password");
            }

            this.keySize = keySize;
            MakeKey(passphrase);

        }

        public AesCryptor(byte[] key, byte[] iv)
        {
            // The byte lengths 16, 24 and 32 are the same 128, 192 and 256-bit AES key sizes.
            if (!(key.Length == 16 | key.Length == 24 | key.Length == 32))
            {
                throw new ArgumentOutOfRangeException("Key lenght must be 16,24 or 32 bytes");
            }
            this.key = key;
            this.keySize = key.Length * 8;
            // The IV must be exactly one 128-bit block, which is 16 bytes.
            if(iv.Length == 0 || iv.Length != 16)
            {
                throw new ArgumentOutOfRangeException("IV lenght must be 16 bytes");
            }
            this.iv = iv;

        }

        /// <summary>
        /// Makes the symmetric key.
        /// </summary>
        /// <param name="passphrase">The password (passphrase)</param>
        /// <remarks></remarks>
        private void MakeKey(string passphrase)
        {
            // The same passphrase always gives the same key and IV, so any instance built with it
            // can decrypt the others' output.
            SHA512Managed sHA512 = new SHA512Managed();
            byte[] data = Encoding.UTF8.GetBytes(passphrase);
            byte[] hashData = sHA512.ComputeHash(data);

            // SHA-512 yields 64 bytes, and the largest need is 32 key bytes plus 16 IV bytes, so
            // the copies always fit.
            key = new byte[keySize / 8];
            iv = new byte[16];

            Array.Copy(hashData, 0, key, 0, keySize / 8);
            // The IV is taken from just after the key bytes. With a 256-bit key the key is hash
            // bytes 0-31 and the IV is bytes 32-47.
            Array.Copy(hashData, keySize / 8, iv, 0, 16);
        }

        /// <summary>
        /// Creates a symmetric encryptor object with the <see cref="key"/> and <see cref="iv"/> property.
        /// </summary>
        /// <remarks></remarks>
        private RijndaelManaged CreateCipher(RijndaelManaged cipher)
        {
            // Rijndael with a 128-bit block is AES, matching the IVSize and BlockSize properties.
            cipher.Mode = CipherMode.CBC;
            cipher.BlockSize = blockSize;
            // KeySize is set before Key because changing the size clears any key already assigned.
            cipher.KeySize = keySize;
            cipher.Key = key;
            cipher.IV = iv;

            return cipher;
        }

        /// <summary>
        /// Encrypts the specified plain data.
        /// </summary>
        /// <param name="plaindata">The plain data.</param>
        /// <returns>
        /// Returns encrypted data in bytes
        /// </returns>
        /// <remarks></remarks>
        public byte[] Encrypt(byte[] plaindata)
        {
            MemoryStream ms = null;
            CryptoStream cs = null;
            RijndaelManaged cipher = null;

            try
            {
                cipher = new RijndaelManaged();
                this.CreateCipher(cipher);
                this.encryptor = cipher.CreateEncryptor(key, iv);

                ms = new MemoryStream();
                cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);

                cs.Write(plaindata, 0, plaindata.Length);
                // This writes the final padded block, so the output is a whole number of 16-byte
                // blocks. A 5-byte input gives 16 bytes, and a 16-byte input gives 32.
                cs.FlushFinalBlock();
            }
            finally
            {
                if (cs != null) cs.Close();
                if (ms != null) ms.Close();
                if (cipher != null) cipher.Clear();
            }

            // MemoryStream.ToArray still returns the data after the stream is closed.
            return ms.ToArray();
        }

        /// <summary>
        /// Decrypts the specified cipher data.
        /// </summary>
        /// <param name="cipherdata">The cipher data.</param>
        /// <returns>
        /// Provides the decrypted data in bytes to revert back the original data.
        /// </returns>
        /// <remarks></remarks>
        public byte[] Decrypt(byte[] cipherdata)
        {
            MemoryStream ms = null;
            CryptoStream cs = null;
            RijndaelManaged cipher = null;
            byte[] retByteArray;

            try
            {
                cipher = new RijndaelManaged();
                this.CreateCipher(cipher);
                this.decryptor = cipher.CreateDecryptor(key, iv);

                ms = new MemoryStream(cipherdata);
                cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

                // Removing the padding only shortens the data, so the ciphertext length is always
                // enough room.
                byte[] buffer = new byte[cipherdata.Length];
                int byteCount = 0;
                int read;
                // Read may return fewer bytes than asked for, so reading repeats until it returns
                // 0.
                while ((read = cs.Read(buffer, byteCount, buffer.Length - byteCount)) > 0)
                {
                    byteCount += read;
                }
                // The result is trimmed to the bytes actually produced, which drops the unused
                // tail left by the padding.
                retByteArray = new byte[byteCount];
                Array.Copy(buffer, 0, retByteArray, 0, byteCount);
            }
            finally
            {
                if (cs != null) cs.Close();
                if (ms != null) ms.Close();
                if (cipher != null) cipher.Clear();
            }

            return retByteArray;
        }

        /// <summary>
        /// Encrypts the specified plaintext.
        /// </summary>
        /// <param name="plaintext">The plaintext to encrypt.</param>
        /// <returns>
        /// Returns the encrypted byte array.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        /// <remarks></remarks>
        public byte[] EncryptString(string plaintext)
        {
            //// Convert the plaintext string to a byte array.
            encryptstr = Encoding.UTF8.GetBytes(plaintext);
            // Encrypt the input plaintext string.
            return Encrypt(encryptstr);
        }

        /// <summary>
        /// Decrypts the specified cipher text.
        /// </summary>
        /// <param name="cipherdata">The cipher text to decrypt.</param>
        /// <returns>
        /// Returns the plaintext value.
        /// </returns>
        /// <remarks></remarks>
        public string DecryptToString(byte[] cipherdata)
        {
            // Both null and empty input are reported as ArgumentNullException.
            if (cipherdata == null || cipherdata.Length == 0)
            {
                throw new ArgumentNullException("cipherdata");
            }

            //// Decrypt the bytes to a string. 
            plainstr = Encoding.UTF8.GetString(Decrypt(cipherdata));

            // Return the decrypted bytes as string from the encryption process.
            return plainstr;
        }
    }
}
