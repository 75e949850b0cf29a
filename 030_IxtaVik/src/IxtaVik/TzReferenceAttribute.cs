/*
 * An attribute that holds a name, an optional SQL string and two enum values passed in as objects;
 * its text form is the name.
 */
using System;

namespace IxtaVik
{
    public class TzReferenceAttribute : System.Attribute
    {
        public readonly string Name;
        public readonly string SQL;
        public readonly Enum JoinEnum;   
        public readonly Enum ReferenceEnum;

        public TzReferenceAttribute(string name, Object joinEnum, Object refEnum)
        {
            Name = name;
            SQL = null;
            // The object arguments are cast to Enum, so a non-null argument that is not an enum
            // throws InvalidCastException when the attribute is built.
            JoinEnum = (Enum)joinEnum;
            ReferenceEnum = (Enum)refEnum;
        }

        public TzReferenceAttribute(string name, string sql, Object joinEnum, Object refEnum)
        {
            Name = name;
            SQL = sql;
            JoinEnum = (Enum)joinEnum;
            ReferenceEnum = (Enum)refEnum;
        }
       
        public override string ToString()
        {
            return this.Name;
        }
    }
}
