/*
 * Pairs one string key with one string value; both stay null until set.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class KeyValueContract{
        public string Key;
        public string Value;
    }
}
