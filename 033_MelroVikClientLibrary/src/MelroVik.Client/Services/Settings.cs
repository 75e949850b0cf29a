/*
 * Carries four plain settable strings: client id and secret, company name and scopes.
 */
namespace MelroVik.Client.Services
{
    public class Settings
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string CompanyName { get; set; }
        public string Scopes { get; set; }
    }
}
