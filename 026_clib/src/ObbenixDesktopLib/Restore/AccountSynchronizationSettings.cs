/*
 * Holds the options for the account synchronization action: the account code, the folder for
 * statement files, and whether existing transactions may be overwritten. It is client-dependent
 * and needs SQL setup.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ServiceModel;
using System.DirectoryServices;

using Microsoft.Win32;
using System.Windows.Forms;

using TelneZa;
using TelbeNix;
using PelvaTor;
using IxtaVik;
using RenvaVex;

namespace RenvaVex
{
  public class AccountSynchronizationSettings :
    Settings, IActionSettings, ISettings, IXmlSerializable
  {
    public string AccountCode { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to an "AccSyncStatements" folder under the shared public documents folder, resolved
    /// when the object is created; the interpolation only wraps the combined path.
    /// </summary>
    public string StatementsFolder { get; set; } = $"{Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), @"AccSyncStatements")}";
    public ActionType ActionType { get { return RenvaVex.ActionType.AccountSynchronization; } }
    public bool ClientDependent { get { return true; } }
    public bool MultiClientDependent { get { return false; } }
    public string Details { get { return "Account synchronization"; } }
    public bool OverrideExistTransactions { get; set; }
    public bool InitSQL { get { return true; } }
  }
}
