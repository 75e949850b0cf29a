/*
 * Ties a licence id to an array of per-client licence info entries.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LicenceContract{
        public string Id;
        public ClientLicenceInfoContract[] Clients;
    }
}
