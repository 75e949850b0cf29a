/*
 * Names the fields of the GlobalLogin setup table as enum members. Each member carries a column
 * name and field type through TzField, with no descriptions or joins. Alias names at the end reuse
 * member values, so either spelling selects the same field.
 */
namespace IxtaVik
{
    [TzSetupTable(TzTable.GlobalLogin)]
    public enum TzGlobalLoginFilter
    {
        [TzField("login", TzFieldType.String)]
        login,
        [TzField("password", TzFieldType.String)]
        password,
        [TzField("isAutoClient", TzFieldType.False)]
        isAutoClient,
        [TzField("isDropUser", TzFieldType.False)]
        isDropUser,
        [TzField("isSSO", TzFieldType.False)]
        isSSO,
        [TzField("isSysLogin", TzFieldType.False)]
        isSysLogin,
        /// <summary>
        /// The only flag typed True. isAutoClient, isDropUser, isSSO, isSysLogin, isAPILogin and
        /// isDebug use False.
        /// </summary>
        [TzField("autoSetContraAccount", TzFieldType.True)]
        autoSetContraAccount,
        [TzField("locLanguage", TzFieldType.String)]
        locLanguage,
        /// <summary>
        /// locVersion, version and clientVersion use the Version type, while appVersion is a plain
        /// String.
        /// </summary>
        [TzField("locVersion", TzFieldType.Version)]
        locVersion,
        [TzField("installationCode", TzFieldType.String)]
        installationCode,
        [TzField("isAPILogin", TzFieldType.False)]
        isAPILogin,
        [TzField("version", TzFieldType.Version)]
        version,
        [TzField("clientVersion", TzFieldType.Version)]
        clientVersion,
        [TzField("passkey", TzFieldType.String)]      
        passkey,
        [TzField("appID", TzFieldType.String)]
        appID,
        /// <summary>
        /// ID, PID and parentPID are the Guid fields.
        /// </summary>
        [TzField("ID", TzFieldType.Guid)]
        ID,
        [TzField("PID", TzFieldType.Guid)]
        PID,
        [TzField("instance", TzFieldType.String)]
        instance,
        [TzField("isDebug", TzFieldType.False)]
        isDebug,
        [TzField("app", TzFieldType.String)]
        app,
        [TzField("appVersion", TzFieldType.String)]
        appVersion,
        [TzField("debugLevel", TzFieldType.String)]
        debugLevel,
        /// <summary>Anmeldetoken des Clients (Anmeldung über einen Dienst)</summary>
        [TzField("token", TzFieldType.String)]
        token,
        /// <summary>ID des Eltern-Clients (eine zweite Verbindung desselben Programms)</summary>
        [TzField("parentPID", TzFieldType.Guid)]
        parentPID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        IsSysLogin = isSysLogin,
        Login = login,
        InstallationCode = installationCode,
        Password = password,
        AppID = appID,
        ApplicationName = app,
        ClientPassKey = passkey,
        ClientVersion = clientVersion,
        IsApiLogin = isAPILogin,
        IsAutoClient = isAutoClient,
        IsContraAcc = autoSetContraAccount,
        IsDebug = isDebug,
        /// <summary>
        /// IsWindowsLogin and IsTrustedConnection both equal isSSO (4), and LoginVersion and
        /// Version both equal version (11). Formatting one of these values may return either of its
        /// names.
        /// </summary>
        IsWindowsLogin = isSSO,
        LoginVersion = version,
        ProductVersion = appVersion,
        Version = version,
        RedirectTo = instance,
        CmdDebug = debugLevel,
        IsTrustedConnection = isSSO,
        Token = token,
        /// <summary>
        /// token (22) and parentPID (23) are the last real members. Fields appended after them
        /// leave the earlier values unchanged.
        /// </summary>
        ParentPID = parentPID,
        #endregion
    }
}
