/*
 * Holds one key string and one value string, the same shape as KeyValueContract.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ListItemContract{
        public string Key;
        public string Value;
    }
}
