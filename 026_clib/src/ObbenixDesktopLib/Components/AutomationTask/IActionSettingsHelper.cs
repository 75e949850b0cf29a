/*
 * Sorts action settings into automation task types by looking up their action type in three fixed
 * sets. Report tasks accept only report actions. Client tasks accept the synchronization and
 * reconciliation actions, and Database tasks accept the backup and index actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using PelvaTor;
using IxtaVik;

namespace RenvaVex
{
  public static class IActionSettingsHelper
  {
    /// <summary>
    /// An action type outside all three sets, such as CheckForUpdates, matches only when All is
    /// asked for.
    /// </summary>
    public static bool IsType(this IActionSettings settings, AutomationTaskType type)
    {
      switch (type)
      {
        case AutomationTaskType.Report:
          return reportActions.Contains(settings.ActionType);
        case AutomationTaskType.Client:
          return clientActions.Contains(settings.ActionType);
        case AutomationTaskType.Database:
          return maintenanceActions.Contains(settings.ActionType);
        case AutomationTaskType.All:
          return true;
        // Any other task type value matches no action.
        default:
          return false;
      }
      
    }

    /// <summary>
    /// The sets are static and are built once, before the helper is first used; the lookup never
    /// changes them.
    /// </summary>
    static System.Collections.Generic.HashSet<ActionType> reportActions =
      new System.Collections.Generic.HashSet<ActionType>(new[]{
        ActionType.ReportAction
      });
    
    static System.Collections.Generic.HashSet<ActionType> clientActions =
      new System.Collections.Generic.HashSet<ActionType>(new[]{
        ActionType.Reconciliation,
        ActionType.SyncBanks,
        ActionType.SyncCurrency,
        ActionType.AccountSynchronization,
        ActionType.DmsTransactionSynchronization
      });
    
    static System.Collections.Generic.HashSet<ActionType> maintenanceActions =
      new System.Collections.Generic.HashSet<ActionType>(new[]{
        ActionType.BackupDBSettings,
	      ActionType.DatabaseBackup,
	      ActionType.DatabaseRebuildIndexes
      });
  }
}
