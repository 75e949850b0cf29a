/*
 * Identifies an object by two id strings and an object type string.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ObjectIdContract{
        public string Id;
        public string ObjectId;
        public string ObjectTypeEnum;
    }
}
