/*
 * Declares the attribute placed on enum members to describe a data column: its column name, field
 * type, optional SQL expression, length limits and query parameters. Each constructor derives the
 * CLR Type and the trim flag from the field type through TzDataColumn.Setup, and
 * TzAttributProvider reads these instances to build short names, column expressions and parameter
 * lists.
 */
using System;
using System.Collections;

namespace IxtaVik
{
    /// <summary>
    /// Every field is readonly and assigned only in constructors, so an instance does not change
    /// after reflection creates it.
    /// </summary>
    public class TzFieldAttribute : System.Attribute
    {
        public readonly string Name;
        /// <summary>
        /// An empty SQL marks a plain column; GetFullLongNameCore then emits [Table].Name instead
        /// of a parenthesised expression.
        /// </summary>
        public readonly string SQL = string.Empty;
        public readonly Type Type;
        public readonly TzFieldType FieldType;
        /// <summary>
        /// Stays null except in the criteria-filter constructor; GetParametersCore uses it only
        /// when it is non-null.
        /// </summary>
        public readonly IList Parameters;
        /// <summary>
        /// MinSymbols and MaxSymbols stay 0 unless a length constructor sets them.
        /// </summary>
        public readonly int MinSymbols;
        public readonly int MaxSymbols;
        public readonly bool UseTrim;
        public readonly bool SQLVisible = true;

        public TzFieldAttribute(string name, TzFieldType fieldType)
        {
            FieldType = fieldType;
            Name = name;
            SQL = string.Empty;
            SQLVisible = true;
            Type type;
            bool useTrim;
            TzDataColumn.Setup(FieldType, out type, out useTrim);
            Type = type;
            UseTrim = useTrim;
        }
        public TzFieldAttribute(string name, TzFieldType fieldType, bool sqlVisible )
        {
            FieldType = fieldType;
            Name = name;
            SQL = string.Empty;
            SQLVisible = sqlVisible;
            Type type;
            bool useTrim;
            TzDataColumn.Setup(FieldType, out type, out useTrim);
            Type = type;
            UseTrim = useTrim;
        }

        // Form der generierten Filter-Enums: TzField("name", TzFieldType.X, new object[] { })
        public TzFieldAttribute(string name, TzFieldType fieldType, params object[] args) : this(name, fieldType)
        {
        }

        /// <summary>
        /// maxSymbols is 0 when only a minimum is given.
        /// </summary>
        public TzFieldAttribute(string name, TzFieldType fieldType, int minSymbols, int maxSymbols = 0)
        {
            FieldType = fieldType;
            Name = name;
            SQL = string.Empty;
            SQLVisible = true;
            MinSymbols = minSymbols;
            MaxSymbols = maxSymbols;
            Type type;
            bool useTrim;
            TzDataColumn.Setup(FieldType, out type, out useTrim);
            Type = type;
            UseTrim = useTrim;
        }
        public TzFieldAttribute(string name, TzFieldType fieldType, int minSymbols, int maxSymbols, bool sqlVisible)
        {
            FieldType = fieldType;
            Name = name;
            SQL = string.Empty;
            SQLVisible = sqlVisible;
            MinSymbols = minSymbols;
            MaxSymbols = maxSymbols;
            Type type;
            bool useTrim;
            TzDataColumn.Setup(FieldType, out type, out useTrim);
            Type = type;
            UseTrim = useTrim;
        }
        /// <summary>
        /// Copies SQL and Parameters from the TzSQLQueryAttribute on the given criteria filter
        /// member and throws when there is none; attribute constructors run when reflection
        /// materialises the attribute, so that exception surfaces from the lookups in
        /// TzAttributProvider.
        /// </summary>
        public TzFieldAttribute(string name, TzFieldType fieldType, TzCriteriaFilter criteriaEnum)
        {
            FieldType = fieldType;
            Name = name;
            Type type;
            bool useTrim;
            TzDataColumn.Setup(FieldType, out type, out useTrim);
            Type = type;
            UseTrim = useTrim;
            TzSQLQueryAttribute sqlAttribute = TzAttributProvider.GetSQLQueryAttribute(criteriaEnum);
            if (sqlAttribute != null)
            {
                this.SQL = sqlAttribute.SQL;
                this.SQLVisible = true;
                Parameters = sqlAttribute.Parameters; 
            }
            else
                throw new Exception("TzSQLQueryAttribute");
        }
        /// <summary>
        /// GetNameCore relies on this to name a field by its column name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
