/*
 * Holds an id, a description and a culture, all as plain strings with no checks.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LanguageCodeContract{
        public string Id;
        public string Description;
        public string Culture;
    }
}
