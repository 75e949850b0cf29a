/*
 * Per-column sort setting kept in a TzOrderFieldDataRow: IsASC and IsOrdered read and write that
 * row. Constructor arguments fix the defaults that Reset restores. AddOrder appends this column,
 * and any additional columns, to a TzOrder only when this column is ordered.
 */
namespace IxtaVik {
  using System;

  public class TzOrderFieldAttribute : Attribute {
    public TzOrderFieldAttribute() {
      m_dataRow = new TzOrderFieldDataRow();
      // The field initializers run first, so the defaults here are ascending and not ordered.
      this.IsASC = m_defIsAsc;
      this.IsOrdered = m_defIsOrdered;
    }
    public TzOrderFieldAttribute(bool isASC) {
      m_dataRow = new TzOrderFieldDataRow();
      m_defIsAsc = isASC;
      this.IsASC = isASC;
      this.IsOrdered = m_defIsOrdered;
    }
    public TzOrderFieldAttribute(object[] additionalOrder) {
      m_dataRow = new TzOrderFieldDataRow();
      this.IsASC = m_defIsAsc;
      this.IsOrdered = m_defIsOrdered;
      m_additionalOrders = additionalOrder;
    }
    /// <summary>
    /// Only this constructor can change the ordered default; the others leave it false.
    /// </summary>
    public TzOrderFieldAttribute(bool isOrdered, bool isASC, object[] additionalOrder) {
      m_defIsAsc = isASC;
      m_defIsOrdered = isOrdered;
      m_dataRow = new TzOrderFieldDataRow();
      this.IsASC = isASC;
      this.IsOrdered = isOrdered;
      m_additionalOrders = additionalOrder;
    }

    public TzDataRow DataRow {
      get {
        return m_dataRow;
      }
      // Copies only isASC and isOrdered from the given row; the itemFID set by ParentItem is kept.
      set {
        m_dataRow[TzOrderFieldFilter.isASC].Value = value[TzOrderFieldFilter.isASC].Value;
        m_dataRow[TzOrderFieldFilter.isOrdered].Value = value[TzOrderFieldFilter.isOrdered].Value;
      }
    }
    public bool IsASC {
      get {
        return m_dataRow[TzOrderFieldFilter.isASC].BooleanValue;
      }
      set {
        m_dataRow[TzOrderFieldFilter.isASC].Value = value;
      }
    }
    public bool IsOrdered {
      get {
        return m_dataRow[TzOrderFieldFilter.isOrdered].BooleanValue;
      }
      set {
        m_dataRow[TzOrderFieldFilter.isOrdered].Value = value;
      }
    }
    public TzDataViewItem ParentItem {
      get {
        return m_parentItem;
      }
      set {
        m_parentItem = value;
        // A null parent leaves the previously stored itemFID in the row.
        if(m_parentItem == null) {
          return;
        }
        m_dataRow[TzOrderFieldFilter.itemFID].Value = m_parentItem.ItemFID;
      }
    }

    public bool AddOrder(TzOrder order) {
      if(!this.IsOrdered) {
        return false;
      }

      SortOrder so = SortOrder.Ascending;
      if(!this.IsASC) {
        so = SortOrder.Descending;
      }

      order.Add(m_parentItem.TableEnum, so);
      if(m_additionalOrders != null) {
        // Each additional column uses its own IsASC and is added even if it is not itself ordered.
        // Enums with no item or no order setting are skipped. For example, a descending date with
        // an ascending extra key yields date descending, then key ascending.
        foreach(Enum e in m_additionalOrders) {
          TzDataViewItem dataViewItem = m_parentItem.DataView[e];
          if(dataViewItem != null) {
            if(dataViewItem.OrderField != null) {
              so = SortOrder.Ascending;
              if(!dataViewItem.OrderField.IsASC) {
                so = SortOrder.Descending;
              }
              order.Add(dataViewItem.TableEnum, so);
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Restores the constructor defaults; itemFID in the row is untouched.
    /// </summary>
    public void Reset() {
      this.IsASC = m_defIsAsc;
      this.IsOrdered = m_defIsOrdered;
    }

    private object[] m_additionalOrders = null;
    private TzDataViewItem m_parentItem;
    private TzOrderFieldDataRow m_dataRow;
    private bool m_defIsOrdered = false;
    private bool m_defIsAsc = true;
  }
}
