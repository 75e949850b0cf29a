/*
 * Carries the shape of a query and a page of its results: filter and order fields, the returned
 * data and counts; the non-generic DataView adds select fields, a top value and a
 * whole-transaction flag.
 */
using System.Collections.Generic;

namespace NorteNix.Models
{
    public class DataView<T>
    {
        public DataView()
        {
            FilterFields = new List<FilterField>();
            OrderFields = new List<OrderField>();
        }

        public List<FilterField> FilterFields { get; set; }
        public List<OrderField> OrderFields { get; set; }
        public IList<T> data { get; set; }
        public int itemsCount { get; set; }
        public int totalItemsCount { get; set; }
        public int startIndex { get; set; }
    }

    public class DataView : DataView<object>
    {
        /// <summary>
        /// The base constructor runs first, so all three field lists are non-null after
        /// construction, while data stays null.
        /// </summary>
        public DataView()
        {
            SelectFields = new List<SelectField>();
        }

        public List<SelectField> SelectFields { get; set; }
        public int topValue { get; set; }
        public bool filterWholeTransactions { get; set; } = true;
    }

    public class Field
    {
        public string name { get; set; }
    }

    public class SelectField : Field
    {
        public string type { get; set; }
    }

    public class OrderField : Field
    {
        public bool isAsc { get; set; }
    }

    public class FilterField : Field
    {
        public int groupId { get; set; }
        /// <summary>
        /// Typed object, so a filter can carry a value of any type; operation is free text, with no
        /// set of allowed values defined here.
        /// </summary>
        public object value { get; set; }
        public string operation { get; set; }
    }
}
