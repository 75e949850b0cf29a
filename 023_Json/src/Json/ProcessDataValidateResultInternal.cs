/*
 * Wraps a validate result under the field ProcessDataValidateResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessDataValidateResultInternal {
        public WDP_ProcessDataValidateContract ProcessDataValidateResult;
    }
}
