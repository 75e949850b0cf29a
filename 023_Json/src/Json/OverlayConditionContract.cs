/*
 * Limits an overlay by a protection domain filter string and property search conditions.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class OverlayConditionContract{
        public string ProtectionDomainFilter;
        public SearchConditionContract[] PropertyFilters;
    }
}
