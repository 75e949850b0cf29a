/*
 * Collects a query description for a typed data view and converts it in both directions. Fluent
 * methods add select, order and filter entries to three public lists. Each field name is checked
 * against an internal TDataView instance, so unknown or incapable fields fail with
 * ArgumentException when they are added. GetDataView writes the lists onto a fresh TDataView, and
 * SetDataView reads a data view back into the lists after clearing them. Property-selector lambdas
 * over TClass supply the field names, and MapData turns a DataTable result into TClass objects by
 * matching property names to columns.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// TDataView supplies the enumerable set of TzDataViewItem entries that say which fields can be
    /// selected, filtered and ordered. TClass is the row type built by MapData and the type the
    /// selector lambdas are written against, so both need a parameterless constructor. Field names
    /// from TClass and item names in TDataView are compared case-insensitively.
    /// </summary>
    public abstract class DataViewManager<TDataView, TClass> where TDataView : TzDataView, new() where TClass : new()
    {

        // ------------------
        //  PUBLIC PROPERTIES
        // ------------------

        public IList<SelectField> SelectFields { get; private set; }
        /// <summary>
        /// Each entry carries a name and a direction. Adding the same field twice is not rejected,
        /// and GetDataView writes the later entry's direction over the earlier one.
        /// </summary>
        public IList<OrderField> OrderFields { get; private set; }
        /// <summary>
        /// Several entries may name the same field. GetDataView applies them in list order onto
        /// that item's single criteria object, so a later entry can overwrite a value an earlier
        /// one set.
        /// </summary>
        public IList<FilterField> FilterFields { get; private set; }
        /// <summary>
        /// Subclasses implement this to name the TzCommand that goes with their data view, for
        /// example CMD_INVOICES_GET in the invoice managers and CMD_TRANSACTIONS_GET in the
        /// postings one.
        /// </summary>
        internal abstract TzCommand Command { get; }

        // -------------------
        // PRIVATE PROPERTIES
        // -------------------

        private  TDataView InternalDataView { get; set; }
        

        // -----------
        // CONTRUCTOR
        // -----------

        public DataViewManager()
        {
            // The lists start empty, so a new manager describes no selection, filter or order
            // until the fluent methods are called or SetDataView loads one.
            SelectFields = new List<SelectField>();
            OrderFields = new List<OrderField>();
            FilterFields = new List<FilterField>();
            // In this class the instance serves only as the schema for validation through
            // GetDataViewItem(string). GetDataView builds its result on a separate new instance.
            InternalDataView = new TDataView();
        }


        // ----------------
        // PUBLIC METHODS
        // ----------------

        /// <summary>
        /// Selects fields by it's name
        /// </summary>
        /// <param name="propertySelector">Expression selecting the field</param>
        /// <returns>DataViewManager's instance </returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> SelectField(Expression<Func<TClass, object>> propertySelector)
        {
            // GetName throws ArgumentException for a lambda body that is not a property access,
            // before any list is touched.
            return SelectField(GetName(propertySelector));
        }

        /// <summary>
        /// Selects fields
        /// </summary> 
        /// <param name="name">Field's name</param>
        /// <returns>DataViewManager's instance </returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> SelectField(string name)
        {
            // Builds a SelectField holding just the name; the capability check happens in the
            // overload below.
            return SelectField(new SelectField() { Name = name });
        }

        /// <summary>
        /// Selects field
        /// </summary>
        /// <param name="selectField">SelectField to be added to other select fields</param>
        /// <returns>DataViewManger's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> SelectField(SelectField selectField)
        {
            // GetDataViewItem throws "Can't map field" when no item has this name. An item that
            // exists but has no SelectField fails with the "unselectable" message instead. The
            // same name added twice gives two list entries.
            if (GetDataViewItem(selectField.Name).SelectField == null)
                throw new ArgumentException("Field is unselectable: " + selectField.Name);
            SelectFields.Add(selectField);
            return this;
        }

        /// <summary>
        /// Removes select field
        /// </summary>
        /// <param name="propertySelector">Expression selecting the field</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> UnselectField(Expression<Func<TClass, object>> propertySelector)
        {
            return UnselectField(GetName(propertySelector));
        }

        /// <summary>
        /// Removes select field
        /// </summary>
        /// <param name="name">Field's name</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> UnselectField(string name)
        {
            // A temporary SelectField carries the name into the shared validation and removal
            // path.
            return UnselectField(new SelectField() { Name = name });
        }

        /// <summary>
        /// Removes select fields
        /// </summary>
        /// <param name="selectField">Select field to be removed</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> UnselectField(SelectField selectField)
        {
            // The same capability check as in SelectField runs first, so unselecting an unknown
            // name throws even though nothing would be removed. A valid name that was never
            // selected simply returns.
            if (GetDataViewItem(selectField.Name).SelectField == null)
                throw new ArgumentException("Field is unselectable: " + selectField.Name);
            // GetFields returns an array copy of the matches, which lets the loop remove items
            // from SelectFields without changing the sequence being iterated. Every
            // case-insensitive match is removed; for example, entries "Balance" and "balance" both
            // go for the name "BALANCE".
            foreach (var f in GetFields(selectField.Name, SelectFields))
                SelectFields.Remove(f);
            return this;
        }

        /// <summary>
        /// Add ascending order to fields collecion
        /// </summary>
        /// <param name="propertySelector">Expression selecting the field</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>

        public DataViewManager<TDataView, TClass> OrderAsc(Expression<Func<TClass, object>> propertySelector)
        {
            // true means ascending; the flag is passed unchanged into OrderField.IsAscending.
            return Order(propertySelector, true);
        }

        /// <summary>
        /// Add descending order to fields collecion
        /// </summary>
        /// <param name="propertySelector">Expression selecting the field</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> OrderDesc(Expression<Func<TClass, object>> propertySelector)
        {
            return Order(propertySelector, false);
        }

        /// <summary>
        /// Add order to fields collecion
        /// </summary>
        /// <param name="propertySelector">Expression selecting the field</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> Order(Expression<Func<TClass, object>> propertySelector, bool isAsceding)
        {
            return Order(GetName(propertySelector), isAsceding);
        }

        /// <summary>
        /// Add order to fields collecion
        /// </summary>
        /// <param name="name">Field's name</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> Order(string name, bool isAsceding)
        {
            return Order(new OrderField() { Name = name, IsAscending = isAsceding });
        }

        /// <summary>
        /// Add order to fields collecion
        /// </summary>
        /// <param name="orderField">Order field to be added</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> Order(OrderField orderField)
        {
            // Fails for names whose item has no OrderField, so ordering is limited to the fields
            // the data view marks as orderable.
            if (GetDataViewItem(orderField.Name).OrderField == null)
                throw new ArgumentException("Field is unorderable: " + orderField.Name);
            OrderFields.Add(orderField);
            return this;
        }

        /// <summary>
        /// Add filter field to fields collection
        /// </summary>
        /// <param name="filterField">Filter field to be added</param>
        /// <returns>DataViewManager's instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public DataViewManager<TDataView, TClass> Filter(FilterField filterField)
        {
            // Only the item's CriteriaField is checked here. Operation, value and group are not
            // validated and are only interpreted in GetDataView.
            if (GetDataViewItem(filterField.Name).CriteriaField == null)
                throw new ArgumentException("Field is unfilterable: " + filterField.Name);
            FilterFields.Add(filterField);
            return this;
        }

        /// <summary>
        /// Turns a comparison lambda into one FilterField through GetFilterField. For example, x
        /// =&gt; x.balance &gt; 100 yields Name "balance", Operation greaterThan, Value 100. A
        /// compound condition such as x =&gt; x.a &gt; 1 &amp;&amp; x.b &lt; 2 has comparisons
        /// rather than field accesses on both sides and is rejected with ArgumentException.
        /// </summary>
        public DataViewManager<TDataView, TClass> Filter(Expression<Func<TClass, bool>> propertySelector)
        {
            return Filter(GetFilterField(propertySelector));
        }
    

        /// <summary>
        /// Maps from DataTable to collection of class fields
        /// </summary>
        /// <param name="dt">DataTable with data of corresponding class </param>
        /// <returns>Collection of mapped elements</returns>
        public  IList<TClass> MapData(DataTable dt)
        {
            // Properties are keyed by their lower-cased name, and that same key is used to look up
            // the DataTable column. Read-only properties and properties without a matching column
            // are skipped silently. Two TClass properties whose names differ only in case produce
            // the same key and make Add throw.
            Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
            PropertyInfo[] t = typeof(TClass).GetProperties();
            foreach (PropertyInfo pi in t)
            {
                string key = pi.Name.ToLower();
                if(pi.CanWrite &&dt.Columns.Contains(key))
                    properties.Add(key, pi);
            }

            List<TClass> tr = new List<TClass>();

            // Each row yields one new TClass. Properties not matched to a column keep whatever the
            // parameterless constructor gives them. An empty table returns an empty list.
            foreach (DataRow dr in dt.Rows)
            {
                TClass item = new TClass();
                foreach(string key in properties.Keys)
                {
                    // GetDBValue replaces DBNull with a per-type default before the reflection
                    // set.
                    properties[key].SetValue(item, GetDBValue(properties[key],dr[key]));
                }

                tr.Add(item);
            }           
            return tr;
        }

        /// <summary>
        /// Remaps DB's NULL values to not NULL's.
        /// </summary>
        /// <param name="pi">Property info, realizes class properties of corresponding class instance</param>
        /// <param name="value">Value to compare</param>
        /// <returns>Mapped class data</returns>
        private object GetDBValue(PropertyInfo pi, object value)
        {
            // DBNull.Value is turned into null first, so both kinds of missing value share the
            // defaults below.
            if (value == DBNull.Value)
                value = null;

            if (value == null)
            {
                // Defaults apply to exact types only: string becomes empty, int becomes -1, Guid
                // becomes Guid.Empty, DateTime becomes DateTime.MinValue and decimal becomes 0.
                // Any other type, such as bool or a nullable type, keeps null.
                if (pi.PropertyType.Equals(typeof(string)))
                    value = string.Empty;

                else if (pi.PropertyType.Equals(typeof(int)))
                    value = -1;

                else if (pi.PropertyType.Equals(typeof(Guid)))
                    value = Guid.Empty;

                else if (pi.PropertyType.Equals(typeof(DateTime)))
                    value = DateTime.MinValue;

                else if(pi.PropertyType.Equals(typeof(decimal)))
                    value = 0m;
            }
            return value;
        }

        /// <summary>
        /// Get data view based on current data view manager.
        /// </summary>
        /// <returns>TDataView instance</returns>
        public TDataView GetDataView()
        {
            // Each call builds a new TDataView rather than using the validation instance. The
            // first loop clears visibility, the single, first and last criteria values, and the
            // ordering flags on every item before the lists are applied.
            TDataView dv = new TDataView();
            foreach (TzDataViewItem dvi in dv)
            {
                if (dvi.SelectField != null)
                    dvi.SelectField.Visible = false;
                if (dvi.CriteriaField != null)
                {
                    dvi.CriteriaField.SingleValue = null;
                    dvi.CriteriaField.LastValue = null;
                    dvi.CriteriaField.FirstValue = null;
                }
                if (dvi.OrderField != null)
                    dvi.OrderField.IsOrdered = false;
            }
            // This relies on each listed name having a SelectField in dv. SelectField and
            // SetDataView check for that when they add entries.
            foreach (SelectField sf in SelectFields)
                GetDataViewItem(sf.Name, dv).SelectField.Visible = true;


            foreach (FilterField ff in FilterFields)
            {
                TzDataViewItem dvi = GetDataViewItem(ff.Name, dv);
                // IsEqual is reset to false for each entry and set again only by the inclusive
                // operations. With two range entries on one field, for example > 5 followed by <=
                // 10, the last entry decides the single flag left on the item.
                dvi.CriteriaField.IsEqual = false;
                dvi.CriteriaField.GroupID = ff.GroupId;
                switch (ff.Operation)
                {
                    // equals and notEquals use SingleValue, and notEquals also sets IsInverted.
                    // The less-than forms set LastValue as the upper bound, and the greater-than
                    // forms set FirstValue as the lower bound.
                    case FilterOperation.equals:
                        dvi.CriteriaField.SingleValue = ff.Value;
                        break;
                    case FilterOperation.notEquals:
                        dvi.CriteriaField.SingleValue = ff.Value;
                        dvi.CriteriaField.IsInverted = true;
                        break;
                    case FilterOperation.lessThan:
                        dvi.CriteriaField.LastValue = ff.Value;
                        break;
                    case FilterOperation.lessThanEquals:
                        dvi.CriteriaField.LastValue = ff.Value;
                        dvi.CriteriaField.IsEqual = true;
                        break;
                    case FilterOperation.greaterThan:
                        dvi.CriteriaField.FirstValue = ff.Value;
                        break;
                    case FilterOperation.greaterThanEquals:
                        dvi.CriteriaField.FirstValue = ff.Value;
                        dvi.CriteriaField.IsEqual = true;
                        break;
                    case FilterOperation.startsWith:
                        // Text patterns are stored with a "*" wildcard: startsWith "Ab" becomes
                        // "Ab*" and endsWith "Ab" becomes "*Ab". SetDataView recognizes the star
                        // to restore the operation. A null value gives just "*".
                        dvi.CriteriaField.SingleValue = ff.Value?.ToString() + "*";
                        break;
                    case FilterOperation.endsWith:
                        dvi.CriteriaField.SingleValue = "*" + ff.Value?.ToString();
                        break;
                    case FilterOperation.@in:
                        // Value must be an IEnumerable, and its elements are boxed into an object
                        // array; a List<int> of 1 and 2 becomes object[] {1, 2}. A value that is
                        // not enumerable fails the cast.
                        dvi.CriteriaField.MultipleValues = ((System.Collections.IEnumerable)ff.Value).Cast<object>().ToArray();
                        break;
                    case FilterOperation.empty:
                        // empty only sets the flag; ff.Value is ignored.
                        dvi.CriteriaField.IsEmpty = true;
                        break;
                }
            }

            foreach (OrderField of in OrderFields)
            {
                TzDataViewItem dvi = GetDataViewItem(of.Name, dv);
                dvi.OrderField.IsOrdered = true;
                dvi.OrderField.IsASC = of.IsAscending;
            }
            // The hook runs after all lists are applied and before CheckOrdering, so any changes a
            // subclass makes to dv are included in that final call.
            OnGetDataView(dv);
            dv.CheckOrdering();

            return dv;
        }

        /// <summary>
        /// Applies data view to current dataview manager
        /// </summary>
        /// <param name="dataView"></param>
        public void SetDataView(TDataView dataView)
        {
            // The lists are cleared first, so the result reflects only dataView. A data view with
            // nothing visible, filtered or ordered leaves all three lists empty.
            SelectFields.Clear();
            OrderFields.Clear();
            FilterFields.Clear();

            // Entries are added in the data view's item order, so after this call OrderFields
            // follows that order rather than the order of earlier Order calls.
            foreach (TzDataViewItem dvi in dataView)
            {
                if (dvi.SelectField != null && dvi.SelectField.Visible)
                    SelectFields.Add(new SelectField() { Name = dvi.Name });
                if (dvi.OrderField != null && dvi.OrderField.IsOrdered)
                    OrderFields.Add(new OrderField() { Name = dvi.Name, Ordered = dvi.OrderField.IsOrdered, IsAscending = dvi.OrderField.IsASC });
                if (dvi.CriteriaField != null)
                {
                    // The IsEmpty and MultipleValues checks are independent of the value chain
                    // below, so one item can contribute several FilterFields.
                    if (dvi.CriteriaField.IsEmpty)
                        FilterFields.Add(new FilterField() { Name = dvi.Name, Operation = FilterOperation.empty });

                    if (dvi.CriteriaField.MultipleValues != null)
                        FilterFields.Add(new FilterField() { Name = dvi.Name, Value = dvi.CriteriaField.MultipleValues, Operation = FilterOperation.@in });

                    if (dvi.CriteriaField.SingleValue != null)
                    {
                        // Only text criteria are examined for "*". "*Ab" becomes endsWith "Ab",
                        // and "Ab*" becomes startsWith "Ab". "*Ab*" starts with a star, so it
                        // becomes endsWith "Ab*". Other criteria types keep their value as is.
                        if (dvi.CriteriaField is TzTextCriteriaAttribute)
                        {
                            string s = dvi.CriteriaField.SingleValue.ToString();
                            if (s.StartsWith("*"))
                                FilterFields.Add(new FilterField() { Name = dvi.Name, Value = s.TrimStart('*'), Operation = FilterOperation.endsWith});
                            else if (s.EndsWith("*"))
                                FilterFields.Add(new FilterField() { Name = dvi.Name, Value = s.TrimEnd('*'), Operation = FilterOperation.startsWith});
                            else
                                FilterFields.Add(new FilterField() { Name = dvi.Name, Value = s, Operation = dvi.CriteriaField.IsInverted ? FilterOperation.notEquals : FilterOperation.equals});
                        }
                        else
                            FilterFields.Add(new FilterField() { Name = dvi.Name, Value = dvi.CriteriaField.SingleValue, Operation = dvi.CriteriaField.IsInverted ? FilterOperation.notEquals : FilterOperation.equals});
                    }
                    else if (dvi.CriteriaField.FirstValue != null && dvi.CriteriaField.LastValue == null)
                    {
                        // FirstValue alone is a lower bound, and IsEqual chooses between > and >=.
                        FilterOperation oper = dvi.CriteriaField.IsEqual ? FilterOperation.greaterThanEquals : FilterOperation.greaterThan;
                        FilterFields.Add(new FilterField() { Name = dvi.Name, Value = dvi.CriteriaField.FirstValue, Operation = oper});
                    }
                    else if (dvi.CriteriaField.FirstValue == null && dvi.CriteriaField.LastValue != null)
                    {
                        FilterOperation oper = dvi.CriteriaField.IsEqual ? FilterOperation.lessThanEquals : FilterOperation.lessThan;
                        FilterFields.Add(new FilterField() { Name = dvi.Name, Value = dvi.CriteriaField.LastValue, Operation = oper});
                    }
                    else if (dvi.CriteriaField.FirstValue != null && dvi.CriteriaField.LastValue != null)
                    {
                        // Both bounds yield two FilterFields, and the single IsEqual flag makes
                        // both inclusive or both exclusive. For example, FirstValue 5 and
                        // LastValue 10 with IsEqual true give >= 5 and <= 10.
                        FilterOperation oper = dvi.CriteriaField.IsEqual ? FilterOperation.greaterThanEquals : FilterOperation.greaterThan;
                        FilterFields.Add(new FilterField() { Name = dvi.Name, Value = dvi.CriteriaField.FirstValue, Operation = oper});
                        oper = dvi.CriteriaField.IsEqual ? FilterOperation.lessThanEquals : FilterOperation.lessThan;
                        FilterFields.Add(new FilterField() { Name = dvi.Name, Value = dvi.CriteriaField.LastValue, Operation = oper});
                    }
                }
            }
        }

        /// <summary>
        /// GetDataView calls this with the fully built data view so subclasses can adjust it; the
        /// base does nothing.
        /// </summary>
        protected virtual void OnGetDataView(TDataView dataView)
        {
        }

        // ----------------
        // PRIVATE METHODS
        // ----------------

        /// <summary>
        /// Assembles field from expression
        /// </summary>
        /// <param name="expresion">Expression to transform to field</param>
        /// <returns>FilterField generated from expression</returns>
        private FilterField GetFilterField(Expression expresion)
        {
            // A lambda is unwrapped to its body and handled by the same method, so only the body's
            // single comparison matters.
            if(expresion is LambdaExpression)
            {
                LambdaExpression lambda = (LambdaExpression)expresion;
                return GetFilterField(lambda.Body);
            }
            else if(expresion is BinaryExpression)
            {
                FilterField ff = new FilterField();
                BinaryExpression be = (BinaryExpression)expresion;

                MemberExpression member;
                object value;
                bool mirrored = false;
                // The field side must be a property or field read. On the left, it must also be
                // read directly from the lambda parameter.
                if(be.Left.NodeType == ExpressionType.MemberAccess && ((MemberExpression)be.Left).Expression is ParameterExpression)
                {
                    member = (MemberExpression)be.Left;
                    if(be.Right.NodeType == ExpressionType.Constant)
                    {
                        value = ((ConstantExpression)be.Right).Value;
                    }
                    else if (be.Right.NodeType == ExpressionType.MemberAccess)
                    {
                        // A member access that is not on the parameter, such as a captured local
                        // or a static field, is evaluated now by compiling it into a parameterless
                        // lambda. The filter therefore holds the value read during this call.
                        value = Expression.Lambda(be.Right).Compile().DynamicInvoke();
                    }
                    else
                    {
                        throw new ArgumentException("Field can be filtered only with constants");
                    }
                }
                else if(be.Right.NodeType == ExpressionType.MemberAccess)
                {
                    member = (MemberExpression)be.Right;
                    mirrored = true;
                    if (be.Left.NodeType == ExpressionType.MemberAccess)
                    {
                        // The same immediate evaluation as above, applied to a non-field member on
                        // the left side.
                        value = Expression.Lambda(be.Left).Compile().DynamicInvoke();
                    }
                    else if (be.Left.NodeType != ExpressionType.Constant)
                    {
                        throw new ArgumentException("Field can be filtered only with constants");
                    }
                    else
                    {
                        value = ((ConstantExpression)be.Left).Value;
                    }
                }
                else
                {
                    // Neither side is a member access, as with two constants, so there is no field
                    // to filter on.
                    throw new ArgumentException("Expression must contain fields");
                }

                // Only the member name is kept. It is matched against data view items later,
                // ignoring case.
                ff.Name = member.Member.Name;
                ff.IsInverted = false;
                ff.Value = value;
                
                // Feld rechts (100 <= p.x): Vergleich gespiegelt lesen
                switch (mirrored ? Mirror(be.NodeType) : be.NodeType)
                {
                    case ExpressionType.Equal:
                        ff.Operation = FilterOperation.equals;
                        break;
                    case ExpressionType.NotEqual:
                        ff.Operation = FilterOperation.notEquals;
                        break;
                    case ExpressionType.LessThan:
                        ff.Operation = FilterOperation.lessThan;
                        break;
                    case ExpressionType.LessThanOrEqual:
                        ff.Operation = FilterOperation.lessThanEquals;
                        break;
                    case ExpressionType.GreaterThan:
                        ff.Operation = FilterOperation.greaterThan;
                        break;
                    case ExpressionType.GreaterThanOrEqual:
                        ff.Operation = FilterOperation.greaterThanEquals;
                        break;
                    default:
                        // Any node other than the six comparisons, such as && or arithmetic, is
                        // rejected here after the operands were already examined.
                        throw new ArgumentException("Unsupported operation");
                }

                return ff;
            }
            else
            {
                throw new ArgumentException("Unsupported expression");
            }
        }

        /// <summary>
        /// Flips only the direction of the ordering comparisons. Equal, NotEqual and every other
        /// node type are returned unchanged.
        /// </summary>
        private static ExpressionType Mirror(ExpressionType type)
        {
            switch (type)
            {
                case ExpressionType.LessThan: return ExpressionType.GreaterThan;
                case ExpressionType.LessThanOrEqual: return ExpressionType.GreaterThanOrEqual;
                case ExpressionType.GreaterThan: return ExpressionType.LessThan;
                case ExpressionType.GreaterThanOrEqual: return ExpressionType.LessThanOrEqual;
                default: return type;
            }
        }

        /// <summary>
        /// Returns field by its name
        /// </summary>
        /// <typeparam name="T">Type of field</typeparam>
        /// <param name="name">Name of field to find</param>
        /// <param name="fields">Collection of fields</param>
        /// <returns></returns>
        private T[] GetFields<T>(string name, IList<T> fields) where T : IField
        {
            // Matches by ordinal case-insensitive comparison, the same rule GetDataViewItem uses.
            var searched = from field in fields
                           where StringComparer.OrdinalIgnoreCase.Compare(field.Name, name) == 0
                           select field;
            // ToArray takes a snapshot, so callers can modify the source list while iterating the
            // result.
            return searched.ToArray();
        }
        
        /// <summary>
        /// Returns datavieviewitem based on its propoerty
        /// </summary>
        /// <param name="propertySelector">expression to get datavieviewitem by</param>
        /// <returns>TzDataViewItem instance</returns>
        /// <exception cref="ArgumentException"></exception>
        public TzDataViewItem GetDataViewItem(Expression<Func<TClass, object>> propertySelector)
        {
            // Public entry point that lets callers inspect the validation item for a TClass
            // property; it throws for unknown names.
            return GetDataViewItem(GetName(propertySelector));
        }

        /// <summary>
        /// Returns datavieviewitem based on its field name
        /// </summary>
        /// <param name="name">Field name to search datavieviewitem by</param>
        /// <returns>TzDataViewItem instance</returns>
        /// <exception cref="ArgumentException"></exception>
        internal TzDataViewItem GetDataViewItem(string name)
        {
            // Lookups by name alone go to InternalDataView, the instance that validates added
            // fields.
            return GetDataViewItem(name, InternalDataView);
        }

        /// <summary>
        /// Returns dataviewitem by name or by dataview
        /// </summary>
        /// <param name="name">Name based on which retrieves field</param>
        /// <param name="dataView">DataView as a source of fields</param>
        /// <returns>TzDataViewItem instance</returns>
        /// <exception cref="ArgumentException"></exception>
        internal TzDataViewItem GetDataViewItem(string name, TDataView dataView)
        {
            // A linear scan in enumeration order. The first item whose name matches ignoring case
            // is returned, so if two items differ only in case, the earlier one wins.
            foreach (TzDataViewItem dvi in dataView)
            {
                if (StringComparer.OrdinalIgnoreCase.Compare(dvi.Name, name) == 0)
                    return dvi;
            }
            // Reached only when no item matches. This is how unknown names surface as
            // ArgumentException throughout the class.
            throw new ArgumentException("Can't map field: " + name);
        }

        /// <summary>
        /// Gets name from property
        /// </summary>
        /// <param name="propertySelector">expression to get name from</param>
        /// <returns>string - name of attribute</returns>
        /// <exception cref="ArgumentException"></exception>
        internal string GetName(Expression<Func<TClass, object>> propertySelector)
        {
            MemberInfo memberInfo = null;
            // For a value-type property such as x => x.invoiceNum, the object-returning lambda
            // wraps the access in a Convert node, so the member is taken from its operand.
            if (propertySelector.Body is UnaryExpression)
            {
                memberInfo = ((MemberExpression)((UnaryExpression)propertySelector.Body).Operand).Member;
            }
            else if (propertySelector.Body is MemberExpression)
            {
                memberInfo = ((MemberExpression)propertySelector.Body).Member;
            }
            else
            {
                // Anything else, such as a method call or a constant, is rejected.
                throw new ArgumentException("Unknown Expression");
            }
            // Only the simple name is returned, so x => x.a.b yields "b".
            return memberInfo.Name;
        }
    }
}
