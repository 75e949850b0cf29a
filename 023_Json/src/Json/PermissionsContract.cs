/*
 * Holds four bools for read, create, update and delete rights, each false unless set.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class PermissionsContract{
        public bool CanRead;
        public bool CanCreate;
        public bool CanUpdate;
        public bool CanDelete;
    }
}
