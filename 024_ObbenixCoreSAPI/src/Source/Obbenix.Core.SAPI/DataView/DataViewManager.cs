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
    /// <summary>
    /// Base dataview manager class
    /// - Handles build of a DataView based api calls
    /// </summary>
    /// <typeparam name="TDataView">DataView structure</typeparam>
    /// <typeparam name="TClass">Structure of result for accessing the DataView</typeparam>
    [ComVisible(false)]
    public abstract class DataViewManager<TDataView, TClass>
        where TDataView : TzDataView, new() where TClass : new()
    {
        /// <summary>
        /// Obbenix command
        /// </summary>
        internal abstract TzCommand Command { get; }

        /// <summary>
        /// Creates a new <see cref="DataViewManager{TDataView, TClass}"/>
        /// </summary>
        public DataViewManager()
        {
            // The three lists start empty, so a manager that gets no calls builds a view with
            // every field hidden, unfiltered and unordered.
            SelectFields = new List<SelectField>();
            OrderFields = new List<OrderField>();
            FilterFields = new List<FilterField>();

            // This instance is used only to check field names and capabilities. GetDataView always
            // builds a fresh view and never hands this one out.
            InternalDataView = new TDataView();
        }

        /// <summary>
        /// Fields with value to select
        /// </summary>
        public IList<SelectField> SelectFields { get; private set; }

        /// <summary>
        /// Fields defining order
        /// </summary>
        public IList<OrderField> OrderFields { get; private set; }

        /// <summary>
        /// Fields defining filter
        /// </summary>
        public IList<FilterField> FilterFields { get; private set; }

        /// <summary>
        /// Internal dataview for resolving fields etc...
        /// </summary>
        private TDataView InternalDataView { get; set; }

        /// <summary>
        /// Selects a column to be visible
        /// </summary>
        /// <param name="propertySelector">selector expression</param>
        public DataViewManager<TDataView, TClass> SelectField(Expression<Func<TClass, object>> propertySelector)
        {
            return SelectField(GetName(propertySelector));
        }

        /// <summary>
        /// Selects a column to be visible
        /// </summary>
        /// <param name="name">field name</param>
        public DataViewManager<TDataView, TClass> SelectField(string name)
        {
            return SelectField(new SelectField() { Name = name });
        }

        /// <summary>
        /// Selects a column to be visible
        /// </summary>
        /// <param name="selectField">select field</param>
        public DataViewManager<TDataView, TClass> SelectField(SelectField selectField)
        {
            // Throws ArgumentException for an unknown name, or for a known field with no
            // SelectField. Duplicates are not checked, and selecting the same name twice only sets
            // Visible twice.
            if (GetDataViewItem(selectField.Name).SelectField == null)
                throw new ArgumentException("Field is unselectable: " + selectField.Name);

            SelectFields.Add(selectField);
            return this;
        }

        /// <summary>
        /// Unselects a column such that it is no longer visible
        /// </summary>
        /// <param name="propertySelector">selector expression</param>
        public DataViewManager<TDataView, TClass> UnselectField(Expression<Func<TClass, object>> propertySelector)
        {
            return UnselectField(GetName(propertySelector));
        }

        /// <summary>
        /// Unselects a column such that it is no longer visible
        /// </summary>
        /// <param name="name">field name</param>
        public DataViewManager<TDataView, TClass> UnselectField(string name)
        {
            return UnselectField(new SelectField() { Name = name });
        }

        /// <summary>
        /// Unselects a column such that it is no longer visible
        /// </summary>
        /// <param name="selectField">select field</param>
        public DataViewManager<TDataView, TClass> UnselectField(SelectField selectField)
        {
            if (GetDataViewItem(selectField.Name).SelectField == null)
                throw new ArgumentException("Field is unselectable: " + selectField.Name);

            // GetFields returns an array copy, so removing from SelectFields inside this loop is
            // allowed. Every case-insensitive match is removed, and no match does nothing.
            foreach (var field in GetFields(selectField.Name, SelectFields))
            {
                SelectFields.Remove(field);
            }

            return this;
        }

        /// <summary>
        /// Orders the dataview by the given property and ascding order 
        /// </summary>
        /// <param name="propertySelector">selector expression</param>
        public DataViewManager<TDataView, TClass> OrderAsc(Expression<Func<TClass, object>> propertySelector)
        {
            return Order(propertySelector, true);
        }

        /// <summary>
        /// Orders the dataview by the given property and descending order 
        /// </summary>
        /// <param name="propertySelector">selector expression</param>
        public DataViewManager<TDataView, TClass> OrderDesc(Expression<Func<TClass, object>> propertySelector)
        {
            return Order(propertySelector, false);
        }

        /// <summary>
        /// Orders the dataview by the given property and ordering
        /// </summary>
        /// <param name="propertySelector">selector expression</param>
        /// <param name="isAsceding">true if in ascending order, false otherwise</param>
        public DataViewManager<TDataView, TClass> Order(Expression<Func<TClass, object>> propertySelector, bool isAsceding)
        {
            return Order(GetName(propertySelector), isAsceding);
        }

        /// <summary>
        /// Orders the dataview by the given property 
        /// </summary>
        /// <param name="name">field name</param>
        /// <param name="isAsceding">true if in ascending order, false otherwise</param>
        public DataViewManager<TDataView, TClass> Order(string name, bool isAsceding)
        {
            return Order(new OrderField() { Name = name, IsAscending = isAsceding });
        }

        /// <summary>
        /// Orders the dataview by the given property 
        /// </summary>       
        /// <param name="orderField">order field</param>
        public DataViewManager<TDataView, TClass> Order(OrderField orderField)
        {
            // Check if it can be order
            if (GetDataViewItem(orderField.Name).OrderField == null)
                throw new ArgumentException("Field is unorderable: " + orderField.Name);

            // Duplicates are kept. In GetDataView both entries hit the same item, so the later
            // one's IsAscending wins.
            OrderFields.Add(orderField);
            return this;
        }

        /// <summary>
        /// Restricts a search using a filtering property 
        /// </summary>
        /// <param name="filterField">orfer field</param>
        public DataViewManager<TDataView, TClass> Filter(FilterField filterField)
        {
            // Check if it can be filtered
            if (GetDataViewItem(filterField.Name).CriteriaField == null)
                throw new ArgumentException("Field is unfilterable: " + filterField.Name);

            // Several filters may share a field name; each one writes its bound on the same
            // dataview item.
            FilterFields.Add(filterField);
            return this;
        }

        /// <summary>
        /// Restricts a search using a filtering property.
        /// This method takes a expression tree as the filter where:
        /// - Each property has to be on left or right of the expression
        /// - Only constants are alloed with properties
        /// - Only following operations are allowed &lt;,&lt;=,&gt;,&gt;=,!,==, and parenthesis
        /// - Short-circuiting operators (evaluation order) are not allowed &amp;&amp; and ||
        /// </summary>
        /// <param name="propertySelector">selector expression</param>
        public DataViewManager<TDataView, TClass> Filter(Expression<Func<TClass, bool>> propertySelector)
        {
            // Only a single binary comparison between a property and a constant gets through
            // GetFilterField. Anything else throws ArgumentException before Filter runs.
            return Filter(GetFilterField(propertySelector));
        }

        /// <summary>
        /// Maps the specified <paramref name="dt"/> to result type <typeparamref name="TClass"/>
        /// </summary>
        /// <param name="dt">data table</param>
        /// <returns>list of mapped items</returns>
        internal IList<TClass> MapData(DataTable dt)
        {
            var map = new Dictionary<string, PropertyInfo>();
            foreach (var item in typeof(TClass).GetProperties())
            {
                // Columns.Contains and the row indexer ignore case, so the key is lowercased. Two
                // properties that differ only by case make map.Add throw.
                var name = item.Name.ToLower();

                // Property must be writeable and be contained in datatable
                if (item.CanWrite && dt.Columns.Contains(name))
                    map.Add(name, item);
            }

            var result = new List<TClass>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new TClass();
                // Properties with no setter or no matching column are skipped and keep their
                // constructor values. A non-null value is passed through unconverted, so the
                // column type must be assignable to the property type or SetValue throws.
                foreach (var prop in map.Keys)
                {
                    // Get dbvalue and set it
                    map[prop].SetValue(item, GetDBValue(map[prop], row[prop]));
                }

                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Converts DBNull to null value or types
        /// </summary>
        /// <param name="pi">property info</param>
        /// <param name="value">row value</param>
        private object GetDBValue(PropertyInfo pi, object value)
        {
            // Null values are given through as either null or DBNull.Value
            if (value == DBNull.Value)
                value = null;

            // Convert possible null types
            if (value == null)
            {
                // Null becomes a sentinel per type: int -1, string empty, Guid.Empty,
                // DateTime.MinValue, decimal 0. Other value types such as bool get null, which
                // reflection stores as the type's default (false).
                if (pi.PropertyType.Equals(typeof(string)))
                    value = string.Empty;
                else if (pi.PropertyType.Equals(typeof(int)))
                    value = -1;
                else if (pi.PropertyType.Equals(typeof(Guid)))
                    value = Guid.Empty;
                else if (pi.PropertyType.Equals(typeof(DateTime)))
                    value = DateTime.MinValue;
                else if (pi.PropertyType.Equals(typeof(decimal)))
                    value = 0m;
            }

            return value;
        }

        /// <summary>
        /// Initializes all selectfield, filterfields and orderfields in the DataView
        /// </summary>
        internal TDataView GetDataView()
        {
            // A fresh instance per call keeps earlier views unchanged. The reset loop then clears
            // whatever the new instance starts with, so only the three lists take effect.
            var dataView = new TDataView();

            // Clear all fields
            foreach (var item in dataView)
            {
                if (item.SelectField != null)
                    item.SelectField.Visible = false;

                if (item.CriteriaField != null)
                {
                    item.CriteriaField.SingleValue = null;
                    item.CriteriaField.LastValue = null;
                    item.CriteriaField.FirstValue = null;
                }

                if (item.OrderField != null)
                    item.OrderField.IsOrdered = false;
            }

            // Select Fields already checked
            foreach (var selectField in SelectFields)
                GetDataViewItem(selectField.Name, dataView).SelectField.Visible = true;

            // Filter fields already checked
            foreach (var filterField in FilterFields)
            {
                var item = GetDataViewItem(filterField.Name, dataView);
                // IsEqual is one flag per item and is reset for every filter. With two bounds on
                // one field, the last filter decides inclusiveness for both. For example, ">= 1"
                // then "< 5" leaves both bounds exclusive.
                item.CriteriaField.IsEqual = false;

                // Operations not listed here leave the item with no value set and IsEqual false.
                switch (filterField.Operation)
                {
                    case FilterOperation.equals:
                        item.CriteriaField.SingleValue = filterField.Value;
                        break;
                    case FilterOperation.notEquals:
                        item.CriteriaField.SingleValue = filterField.Value;
                        item.CriteriaField.IsInverted = true;
                        break;
                    case FilterOperation.lessThan:
                        item.CriteriaField.LastValue = filterField.Value;
                        break;
                    case FilterOperation.lessThanEquals:
                        item.CriteriaField.LastValue = filterField.Value;
                        item.CriteriaField.IsEqual = true;
                        break;
                    case FilterOperation.greaterThan:
                        item.CriteriaField.FirstValue = filterField.Value;
                        break;
                    case FilterOperation.greaterThanEquals:
                        item.CriteriaField.FirstValue = filterField.Value;
                        item.CriteriaField.IsEqual = true;
                        break;
                }
            }

            // Order fields already checked
            foreach (var orderField in OrderFields)
            {
                var item = GetDataViewItem(orderField.Name, dataView);
                item.OrderField.IsOrdered = true;
                item.OrderField.IsASC = orderField.IsAscending;
            }

            // The subclass hook runs after the three lists are applied and before CheckOrdering,
            // so CheckOrdering sees its changes too.
            OnGetDataView(dataView);

            dataView.CheckOrdering();

            return dataView;
        }

        /// <summary>
        /// Initialized the Select,Filter and Order fields with
        /// visible columns, orders and filters defined in the <paramref name="dataView"/>
        /// </summary>
        /// <param name="dataView">filled dataview</param>
        internal void SetDataView(TDataView dataView)
        {
            // This replaces the current state rather than merging with it. Entries are added
            // without the capability checks the public methods perform.
            SelectFields.Clear();
            OrderFields.Clear();
            FilterFields.Clear();

            foreach (var item in dataView)
            {
                if (item.SelectField != null && item.SelectField.Visible)
                {
                    SelectFields.Add(new SelectField()
                    {
                        Name = item.Name
                    });
                }

                if (item.OrderField != null && item.OrderField.IsOrdered)
                {
                    // OrderFields now follow the dataview's item order, not the order the Order
                    // calls were made in.
                    OrderFields.Add(new OrderField()
                    {
                        Name = item.Name,
                        Ordered = item.OrderField.IsOrdered,
                        IsAscending = item.OrderField.IsASC,
                    });
                }

                if (item.CriteriaField != null)
                {
                    // SingleValue takes precedence, so any bounds on the same item are not read
                    // back.
                    if (item.CriteriaField.SingleValue != null)
                    {
                        FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.SingleValue,
                            Operation = item.CriteriaField.IsInverted ? FilterOperation.notEquals : FilterOperation.equals
                        });
                    }
                    else if (item.CriteriaField.FirstValue != null && item.CriteriaField.LastValue == null)
                    {
                        FilterOperation operation = item.CriteriaField.IsEqual ? FilterOperation.greaterThanEquals : FilterOperation.greaterThan;
                        FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.FirstValue,
                            Operation = operation
                        });
                    }
                    else if (item.CriteriaField.FirstValue == null && item.CriteriaField.LastValue != null)
                    {
                        FilterOperation operation = item.CriteriaField.IsEqual ? FilterOperation.lessThanEquals : FilterOperation.lessThan;
                        FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.LastValue,
                            Operation = operation
                        });
                    }
                    else if (item.CriteriaField.FirstValue != null && item.CriteriaField.LastValue != null)
                    {
                        // Two bounds become two filters sharing one IsEqual flag. For example,
                        // First 10, Last 20 and IsEqual true give ">= 10" and "<= 20".
                        FilterOperation operation = item.CriteriaField.IsEqual ? FilterOperation.greaterThanEquals : FilterOperation.greaterThan;
                        FilterFields.Add(new FilterField()
                        {
                            Name = item.Name,
                            Value = item.CriteriaField.FirstValue,
                            Operation = operation
                        });

                        operation = item.CriteriaField.IsEqual ? FilterOperation.lessThanEquals : FilterOperation.lessThan;
                        FilterFields.Add(new FilterField()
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
        /// Method invoked on getting DataView
        /// </summary>
        /// <param name="dataView">dataview</param>
        protected virtual void OnGetDataView(TDataView dataView)
        {
        }

        /// <summary>
        /// Parses the <paramref name="expresion"/> and converts it to a <see cref="FilterField"/>
        /// </summary>
        /// <param name="expresion">filter expression</param>
        private FilterField GetFilterField(Expression expresion)
        {
            // The lambda is unwrapped once, and its body must itself be a binary node. Any other
            // node type throws "Unsupported expression".
            if (expresion is LambdaExpression)
            {
                var lamda = (LambdaExpression)expresion;
                var exp = lamda.Body;

                return GetFilterField(exp);
            }
            else if (expresion is BinaryExpression)
            {
                var fi = new FilterField();
                var bexp = (BinaryExpression)expresion;

                MemberExpression member;
                object value;

                // Left is tried first, so if both sides are members the right one must be a
                // constant and this throws. A captured local is a member access on a closure, not
                // a constant, so it is rejected too. && and || nodes have no member on either side
                // and end in "Expression must contain fields".
                if (bexp.Left.NodeType == ExpressionType.MemberAccess)
                {
                    member = (MemberExpression)bexp.Left;

                    if (bexp.Right.NodeType != ExpressionType.Constant)
                        throw new ArgumentException("Field can be filtered only with constants");

                    value = ((ConstantExpression)bexp.Right).Value;

                }
                else if (bexp.Right.NodeType == ExpressionType.MemberAccess)
                {
                    member = (MemberExpression)bexp.Right;

                    if (bexp.Left.NodeType != ExpressionType.Constant)
                        throw new ArgumentException("Field can be filtered only with constants");

                    value = ((ConstantExpression)bexp.Left).Value;
                }
                else
                {
                    throw new ArgumentException("Expression must contain fields");
                }

                // Only the member name is kept, with no check here. Filter(FilterField) checks it
                // against the dataview, ignoring case.
                fi.Name = member.Member.Name;
                fi.IsInverted = false;
                fi.Value = value;

                switch (bexp.NodeType)
                {
                    case ExpressionType.Equal:
                        fi.Operation = FilterOperation.equals;
                        break;
                    case ExpressionType.NotEqual:
                        fi.Operation = FilterOperation.notEquals;
                        break;

                    case ExpressionType.LessThan:
                        // With the member on the right the comparison is mirrored. For example, "5
                        // < x.a" means a > 5, so it becomes greaterThan.
                        fi.Operation = member == bexp.Left ? FilterOperation.lessThan : FilterOperation.greaterThan;
                        break;
                    case ExpressionType.LessThanOrEqual:
                        fi.Operation = member == bexp.Left ? FilterOperation.lessThanEquals : FilterOperation.greaterThanEquals;
                        break;
                    case ExpressionType.GreaterThan:
                        fi.Operation = member == bexp.Left ? FilterOperation.greaterThan : FilterOperation.lessThan;
                        break;
                    case ExpressionType.GreaterThanOrEqual:
                        fi.Operation = member == bexp.Left ? FilterOperation.greaterThanEquals : FilterOperation.lessThanEquals;
                        break;

                    default:
                        throw new ArgumentException("Unsupported operation");
                }

                return fi;
            }
            else
            {
                throw new ArgumentException("Unsupported expression");
            }
        }

        /// <summary>
        /// Gets all fields from <paramref name="fields"/> given by <paramref name="name"/>
        /// </summary>
        /// <typeparam name="T">field type (filter, order, select)</typeparam>
        /// <param name="name">field name</param>
        /// <param name="fields">fields</param>
        private T[] GetFields<T>(string name, IList<T> fields)
            where T : IField
        {
            // Ordinal and case-insensitive, matching how GetDataViewItem finds items.
            return fields.Where(f => StringComparer.OrdinalIgnoreCase.Compare(f.Name, name) == 0).ToArray();
        }

        /// <summary>
        /// Finds the corresponding <see cref="TzDataViewItem"/> from the given expression <paramref name="propertySelector"/> for the internal dataview <see cref="InternalDataView"/>
        /// </summary>
        /// <param name="propertySelector">expression</param>
        /// <exception cref="ArgumentException">If DataViewItem cannot be determined</exception>
        internal TzDataViewItem GetDataViewItem(Expression<Func<TClass, object>> propertySelector)
        {
            // Get internal name
            var name = GetName(propertySelector);

            // Locate in internal dataview
            return GetDataViewItem(name);
        }

        /// <summary>
        /// Finds the corresponding <see cref="TzDataViewItem"/> from the given expression <paramref name="name"/> for the internal dataview <see cref="InternalDataView"/>
        /// </summary>
        /// <exception cref="ArgumentException">If DataViewItem cannot be determined</exception>
        internal TzDataViewItem GetDataViewItem(string name)
        {
            return GetDataViewItem(name, InternalDataView);
        }

        /// <summary>
        /// Finds the corresponding <see cref="TzDataViewItem"/> from the given expression <paramref name="name"/>
        /// </summary>
        /// <exception cref="ArgumentException">If DataViewItem cannot be determined</exception>
        internal TzDataViewItem GetDataViewItem(string name, TDataView dataView)
        {
            // Locate in internal dataview
            foreach (var item in dataView)
            {
                // A linear scan where the first case-insensitive match wins. Each lookup walks the
                // whole view in the worst case.
                if (StringComparer.OrdinalIgnoreCase.Compare(item.Name, name) == 0)
                {
                    return item;
                }
            }

            // Every public Select, Order and Filter path reaches this when the name is unknown.
            throw new ArgumentException("Can't map field: " + name);
        }

        /// <summary>
        /// Gets a string from the given property
        /// </summary>
        /// <param name="propertySelector">propertry selector</param>
        internal string GetName(Expression<Func<TClass, object>> propertySelector)
        {
            MemberInfo member = null;

            if (propertySelector.Body is UnaryExpression)
            {
                // Value-type properties are boxed to object through a Convert node, for example x
                // => x.invoiceNum. If the operand is not a member access, the cast throws
                // InvalidCastException instead of ArgumentException.
                member = ((MemberExpression)((UnaryExpression)propertySelector.Body).Operand).Member;
            }
            else if (propertySelector.Body is MemberExpression)
            {
                member = ((MemberExpression)propertySelector.Body).Member;
            }
            else
            {
                throw new ArgumentException("Unknown Expression");
            }

            // For a chain such as x => x.a.b only the last name, "b", is returned.
            return member.Name;
        }
    }
}
