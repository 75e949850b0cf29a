namespace FenvaVik
{
    /// <summary>
    /// Rückgabewerte (Exit-Codes) von FenvaVik für die Installation: -checksql, -install, Dienststart
    /// </summary>
    public enum Errors
    {
        /// <summary>Ausnahme (wie der Rückgabewert von Main nach einer Ausnahme)</summary>
        Exception = -1,
        /// <summary>ausgeführt</summary>
        NoError = 0,
        /// <summary>-checksql: SQL Server älter als 2008 (Version &lt; 10)</summary>
        NotSupportedSQLVer = 2,
    }
}
