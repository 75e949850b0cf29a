using IxtaVik;

namespace DradeRen
{
    /// <summary>
    /// Argumente von "Obbenix SQL Restore": die Verben (-install, -uninstall, -backup, -restore), die Schalter
    /// (-sspi, -auto) und die Argumente mit Wert (-database="...", -path="...", -login="...", -password="...", -instance="...")
    /// </summary>
    public enum TzSQLRestoreCommandArg
    {
        [TzCommandLine(new string[] { "install" }, false)]
        install,

        [TzCommandLine(new string[] { "uninstall" }, false)]
        uninstall,

        [TzCommandLine(new string[] { "backup" }, false)]
        backup,

        [TzCommandLine(new string[] { "restore" }, false)]
        restore,

        /// <summary>Sicherung/Wiederherstellung nur mit den gespeicherten Einstellungen (Kommandozeile wird nicht gelesen)</summary>
        [TzCommandLine(new string[] { "auto" }, false)]
        auto,

        [TzCommandLine(new string[] { "sspi" }, false)]
        sspi,

        [TzCommandLine(new string[] { "database" }, true)]
        database,

        [TzCommandLine(new string[] { "path" }, true)]
        path,

        [TzCommandLine(new string[] { "login" }, true)]
        login,

        [TzCommandLine(new string[] { "password" }, true)]
        password,

        [TzCommandLine(new string[] { "instance" }, true)]
        instance
    }
}
