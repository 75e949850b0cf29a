/*
 * Read-only X.509 certificate fields plus the certificate's raw encoded bytes.
 */
namespace LanviRa.EBICS.Keys
{
    public interface ICertificateData
    {
        string X509IssuerName { get; }
        string X509Subject { get; }
        string X509SerialNumber { get; }
        byte[] RawData { get; }
    }
}
