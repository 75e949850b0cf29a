/*
 * Wraps an auto-complete result whose type is the same as the init result's.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessDataAutoCompleteResultInternal {
        public WDP_ProcessDataInitContract ProcessDataAutoCompleteResult;
    }
}
