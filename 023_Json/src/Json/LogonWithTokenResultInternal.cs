/*
 * Wraps a logon result contract under the field LogonWithTokenResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LogonWithTokenResultInternal {
        public LogonResultContract LogonWithTokenResult;
    }
}
