/*
 * Wraps a bool keep-alive outcome under KeepAliveResult; false by default.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class KeepAliveResultInternal {
        public bool KeepAliveResult;
    }
}
