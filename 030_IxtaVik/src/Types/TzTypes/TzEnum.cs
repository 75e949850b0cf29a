namespace IxtaVik {
    public enum TzCoincidenceAction : byte {
        INSERT,             // new insert
        USE_EXISTING,       // use existing without processing any changes against it
        UPDATE_EXISTING,    // use existing and process the changes against it e.g. update account balances
        DENIAL,              // only for none archive/index coincidence -> there is no action on exact match
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Insert = INSERT,
        New = INSERT,
        None = INSERT,
        Use = USE_EXISTING,
        Original = USE_EXISTING,
        Update = UPDATE_EXISTING,
        Replace = UPDATE_EXISTING,
        UpdateNew = UPDATE_EXISTING,
        Append = UPDATE_EXISTING,
        // Auswahl "bei Übereinstimmung" des Imports (015 TzFormImport): abweisen bzw. den vorhandenen Eintrag verwenden
        Cancel = DENIAL,
        Coincidence = USE_EXISTING,
    }
    
}
