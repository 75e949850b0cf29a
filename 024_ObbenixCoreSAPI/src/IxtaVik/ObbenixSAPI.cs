/*
 * Specialises data views for postings, payables invoices, payments, payment orders and reminders,
 * and defines the per-column metadata that the views read from enum attributes. Each
 * TzDataViewItem ties one view enum value to its select, criteria and order attributes and links
 * itself back as their ParentItem. The select and order attributes keep their live state in their
 * own data rows. When a view switches its static mode, the OnBeforeStaticValueChanged overrides
 * run after the base handler and adjust TopValue, ordering or criteria. The transaction views also
 * add a last-entries filter to the SQL criteria.
 */
using System;
using System.Globalization;

namespace IxtaVik {
    /// <summary>
    /// Base for views whose static mode changes the ordering and whose last-entries mode filters by
    /// key. Subclasses supply the fields to act on through the abstract members.
    /// </summary>
    public abstract class TzDataViewTransaction : TzDataView {

        #region abstract Methoden

        /// <summary>
        /// Column ordered on when the view turns static.
        /// </summary>
        protected abstract Enum StaticOrderField { get; }
        /// <summary>
        /// Column ordered on when leaving static mode, if the static ordering is still active and
        /// descending.
        /// </summary>
        protected abstract Enum NotStaticOrderField { get; }

        /// <summary>
        /// When false, switching static mode leaves TopValue untouched.
        /// </summary>
        protected abstract bool SetTopValue { get; }

        /// <summary>
        /// Item whose table column is matched against the last-entries list in SetCriteriaField.
        /// </summary>
        protected abstract Enum EntyPKEY { get; }
        #endregion

        #region contruct
        public TzDataViewTransaction(TzTable table, TzDataViewEnum dvEnum, Type enumType, TzHelpTopic helpID) : base(table, dvEnum, enumType, helpID) {
        }
        #endregion

        /// <summary>
        /// Calls the base handler first, then adjusts the view state. Turning static raises
        /// TopValue from 0 to 100, but a non-zero value the user set is kept, then orders by
        /// StaticOrderField. Turning non-static resets TopValue to 0. It moves the ordering to
        /// NotStaticOrderField only while the static column is ordered and descending, so a user's
        /// ascending choice is not replaced.
        /// </summary>
        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {
                if (TopValue == 0 && SetTopValue) {
                    TopValue = 100;
                }
                SetOrdering(StaticOrderField, false);
            }
            else {
                if (SetTopValue) {
                    TopValue = 0;
                }
                if (this[StaticOrderField].OrderField.IsOrdered && !this[StaticOrderField].OrderField.IsASC) {
                    SetOrdering(NotStaticOrderField, true);
                }
            }
        }
        /// <summary>
        /// In last-entries mode, it ANDs an IN condition onto the criteria the base built. The
        /// condition restricts the key column to the values from GetLastEntriesList.
        /// </summary>
        public override void SetCriteriaField(TzCriteria criteria, DateTime dateFrom, DateTime dateUntil) {
            base.SetCriteriaField(criteria, dateFrom, dateUntil);
            if (IsLastEntriesMode) {
                criteria.GroupOperator(TzSQLGroupOperator.AND);
                criteria.Add(this[EntyPKEY].TableEnum, TzSQLOperator.IN, GetLastEntriesList(), true);
            }
        }
    }

    /// <summary>
    /// Posting view: static mode orders by modify date, and non-static mode orders by document
    /// date. The last-entries filter runs on the transaction key.
    /// </summary>
    public class TzDataViewPosting : TzDataViewTransaction {

        public TzDataViewPosting() : base(TzTable.Posting, TzDataViewEnum.Posting, typeof(TzPostingDataView), TzHelpTopic.Hauptbuch_general_ledger) { }

        #region override
        /// <summary>
        /// True, so static mode caps the posting view through TopValue.
        /// </summary>
        protected override bool SetTopValue {
            get {
                return true;
            }
        }
        protected override Enum EntyPKEY {
            get {
                return TzPostingDataView.transactionFID;
            }
        }

        protected override Enum StaticOrderField {
            get {
                return TzPostingDataView.modifyDate;
            }
        }
        protected override Enum NotStaticOrderField {
            get {
                return TzPostingDataView.docDate;
            }
        }

        /// <summary>
        /// Returns a filter enum, not a view enum, unlike the other overrides here.
        /// </summary>
        protected override Enum OnGetImmediateField() {
            return TzPostingFilter.transactionFID;
        }
        #endregion
    }

    /// <summary>
    /// Supplies the payables invoice columns that TzDataViewInvoice uses for date, ordering, open
    /// state and key.
    /// </summary>
    public class TzDataViewPayablesInvoice : TzDataViewInvoice {

        #region contructor
        public TzDataViewPayablesInvoice() : base(TzTable.Invoice, TzDataViewEnum.PayablesInvoice, typeof(TzPayablesInvoiceDataView), TzHelpTopic.Kreditoren_receivable_transaction) { }
        #endregion

        #region override
        protected override Enum StaticDateField {
            get {
                return TzPayablesInvoiceDataView.invoiceDate;
            }
        }
        protected override Enum StaticOrderField {
            get {
                return TzPayablesInvoiceDataView.modifyDate;
            }
        }
        protected override Enum NotStaticOrderField {
            get {
                return TzPayablesInvoiceDataView.partyShortName;
            }
        }
        protected override Enum IsOpenField {
            get {
                return TzPayablesInvoiceDataView.isOpen;
            }
        }
        protected override Enum EntyPKEY {
            get {
                return TzPayablesInvoiceDataView.invoiceID;
            }
        }
        #endregion
    }

    /// <summary>
    /// Payment view whose key and order fields are found at run time by scanning the view's items,
    /// because the item enum type is passed in by the caller.
    /// </summary>
    public class TzDataViewPayment : TzDataViewTransaction {

        #region member
        /// <summary>
        /// Set in the constructor from the foreign modifyDate item. It stays null if no such item
        /// exists.
        /// </summary>
        private Enum m_staticOrderFiled;
        /// <summary>
        /// Set from the foreign docDate item, and also the target of the fixed criteria bounds in
        /// static mode.
        /// </summary>
        private Enum m_nonStaticOrderFiled;
        /// <summary>
        /// Set from the non-foreign paymentID item.
        /// </summary>
        private Enum m_entryPKEY;

        #endregion

        #region contructors
        /// <summary>
        /// Each item's TableEnum is cast to the payment or foreign-payment filter type that matches
        /// its IsForeign flag. When several items match, the last one wins.
        /// </summary>
        public TzDataViewPayment(TzTable table, TzDataViewEnum dvEnum, Type enumType, TzHelpTopic helpID) : base(table, dvEnum, enumType, helpID) {
            foreach (TzDataViewItem item in this) {

                if (item.IsForeign && (TzPaymentFrnFilter)item.TableEnum == TzPaymentFrnFilter.docDate) {
                    m_nonStaticOrderFiled = item.ItemEnum;
                }
                if (item.IsForeign && (TzPaymentFrnFilter)item.TableEnum == TzPaymentFrnFilter.modifyDate) {
                    m_staticOrderFiled = item.ItemEnum;
                }
                if (!item.IsForeign && (TzPaymentFilter)item.TableEnum == TzPaymentFilter.paymentID) {
                    m_entryPKEY = item.ItemEnum;
                }
            }
        }
        #endregion

        #region override
        protected override Enum StaticOrderField {
            get {
                return m_staticOrderFiled;
            }
        }
        protected override Enum NotStaticOrderField {
            get {
                return m_nonStaticOrderFiled;
            }
        }
        protected override Enum EntyPKEY {
            get {
                return m_entryPKEY;
            }
        }
        /// <summary>
        /// False, so the base handler only changes ordering and never TopValue for payments.
        /// </summary>
        protected override bool SetTopValue {
            get {
                return false;
            }
        }
        /// <summary>
        /// After the base ordering change, static mode writes two fixed strings as the first and
        /// last criteria values of the document-date item. Leaving static mode does not clear them.
        /// </summary>
        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {
                this[m_nonStaticOrderFiled].CriteriaField.FirstValue = "</</<";
                this[m_nonStaticOrderFiled].CriteriaField.LastValue = ">/>/>";
            }
        }
        #endregion
    }

    /// <summary>
    /// Payment order view shared by the payables and receivables variants, distinguished by
    /// DataViewEnum.
    /// </summary>
    public class TzDataViewPaymentOrder : TzDataView {

        #region contructors
        public TzDataViewPaymentOrder(TzTable table, TzDataViewEnum dvEnum, Type enumType, TzHelpTopic helpID) : base(table, dvEnum, enumType, helpID) { }
        #endregion

        #region override
        /// <summary>
        /// Static mode sets the variant's isPending criterion to 1. A DataViewEnum other than the
        /// two payment-order values gets no extra criterion.
        /// </summary>
        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {
                if (DataViewEnum == TzDataViewEnum.PayablesPaymentOrder) {
                    this[TzPayablesPaymentOrderDataView.isPending].CriteriaField.SingleValue = 1;
                }
                else if (DataViewEnum == TzDataViewEnum.ReceivablesPaymentOrder) {
                    this[TzReceivablesPaymentOrderDataView.isPending].CriteriaField.SingleValue = 1;
                }

            }
        }
        #endregion
    }

    public class TzDataViewReminder : TzDataView {

        #region contructors
        public TzDataViewReminder() : base(TzTable.Reminder, TzDataViewEnum.Reminder, typeof(TzReminderDataView), TzHelpTopic.Debitoren_dunning_run) { }
        #endregion

        #region override
        /// <summary>
        /// Static mode restricts the reminder view to rows whose isPrinted criterion is false.
        /// </summary>
        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {
                this[TzReminderDataView.isPrinted].CriteriaField.SingleValue = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Binds one view enum value to its table column and its select, criteria and order attributes,
    /// read once at construction.
    /// </summary>
    public class TzDataViewItem{

        #region member
        private Enum m_itemEnum;
        private TzTable m_editTable;
        private string m_editTableName;
        /// <summary>
        /// View that owns this item. AddOrder uses it to resolve additional order columns.
        /// </summary>
        private TzDataView m_parentView;
        /// <summary>
        /// Taken from the setup-table attribute of the column enum's own type, before any reference
        /// is followed.
        /// </summary>
        private bool m_isForeign;

        private TzSelectFieldAttribute m_selectField;
        private TzCriteriaFieldAttribute m_criteriaField;
        private TzOrderFieldAttribute m_orderField;
        private TzItemAttribute m_itemField;
        private TzFieldAttribute m_field;
        #endregion

        #region constuctors
        /// <summary>
        /// Requires itemEnum to carry a TzItemAttribute, because its Enum is used right away for
        /// the name. The edit table comes from the referenced enum when a reference attribute
        /// exists, otherwise from the column enum. An order attribute is only read when a select
        /// attribute exists, so a column cannot be ordered without being selectable. Each attribute
        /// found gets this item as ParentItem, which writes ItemFID into its data row.
        /// </summary>
        public TzDataViewItem(TzDataView parentView, Enum itemEnum) {
            m_itemEnum = itemEnum;
            m_parentView = parentView;
            m_itemField = TzAttributProvider.GetAttribute(itemEnum, typeof(TzItemAttribute)) as TzItemAttribute;
            Name = TzAttributProvider.GetShortName(m_itemField.Enum);

            TzSetupTableAttribute ta = TzAttributProvider.GetSetupTableAttribute(TableEnum.GetType());
            m_isForeign = ta.isForeign;

            Enum tableEnum = TableEnum;
            TzReferenceAttribute refAtt = TzAttributProvider.GetReferenceAttribute(TableEnum);
            if (refAtt != null) {
                tableEnum = refAtt.ReferenceEnum;
            }
            ta = TzAttributProvider.GetSetupTableAttribute(tableEnum.GetType());
            m_editTable = (TzTable)ta.Table;
            m_editTableName = ta.TableName;

            m_selectField = TzAttributProvider.GetSelectFieldAttribute(ItemEnum);
            if (m_selectField != null) {
                m_selectField.ParentItem = this;
                m_orderField = TzAttributProvider.GetOrderFieldAttribute(ItemEnum);
                if (m_orderField != null) {
                    m_orderField.ParentItem = this;
                }
            }
            m_criteriaField = TzAttributProvider.GetCriteriaFieldAttribute(ItemEnum);
            if (m_criteriaField != null) {
                m_criteriaField.ParentItem = this;
            }
            m_field = TzAttributProvider.GetRecursiveFieldAttribute(TableEnum);
        }
        #endregion

        #region public Methoden

        /// <summary>
        /// Resets each attribute that exists to its defaults. Missing attributes are skipped.
        /// </summary>
        public void Reset() {
            if (SelectField != null) {
                SelectField.Reset();
            }
            if (OrderField != null) {
                OrderField.Reset();
            }
            if (CriteriaField != null) {
                CriteriaField.Reset();
            }
        }

        #endregion

        #region public Eigenschaften
        public string Name { get; private set; }

        /// <summary>
        /// Numeric value of the view enum, stored as itemFID in the attribute rows.
        /// </summary>
        public int ItemFID {
            get {
                return Convert.ToInt32(m_itemEnum);
            }
        }

        public TzDataView DataView {
            get {
                return m_parentView;
            }
        }
        /// <summary>
        /// Column enum from the item attribute. IsForeign, the field attribute and the SQL filters
        /// all use it.
        /// </summary>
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
        #endregion
    }

    public class TzItemAttribute : Attribute {

        #region member
        private Enum m_itemEnum;
        #endregion

        #region constructors
        /// <summary>
        /// Stores null when the argument is not an Enum.
        /// </summary>
        public TzItemAttribute(Object itemEnum) {
            m_itemEnum = itemEnum as Enum;
        }
        #endregion

        #region public properties
        public Enum Enum {
            get {
                return m_itemEnum;
            }
        }
        #endregion

    }

    /// <summary>
    /// Select metadata for a column. The current visibility, order and width live in a
    /// TzSelectFieldDataRow so they can be saved and reloaded through DataRow.
    /// </summary>
    public class TzSelectFieldAttribute : Attribute, IComparable {

        #region members
        private TzDataViewItem m_parentItem;
        private TzSelectFieldDataRow m_dataRow;
        private bool m_alwaysSelectable;

        /// <summary>
        /// Visibility restored by Reset.
        /// </summary>
        private bool m_defVisible = true;     
        /// <summary>
        /// Order restored by Reset. A negative value means no default yet, and the first
        /// non-negative Order assignment fills it.
        /// </summary>
        private int m_defOrder = -1;
        #endregion

        #region constructors
        /// <summary>
        /// Order is assigned through its setter, so the default -1 writes nothing into the row.
        /// </summary>
        public TzSelectFieldAttribute(bool defVisible, bool alwaysSelectable = false, int defOrder = -1) {
            m_dataRow = new TzSelectFieldDataRow();
            m_defVisible = defVisible;
            Visible = m_defVisible;
            m_defOrder = defOrder;
            Order = m_defOrder;
            ColumnWidth = -1;
            m_alwaysSelectable = alwaysSelectable;
            m_defOrder = defOrder;
        }
        public TzSelectFieldAttribute(bool defVisible, int defOrder) : this(defVisible, false, defOrder) {
        }
        // Form TzSelectField(false, informPosition: 22, sendFlagOnly: true): Position des Feldes in der Info-Zeile
        public TzSelectFieldAttribute(bool defVisible, int informPosition, bool sendFlagOnly = false) : this(defVisible, false, -1) {
            InformPosition = informPosition;
            SendFlagOnly = sendFlagOnly;
        }
        public int InformPosition { get; } = -1;
        public bool SendFlagOnly { get; }
        // Form der generierten DataView-Enums: TzSelectField((object)true, (object)0)
        public TzSelectFieldAttribute(object defVisible, object arg, int defOrder = -1) : this((bool)defVisible, arg is bool && (bool)arg, arg is int ? (int)arg : defOrder) {
        }
        // Form der generierten DataView-Enums: TzSelectField(true, new object[] { 0 })
        public TzSelectFieldAttribute(bool defVisible, params object[] args) : this(defVisible, false, args.Length > 0 ? Convert.ToInt32(args[0]) : -1) {
        }
        #endregion

        #region public properties
        /// <summary>
        /// Setting a non-null item copies its ItemFID into the row. Null only clears the link.
        /// </summary>
        public TzDataViewItem ParentItem {
            get {
                return m_parentItem;
            }
            set {
                m_parentItem = value;
                if (m_parentItem == null) {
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
        /// A hidden column can still be offered when constructed as always selectable.
        /// </summary>
        public bool Selectable {
            get {
                return Visible || m_alwaysSelectable;
            }
        }
        /// <summary>
        /// Negative values are ignored. Example: constructed with -1, a later Order = 5 sets both
        /// the row and the default, so Reset restores 5.
        /// </summary>
        public int Order {
            get {
                return m_dataRow[TzSelectFieldFilter.fieldOrder].IntValue;
            }
            set {
                if (value < 0) {
                    return;
                }
                if (m_defOrder < 0) {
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
        /// <summary>
        /// The setter copies values into the existing row through the property setters, so a
        /// negative stored order is ignored and the itemFID already written is kept.
        /// </summary>
        public TzDataRow DataRow {
            get {
                return m_dataRow;
            }
            set {
                Visible = value[TzSelectFieldFilter.isVisible].BooleanValue;
                Order = value[TzSelectFieldFilter.fieldOrder].IntValue;
                ColumnWidth = value[TzSelectFieldFilter.columnWidth].IntValue;
                VisibleOnInit = value[TzSelectFieldFrnFilter.visibleOnInit].BooleanValue;
            }
        }
        #endregion

        #region public Methoden

        /// <summary>
        /// Adds the column to the foreign or the own-table filter, depending on the item. It
        /// returns false when no item is linked.
        /// </summary>
        public bool SetSelectFiled(TzFilter flt, TzFilter frnFlt) {
            if (m_parentItem == null) {
                return false;
            }
            if (m_parentItem.IsForeign) {
                frnFlt |= m_parentItem.TableEnum;
            }
            else {
                flt |= m_parentItem.TableEnum;
            }
            return true;
        }

        /// <summary>
        /// Resets width to 0, not to the -1 set at construction.
        /// </summary>
        public void Reset() {
            Order = m_defOrder;
            Visible = m_defVisible;
            ColumnWidth = 0; 
        }

        #endregion

        #region ICompareable
        /// <summary>
        /// Orders by Order ascending, with -1 placed after any set order. Example: orders 2 and 7
        /// compare as -1, and -1 against 3 gives 1. Two -1 entries fall back to the view enum
        /// order. A non-attribute compares as 0.
        /// </summary>
        public int CompareTo(object obj) {
            TzSelectFieldAttribute other = obj as TzSelectFieldAttribute;
            if (other == null) {
                return 0;
            }
            if (Order == -1) {
                if (other.Order == -1) {
                    return this.ParentItem.ItemEnum.CompareTo(other.ParentItem.ItemEnum);
                }
                return 1;
            }
            if (other.Order == -1) {
                return -1;
            }
            if (other.Order > Order) {
                return -1;
            }
            if (other.Order < Order) {
                return 1;
            }
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// Ordering metadata for a column. The current direction and on/off state live in a data row,
    /// and the defaults are restored by Reset.
    /// </summary>
    public class TzOrderFieldAttribute : Attribute {

        #region members
        /// <summary>
        /// Other view enums appended as secondary sort keys when this column is ordered.
        /// </summary>
        private object[] m_additionalOrders;
        private TzDataViewItem m_parentItem;
        private TzOrderFieldDataRow m_dataRow;
        private bool m_defIsOrdered;
        private bool m_defIsAsc = true;
        #endregion

        #region constructors
        /// <summary>
        /// Not ordered, ascending.
        /// </summary>
        public TzOrderFieldAttribute() {
            m_dataRow = new TzOrderFieldDataRow();
            IsASC = m_defIsAsc;
            IsOrdered = m_defIsOrdered;
        }
        public TzOrderFieldAttribute(bool isASC) {
            m_dataRow = new TzOrderFieldDataRow();
            m_defIsAsc = isASC;
            IsASC = isASC;
            IsOrdered = m_defIsOrdered;
        }
        /// <summary>
        /// Maps the two flags to isOrdered and the inverse of descending. Example: (true, true) is
        /// ordered descending with no additional orders.
        /// </summary>
        public TzOrderFieldAttribute(bool order_second_field, bool order_descending) : this(order_second_field, !order_descending, new object[0]) {
        }
        public TzOrderFieldAttribute(params object[] additionalOrder) {
            m_dataRow = new TzOrderFieldDataRow();
            IsASC = m_defIsAsc;
            IsOrdered = m_defIsOrdered;
            m_additionalOrders = additionalOrder;
        }
        public TzOrderFieldAttribute(bool isOrdered, bool isASC, params object[] additionalOrder) {
            m_defIsAsc = isASC;
            m_defIsOrdered = isOrdered;
            m_dataRow = new TzOrderFieldDataRow();
            IsASC = isASC;
            IsOrdered = isOrdered;
            m_additionalOrders = additionalOrder;
        }
        #endregion

        #region public properties
        public TzDataRow DataRow {
            get {
                return m_dataRow;
            }
            // Copies only direction and on/off state, so the itemFID from ParentItem is kept.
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
                if (m_parentItem == null) {
                    return;
                }
                m_dataRow[TzOrderFieldFilter.itemFID].Value = m_parentItem.ItemFID;
            }
        }
        #endregion

        #region public methoden
        /// <summary>
        /// Expects ParentItem to be set when IsOrdered is true. It adds this column with its
        /// direction, then each additional enum that the parent view resolves to an item with an
        /// order attribute, each in that item's own direction. Additional columns are added even
        /// when their own IsOrdered is false. It returns false and adds nothing when unordered.
        /// </summary>
        public bool AddOrder(TzOrder order) {
            if (!IsOrdered) {
                return false;
            }
            SortOrder so = SortOrder.Ascending;
            if (!IsASC) {
                so = SortOrder.Descending;
            }
            order.Add(m_parentItem.TableEnum, so);
            if (m_additionalOrders != null) {
                foreach (Enum order1 in m_additionalOrders) {
                    TzDataViewItem item = m_parentItem.DataView[order1];
                    if (item != null && item.OrderField != null) {
                        so = SortOrder.Ascending;
                        if (!item.OrderField.IsASC) {
                            so = SortOrder.Descending;
                        }
                        order.Add(item.TableEnum, so);
                    }
                }
            }
            return true;
        }

        public void Reset() {
            IsASC = m_defIsAsc;
            IsOrdered = m_defIsOrdered;
        }
        #endregion
    }

}
