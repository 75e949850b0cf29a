/*
 * Settings for a database-settings backup action: a target file path, a password and an encrypt
 * flag. It reports a fixed action type and no client, multi-client or SQL-initialisation
 * dependence.
 */
using System;
using System.Xml.Serialization;
using IxtaVik;

namespace RenvaVex
{
  public class BackupDBSettingsSettings : Settings,IActionSettings,ISettings, IXmlSerializable
  {
    public String BackupFilePath { get; set; }
    public String Password { get; set; }
    public Boolean Encrypt { get; set; }

    public bool ClientDependent { get { return false; } }
    public bool MultiClientDependent { get { return false; } }
    public bool InitSQL { get { return false; } }

    public ActionType ActionType
    {
      get { return RenvaVex.ActionType.BackupDBSettings; }
    }

    /// <summary>
    /// Localized label, a space, then the path; a null path leaves the label with a trailing space.
    /// </summary>
    public string Details
    {
      get { return TzLocalization.CreateText(307069, "DB Settings Backup:") + " " + BackupFilePath; }
    }
  }
}
