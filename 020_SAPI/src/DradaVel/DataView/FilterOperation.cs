/*
 * Lists the six comparison operators a filter can use and ties each one to its text form through
 * FilterOperationAttribute. FilterField reads that text when writing filters and matches against
 * it when parsing them, so each text must stay distinct.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public enum FilterOperation
    {
        [FilterOperation("=")]
        equals = 0,

        [FilterOperation("!=")]
        notEquals = 1,

        [FilterOperation("<")]
        lessThan = 2,

        [FilterOperation("<=")]
        lessThanEquals = 3,

        [FilterOperation(">")]
        greaterThan = 4,

        [FilterOperation(">=")]
        greaterThanEquals = 5
    }

    [ComVisible(false)]
    public class FilterOperationAttribute : Attribute
    {
        public String OperationString { get; set; }

        public FilterOperationAttribute(String operationString)
        {
            this.OperationString = operationString;
        }
    }
}
