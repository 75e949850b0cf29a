/*
 * Resolves one joker token into text. The constructor splits the token either into a code plus
 * ':'-separated variables or into a condition of the form "$n op value,then,else", then binds the
 * TzJokerAttribute from the given enum type whose Code equals that code. Callers set the Search*
 * properties, which are forwarded to the bound attribute, and then read String. String returns the
 * attribute's value or, for a condition, the then or else branch chosen by comparing that value.
 * Quoted branch text is resolved again through TzJokerManager.GetString against the same row or
 * table.
 */
namespace IxtaVik
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Reflection;
    using System.Text.RegularExpressions;

    internal class TzJokerReplacer
    {
        // Fields
        public const string jokerConditionRegex = "(?<jokerCode>\\$[0-9])+ *(?<operation>(>|<|>=|<=|=|!=)) *(?<compareValue>[\\w\"]+) *,(?<then>[\\w\\W \"]+),(?<else>[\\w\\W \"]+)";
        /// <summary>
        /// Same pattern as the one ParseConditionItem builds: it captures everything between the
        /// first and the last double quote.
        /// </summary>
        public const string jokerStringValue = "\\\"(?<stringValue>[\\w\\W ]*)\\\"";
        public const string operationMore = ">";
        public const string operationLess = "<";
        public const string operationEqual = "=";
        public const string operationMoreEqual = ">=";
        public const string operationLessEqual = "<=";
        public const string operationNotEqual = "!=";
        public const string allOperations = ">|<|>=|<=|=|!=";
        /// <summary>
        /// Set by ParseString; it makes String route the attribute value through GetConditionValue.
        /// </summary>
        private bool isCondition;
        private string m_compareValue;
        private TzJokerAttribute m_attribute;
        private Type m_jokerType;
        private string m_operation;
        private string m_then;
        private string m_string;
        /// <summary>
        /// ParseString compares against the literal ":" rather than reading this constant.
        /// </summary>
        private const string variableSeparator = ":";
        private string m_else;

        // Methods
        internal TzJokerReplacer(string _string, bool isJoker, System.Type jockerType)
        {
            this.m_jokerType = jockerType;
            this.m_string = _string;
            // Without isJoker, m_string keeps the raw input and no attribute is bound, so String
            // echoes the input.
            if (isJoker)
            {
                ArrayList alVariables;
                this.m_string = this.ParseString(_string, out alVariables);
                // The first enum member whose attribute Code equals the parsed code wins. If none
                // matches, m_attribute stays null and m_string holds the parsed code, not the raw
                // input.
                foreach (object jokerValue in Enum.GetValues(jockerType))
                {
                    TzJokerAttribute attribute = (TzJokerAttribute) Attribute.GetCustomAttribute(jokerValue.GetType().GetField(jokerValue.ToString()), typeof(TzJokerAttribute));
                    if (attribute.Code == this.m_string)
                    {
                        attribute.Variables = alVariables;
                        this.m_attribute = attribute;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Worked example: with a value of "7", m_compareValue "5" and m_operation "&gt;", both
        /// sides parse as floats, CompareTo returns a positive number, and the then branch is
        /// returned.
        /// </summary>
        private string GetConditionValue(string value)
        {
            object compareValue = this.ParseConditionItemObj(this.m_compareValue);
            object itemValue = value;
            // If the compare value is numeric but the item is not, the compare value is turned
            // into a string, so both sides are compared as strings. If the compare value is
            // already a string, the item stays a string.
            if (!(compareValue is string))
            {
                float num;
                if (float.TryParse(value, out num))
                {
                    itemValue = num;
                }
                else
                {
                    compareValue = compareValue.ToString();
                }
            }
            int comparison = (itemValue as IComparable).CompareTo(compareValue);
            string str = this.m_operation;
            if (str != null)
            {
                if (!(str == "="))
                {
                    if (str == ">")
                    {
                        if (comparison > 0)
                        {
                            return this.ParseConditionItem(this.m_then);
                        }
                        return this.ParseConditionItem(this.m_else);
                    }
                    if (str == "<")
                    {
                        if (comparison < 0)
                        {
                            return this.ParseConditionItem(this.m_then);
                        }
                        return this.ParseConditionItem(this.m_else);
                    }
                    if (str == "<=")
                    {
                        if (comparison <= 0)
                        {
                            return this.ParseConditionItem(this.m_then);
                        }
                        return this.ParseConditionItem(this.m_else);
                    }
                    if (str == ">=")
                    {
                        if (comparison >= 0)
                        {
                            return this.ParseConditionItem(this.m_then);
                        }
                        return this.ParseConditionItem(this.m_else);
                    }
                    if (str == "!=")
                    {
                        if (comparison != 0)
                        {
                            return this.ParseConditionItem(this.m_then);
                        }
                        return this.ParseConditionItem(this.m_else);
                    }
                    // An operation outside the six known ones returns the attribute value
                    // unchanged.
                    return value;
                }
                if (comparison != 0)
                {
                    return this.ParseConditionItem(this.m_else);
                }
                return this.ParseConditionItem(this.m_then);
            }
            return value;
        }

        /// <summary>
        /// Unquoted text is returned verbatim. Quoted text is treated as a nested joker string;
        /// SearchDataRow is preferred over SearchDataTable when it is set.
        /// </summary>
        private string ParseConditionItem(string itemString)
        {
            Match match = new Regex("\\\"(?<stringValue>[\\w\\W ]*)\\\"").Match(itemString);
            if (!match.Success)
            {
                return itemString;
            }
            if (this.SearchDataRow != null)
            {
                return TzJokerManager.GetString(match.Groups["stringValue"].Value, this.m_jokerType, this.SearchDataRow);
            }
            return TzJokerManager.GetString(match.Groups["stringValue"].Value, this.m_jokerType, this.SearchDataTable);
        }

        /// <summary>
        /// Returns a float when the resolved text parses as one, so GetConditionValue can compare
        /// numerically.
        /// </summary>
        private object ParseConditionItemObj(string itemString)
        {
            itemString = this.ParseConditionItem(itemString);
            float num;
            if (float.TryParse(itemString, out num))
            {
                return num;
            }
            return itemString;
        }

        /// <summary>
        /// Worked example: "ABC:x:y" yields the code "ABC" with variables [x, y]. "AB C : x y"
        /// yields "ABC" with ["xy"], because all whitespace is dropped. Empty segments such as the
        /// one in "A::x" are skipped.
        /// </summary>
        private string ParseString(string inputString, out ArrayList alVariables)
        {
            alVariables = new ArrayList();
            string str = string.Empty;
            // The then group is greedy, so it runs to the last comma. A then branch may contain
            // commas; the else branch is everything after the last comma.
            Match match = new Regex("(?<jokerCode>\\$[0-9])+ *(?<operation>(>|<|>=|<=|=|!=)) *(?<compareValue>[\\w\"]+) *,(?<then>[\\w\\W \"]+),(?<else>[\\w\\W \"]+)").Match(inputString);
            this.isCondition = match.Success;
            if (this.isCondition)
            {
                this.isCondition = true;
                // The jokerCode group is quantified, so Value holds only its last capture.
                str = match.Groups["jokerCode"].Value;
                this.m_operation = match.Groups["operation"].Value;
                this.m_compareValue = match.Groups["compareValue"].Value;
                this.m_then = match.Groups["then"].Value;
                this.m_else = match.Groups["else"].Value;
                return str.Trim();
            }
            string variable = string.Empty;
            bool inCode = true;
            foreach (char ch in inputString)
            {
                // The first ':' ends the code; every later ':' closes the variable collected so
                // far.
                if (ch.ToString() == ":")
                {
                    inCode = false;
                    if (variable.Trim() != string.Empty)
                    {
                        alVariables.Add(variable.Trim());
                        variable = string.Empty;
                    }
                }
                else if (ch.ToString().Trim() != string.Empty)
                {
                    if (inCode)
                    {
                        str = str + ch.ToString();
                    }
                    else
                    {
                        variable = variable + ch.ToString();
                    }
                }
            }
            // Keeps the trailing variable, which has no closing ':'.
            if (variable.Trim() != string.Empty)
            {
                alVariables.Add(variable.Trim());
            }
            return str.Trim();
        }

        // Properties
        public bool IsJocker
        {
            get
            {
                return (this.m_attribute != null);
            }
        }

        /// <summary>
        /// Reads the attribute value on every call. The Search* properties must therefore be set
        /// first, both for the attribute and for any quoted condition branches.
        /// </summary>
        public string String
        {
            get
            {
                if (this.m_attribute == null)
                {
                    return this.m_string;
                }
                if (this.isCondition)
                {
                    return this.GetConditionValue(this.m_attribute.GetValue());
                }
                return this.m_attribute.GetValue();
            }
        }

        /// <summary>
        /// Both the getter and the setter act only on the bound attribute. With no attribute the
        /// getter returns null and the setter is ignored.
        /// </summary>
        public DataRow SearchDataRow
        {
            get
            {
                if (this.m_attribute == null)
                {
                    return null;
                }
                return this.m_attribute.SearchDataRow;
            }
            set
            {
                if (this.m_attribute != null)
                {
                    this.m_attribute.SearchDataRow = value;
                }
            }
        }

        public DataTable SearchDataTable
        {
            get
            {
                if (this.m_attribute == null)
                {
                    return null;
                }
                return this.m_attribute.SearchDataTable;
            }
            set
            {
                if (this.m_attribute != null)
                {
                    this.m_attribute.SearchDataTable = value;
                }
            }
        }

        /// <summary>
        /// Without a bound attribute the getter returns the current time and the setter is ignored.
        /// </summary>
        public DateTime SearchDate
        {
            get
            {
                if (this.m_attribute == null)
                {
                    return DateTime.Now;
                }
                return this.m_attribute.SearchDate;
            }
            set
            {
                if (this.m_attribute != null)
                {
                    this.m_attribute.SearchDate = value;
                }
            }
        }
    }
}
