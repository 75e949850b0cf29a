namespace LanviRa.EBICS.Keys
{
    public interface IKeyParser
    {
        // Checks if parser can parse the bytes.
        bool CanParse(byte[] keyBytes, string password);

        // Parses RSA key from PKCS12 Base64 string.
        IKey Parse(byte[] keyBytes, string password);
    }
}
