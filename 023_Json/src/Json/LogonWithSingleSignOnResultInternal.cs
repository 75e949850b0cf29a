/*
 * Wraps a logon result contract under the field LogonWithSingleSignOnResult.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LogonWithSingleSignOnResultInternal {
        public LogonResultContract LogonWithSingleSignOnResult;
    }
}
