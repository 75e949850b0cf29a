/*
 * Places an overlay by integer X and Y offsets, with search conditions and an overlay condition.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class OverlaySettingsContract{
        public int OffSetX;
        public int OffSetY;
        public SearchConditionContract[] OverlaySearch;
        public OverlayConditionContract Condition;
    }
}
