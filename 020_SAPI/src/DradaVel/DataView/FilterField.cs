/*
 * Describes one filter condition on a named field and converts it to and from text made of name,
 * operator and value, such as docNum>=5. ToString writes Name, the operator text tied to Operation
 * through FilterOperationAttribute, and Value.ToString(). FromString parses the text with regEx,
 * then picks the enum value whose operator text equals the parsed operator.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using IxtaVik;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public class FilterField : Field
    {
        public Object Value { get; set; }
        public FilterOperation Operation { get; set; }
        public Boolean IsInverted { get; set; }

        public FilterField()
        {
        }

        public static Regex regEx = new Regex(regexString);
        /// <summary>
        /// The field group takes word characters and hyphens. The operation group tries
        /// two-character operators before one-character ones, so &gt;= wins over &gt;. The value
        /// group takes everything to the end. Example: docNum&gt;=5 gives field docNum, operation
        /// &gt;= and value 5.
        /// </summary>
        public const string regexString = @"(?<field>([\w\d_-])+)(?<operation>(=|(!=)|(>=)|(<=)|>|<)){1}(?<value>([^\>]|[\>])+)$";
      
        public override string ToString()
        {
            return base.ToString() + TzAttributProvider.GetAttribute<FilterOperationAttribute>(this.Operation).OperationString + StringFromValue(this.Value);
        }

        /// <summary>
        /// Parsina string į filterLaukus
        /// </summary>
        /// <param name="value"></param>
        public override void FromString(string value)
        {
            var match = FilterField.regEx.Match(value);

            // When the pattern does not match at all, all three groups fail and this throws.
            if (!match.Groups["field"].Success || !match.Groups["value"].Success || !match.Groups["operation"].Success)
            {
                throw new ArgumentException("Can't parse value");
            }

            this.Name = match.Groups["field"].Value;
            // After parsing, Value is always a string with one pair of surrounding quotes removed,
            // so docNum>=5 yields the string 5, not a number.
            this.Value = ValueFromString(match.Groups["value"].Value);

            FilterOperation? operation = null;

            // Each enum value's operator text is compared with the parsed operator. If none
            // matches, the code below throws.
            foreach (Enum opEnum in Enum.GetValues(typeof(FilterOperation)))
            {
                if(TzAttributProvider.GetAttribute<FilterOperationAttribute>(opEnum).OperationString == match.Groups["operation"].Value)
                {
                    operation = (FilterOperation)opEnum;
                    break;
                }
            }

            if(operation == null)
            {
                throw new ArgumentException("Can't parse value. Unknown operation");
            }

            this.Operation = operation.Value;
        }

        /// <summary>
        /// Gauna value is stringo
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Object ValueFromString(String value) 
        {
            // Quotes are removed only when the same kind opens and closes the value: 'abc' becomes
            // abc, while a value opened with ' and closed with " is kept as it is.
            if ((value.StartsWith("\"") && value.EndsWith("\"")) || (value.StartsWith("'") && value.EndsWith("'")))
            {
                value = value.Substring(1, value.Length - 1);
                value = value.Substring(0, value.Length - 1);
            }

            return value;
        }

        /// <summary>
        /// Gauna string is valuo
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public String StringFromValue(Object value)
        {
            // A null Value makes this throw NullReferenceException, and so does ToString.
            return value.ToString();
        }
    }
}
