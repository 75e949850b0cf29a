/*
 * Describes a DMS transaction synchronization action. Four switches, all on by default, choose
 * what is synced and whether it is confirmed automatically. The fixed properties mark the action
 * as client- and multi-client-dependent and as needing SQL setup.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using TelbeNix;
using PelvaTor;
using IxtaVik;

namespace RenvaVex
{
  public class DmsTransactionSynchronizationSettings:
    Settings,IActionSettings, ISettings, IXmlSerializable
  { 
    public bool AutoConfirm { get; set; } = true;
    public bool SyncPayables { get; set; } = true;
    public bool SyncReceivables { get; set; } = true;
    public bool SyncTransaction { get; set; } = true;

    public ActionType ActionType { get { return RenvaVex.ActionType.DmsTransactionSynchronization; } }
    public bool ClientDependent { get { return true; } }
    public bool MultiClientDependent { get { return true; } }
    /// <summary>
    /// Unlike the fixed English text of the update-check action, this detail text goes through
    /// localization.
    /// </summary>
    public string Details { get { return TzLocalization.Localize("DMS transaction synchronization"); } }
    public bool InitSQL { get { return true; } }
  }
}
