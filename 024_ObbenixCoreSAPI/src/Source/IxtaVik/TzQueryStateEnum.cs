namespace IxtaVik
{
    public enum TzQueryStateEnum
    {
        NONE = 0,
        OK = 1,
        RESET = 2,
        BREAK = 3,
        NODATA = 4,
        TIMEOUT = 5,
        WRONG_HEADER = 6,
        WRONG_VERSION = 7,
        // Lesen fehlgeschlagen (andere Ausnahme als Verbindungsende, Zeitüberschreitung, Kopf oder Version)
        ReadFailed = 8,
        // Senden fehlgeschlagen (andere Ausnahme als Verbindungsende oder Zeitüberschreitung)
        WriteFailed = 9
    }
}
