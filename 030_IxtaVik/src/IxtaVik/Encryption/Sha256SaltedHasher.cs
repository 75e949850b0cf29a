/*
 * Hashes passwords with PBKDF2 using a fresh random salt, and checks a password against such a
 * stored value. GetHash packs the derived bytes followed by the salt into one string through the
 * converter, which is hex by default. VerifyHash turns that string back into bytes, splits it, and
 * derives again with the same salt. Both sides must therefore use the same converter and iteration
 * count.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace IxtaVik.Encryption
{
    public class Sha256SaltedHasher : IHasher
    {
        public const int SALT_BYTES = 32;
        public const int HASH_BYTES = 32;
        /// <summary>
        /// The PBKDF2 iteration count. It is fixed per instance, and a stored hash verifies only
        /// with the count that produced it.
        /// </summary>
        private int PBKDF2_ITERATIONS;

        private IBytesToStringConverter _converter;
        public Sha256SaltedHasher(IBytesToStringConverter converter, int iterations)
        {
            _converter = converter;
            PBKDF2_ITERATIONS = iterations;
        }

        public Sha256SaltedHasher(int iterations) : this(new BytesToHexStringConverter(), iterations) { }

        public string GetHash(string password)
        {
            using (var sha256 = SHA256.Create())
            {
                byte[] salt = new byte[SALT_BYTES];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(salt);
                }

                // The output length uses SALT_BYTES. VerifyHash compares against HASH_BYTES, and
                // both are 32, so the lengths agree.
                byte[] hash = PBKDF2(password, salt, PBKDF2_ITERATIONS, SALT_BYTES);
                // Layout: the first 32 bytes are the derived hash and the next 32 are the salt.
                // That makes 64 bytes, or 128 characters with the hex converter.
                byte[] res = hash.Concat(salt).ToArray();
                return _converter.GetString(res);
            }
        }

        public bool VerifyHash(string password, string hash)
        {
            byte[] hash_salt = _converter.GetBytes(hash);
            byte[] hash_ = hash_salt.Take(HASH_BYTES).ToArray();
            // Take and Skip do not throw on a short input. A stored string shorter than 64 bytes
            // just gives a shorter salt or hash array.
            byte[] salt = hash_salt.Skip(HASH_BYTES).Take(SALT_BYTES).ToArray();
            byte[] new_hash = PBKDF2(password, salt, PBKDF2_ITERATIONS, HASH_BYTES);
            return new_hash.SequenceEqual(hash_);
        }

        private static byte[] PBKDF2(string password, byte[] salt, int iterations, int outputBytes)
        {
            using (var deriver = new Rfc2898DeriveBytes(password, salt))
            {
                // The iteration count is set before GetBytes, so the derivation uses it and not
                // the library default.
                deriver.IterationCount = iterations;
                return deriver.GetBytes(outputBytes);
            }
        }
    }
}
