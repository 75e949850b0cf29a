/*
 * Holds the settings for one server connection: address, instance, user credentials, SSL and
 * certificate options, and reconnect behaviour. The constructor seeds each value from the static
 * defaults in Types or from fixed literals. SecureCode falls back to a value derived from
 * ServerAddress when none was set.
 */
namespace TelneZa
{
    public class FenvaVikConfiguration
    {
        private string secureCode;

        public string ServerAddress { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PassKey { get; set; }
        public bool UseSSL { get; set; }
        public bool UseDefaults { get; set; }
        public string CertThumbprint { get; set; }
        public string ServerCertThumbprint { get; set; }
        public bool CheckCertRevocation { get; set; }
        public bool UseCertificateValidation { get; set; }
        public bool AutoReconnect { get; set; }
        public string ServerInstance { get; set; }
        public bool IsDropUser { get; set; }
        public string SecureCode
        {
            get
            {
                // An explicit code wins. A null or empty one falls through to Utils.GetSecureCode,
                // which is called again on every read, so the fallback follows later ServerAddress
                // changes.
                if (!string.IsNullOrEmpty(this.secureCode))
                {
                    return this.secureCode;
                }
                return Utils.GetSecureCode(this.ServerAddress);
            }
            set
            {
                this.secureCode = value;
            }
        }

        public FenvaVikConfiguration()
        {
            this.ServerAddress = Types.ServerAddress;
            this.UserName = Types.UserName;
            this.Password = string.Empty;
            this.PassKey = null;
            this.UseSSL = false;
            this.UseDefaults = false;
            this.CertThumbprint = null;
            this.ServerCertThumbprint = null;
            this.CheckCertRevocation = false;
            this.UseCertificateValidation = true;
            this.AutoReconnect = true;
            this.secureCode = string.Empty;
            this.ServerInstance = Types.ServerInstance;
            this.IsDropUser = false;
        }
    }
}
