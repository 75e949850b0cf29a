using System;

namespace TelbeNix
{
    /// <summary>
    /// Filterbedingung eines Feldes (FieldValue.FilterCondition) in den BaseList-DMS-Einstellungen.
    /// </summary>
    public enum FilterEnum
    {
        equal,
        // weitere Filterbedingungen der DMS-Proxys (M-Files, SharePoint, DocuWare, Priterel); Priterels GreaterThan/LessThan heissen dort GreaterEquals/LessEquals
        notEqual = 1,
        greaterOrEqual = 2,
        lessOrEqual = 3,
        contains = 4,
        beginsWith = 5,
        like = 6,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        eq = equal,
        Equal = equal,
        EQUALS = equal,
        Equals = equal,
        ne = notEqual,
        NOT_EQUAL = notEqual,
        NotEqual = notEqual,
        NotEquals = notEqual,
        ge = greaterOrEqual,
        MoreThanOrEqual = greaterOrEqual,
        From = greaterOrEqual,
        GreaterThan = greaterOrEqual,
        le = lessOrEqual,
        LessThanOrEqual = lessOrEqual,
        To = lessOrEqual,
        LessThan = lessOrEqual,
        CONTAINS = contains,
        BEGINS_WITH = beginsWith,
        Like = like,
    }

    public class FieldValue : ICloneable, IComparable
    {
        public FieldValue()
        {
            FilterCondition = FilterEnum.equal;
        }
        public FieldValue(string fieldName, string value, string fieldID = null, string category = null)
        {
            FilterCondition = FilterEnum.equal;
            FieldName = fieldName;
            FieldID = fieldID;
            this.Value = value;
            this.DataType = category;
        }
        #region IFieldValue Members
        public bool Nullable
        {
            get;set;
        }
        public string FieldName
        {
            get;
            set;
        }

        public string FieldID
        {
            get;
            set;
        }
        #endregion

        public string Value
        {
            get;
            set;
        }

        public string FieldType
        {
            get;
            set;
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        public bool KnownField
        {
            get;
            set;
        }
        public FilterEnum FilterCondition
        {
            get;
            set;
        }
        #region IDMSFieldValue Members

        public string StaticFilter
        {
            get;
            set;
        }

        public string DataType
        {
            get;
            set;
        }

        #endregion
        public Type Type
        {
            get
            {
                return Type.GetType(FieldType);
            }
        }
        #region IComparable Members

        public int CompareTo(object obj)
        {
            return this.FieldName.CompareTo((obj as FieldValue).FieldName);
        }

        #endregion
        #region IClonable Members

        public object Clone()
        {
            FieldValue result = new FieldValue();
            IxtaVik.TzIxtaVikHelper.CopyPropertiesTo(this, result, false);
            return result;
        }

        #endregion
    }
}
