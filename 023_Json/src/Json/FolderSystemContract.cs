/*
 * Plain data holder: id strings, two localized texts, Hidden and Private flags, and rights as a
 * string array.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FolderSystemContract
    {
        public string Id;
        public StringGlobalContract Name;
        public StringGlobalContract Description;
        public string ProtectionDomainId;
        public bool Hidden;
        public bool Private;
        public string[] AccessRightsEnum;

    }
}
