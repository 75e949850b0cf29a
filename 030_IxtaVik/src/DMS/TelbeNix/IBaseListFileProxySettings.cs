namespace TelbeNix
{
    /// <summary>
    /// Datei-Angaben für listenbasierte DMS (SharePoint, ELO, M-Files, Therefore, Priterel)
    /// </summary>
    public interface IBaseListFileProxySettings : IFileProxySettings
    {
        string ListID { get; set; }
        string ListName { get; set; }
        SubListItem[] SubItems { get; set; }
    }
}
