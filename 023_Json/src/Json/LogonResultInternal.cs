/*
 * Wraps a logon result contract under the single field LogonResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LogonResultInternal {
        public LogonResultContract LogonResult;
    }
}
