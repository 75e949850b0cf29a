/*
 * Wraps a logon result contract under the field LogonWithNewPasswordResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LogonWithNewPasswordResultInternal {
        public LogonResultContract LogonWithNewPasswordResult;
    }
}
