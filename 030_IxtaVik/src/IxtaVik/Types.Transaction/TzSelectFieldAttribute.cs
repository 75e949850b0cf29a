/*
 * Holds one selectable field's display settings (visibility, order, column width and
 * visible-on-init) inside a TzSelectFieldDataRow, so the whole set can be handed out or loaded
 * through DataRow. ParentItem has to be set first: it writes the item's field id into the row and
 * supplies the table enum for SetSelectFiled and the item enum CompareTo falls back on. Reset
 * restores the defaults captured at construction.
 */
namespace IxtaVik {
  using System;
  using System.Xml.Serialization;

  public class TzSelectFieldAttribute : Attribute, IComparable {
    public TzSelectFieldAttribute(bool defVisible, bool alwaysSelectable = false, int defOrder = -1) {
      m_dataRow = new TzSelectFieldDataRow();
      m_defVisible = defVisible;
      Visible = m_defVisible;
      m_defOrder = defOrder;
      Order = m_defOrder;
      ColumnWidth = -1;                         //width is default
      m_alwaysSelectable = alwaysSelectable;
      m_defOrder = defOrder;
    }
    public TzSelectFieldAttribute(bool defVisible, int defOrder) : this(defVisible, false, defOrder) {
    }

    public TzDataViewItem ParentItem {
      get {
        return m_parentItem;
      }
      set {
        m_parentItem = value;
        if(m_parentItem == null) {
          return;
        }
        m_dataRow[TzSelectFieldFilter.itemFID].Value = m_parentItem.ItemFID;
      }
    }
    public bool Visible {
      get {
        return m_dataRow[TzSelectFieldFilter.isVisible].BooleanValue;
      }
      set {
        m_dataRow[TzSelectFieldFilter.isVisible].Value = value;
      }
    }
    public bool VisibleOnInit {
      get {
        return m_dataRow[TzSelectFieldFrnFilter.visibleOnInit].BooleanValue;
      }
      set {
        m_dataRow[TzSelectFieldFrnFilter.visibleOnInit].Value = value;
      }
    }
    /// <summary>
    /// A field hidden by default still counts as selectable when it was constructed with
    /// alwaysSelectable true.
    /// </summary>
    public bool Selectable {
      get {
        return Visible || m_alwaysSelectable;
      }
    }
    public int Order {
      get {
        return m_dataRow[TzSelectFieldFilter.fieldOrder].IntValue;
      }
      // Negative orders are ignored, so the -1 passed from the constructor leaves the row as it
      // is. The first non-negative order assigned becomes the default that Reset returns to.
      set {
        if(value < 0) {
          return;
        }

        if(m_defOrder < 0) {
          m_defOrder = value;
        }
        m_dataRow[TzSelectFieldFilter.fieldOrder].Value = value;
      }
    }
    public int ColumnWidth {
      get {
        return m_dataRow[TzSelectFieldFilter.columnWidth].IntValue;
      }
      set {
        m_dataRow[TzSelectFieldFilter.columnWidth].Value = value;
      }
    }
    public TzDataRow DataRow {
      get {
        return m_dataRow;
      }
      // Copies through the property setters rather than replacing the row, so a negative order in
      // the incoming row is skipped and the field id set by ParentItem stays.
      set {
        Visible = value[TzSelectFieldFilter.isVisible].BooleanValue;
        Order = value[TzSelectFieldFilter.fieldOrder].IntValue;
        ColumnWidth = value[TzSelectFieldFilter.columnWidth].IntValue;
        VisibleOnInit = value[TzSelectFieldFrnFilter.visibleOnInit].BooleanValue;
      }
    }

    public bool SetSelectFiled(TzFilter flt, TzFilter frnFlt) {
      if(m_parentItem == null) {
        return false;
      }

      // Foreign items add their table to the second filter and others to the first; false means no
      // parent item is set yet.
      if(m_parentItem.IsForeign) {
        frnFlt |= m_parentItem.TableEnum;
      } else {
        flt |= m_parentItem.TableEnum;
      }
      return true;
    }

    public void Reset() {
      Order = m_defOrder;
      Visible = m_defVisible;
      ColumnWidth = 0;
    }

    /// <summary>
    /// Fields with order -1 sort after every ordered field, and two unordered fields are ranked by
    /// their parent items' enum, which needs ParentItem set on both; e.g. orders 3, -1, 1 sort as
    /// 1, 3, -1.
    /// </summary>
    public int CompareTo(object obj) {
      TzSelectFieldAttribute item = obj as TzSelectFieldAttribute;
      if(item == null) {
        return 0;
      }

      if(this.Order == -1) {
        return (item.Order == -1 ?
          this.ParentItem.ItemEnum.CompareTo(item.ParentItem.ItemEnum) :
          1);
      }
      if(item.Order == -1) {
        return -1;
      }
      if(item.Order > this.Order) {
        return -1;
      }
      if(item.Order < this.Order) {
        return 1;
      }
      return 0;
    }

    private TzDataViewItem m_parentItem;
    private TzSelectFieldDataRow m_dataRow;
    private bool m_alwaysSelectable;
    private bool m_defVisible = true;
    private int m_defOrder = -1;
  }
}
