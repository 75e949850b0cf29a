/*
 * Pairs a mail address string with its display name; neither is checked here.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MailAddressContract{
        public string Address;
        public string DisplayName;
    }
}
