/*
 * Wraps an external-list result under the field ProcessDataGetExternalListResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessDataGetExternalListResultInternal {
        public WDP_ProcessDataGetExternalListContract ProcessDataGetExternalListResult;
    }
}
