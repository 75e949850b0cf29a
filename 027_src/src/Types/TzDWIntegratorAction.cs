namespace IxtaVik
{
    public enum TzDWIntegratorAction
    {
        OPEN,
        DOWNLOAD,
        DOWNLOAD_AND_OPEN
    }
}
