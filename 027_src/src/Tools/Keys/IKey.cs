namespace LanviRa.EBICS.Keys
{
    // RsaKey compatible interface.
    public interface IKey : IPublicKeyData, IPrivateKeyData
    {
        /// <summary>
        /// Encrypts data using private RSA key.
        /// </summary>
        byte[] Encrypt(byte[] data);

        /// <summary>
        /// Decrypts data using private RSA key.
        /// </summary>
        byte[] Decrypt(byte[] data);

        /// <summary>
        /// Returns string representation of private RSA key.
        /// </summary>
        string ToXmlString();

        /// <summary>
        /// Initiates private RSA key with parameters provided by string.
        /// </summary>
        void FromXmlString(string xml);
    }
}
