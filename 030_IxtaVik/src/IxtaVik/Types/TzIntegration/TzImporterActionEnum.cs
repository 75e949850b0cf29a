namespace IxtaVik
{
    public enum TzImporterActionEnum
    {
        NONE,
        WITH_PARTY_EXIST_WARNING,
        NEW_PARTY,
        UPDATE_PARTY,
        WITH_NEW_ACCOUNT_WARNING,
        // Aktion einer Datensicht beim Import (TzDataManager.dvAction): Zeile einfügen, ändern oder löschen
        Insert,
        Update,
        Delete,
        // Name, unter dem TzDBDataViewManager (009) die Vorgabe-Aktion verwendet: Zeilen hinzufügen
        Add = Insert,
    }
}
