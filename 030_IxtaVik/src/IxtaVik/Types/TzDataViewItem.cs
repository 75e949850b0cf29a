/*
 * Wraps one data-view column, identified by an enum value, and resolves its metadata once from
 * attributes in the constructor. This covers the table column, whether that table is foreign, the
 * table to edit, and the optional select, order and criteria settings, each of which gets this
 * item as parent. Callers read the results through properties. Reset restores each setting that is
 * present to its defaults.
 */
namespace IxtaVik {
  using System;

  public class TzDataViewItem {

    public TzDataViewItem(TzDataView parentView, Enum itemEnum) {
      m_itemEnum = itemEnum;
      m_parentView = parentView;

      TzItemAttribute itemField = TzAttributProvider.GetAttribute(itemEnum, typeof(TzItemAttribute)) as TzItemAttribute;
      m_itemField = itemField;

      // itemEnum must carry a TzItemAttribute; otherwise m_itemField is null and dereferencing it
      // here throws.
      Name = TzAttributProvider.GetShortName(m_itemField.Enum);

      TzSetupTableAttribute stField = TzAttributProvider.GetSetupTableAttribute(TableEnum.GetType());
      m_isForeign = stField.isForeign;

      // A reference attribute redirects Table and TableName to the setup attribute of the
      // referenced enum. IsForeign still comes from the column's own table.
      Enum setupTableEnum = TableEnum;
      TzReferenceAttribute refField = TzAttributProvider.GetReferenceAttribute(TableEnum);
      if(refField != null) {
        setupTableEnum = refField.ReferenceEnum;
      }
      TzSetupTableAttribute setupTableField = TzAttributProvider.GetSetupTableAttribute(setupTableEnum.GetType());
      m_editTable = (TzTable)setupTableField.Table;
      m_editTableName = setupTableField.TableName;

      m_selectField = TzAttributProvider.GetSelectFieldAttribute(ItemEnum);
      if(m_selectField != null) {
        m_selectField.ParentItem = this;

        // An order setting is looked up only when a select setting exists, so a column that cannot
        // be selected never has an OrderField.
        m_orderField = TzAttributProvider.GetOrderFieldAttribute(ItemEnum);
        if(m_orderField != null) {
          m_orderField.ParentItem = this;
        }
      }

      m_criteriaField = TzAttributProvider.GetCriteriaFieldAttribute(ItemEnum);
      if(m_criteriaField != null) {
        m_criteriaField.ParentItem = this;
      }

      // Field metadata is read from the table column, not from the view enum.
      m_field = TzAttributProvider.GetRecursiveFieldAttribute(TableEnum);
    }

    public void Reset() {
      if(SelectField != null) {
        SelectField.Reset();
      }
      if(OrderField != null) {
        OrderField.Reset();
      }
      if(CriteriaField != null) {
        CriteriaField.Reset();
      }
    }

    public string Name {
      get;
      private set;
    }
    public int ItemFID {
      get {
        // This is the view enum's integer value; ParentItem copies it into the order setting's row
        // as itemFID.
        return Convert.ToInt32(m_itemEnum);
      }
    }
    public TzDataView DataView {
      get {
        return m_parentView;
      }
    }
    public Enum TableEnum {
      get {
        return m_itemField.Enum;
      }
    }
    public Enum ItemEnum {
      get {
        return m_itemEnum;
      }
    }
    public TzFieldAttribute Field {
      get {
        return m_field;
      }
    }
    public bool IsForeign {
      get {
        return m_isForeign;
      }
    }
    public TzSelectFieldAttribute SelectField {
      get {
        return m_selectField;
      }
    }
    public TzCriteriaFieldAttribute CriteriaField {
      get {
        return m_criteriaField;
      }
    }
    public TzOrderFieldAttribute OrderField {
      get {
        return m_orderField;
      }
    }
    public TzTable Table {
      get {
        return m_editTable;
      }
    }
    public string TableName {
      get {
        return m_editTableName;
      }
    }

    private Enum m_itemEnum;
    private TzTable m_editTable;
    private string m_editTableName;
    private TzDataView m_parentView;
    private bool m_isForeign;
    private TzSelectFieldAttribute m_selectField;
    private TzCriteriaFieldAttribute m_criteriaField;
    private TzOrderFieldAttribute m_orderField;
    private TzItemAttribute m_itemField;
    private TzFieldAttribute m_field;
  }
}
