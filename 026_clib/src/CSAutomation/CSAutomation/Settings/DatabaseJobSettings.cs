/*
 * Shared settings for jobs that run against databases. The base stores whether all databases or
 * only a listed subset are targeted, and whether users are dropped. It routes ActionType and
 * Details through two abstract hooks. Each subclass here supplies only its action type and
 * localized description, one for backup and one for index rebuild.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
  public abstract class DatabaseJobSettings : Settings,IActionSettings,ISettings, IXmlSerializable
  {
    /// <summary>
    /// Defaults target every database, with an empty list and no user dropping, so DataBases is
    /// non-null after construction unless a setter replaces it.
    /// </summary>
    public DatabaseJobSettings()
    {
      DropAllUsers = false;
      AllDatabases = true;
      DataBases = new List<String>();
    }

    public bool InitSQL{ get { return false; } }
    public bool ClientDependent { get { return false; } }
    public bool MultiClientDependent { get { return false; } }

    public Boolean DropAllUsers { get; set; }
    public Boolean AllDatabases { get; set; }
    public List<String> DataBases { get; set; }

    /// <summary>
    /// Both interface members are read-only wrappers, so a subclass decides the values by
    /// overriding the hooks, not these properties.
    /// </summary>
    public ActionType ActionType { get { return OnGetActionType(); } }
    public string Details { get { return OnGetDetails(); } }

    public abstract ActionType OnGetActionType();
    public abstract String OnGetDetails();
  }

  public class DBBackupSettings : DatabaseJobSettings
  {
    public override ActionType OnGetActionType()
    {
      return RenvaVex.ActionType.DatabaseBackup;
    }

    public override string OnGetDetails()
    {
      return TzLocalization.CreateText(307070, "Backup Databases");
    }
  }

  /// <summary>
  /// Indizes der gewählten Datenbanken neu aufbauen (Server: DBRebuildIndexesAction)
  /// </summary>
  public class DBRebuildIndexesSettings : DatabaseJobSettings
  {
    public override ActionType OnGetActionType()
    {
      return RenvaVex.ActionType.DatabaseRebuildIndexes;
    }

    public override string OnGetDetails()
    {
      return TzLocalization.CreateText(284336, "Rebuild DB Indexes");
    }
  }
}
