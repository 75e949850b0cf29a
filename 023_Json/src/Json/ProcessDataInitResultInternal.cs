/*
 * Wraps an init result under the field ProcessDataInitResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessDataInitResultInternal {
        public WDP_ProcessDataInitContract ProcessDataInitResult;
    }
}
