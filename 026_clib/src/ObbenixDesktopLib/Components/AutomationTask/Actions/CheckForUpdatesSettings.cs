/*
 * Holds the options for the check-for-updates automation action. The three switches default to
 * true, and the fixed properties report no SQL setup and no client dependency.
 */
using System.Xml.Serialization;
using PelvaTor;
using TelneZa;
using IxtaVik;

namespace RenvaVex
{
  public class CheckForUpdatesSettings : Settings, IActionSettings, ISettings, IXmlSerializable
  {
    public bool AutoUpdate { get; set; } = true;
    public bool ShowMessages { get; set; } = true;
    public bool AskUser { get; set; } = true;
    public bool InitSQL { get { return false; } }
    public bool ClientDependent { get { return false; } }
    public ActionType ActionType { get { return RenvaVex.ActionType.CheckForUpdates; } }
    public string Details { get { return "Check for updates"; } }
    public bool MultiClientDependent { get { return false; } }
  }
}
