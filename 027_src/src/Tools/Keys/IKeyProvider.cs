/*
 * Builds an IKey from bytes and a password, and converts keys to and from XML text.
 */
namespace LanviRa.EBICS.Keys
{
    public interface IKeyProvider
    {
        IKey GetKey(byte[] keyBytes, string password);

        string KeyToXml(IKey key);

        IKey KeyFromXml(string xml);
    }
}
