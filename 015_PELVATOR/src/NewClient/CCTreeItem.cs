/*
 * Pairs a cost-center data row with the TreeNode that displays it, and derives the node's text,
 * icon index and type flags from that row. Init creates a fresh row and stores the item in the
 * node's Tag, so code that holds only a node, such as a drag-and-drop handler, can get back to the
 * item. The node's text and images do not follow the row: Update must be called after the row
 * changes to copy Name and ImageIndex into the node.
 */
using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor {
  /// <summary>
  /// Beinhaltet die Kopbezeichnung, ein Treenode, 
  /// einen Imageindex (Symbol für den Knotentyp) und die ID aus der Datenbank
  /// </summary>
  public class CCTreeItem {

    #region Fields

    private TzCostCenterDataRow   row;
    private TreeNode              m_node;
    private bool                  m_isOpen;
    #endregion Fields

    #region Constructors

    public CCTreeItem() {
      m_node = new TreeNode();
      Init();
    }

    public CCTreeItem(TzCostCenterType type) {
      m_node = new TreeNode();
      Init();
      // Sets the type after Init, because Init replaces the row; this way the type lands on the
      // row the item keeps.
      row.Type = type;
    }
    #endregion Constructors


    #region Properties

    public string Name { 
      get { 
        return row.ToFullString();
      }
    }

    public TreeNode Node { get { return m_node; } }

    public TzCostCenterDataRow Row { get { return row; } }

    /// <summary>
    /// True for every type except Group, so it is always the negation of IsGroup.
    /// </summary>
    public bool IsElement { 
      get {
        if (row.Type == TzCostCenterType.Group) {
          return false;
        } else {
          return true;
        }
      }
    }

    public bool IsGroup { 
      get {
        if (row.Type == TzCostCenterType.Group) {
          return true;
        } else {
          return false;
        }
      }
    }

    public bool IsCostCenter {
      get { return Row.Type == TzCostCenterType.CostCenter; }
    }
    public bool IsCostCenterMethod {
      get { return Row.Type == TzCostCenterType.CCMethod; }
    }
    public bool IsProject {
      get { return Row.Type == TzCostCenterType.Project; }
    }
    public int ID {
      get { return row.ID; }
      set { row.ID = value; }
    }

    public int GroupID {
      get { return row[TzCostCenterFilter.CCGroupID].IntValue; }
      set { row[TzCostCenterFilter.CCGroupID].Value = value; }
    }

    public int ParentID {
      get { return row[TzCostCenterFilter.CCParID].IntValue; }
      set { row[TzCostCenterFilter.CCParID].Value = value; }
    }

    public bool IsNew { get { return Row.IsNew; } }

    public bool IsOpen {
      get { return m_isOpen; }
      set { m_isOpen = value; }
    }

    /// <summary>
    /// Index into the ImageList of the tree that shows the node; a type other than the four listed
    /// gives -1.
    /// </summary>
    public int ImageIndex {
      get {
        switch (row.Type) {
          case TzCostCenterType.CostCenter: return 0; 
          case TzCostCenterType.Group: return 1; 
          case TzCostCenterType.CCMethod : return 2; 
          case TzCostCenterType.Project : return 3; 
          default: return -1;
        } // switch
      }
    }
    #endregion Properties

    #region Helpers

    private void Init() {
      m_isOpen = false;
      row = new TzCostCenterDataRow();
      m_node.Tag = this;
    }

    /// <summary>
    /// Ermittelt den Anzeigestring aus den Teilstrings und verwaltet das Symbol
    /// </summary>
    public void Update() {
      m_node.Text = Name;
      m_node.ImageIndex = ImageIndex;
      m_node.SelectedImageIndex = ImageIndex;
    }
    


    #endregion Helpers
    
  }



}
