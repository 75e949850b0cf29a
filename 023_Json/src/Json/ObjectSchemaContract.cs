/*
 * Describes a named object's schema: its field schemas, a request result, a master data
 * translation flag, and text packs for the description, accept, cancel and translation title.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ObjectSchemaContract{
        public string Name;
        public bool UseMasterDataTranslations;
        public RequestResultContract RequestResult;
        public CultureStringPackContract Description;
        public ObjectFieldSchemaContract[] FieldSchemes;
        public CultureStringPackContract AcceptText;
        public CultureStringPackContract CancelText;
        public CultureStringPackContract TranslationTitleText;
    }
}
