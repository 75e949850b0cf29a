/*
 * Pairs a property type id string with a localized StringGlobalContract name.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FriendlyNameContract
    {
        public string PropertyTypeId;
        public StringGlobalContract Name;

    }
}
