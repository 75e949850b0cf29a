/*
 * Fields name data-view columns and convert to and from short text. The base keeps only a Name,
 * and an order field adds ordering flags. A filter field parses and prints expressions such as
 * amount>=100: it matches a regular expression, strips quotes from the value, and maps the
 * operator text to a FilterOperation through the FilterOperationAttribute on each enum member.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// Base field
    /// </summary>
    public abstract class Field : IField
    {
        // -------------------
        //  PUBLIC PROPERTIES
        // -------------------

        public string Name { get; set; }

        // ---------------
        // PUBLIC METHODS
        // ---------------
        public override string ToString() { return Name; }
        public virtual void FromString(string value) { Name = value; }

    }

    /// <summary>
    /// Select field, uses only the base Field
    /// </summary>
    public class SelectField : Field
    {
    }

    /// <summary>
    /// Base filed for OrderField
    /// </summary>
    public class OrderField : Field
    {
        // -------------------
        //  PUBLIC PROPERTIES
        // -------------------

        public bool Ordered { get; set; }
        public bool IsAscending { get; set; }
    }

    /// <summary>
    /// Filter field.
    /// </summary>
    public class FilterField : Field
    {
        // -------------------
        //  PUBLIC PROPERTIES
        // -------------------

        public object Value { get; set; }


        public FilterOperation Operation { get; set; }
        public bool IsInverted { get; set; }
        /// <summary>
        /// Defaults to -1 until a caller assigns a group.
        /// </summary>
        public int GroupId { get; set; } = -1;

        // -------------------
        //     CONSTANTS
        // -------------------

        public const string regexString = @"(?<field>([\w\d_-])+)(?<operation>(=|(!=)|(>=)|(<=)|>|<)){1}(?<value>([^\>]|[\>])+)$";
        public static Regex regEx = new Regex(regexString);

        // ---------------
        // PUBLIC METHODS
        // ---------------

        public override string ToString()
        {
            // Rebuilds the text form from Name, the operator string attached to Operation and the
            // value's own ToString; a null Value throws, and quotes removed during parsing are not
            // put back.
            return base.ToString() + TzAttributProvider.GetAttribute<FilterOperationAttribute>(Operation).OperationString + StringFromValue(Value);
        }

        public override void FromString(string value)
        {
            Match match = regEx.Match(value);
            // All three named groups must match, otherwise parsing stops before any property
            // changes.
            if (!match.Groups["field"].Success || !match.Groups["value"].Success || !match.Groups["operation"].Success)
            {
                throw new ArgumentException("Can't parse value");
            }

            Name = match.Groups["field"].Value;
            // Name and Value are set before the operator is checked, so an unknown operator still
            // leaves them overwritten.
            Value = ValueFromString(match.Groups["value"].Value);

            FilterOperation? operation = null;

            // Scans every FilterOperation member and keeps the first whose attribute string equals
            // the matched operator text, for example >= from amount>=100.
            foreach (Enum e in Enum.GetValues(typeof(FilterOperation)))
            {
                if (TzAttributProvider.GetAttribute<FilterOperationAttribute>(e).OperationString == match.Groups["operation"].Value)
                {
                    operation = (FilterOperation)e;
                    break;
                }
            }
            if (operation == null)
                throw new ArgumentException("Can't parse value. Unknown operation");
            Operation = (FilterOperation)operation;
        }

        public object ValueFromString(string value)
        {
            // Strips one matching pair of surrounding double or single quotes and the result stays
            // a string, so a 5-character quoted abc first loses its leading quote, then its
            // trailing one, leaving abc.
            if ((value.StartsWith("\"") && value.EndsWith("\"")) || (value.StartsWith("'") && value.EndsWith("'")))
            {
                value = value.Substring(1, value.Length - 1);
                value = value.Substring(0, value.Length - 1);
            }
            return value;
        }

        public string StringFromValue(object value)
        {
            return value.ToString();
        }
    }

    public class FilterOperationAttribute : Attribute
    {
        public string OperationString { get; set; }

        public FilterOperationAttribute(string operationString)
        {
            OperationString = operationString;
        }
    }
}
