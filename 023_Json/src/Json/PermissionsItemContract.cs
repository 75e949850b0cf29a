/*
 * Gives read and update rights for one named item.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class PermissionsItemContract{
        public string Name;
        public bool CanRead;
        public bool CanUpdate;
    }
}
