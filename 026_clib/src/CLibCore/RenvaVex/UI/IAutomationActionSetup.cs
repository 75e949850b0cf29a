using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
  /// <summary>
  /// Maske einer Automatisierungs-Aktion in der Aufgaben-Maske (FormTask): zu XxxSettings gehört XxxSetup
  /// (AutomationHelper.GetSetupFromSettings)
  /// </summary>
  public interface IAutomationActionSetup
  {
    /// <summary>
    /// Füllt die Maske aus den Einstellungen; Ergebnis: die Seiten der Maske mit ihrem Titel
    /// </summary>
    Dictionary<string, Control> Setup(AutomationTask task, ISettings settings, IQueryManager manager, List<string> dbs, SetupHelper helper);

    /// <summary>
    /// Übernimmt die Eingaben in die Einstellungen; Ergebnis: der Grund, warum nicht gespeichert werden kann, sonst null
    /// </summary>
    string CanSave(AutomationTask task);
  }

  /// <summary>
  /// Maske, die den in der Aufgaben-Maske gewählten Mandanten erfahren muss
  /// </summary>
  public interface IClientChangedAutomationActionSetup : IAutomationActionSetup
  {
    void ClientChanged(string clientName);
  }

  /// <summary>
  /// Zugang einer Aktions-Maske zur Werkzeugleiste der Aufgaben-Maske
  /// </summary>
  public class SetupHelper
  {
    #region Members
    private readonly ToolStrip _toolBar;
    #endregion

    #region Constructor
    public SetupHelper(ToolStrip toolBar, ToolStripItem info, ToolStripProgressBar progressBar)
    {
      _toolBar = toolBar;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Fügt der Werkzeugleiste der Aufgaben-Maske ein Element der Aktion hinzu
    /// </summary>
    public void AddToolbarControl(ToolStripItem item)
    {
      _toolBar.Items.Add(item);
    }
    #endregion
  }
}
