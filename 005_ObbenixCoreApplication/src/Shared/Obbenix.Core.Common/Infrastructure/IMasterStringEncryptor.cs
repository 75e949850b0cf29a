/*
 * Declares Encrypt and Decrypt as string-to-string operations for implementers to supply.
 */
namespace Obbenix.Core.Common.Infrastructure
{
    public interface IMasterStringEncryptor
    {
        string Encrypt(string data);
        string Decrypt(string encryptedData);
    }
}
