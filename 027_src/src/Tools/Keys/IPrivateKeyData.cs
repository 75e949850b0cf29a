using System.Security.Cryptography;

namespace LanviRa.EBICS.Keys
{
    public interface IPrivateKeyData
    {
        // RSA key private exponent, modulus and etc.
        RSACryptoServiceProvider PrivateKey { get; }
    }
}
