using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Ablage der Dokumente (Archivpfad) der Instanz ändern für den Server-Agenten (TzCommand.SetArchivePath, 013 AlmeDex
    /// TzFormMain.SetArchivePath), aus TzNetClientCommands.cs hierher verschoben: der Rest jener Datei ist noch nicht im Build.
    /// Den Inhalt der alten Ablage zieht OnTransactionFileManager.ChangeRootPath mit um.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSetArchivePath()
        {
            var inst = Server.Settings.Current;
            var newArchivePath = (string)ds_in.Tables["Settings"].Rows[0]["archivePath"];
            var error = OnTransactionFileManager.ChangeRootPath(TZ_CI, ref newArchivePath);
            if (error != TzCommandError.NONE)
                return error;
            inst.ArchivePath = newArchivePath;
            ServiceLocator.SettingsProvider.SaveInstanceSettings(inst, OnServerSettingsChanged);
            return TzCommandError.NONE;
        }
    }
}
