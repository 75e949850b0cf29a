using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using IxtaVik;

namespace DradaVel.DataView
{
    /// <summary>
    /// Definition of a Filter Field
    /// </summary>
    [ComVisible(false)]
    public class FilterField : Field
    {
        /// <summary>
        /// Regex for determining if the input string can be parsed into a <see cref="FilterField"/>
        /// </summary>
        public const string regexString = @"(?<field>([\w\d_-])+)(?<operation>(=|(!=)|(>=)|(<=)|>|<)){1}(?<value>([^\>]|[\>])+)$";

        /// <summary>
        /// Regex for determining if the input string can be parsed into a <see cref="FilterField"/>
        /// </summary>
        public static Regex regEx = new Regex(regexString); 

        /// <summary>
        /// Filter value
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Filter operation
        /// </summary>
        public FilterOperation Operation { get; set; }

        /// <summary>
        /// Is filter inverted
        /// </summary>
        public bool IsInverted { get; set; }

        /// <summary>
        /// Creates a string with format {Name}{OperationString}{Value}
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + TzAttributProvider.GetAttribute<FilterOperationAttribute>(Operation).OperationString + StringFromValue(Value);
        }

        /// <summary>
        /// Parses a string into an <see cref="FilterField"/>
        /// </summary>
        public override void FromString(string value)
        {
            var m = regEx.Match(value);
            if (!m.Groups["field"].Success ||
                !m.Groups["value"].Success ||
                !m.Groups["operation"].Success)
            {
                throw new ArgumentException("Can't parse value");
            }

            Name = m.Groups["field"].Value;
            Value = ValueFromString(m.Groups["value"].Value);

            FilterOperation? operation = null;
            foreach (var op in Enum.GetValues(typeof(FilterOperation)))
            {
                if (TzAttributProvider.GetAttribute<FilterOperationAttribute>((Enum)op).OperationString == m.Groups["operation"].Value)
                {
                    operation = (FilterOperation)op;
                    break;
                }
            }

            if (operation == null)
                throw new ArgumentException("Can't parse value. Unknown operation");

            Operation = operation.Value;
        }

        /// <summary>
        /// Converts a string into a value determined if the 
        /// string is contained in "" or ''
        /// </summary>
        /// <param name="value">input value</param>
        public object ValueFromString(string value)
        {
            if ((value.StartsWith(@"""") && value.EndsWith(@"""")) || (value.StartsWith("'") && value.EndsWith("'")))
            {
                value = value.Substring(1, value.Length - 1);
                value = value.Substring(0, value.Length - 1);
            }
            return value;
        }

        /// <summary>
        /// Converts a value into a string.
        /// </summary>
        /// <param name="value">value</param>
        public string StringFromValue(object value)
        {
            return value.ToString();
        }
    }
}
