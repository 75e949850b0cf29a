/*
 * Wraps an AesCryptor keyed from the passphrase with a 256-bit key and converts its ciphertext to
 * and from URL-safe token strings through HttpServerUtility.UrlTokenEncode and UrlTokenDecode.
 */
using System.Web;
using System.Security.Cryptography;


//Class for Decrypt and Encrypt with code with PassPhrase

namespace IxtaVik
{
    public class DocuwareDecryptor
    {
        private AesCryptor _cryptor;

        public DocuwareDecryptor(string passphrase)
        {
            _cryptor = new AesCryptor(256, passphrase);
        }

        public string Decrypt(string value)
        {
            byte[] cipherData = HttpServerUtility.UrlTokenDecode(value);
            return _cryptor.DecryptToString(cipherData);
        }

        public string Encrypt(string value)
        {
            return HttpServerUtility.UrlTokenEncode(_cryptor.EncryptString(value));
        }
    }
}
