using LanviRa.EBICS.Keys;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Zugangsdaten eines EBICS-Teilnehmers bei einer Bank: Adresse, Kennungen, eigene Schlüssel
    /// und die öffentlichen Schlüssel der Bank (aus HPB)
    /// </summary>
    public class EBICSBankSettings
    {
        public EBICSBankSettings()
        {
            Version = EbicsVersion.H004;
            SignatureVersion = SecurityVersion.A006;
            AuthenticationVersion = SecurityVersion.X002;
            EncryptionVersion = SecurityVersion.E002;
            CountryCode = "CH";
            LanguageCode = "de";
            Product = new Product();
        }

        public EbicsVersion Version { get; set; }

        /// <summary>
        /// Adresse des EBICS-Servers der Bank (https://...)
        /// </summary>
        public string Url { get; set; }
        public string HostID { get; set; }
        public string PartnerID { get; set; }
        public string UserID { get; set; }
        public string CountryCode { get; set; }
        public string LanguageCode { get; set; }
        public Product Product { get; set; }

        public SecurityVersion SignatureVersion { get; set; }
        public SecurityVersion AuthenticationVersion { get; set; }
        public SecurityVersion EncryptionVersion { get; set; }

        /// <summary>
        /// X.509-Daten der Zertifikate bei der Schlüsselübermittlung mitsenden
        /// </summary>
        public bool SendX509Data { get; set; }

        /// <summary>
        /// Uploads ohne EU (Freigabe über verteilte Unterschrift): Auftragsattribut DZHNN statt OZHNN
        /// </summary>
        public bool EnableEDS { get; set; }

        public IKey SignKey { get; set; }
        public IKey AuthenticationKey { get; set; }
        public IKey EncryptionKey { get; set; }

        /// <summary>
        /// Öffentlicher Authentifikationsschlüssel der Bank (HPB)
        /// </summary>
        public EbicsPubKey AuthenticationPubKey { get; set; }

        /// <summary>
        /// Öffentlicher Verschlüsselungsschlüssel der Bank (HPB)
        /// </summary>
        public EbicsPubKey EncryptionPubKey { get; set; }
    }
}
