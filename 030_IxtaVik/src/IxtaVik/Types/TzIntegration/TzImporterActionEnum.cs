namespace IxtaVik
{
    public enum TzImporterActionEnum
    {
        NONE,
        WITH_PARTY_EXIST_WARNING,
        NEW_PARTY,
        UPDATE_PARTY,
        WITH_NEW_ACCOUNT_WARNING,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden: Zeilen ohne besondere Behandlung hinzufügen
        Add = NONE,
    }
}
