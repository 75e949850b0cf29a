namespace IxtaVik
{
    public enum TzDWIntegratorAction
    {
        OPEN,
        DOWNLOAD,
        DOWNLOAD_AND_OPEN,
        // Namen, unter denen die Mandanteneigenschaften (015 TzFormClientDetail) die Aktionen führen
        ACTION_OPEN = OPEN,
        ACTION_DOWNLOAD = DOWNLOAD,
        ACTION_OPEN_DOWNLOAD = DOWNLOAD_AND_OPEN,
        OPENMD5 = DOWNLOAD_AND_OPEN,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (DocuWare: öffnen, herunterladen, beides)
        OpenWindow = OPEN,
        Download = DOWNLOAD,
        OpenWindowDownload = DOWNLOAD_AND_OPEN,
        // Namen, unter denen die DocuWare-Einstellungen (015 TzDWSettingsControl) ihre Test-Knöpfe führen
        CustomResult = OPEN,
        CustomResultButDownload = DOWNLOAD,
        DefaultResult = DOWNLOAD_AND_OPEN,
    }
}
