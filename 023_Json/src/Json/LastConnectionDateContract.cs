/*
 * Carries the last logon and logoff dates as strings, so parsing is up to the caller.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LastConnectionDateContract{
        public string LastLogonDate;
        public string LastLogoffDate;
    }
}
