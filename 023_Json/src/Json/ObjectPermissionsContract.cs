/*
 * Gives create, read, update and delete rights for a named object, plus read and update rights per
 * field.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ObjectPermissionsContract{
        public string Name;
        public RequestResultContract RequestResult;
        public PermissionsContract GeneralPermissions;
        public PermissionsItemContract[] FieldPermissions;
    }
}
