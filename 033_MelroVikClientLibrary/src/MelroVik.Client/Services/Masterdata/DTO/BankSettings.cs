namespace MelroVik.Client.Services.Masterdata.DTO
{
    public enum BankSettingsType
    {
        Ebics,
        SFTP,
    }

    public abstract class BankSettings
    {
        public abstract BankSettingsType BankSettingsType { get; }
    }

    public class ServiceParams
    {
        public string ServiceName { get; set; }
        public string Scope { get; set; }
        public string ServiceOption { get; set; }
        public string MsgName { get; set; }
        public string MsgVersion { get; set; }
        public string Container { get; set; }
    }

    public class EbicsSettings : BankSettings
    {
        public override BankSettingsType BankSettingsType => BankSettingsType.Ebics;
        public string BankName { get; set; }
        public string HostID { get; set; }
        public string Url { get; set; }
        public int Port { get; set; }
        public string CountryCode { get; set; }
        public string LanguageCode { get; set; }
        public string Version { get; set; }
        public string AuthenticationVersion { get; set; }
        public string EncryptionVersion { get; set; }
        public string SignatureVersion { get; set; }
        public bool SendX509Data { get; set; }
        public string Camt53OrderType { get; set; }
        public string Camt54OrderType { get; set; }
        public string Pain001OrderType { get; set; }
        public string Pain002OrderType { get; set; }
        public string Pain008OrderType { get; set; }
        public string AuthorizationPublicKey { get; set; }
        public string EncryptionPulbicKey { get; set; }
        public string AuthorizationPublicKey_V3 { get; set; }
        public string EncryptionPulbicKey_V3 { get; set; }
        public ServiceParams Pain001ServiceParams { get; set; }
        public ServiceParams Pain002ServiceParams { get; set; }
        public ServiceParams Pain008ServiceParams { get; set; }
        public ServiceParams Camt053ServiceParams { get; set; }
        public ServiceParams Camt054ServiceParams { get; set; }
    }

    public class SFTPSettings : BankSettings
    {
        public override BankSettingsType BankSettingsType => BankSettingsType.SFTP;
        public string ServerUrl { get; set; }
        public int Port { get; set; }
        public string Camt053SubFolder { get; set; }
        public string Camt054SubFolder { get; set; }
        public string Pain001SubFolder { get; set; }
        public string Pain002SubFolder { get; set; }
        public string Pain008SubFolder { get; set; }
    }
}
