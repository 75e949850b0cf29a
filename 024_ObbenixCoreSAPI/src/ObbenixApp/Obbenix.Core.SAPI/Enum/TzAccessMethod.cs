namespace IxtaVik
{
    /// <summary>
    ///     <para>Liste der Zugriffe</para>
    /// </summary>
    public enum TzAccessMethod : byte
    {
        /// <summary>Kein Zugriff</summary>
        NONE = 0,
        /// <summary>Daten lesen</summary>
        SELECT = 1 << 0,
        /// <summary>Datensatz neu erfassen</summary>
        INSERT = 1 << 1,
        /// <summary>Datensatz bearbeiten</summary>
        UPDATE = 1 << 2,
        /// <summary>Hard delete</summary>
        DELETE = 1 << 3,
        /// <summary>alias INSERT | UPDATE</summary>
        UPSERT = INSERT | UPDATE,

        /// <summary>Alle Zugriffe zulässig</summary>
        ALLOWED = 0xff
    }
}
