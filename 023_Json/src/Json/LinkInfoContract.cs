/*
 * Describes a link by target id, an object type string and a parent-link flag.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LinkInfoContract{
        public string LinkTargetId;
        public string ObjectTypeEnum;
        public bool IsParentLink;
    }
}
