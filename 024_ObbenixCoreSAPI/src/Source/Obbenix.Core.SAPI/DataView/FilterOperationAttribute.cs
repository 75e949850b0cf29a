using System;
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    /// <summary>
    /// Operation for a <see cref="FilterField"/>
    /// </summary>
    [ComVisible(false)]
    public class FilterOperationAttribute : Attribute
    {
        /// <summary>
        /// string used for converting to and from strings
        /// </summary>
        public string OperationString { get; set; }

        /// <summary>
        /// string used for converting to and from strings
        /// </summary>
        /// <param name="operationString">operation string</param>
        public FilterOperationAttribute(string operationString)
        {
            OperationString = operationString;
        }
    }
}
