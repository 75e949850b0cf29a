/*
 * Pairs a string key with an array of string values, each null until set.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class KeyValuePairContract{
        public string Key;
        public string[] Values;
    }
}
