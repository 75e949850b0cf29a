using IxtaVik;

namespace RenvaVex
{
  /// <summary>
  /// Maske der Datensicherung der Datenbanken (DBBackupSettings): die Wahl der Datenbanken
  /// </summary>
  public class DBBackupSetup : DBSelectionControl
  {
    protected override string CaptionString => TzLocalization.CreateText(307070, "Backup Databases");
  }

  /// <summary>
  /// Maske des Neuaufbaus der Indizes (DBRebuildIndexesSettings): die Wahl der Datenbanken
  /// </summary>
  public class DBRebuildIndexesSetup : DBSelectionControl
  {
    protected override string CaptionString => TzLocalization.CreateText(284336, "Rebuild DB Indexes");
  }
}
