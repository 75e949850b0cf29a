/*
 * Builds a data view request from selected, ordered and filtered field names, checks each name
 * against a template view, and maps the returned table rows into objects. Callers add fields with
 * SelectField, Order or Filter, either by string or by a lambda over TClass whose member name
 * becomes the field name. Each call is checked against InternalDataView and then appended to a
 * public list. GetDataView turns the three lists into a fresh TDataView, SetDataView rebuilds the
 * lists from a view, and MapData copies a DataTable into TClass instances. Subclasses supply
 * Command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public abstract class DataViewManager<TDataView, TClass>
    where TDataView : TzDataView, new()
    where TClass : new() 
    {
        /// <summary>
        /// Pasirinktinai laukai
        /// </summary>
        public IList<SelectField> SelectFields { get; private set; }
        /// <summary>
        /// Rikiuojami laukai
        /// </summary>
        public IList<OrderField> OrderFields { get; private set; }
        /// <summary>
        /// Filtruojami laukai
        /// </summary>
        public IList<FilterField> FilterFields { get; private set; }

        /// <summary>
        /// Grazinamos reiksmes klase
        /// </summary>
        private TDataView InternalDataView { get; set; }

        /// <summary>
        /// Each concrete subclass picks the command: the invoice managers return DataViewDoList and
        /// the postings manager returns DataViewDoPostingsList.
        /// </summary>
        internal abstract TzCommand Command { get; }

        public DataViewManager()
        {
            // The lists start empty. Because they are exposed as IList, entries can also be added
            // or removed directly, which skips the checks the fluent methods run.
            this.SelectFields = new List<SelectField>();
            this.OrderFields = new List<OrderField>();
            this.FilterFields = new List<FilterField>();

            // InternalDataView is created once here and afterwards only read, as the template that
            // names and roles are checked against. GetDataView builds its own view on each call,
            // so this one is never altered.
            InternalDataView = new TDataView();
        }

        /// <summary>
        /// Pasirenka nauja pasirinktini lauka
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> SelectField(Expression<Func<TClass, object>> propertySelector)
        {
            // GetName turns x => x.docNum into docNum, which then goes through the same check as a
            // name passed as a string.
            return this.SelectField(GetName(propertySelector));
        }

        /// <summary>
        /// Pasirenka nauja pasirinktini lauka
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> SelectField(string name)
        {
            return this.SelectField(new SelectField() { Name = name });
        }

        /// <summary>
        /// Pasirenka nauja pasirinktini lauka
        /// </summary>
        /// <param name="selectField"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> SelectField(SelectField selectField)
        {
            // GetDataViewItem throws ArgumentException when no item matches the name, ignoring
            // case. An item that exists but has no SelectField part is rejected here. Duplicates
            // are not checked, so selecting one field twice adds two entries.
            if (this.GetDataViewItem(selectField.Name).SelectField == null)
            {
                throw new ArgumentException("Field is unselectable: " + selectField.Name);
            }

            this.SelectFields.Add(selectField);
            // Returning this lets calls be chained, e.g. m.SelectField(x => x.docNum).OrderDesc(x
            // => x.docDate).
            return this;
        }

        /// <summary>
        /// Pasalina pasirinktini lauka
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> UnselectField(Expression<Func<TClass, object>> propertySelector)
        {
            return UnselectField(GetName(propertySelector));
        }

        /// <summary>
        /// Pasalina pasirinktini lauka
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> UnselectField(string name)
        {
            return UnselectField(new SelectField() { Name = name });
        }

        /// <summary>
        /// Pasalina pasirinktini lauka
        /// </summary>
        /// <param name="selectField"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> UnselectField(SelectField selectField)
        {
            // The same selectability check as SelectField runs first, so an unknown or
            // unselectable name throws even when nothing would be removed.
            if (this.GetDataViewItem(selectField.Name).SelectField == null)
            {
                throw new ArgumentException("Field is unselectable: " + selectField.Name);
            }

            // GetFields copies the matches into an array first, so removing from SelectFields
            // inside the loop does not change the sequence being iterated. Every entry with the
            // name, in any letter case, is removed.
            var fields = GetFields(selectField.Name, this.SelectFields);
            foreach (var f in fields)
            {
                this.SelectFields.Remove(f);
            }

            return this;
        }

        /// <summary>
        /// Surikiuoja pagal lauka didejimo tvarka
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> OrderAsc(Expression<Func<TClass, object>> propertySelector)
        {
            return Order(propertySelector, true);
        }

        /// <summary>
        /// Surikiuoja pagal lauka mazejimo tvarka
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> OrderDesc(Expression<Func<TClass, object>> propertySelector)
        {
            return Order(propertySelector, false);
        }

        /// <summary>
        /// Surikiuoja pagal lauka
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <param name="isAsceding"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> Order(Expression<Func<TClass, object>> propertySelector, Boolean isAsceding)
        {
            // A true isAsceding gives ascending order; OrderAsc passes true and OrderDesc passes
            // false.
            return Order(GetName(propertySelector), isAsceding);
        }

        /// <summary>
        /// Surikiuoja pagal lauka
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isAsceding"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> Order(String name, Boolean isAsceding)
        {
            return Order(new OrderField() { Name = name, IsAscending = isAsceding });
        }

        /// <summary>
        /// Surikiuoja pagal lauka
        /// </summary>
        /// <param name="orderField"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> Order(OrderField orderField)
        {
            // Only items with an OrderField part can be ordered. Entries keep call order and are
            // not deduplicated, so ordering by one name twice keeps both entries, and the later
            // entry's direction wins in GetDataView.
            if (this.GetDataViewItem(orderField.Name).OrderField == null)
            {
                throw new ArgumentException("Field is unorderable: " + orderField.Name);
            }

            this.OrderFields.Add(orderField);
            return this;
        }

        /// <summary>
        /// Pritaiko filtrą laukui
        /// </summary>
        /// <param name="filterField"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> Filter(FilterField filterField)
        {
            // Filtering needs a CriteriaField part on the matching item. A field may carry several
            // filters, e.g. a lower bound and an upper bound.
            if (this.GetDataViewItem(filterField.Name).CriteriaField == null)
            {
                throw new ArgumentException("Field is unfilterable: " + filterField.Name);
            }

            this.FilterFields.Add(filterField);
            return this;
        }

        /// <summary>
        /// Pritaiko filtrą laukui
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        public DataViewManager<TDataView, TClass> Filter(Expression<Func<TClass, bool>> propertySelector)
        {
            // GetFilterField accepts a single comparison between a member and a constant. For
            // example, x => x.docNum >= 100 becomes a FilterField with Name docNum, Value 100 and
            // Operation greaterThanEquals.
            return Filter(GetFilterField(propertySelector));
        }

        //
        // MAP RESULT
        //

        /// <summary>
        /// Konvertuoja duomenis is DataTable i List
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        internal IList<TClass> MapData(DataTable dt)
        {
            // Maps lowercased property names to properties. Only writable properties whose
            // lowercased name is a column of dt take part, so other columns and properties are
            // ignored.
            var dict = new Dictionary<String, PropertyInfo>();

            foreach (PropertyInfo pi in typeof(TClass).GetProperties())
            {
                String lName = pi.Name.ToLower();
                if (pi.CanWrite && dt.Columns.Contains(lName))
                {
                    // Two properties whose names differ only in letter case produce the same key,
                    // and Dictionary.Add then throws ArgumentException.
                    dict.Add(lName, pi);
                }
            }

            IList<TClass> Result = new List<TClass>();

            // An empty table gives an empty list. Each row becomes a new TClass made with the
            // parameterless constructor the constraint requires, so properties without a column
            // keep whatever that constructor sets.
            foreach (DataRow dr in dt.Rows)
            {
                TClass item = new TClass();

                foreach (String key in dict.Keys)
                {
                    // The same lowercased key indexes both the dictionary and the row. GetDBValue
                    // replaces database nulls before SetValue, and a value whose type does not
                    // match the property makes SetValue throw.
                    dict[key].SetValue(item, GetDBValue(dict[key], dr[key]));
                }

                Result.Add(item);
            }

            return Result;
        }

        /// <summary>
        /// Konvertuoja DB value į valid reiksmę
        /// </summary>
        /// <param name="pi"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object GetDBValue(PropertyInfo pi, object value)
        {
            // DBNull is folded into null first, so both kinds of missing value get the same
            // defaults below.
            if (value == DBNull.Value)
            {
                value = null;
            }

            // Defaults depend on the property type: String gets an empty string, int gets -1, Guid
            // gets Guid.Empty, DateTime gets DateTime.MinValue and decimal gets 0. Any other type,
            // including Boolean and nullable types, keeps null. Example: a DBNull in docNum for an
            // int property is set as -1.
            if (value == null)
            {
                if (pi.PropertyType.Equals(typeof(String)))
                {
                    value = String.Empty;
                }

                else if (pi.PropertyType.Equals(typeof(int)))
                {
                    value = -1;
                }

                else if (pi.PropertyType.Equals(typeof(Guid)))
                {
                    value = Guid.Empty;
                }

                else if (pi.PropertyType.Equals(typeof(DateTime)))
                {
                    value = DateTime.MinValue;
                }

                else if (pi.PropertyType.Equals(typeof(decimal)))
                {
                    value = 0m;
                }
            }

            // Non-null values are returned exactly as read, without any type conversion.
            return value;
        }

        //
        // CONVERT DATA
        //

        /// <summary>
        /// Grąžina DataViewInstance konvertuotą į TDataView
        /// </summary>
        /// <returns></returns>
        internal TDataView GetDataView()
        {
            // A new view is built on every call, so each result reflects only the current lists
            // and InternalDataView stays untouched.
            var dataView = new TDataView();
            // The first pass hides every item, clears the single, first and last criteria values,
            // and marks nothing as ordered. This way only the lists below decide the selection,
            // the bounds and the ordering.
            foreach (var item in dataView)
            {
                if (item.SelectField != null)
                {
                    item.SelectField.Visible = false;
                }

                if (item.CriteriaField != null)
                {
                    item.CriteriaField.SingleValue = null;
                    item.CriteriaField.LastValue = null;
                    item.CriteriaField.FirstValue = null;
                }

                if (item.OrderField != null)
                {
                    item.OrderField.IsOrdered = false;
                }
            }

            // These lookups assume that each entry names an item with the matching part, which the
            // fluent methods check. An entry added straight to a list without that part fails here
            // with ArgumentException or NullReferenceException.
            foreach (var field in this.SelectFields)
            {
                this.GetDataViewItem(field.Name, dataView).SelectField.Visible = true;
            }

            foreach (var field in this.FilterFields)
            {
                var item = this.GetDataViewItem(field.Name, dataView);

                // IsEqual is reset for each filter before its case sets it. When one field carries
                // two filters, the later filter decides IsEqual for both bounds; e.g. >= 10
                // followed by < 20 ends with IsEqual false.
                item.CriteriaField.IsEqual = false;

                // Equality goes into SingleValue, upper bounds into LastValue and lower bounds
                // into FirstValue. notEquals is equality with IsInverted set. A second filter of
                // the same kind on one field overwrites the first.
                switch (field.Operation)
                {
                    case FilterOperation.equals:
                        item.CriteriaField.SingleValue = field.Value;
                        break;
                    case FilterOperation.notEquals:
                        item.CriteriaField.SingleValue = field.Value;
                        item.CriteriaField.IsInverted = true;
                        break;
                    case FilterOperation.lessThan:
                        item.CriteriaField.LastValue = field.Value;
                        break;
                    case FilterOperation.lessThanEquals:
                        item.CriteriaField.LastValue = field.Value;
                        item.CriteriaField.IsEqual = true;
                        break;
                    case FilterOperation.greaterThan:
                        item.CriteriaField.FirstValue = field.Value;
                        break;
                    case FilterOperation.greaterThanEquals:
                        item.CriteriaField.FirstValue = field.Value;
                        item.CriteriaField.IsEqual = true;
                        break;
                }
            }

            // Ordering is applied after selection and filtering. CheckOrdering then runs on the
            // finished view before it is returned.
            foreach (var field in this.OrderFields)
            {
                var item = this.GetDataViewItem(field.Name, dataView);
                item.OrderField.IsOrdered = true; 
                item.OrderField.IsASC = field.IsAscending;
            }

            dataView.CheckOrdering();

            return dataView;
        }
        /// <summary>
        /// Nustato DataViewInstance į TDataView
        /// </summary>
        /// <param name="dataView"></param>
        internal void SetDataView(TDataView dataView)
        {
            // Clearing first means this replaces the current state rather than merging into it,
            // and the rebuilt entries are not checked.
            this.SelectFields.Clear();
            this.OrderFields.Clear();
            this.FilterFields.Clear();

            // Entries are rebuilt in the view's item order, so the sequence of OrderFields follows
            // the view rather than the order in which fields were originally added.
            foreach (var item in dataView)
            {
                if (item.SelectField != null && item.SelectField.Visible)
                {
                    this.SelectFields.Add(new SelectField() { Name = item.Name });
                }

                if (item.OrderField != null && item.OrderField.IsOrdered)
                {
                    this.OrderFields.Add(new OrderField() { Name = item.Name, Ordered = item.OrderField.IsOrdered, IsAscending = item.OrderField.IsASC });
                }

                if (item.CriteriaField != null)
                {
                    // SingleValue takes precedence: when it is set, the item's FirstValue and
                    // LastValue are not turned into filters.
                    if (item.CriteriaField.SingleValue != null)
                    {
                        this.FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.SingleValue,
                            Operation = item.CriteriaField.IsInverted ? FilterOperation.notEquals : FilterOperation.equals
                        });
                    }

                    else if (item.CriteriaField.FirstValue != null && item.CriteriaField.LastValue == null)
                    {
                        // With only a lower bound, the operation is greaterThanEquals when IsEqual
                        // is set and greaterThan otherwise.
                        var operation = item.CriteriaField.IsEqual ? FilterOperation.greaterThanEquals : FilterOperation.greaterThan;

                        this.FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.FirstValue,
                            Operation = operation
                        });
                    }

                    else if (item.CriteriaField.FirstValue == null && item.CriteriaField.LastValue != null)
                    {
                        // With only an upper bound, the operation is lessThanEquals when IsEqual
                        // is set and lessThan otherwise.
                        var operation = item.CriteriaField.IsEqual ? FilterOperation.lessThanEquals : FilterOperation.lessThan;

                        this.FilterFields.Add(new FilterField()
                         {
                             Name = item.Name,
                             Value = item.CriteriaField.LastValue,
                             Operation = operation
                         });
                    }

                    else if (item.CriteriaField.FirstValue != null && item.CriteriaField.LastValue != null)
                    {
                        // Both bounds give two filters, lower first and then upper, and they share
                        // the single IsEqual flag. For example, FirstValue 10, LastValue 20 and
                        // IsEqual true give >= 10 and <= 20. An item with criteria but no values
                        // adds nothing.
                        var operation = item.CriteriaField.IsEqual ? FilterOperation.greaterThanEquals : FilterOperation.greaterThan;
                        this.FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.FirstValue,
                            Operation = operation
                        });

                        operation = item.CriteriaField.IsEqual ? FilterOperation.lessThanEquals : FilterOperation.lessThan;
                        this.FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.LastValue,
                            Operation = operation
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Šiam metodui perrašius dataView turi būti jį prikonfigūravus
        /// </summary>
        /// <param name="dataView"></param>
        protected virtual void OnGetDataView(TDataView dataView)
        {
        }

        //
        // GET Filter Field
        //

        /// <summary>
        /// Parsina filtro expresija į FilterField tipą
        /// </summary>
        /// <param name="expresion"></param>
        /// <returns></returns>
        private FilterField GetFilterField(Expression expresion)
        {
            // A lambda is unwrapped to its body and parsed again. Only a single comparison is
            // accepted: && and || are binary nodes whose sides are not member accesses, so they
            // throw Expression must contain fields.
            if (expresion is LambdaExpression)
            {
                LambdaExpression lambda = (LambdaExpression)expresion;
                return GetFilterField(lambda.Body);
            }
            else if (expresion is BinaryExpression)
            {
                FilterField field = new FilterField();
                BinaryExpression binary = (BinaryExpression)expresion;

                MemberExpression member;
                Object value;

                // The member may be on either side, and the other side must be a
                // ConstantExpression. A captured local variable appears as a member access on a
                // closure, not as a constant, so x => x.docNum == n throws while x => x.docNum ==
                // 5 passes.
                if (binary.Left.NodeType == ExpressionType.MemberAccess)
                {
                    member = (MemberExpression)binary.Left;

                    if (binary.Right.NodeType != ExpressionType.Constant)
                    {
                        throw new ArgumentException("Field can be filtered only with constants");
                    }

                    value = ((ConstantExpression)binary.Right).Value;
                }

                else if (binary.Right.NodeType == ExpressionType.MemberAccess)
                {
                    member = (MemberExpression)binary.Right;

                    if (binary.Left.NodeType != ExpressionType.Constant)
                    {
                        throw new ArgumentException("Field can be filtered only with constants");
                    }

                    value = ((ConstantExpression)binary.Left).Value;
                }

                else
                {
                    throw new ArgumentException("Expression must contain fields");
                }

                // Only the member's own name is kept, and Filter later matches it against view
                // items ignoring case. IsInverted stays false because the notEquals operation
                // carries the inversion.
                field.Name = member.Member.Name;
                field.IsInverted = false;
                field.Value = value;

                // Only the six comparison node types map to operations. Any other binary node with
                // a member and a constant, such as a bitwise And of a bool member with true,
                // throws here.
                switch (binary.NodeType)
                {
                    case ExpressionType.Equal:
                        field.Operation = FilterOperation.equals;
                        break;
                    case ExpressionType.NotEqual:
                        field.Operation = FilterOperation.notEquals;
                        break;
                    case ExpressionType.LessThan:
                        field.Operation = FilterOperation.lessThan;
                        break;
                    case ExpressionType.LessThanOrEqual:
                        field.Operation = FilterOperation.lessThanEquals;
                        break;
                    case ExpressionType.GreaterThan:
                        field.Operation = FilterOperation.greaterThan;
                        break;
                    case ExpressionType.GreaterThanOrEqual:
                        field.Operation = FilterOperation.greaterThanEquals;
                        break;
                    default:
                        throw new ArgumentException("Unsupported operation");
                }

                return field;
            }
            else 
            {
                // Any body that is not a binary expression, such as a bare bool member or a method
                // call, ends up here.
                throw new ArgumentException("Unsupported expression");
            }
        }

        /// <summary>
        /// Gauna laukus pagal pavadinimą
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        private T[] GetFields<T>(String name, IList<T> fields) where T : IField
        {
            // The comparison is ordinal and ignores case, matching the way GetDataViewItem finds
            // items.
            return fields.Where(f => StringComparer.OrdinalIgnoreCase.Compare(f.Name, name) == 0).ToArray();
        }

        /// <summary>
        /// Gauna DataViewItem
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        internal TzDataViewItem GetDataViewItem(Expression<Func<TClass, object>> propertySelector)
        {
            return GetDataViewItem(GetName(propertySelector));
        }

        /// <summary>
        /// Gauna DataViewItem
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal TzDataViewItem GetDataViewItem(String name)
        {
            // Name lookups from this overload go to the template view held in InternalDataView.
            return GetDataViewItem(name, this.InternalDataView);
        }

        /// <summary>
        /// Gauna DataViewItem
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataView"></param>
        /// <returns></returns>
        internal TzDataViewItem GetDataViewItem(String name, TDataView dataView)
        {
            // A linear search returns the first item whose name matches, ignoring case. If nothing
            // matches, it throws ArgumentException, which the fluent methods let propagate to the
            // caller.
            foreach (var item in dataView)
            {
                if (StringComparer.OrdinalIgnoreCase.Compare(item.Name, name) == 0)
                {
                    return item;
                }
            }

            throw new ArgumentException("Can't map field: " + name);
        }

        /// <summary>
        /// Gauna funkcijos propertiName
        /// </summary>
        /// <param name="propertySelector"></param>
        /// <returns></returns>
        internal string GetName(Expression<Func<TClass, object>> propertySelector)
        {
            MemberInfo info = null;

            // A value-type member boxed to object arrives wrapped in a Convert node, e.g. x =>
            // x.docNum, while a string member such as x => x.text arrives as a plain
            // MemberExpression. Any other body throws. A Convert around something other than a
            // member access fails in the cast with InvalidCastException.
            if (propertySelector.Body is UnaryExpression)
            {
                info = ((MemberExpression)((UnaryExpression)propertySelector.Body).Operand).Member;
            }

            else if (propertySelector.Body is MemberExpression)
            {
                info = ((MemberExpression)propertySelector.Body).Member;
            }

            else
            {
                throw new ArgumentException("Unknown Expression");
            }

            // Only the last member name is returned, so x => x.a.b gives b.
            return info.Name;
        }
    }
}
