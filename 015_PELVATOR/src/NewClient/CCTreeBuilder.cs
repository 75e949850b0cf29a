using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor {
  /// <summary>
  /// Klasse CCTreeBuilder
  /// zum Aufbau eine Treeview auf Basis eines TzDataTable
  /// Derzeit realsiert für die CCTreeView
  /// </summary>
  public class CCTreeBuilder {

    #region Fields

    private Dictionary <int, TzDataRow>        dictElements;       // Enthält alle Elemente
    private Dictionary <int, TzDataRow>        dictGroups;         // Enthält alle Zeilen mit Group
    private Dictionary <int, List<TzDataRow>>  dictGroupElements;  // Enthält alle Elemente pro GroupID
    private Dictionary <int, CCTreeItem>       dictTreeElements;   // Enthält alle Treeknoten
    private List <int>                         listGroupProcessed;

    #endregion Fields

    #region Properties

    public Dictionary<int, CCTreeItem> DictTreeElements { get { return dictTreeElements; } }

    #endregion Properties

    #region Constructors

    public CCTreeBuilder() {
    }

    #endregion Constructors

    #region Virtual Function

    /// <summary>
    /// Liefert die ID der Parentzeile 
    /// Achtung! Virtuelle Funktion.  Wird für unterschiedliche Module in den Maintainables überschrieben
    /// </summary> 
    protected virtual int GetParentID(TzDataRow row) {
      return row[TzCostCenterFilter.CCParID].IntValue;
    }
    
    /// <summary>
    /// Liefert die ID der Containergruppe 
    /// Achtung! Virtuelle Funktion.  Wird für unterschiedliche Module in den Maintainables überschrieben
    /// </summary> 
    protected virtual int GetGroupID(TzDataRow row) {
      return row[TzCostCenterFilter.CCGroupID].IntValue;
    }
    
    /// <summary>
    /// Liefert, ob die Zeile eine Gruppe ist
    /// Achtung! Virtuelle Funktion.  Wird für unterschiedliche Module in den Maintainables überschrieben
    /// </summary> 
    protected virtual bool IsGroup(TzDataRow row) {
      return row[TzCostCenterFilter.IsCCGroup].BooleanValue;
    }

    
    /// <summary>
    /// Erstellt ein Treenode 
    /// Achtung! Virtuelle Funktion.  Wird für unterschiedliche Module in den Maintainables überschrieben
    /// </summary> 
    protected virtual TreeNode CreateNode (TzDataRow row) {
      CCTreeItem item = new CCTreeItem();
      item.Row.Import(row);
      if (item.Row[TzCostCenterFilter.Deleted].BooleanValue) {
        item.Node.ForeColor = System.Drawing.Color.Red;
      }
      item.Update();
      dictTreeElements.Add (item.ID, item);
      item.Node.Expand();
      return item.Node;
    }

    #endregion Virtual Function

    #region Helpers

    /// <summary>
    /// Preinitialize einiger benötigter Datenstrukturen und startet die Initialisierung der
    /// Tree-Klasse
    /// </summary>
    public void Build (TzDataTable dt, TreeView tree) {
      tree.BeginUpdate();
      try {
        tree.Nodes.Clear();
        dictElements = new Dictionary<int, TzDataRow>();
        dictGroups = new Dictionary<int, TzDataRow>();
        dictGroupElements = new Dictionary<int, List<TzDataRow>>();
        dictGroupElements.Add (0, new List <TzDataRow>());
        dictTreeElements = new Dictionary <int, CCTreeItem>();
        listGroupProcessed = new List<int>();
        foreach (TzDataRow row in dt.Rows) {
          dictElements.Add (row.ID, row);
          if (IsGroup (row)) {
            dictGroups.Add (row.ID, row);
          }
          int groupID = GetGroupID (row);
          List <TzDataRow> group = null;
          if (dictGroupElements.ContainsKey(groupID)) {
            group = dictGroupElements[groupID];
          } else {
            group = new List <TzDataRow>();
            dictGroupElements.Add (groupID, group);
          }
          group.Add (row);
        }
        Build (tree.Nodes, 0);
      } finally {
        tree.EndUpdate();
      }
    }
        

    /// <summary>
    /// Rekursive Funktion zum Erstellen des Hierarchiebaums auf Basis einer
    /// flachen Zeilentabelle.
    /// </summary>
    /// <param name="nodes"> Parentnodeknoten</param>
    /// <param name="groupID"> Gruppezu der die Zeile gehört</param>
    private void Build (TreeNodeCollection nodes, int groupID) {
      if ((groupID != 0) && (!dictGroups.ContainsKey(groupID))) {
        throw new Exception ("Build Tree: group unknown");
      }
      if (!dictGroupElements.ContainsKey(groupID)) {
        // Keine Childs zu dieser Gruppe, also nix zu tun
        return;
      }
      List<TzDataRow>            group = dictGroupElements[groupID];
      List<TzDataRow>            CCs = new List<TzDataRow>();
      Dictionary <int, TzDataRow> dictCC = new Dictionary <int, TzDataRow>();

      dictGroupElements.Remove(groupID);
      listGroupProcessed.Add(groupID);
      foreach (TzDataRow row in group) {
        int parent = GetParentID(row);
        if (dictCC.ContainsKey(parent)) {
          throw new Exception ("Build Tree: parent duplicated problem");
        }
        dictCC.Add (parent, row);
      }
      // Liste nach Parent-Verkettung geordnet aufbauen.
      int parentID = 0;
      while (dictCC.Count > 0) {
        if (!dictCC.ContainsKey(parentID)) {
          throw new Exception ("Build Tree: parent problem");
        }
        TzDataRow row = dictCC[parentID];
        dictCC.Remove(parentID);
        CCs.Add (row);
        parentID = row.ID;
      }
      foreach (TzDataRow row in CCs) {
        TreeNode node = CreateNode (row);
        if (IsGroup (row) && (!listGroupProcessed.Contains(row.ID))) {
          Build (node.Nodes, row.ID);
        }
        nodes.Add (node);
      }
    }
    #endregion Helpers
    
  }


}
