/*
 * Describes one licensed feature by name and display name, whether it is enabled, and three
 * integer counts that stay 0 when unset.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LicenceFeatureContract{
        public string Name;
        public string DisplayName;
        public bool Enabled;
        public int ConcurrentUsers;
        public int NamedUsers;
        public int Count;
    }
}
