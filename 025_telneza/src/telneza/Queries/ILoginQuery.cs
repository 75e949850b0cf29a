namespace TelneZa.Queries
{
    /// <summary>
    /// Anmeldung am Server (CMD_GLOBAL_LOGIN); Ergebnis: Mandanten, Geschäftsjahre, MWST-Perioden.
    /// </summary>
    internal interface ILoginQuery : IResultQuery<LoginQueryResult>
    {
    }

    /// <summary>
    /// Abmeldung vom Server (CMD_GLOBAL_LOGOUT).
    /// </summary>
    internal interface ILogoutQuery : IResultQuery<bool>
    {
    }
}
