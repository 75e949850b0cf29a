namespace AlmeDex
{
    /// <summary>
    /// Text-IDs der Wiederherstellung im Agenten (TzRestoreDBControl). Die Nummern sind nach den letzten belegten
    /// Texten des Agenten (284xxx) vergeben; ohne Übersetzung bleibt der englische Text der Spalte.
    /// </summary>
    public enum TzMessageID
    {
        Restore_BackupPath = 284394,
        Restore_Folder = 284395,
        Restore_State = 284396,
        Restore_Action = 284397,
        Restore_Backup = 284398,
        Restore_Restore = 284399,
    }
}
