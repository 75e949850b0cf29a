namespace PelvaTor
{
    /// <summary>
    /// Text-IDs der Meldungen der Bankverbindungs-Einstellungen (FormBCManagerSettings).
    /// </summary>
    public enum TzBCMStrings
    {
        ERROR_SETTINGS_CANT_BE_NULL = 316408,
        ERROR_UNKNOWN_SETTINGS = 316409,
    }
}
