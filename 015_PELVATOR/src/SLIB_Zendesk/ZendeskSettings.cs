namespace SelteVo
{
    /// <summary>
    /// Zugang zum Zendesk-Support (TzForm_ZendeskRequestList, TzForm_ZendeskRequest): Adresse, Benutzer ("mail/token")
    /// und API-Token. Der Benutzer wird von den Formularen aus der eingegebenen E-Mail gesetzt.
    /// </summary>
    public static class ZendeskSettings
    {
        public static string Url { get; set; } = "https://obbenix.zendesk.com";

        public static string User { get; set; } = string.Empty;

        public static string Password { get; set; } = string.Empty;
    }
}
