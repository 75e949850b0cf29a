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
        // Namen, unter denen der Client (015 TzDataViewManager.Export) die Aktion je Zielmandant übergibt:
        // Zeilen einfügen (Export in eine Datei)
        Import = Insert,
        // Parteien: bestehende Nummer melden (PartyWithSameNumberAlreadyExists), dann ersetzen oder neu anlegen
        SkipExisting = WITH_PARTY_EXIST_WARNING,
        OverwriteExisting = UPDATE_PARTY,
        CreateAlways = NEW_PARTY,
        // MWST-Codes: die bestehenden des Zielmandanten löschen, dann einfügen
        ImportWithDelete = 8,
    }
}
