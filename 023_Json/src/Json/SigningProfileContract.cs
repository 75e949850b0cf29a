/*
 * Signing profile settings: id, localized name, a client availability flag, the signature type as
 * a string, certificate lookup fields, an offline check and time stamp server options.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class SigningProfileContract
	{
		public string Id;
		public StringGlobalContract Name;
		public bool AvaialableForClients;
		public string SignatureTypeEnum;
		public string CertificateLocation;
		public string Issuer;
		public string Subject;
		public bool CheckOffline;
		public bool WithTimeStamp;
		public string TimeStampServerUrl;
	}
}
