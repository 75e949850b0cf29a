/*
 * Works out which TAF table a CSV export holds and describes TAF tables and fields for parsing.
 * DetectTAFTable reads the header and the first data row. It chooses the separator that splits the
 * header into more parts, then maps the lowercased first header column to a TAFTable; for two
 * header names it also checks the row's "flags" value. TAFTableInfo is built from a
 * TAFTableAttribute and a field enum whose members carry TAFFieldAttribute, and it keeps a
 * lowercased name/alias-to-index map plus the table's object list. TAFFieldInfo holds one raw
 * value and converts it leniently to typed values, falling back to defaults.
 */
using System;
using System.IO;
using System.Text;

namespace ATM
{
    public static class CSVHelper
    {
        /// <summary>
        /// Returns Bk when the file cannot be read, has no header, or its first header column
        /// matches no case. isCommaSeparator is both input and output: its incoming value decides
        /// the separator when comma and semicolon counts tie, and it is overwritten when they
        /// differ. Example: header "AccId;Name;Flags" splits into 3 parts on ';' and 1 on ',', so
        /// semicolon wins, isCommaSeparator becomes false and "accid" yields Acc.
        /// </summary>
        public static TAFTable DetectTAFTable(string csvPath, Encoding encoding, ref bool isCommaSeparator)
        {
            if (encoding == null)
                encoding = Encoding.Default;

            var result = TAFTable.Bk;
            var strHeader = string.Empty;
            var strValues = string.Empty;

            // Any exception while opening or reading is swallowed and the default Bk is returned,
            // so a missing file looks like a booking table to the caller.
            try
            {
                using (var sr = new StreamReader(csvPath, encoding))
                {
                    // Read Header
                    if (!sr.EndOfStream)
                        strHeader = sr.ReadLine().ToLower();

                    // Read first line
                    if (!sr.EndOfStream)
                        strValues = sr.ReadLine();
                }
            }
            catch
            {
                return result;
            }

            // The header is lowercased on read, so column names match case-insensitively; data
            // values keep their case.
            if (!string.IsNullOrEmpty(strHeader))
            {
                // Starts from the caller's preference, which stays in force on a tie, for example
                // a one-column header with no separator at all.
                var strSeparator = isCommaSeparator ? ',' : ';';

                // Check first field
                var sepSemicolon = strHeader.Split(';');
                var sepComma = strHeader.Split(',');

                // The separator that splits the header into more fields is taken as the file's
                // separator.
                if (sepComma.Length > sepSemicolon.Length)
                {
                    strSeparator = ',';
                    isCommaSeparator = true;
                }
                else if (sepComma.Length < sepSemicolon.Length)
                {
                    strSeparator = ';';
                    isCommaSeparator = false;
                }

                var arrayFields = isCommaSeparator ? sepComma : sepSemicolon;
                // Columns are not trimmed or unquoted, so a first column like "\"accid\"" or "
                // accid" matches no case and leaves Bk.
                var strFirstClmn = arrayFields[0];

                switch (strFirstClmn)
                {
                    case "accid":
                        result = TAFTable.Acc;
                        break;
                    case "adrid":
                        result = TAFTable.Adr;
                        break;
                    case "bnknr":
                        result = TAFTable.BAcc;
                        break;
                    // Both spellings give Bk, which is also the fallback; Blg is never returned by
                    // this detection.
                    case "blgnr":
                    case "blg":
                        result = TAFTable.Bk;
                        break;
                    case "txtid":
                        result = TAFTable.BText;
                        break;
                    case "curid":
                        result = TAFTable.FCur;
                        break;
                    case "kontid":
                        result = TAFTable.Kont;
                        break;
                    case "opid":
                        // The data row is split with the same separator, and the value under the
                        // header column named "flags" decides the table. Only the exact text "1"
                        // gives OPd; a missing flags column, a short row or no data row gives OPk.
                        // Example: header "opid,name,flags" with row "7,x,1" finds "flags" at
                        // index 2, reads "1", result OPd.
                        var arrFlags1 = strValues.Split(strSeparator);
                        var listHeader1 = new System.Collections.Generic.List<string>(arrayFields);
                        var intFlagsPos1 = listHeader1.IndexOf("flags");
                        var listFlags1 = new System.Collections.Generic.List<string>(arrFlags1);
                        result = intFlagsPos1 >= 0 && intFlagsPos1 < listFlags1.Count &&
                            listFlags1[intFlagsPos1] == "1" ?
                            TAFTable.OPd : TAFTable.OPk;
                        break;
                    case "pkkey":
                        // Same flags rule as the opid case: "1" gives PKd, anything else or a
                        // missing value gives PKk.
                        string[] arrFlags = strValues.Split(strSeparator);

                        var listHeader = new System.Collections.Generic.List<string>(arrayFields);
                        int intFlagsPos = listHeader.IndexOf("flags");
                        var listFlags = new System.Collections.Generic.List<string>(arrFlags);

                        result = intFlagsPos >= 0 && intFlagsPos < listFlags.Count &&
                            listFlags[intFlagsPos] == "1" ?
                            TAFTable.PKd : TAFTable.PKk;
                        break;
                    case "level":
                        result = TAFTable.Plan;
                        break;
                    case "taxid":
                        result = TAFTable.Tax;
                        break;
                    case "zabid":
                        result = TAFTable.Zab;
                        break;
                }
            }
            return result;
        }
    }

    public class PlanData
    {
        public TAFPlanObject areaObj;
        public TAFPlanObject groupObj;
        public TAFPlanObject prevObj;
    }

    /// <summary>
    /// Tree node with a text buffer; the child list is created here so it is never null, but parent
    /// is left for the caller to set.
    /// </summary>
    public class TAFData
    {
        public TAFData parent;
        public StringBuilder text = new StringBuilder();
        public System.Collections.Generic.List<TAFData> childs =
            new System.Collections.Generic.List<TAFData>();

    }

    public class CSVFileInfo
    {
        public readonly string filePath;
        public readonly string cfgFilePath;
        public readonly TAFTable tafTable;
        public readonly IxtaVik.TzTable table;

        public CSVFileInfo(string filePath, TAFTable tafTable, IxtaVik.TzTable table)
        {
            this.filePath = filePath;
            // The cfg path is the CSV path with its extension replaced, for example "data/acc.csv"
            // becomes "data/acc.cfg"; a path without extension gets ".cfg" appended.
            this.cfgFilePath = System.IO.Path.ChangeExtension(filePath, "cfg");
            this.tafTable = tafTable;
            this.table = table;
        }
    }

    [Serializable()]
    public class TAFParserException : Exception
    {
        public TAFParserException(string message) : base(message)
        {
        }
    }

    public class TAFTableInfo
    {
        public readonly string tafTableName;
        public readonly TAFTable tafTable;
        public readonly IxtaVik.TzTable table;
        public readonly Type tafTableObjectType;
        public readonly Type tafTableFieldsType;
        public readonly IxtaVik.TzFilter fieldFilter;
        public readonly System.Collections.Generic.List<TAFFieldInfo> fields;
        /// <summary>
        /// Maps each lowercased field name and each alias to the field's position in fields, so
        /// aliases resolve to the same index as their field. A repeated key makes Dictionary.Add
        /// throw in the constructor.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<string, int> dictIndex =
            new System.Collections.Generic.Dictionary<string, int>();
        /// <summary>
        /// Enum member to lowercased name; TAFFieldInfo.tafFieldName reads its name from here.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<Enum, string> dictName =
            new System.Collections.Generic.Dictionary<Enum, string>();
        public readonly bool existTable;
        public readonly System.Collections.Generic.List<TAFObject> Objects;
        public readonly System.Collections.Hashtable hashElements;
        /// <summary>
        /// Field names followed by their aliases, in enum order.
        /// </summary>
        public readonly System.Collections.Generic.List<string> knownFields;
        /// <summary>
        /// Reset sets this back to 1.
        /// </summary>
        public int ID = 1;
        //-------------------------------------------------------------------------------
        public TAFTableInfo(TAFTable tafTable, TAFTableAttribute attribute)
        {
            tafTableName = tafTable.ToString();
            this.tafTable = tafTable;
            tafTableObjectType = attribute.tafTableObjectType;
            tafTableFieldsType = attribute.tafTableFieldsType;
            this.table = attribute.table;
            this.existTable = attribute.existTable;
            Objects = new System.Collections.Generic.List<TAFObject>();

            System.Collections.Generic.List<Enum> fieldEnums =
                IxtaVik.TzAttributProvider.GetEnums(tafTableFieldsType);
            fields = new System.Collections.Generic.List<TAFFieldInfo>(fieldEnums.Count);
            knownFields = new System.Collections.Generic.List<string>();

            int fieldIndex = 0;
            // Every member of the field enum must carry TAFFieldAttribute; otherwise
            // attributeField is null and the attribute access below throws.
            foreach (Enum fieldEnum in fieldEnums)
            {
                var attributeField =
                    TAFParser.GetAttribute(fieldEnum, typeof(TAFFieldAttribute)) as TAFFieldAttribute;

                // Must be filled before the next lines, because fieldInfo.tafFieldName looks the
                // name up in dictName.
                dictName.Add(fieldEnum, fieldEnum.ToString().ToLower());

                // The attribute's field goes in as field and the enum member itself as tafField.
                var fieldInfo = new TAFFieldInfo(this, attributeField.field, fieldEnum,
                    attributeField.tafFieldType, attributeField.listAliases);
                knownFields.Add(fieldInfo.tafFieldName);

                dictIndex.Add(fieldInfo.tafFieldName.ToLower(), fieldIndex);
                // listAliases is null when the attribute was built with the two-argument
                // constructor, hence the null check.
                if (fieldInfo.listAliases != null && fieldInfo.listAliases.Count > 0)
                {
                    knownFields.AddRange(fieldInfo.listAliases);
                    foreach (string alias in fieldInfo.listAliases)
                        dictIndex.Add(alias.ToLower(), fieldIndex);
                }

                fields.Add(fieldInfo);
                fieldIndex += 1;
            }

            hashElements = new System.Collections.Hashtable();
            Reset();
        }

        /// <summary>
        /// Case-insensitive lookup by name or alias; "FLAGS" finds the entry stored as "flags".
        /// Unknown names return -1.
        /// </summary>
        public int GetIndex(string fieldName)
        {
            fieldName = fieldName.ToLower();
            if (dictIndex.ContainsKey(fieldName))
                return dictIndex[fieldName];
            return -1;
        }

        /// <summary>
        /// Picks the object class for this table; a TAFTable value not listed returns null.
        /// </summary>
        public TAFObject CreateTAFObject()
        {
            switch (tafTable)
            {
                case TAFTable.Acc:
                    return new TAFAccObject(this);
                case TAFTable.Adr:
                    return new TAFAdrObject(this);
                case TAFTable.BAcc:
                    return new TAFBAccObject(this);
                case TAFTable.Blg:
                    return new TAFBlgObject(this);
                case TAFTable.Bk:
                    return new TAFBkObject(this);
                case TAFTable.BText:
                    return new TAFBTextObject(this);
                case TAFTable.FCur:
                    return new TAFFCurObject(this);
                case TAFTable.OPd:
                    return new TAFOPdObject(this);
                case TAFTable.OPk:
                    return new TAFOPkObject(this);
                case TAFTable.PKd:
                    return new TAFPKdObject(this);
                case TAFTable.PKk:
                    return new TAFPKkObject(this);
                case TAFTable.Plan:
                    return new TAFPlanObject(this);
                case TAFTable.Sys:
                    return new TAFSysObject(this);
                case TAFTable.Tax:
                    return new TAFTaxObject(this);
                case TAFTable.Zab:
                    return new TAFZabObject(this);
                case TAFTable.Kont:
                    return new TAFKontObject(this);
            }
            return null;
        }

        public override string ToString()
        {
            return "TAF: " + tafTableName;
        }

        public void Reset()
        {
            ID = 1;
            Objects.Clear();
            hashElements.Clear();
        }

        public void Init()
        {
            Init(Objects);
        }

        /// <summary>
        /// Depth-first: a child's whole subtree is initialized before Init runs on the child, and
        /// each object's children before the object itself.
        /// </summary>
        private void Init(System.Collections.Generic.List<TAFObject> objects)
        {
            foreach (TAFObject child in objects)
            {
                if (child.childObjects.Count > 0)
                    Init(child.childObjects);
                child.Init();
            }
        }

        /// <summary>
        /// Works on a newly created object rather than on the entries in Objects; the parser is
        /// attached before its PreProcessing runs.
        /// </summary>
        public void PreProcessing(TAFParser parser)
        {
            TAFObject myObject = CreateTAFObject();
            myObject.Parser = parser;
            myObject.PreProcessing();
        }

        public void Processing()
        {
            // Objects whose row is null are skipped.
            foreach (TAFObject item in Objects)
            {
                if (item.row != null)
                    item.ProcessItem();
            }
        }
    }

    public class TAFFieldInfo : ICloneable, IComparable<TAFFieldInfo>
    {
        public readonly Enum tafField;
        public readonly Type tafFieldType;
        public readonly System.Collections.Generic.List<string> listAliases;
        public readonly Enum field;
        public readonly TAFTableInfo info;
        /// <summary>
        /// Raw value as stored; the typed properties below convert its ToString form each time they
        /// are read.
        /// </summary>
        private object value;
        //-------------------------------------------------------------------------------
        public string tafFieldName
        {
            get { return info.dictName[tafField]; }
        }
        //-------------------------------------------------------------------------------
        public TAFFieldInfo(TAFTableInfo info, Enum field, Enum tafField, Type tafFieldType,
            System.Collections.Generic.List<string> aliases)
        {
            this.info = info;
            this.field = field;
            this.tafField = tafField;
            this.tafFieldType = tafFieldType;
            this.listAliases = aliases;
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool BoolValue
        {
            get
            {
                bool result = false;
                // bool.TryParse accepts only "true"/"false" in any case, so "1" yields false.
                bool.TryParse(this.StrValue, out result);
                return result;
            }
        }

        public int IntValue
        {
            get
            {
                int result = 0;
                // Unparsable or empty text yields 0, for example "1.5" or "".
                int.TryParse(this.StrValue, out result);
                return result;
            }
        }

        public decimal DecValue
        {
            get
            {
                var result = new Decimal();
                // Parsed with the current culture, so which decimal separator is accepted depends
                // on it; failures yield 0.
                decimal.TryParse(this.StrValue, out result);
                return result;
            }
        }

        public System.DateTime DateTimeValue
        {
            get
            {
                // Unparsable text yields SqlDateTime.MinValue, the smallest date SQL Server's
                // datetime type accepts, instead of DateTime.MinValue.
                System.DateTime result =
                    System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                if (!System.DateTime.TryParse(this.StrValue, out result))
                    result = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                return result;
            }
        }

        public System.DateTime DateValue
        {
            get
            {
                // Same parsing and fallback as DateTimeValue with the time of day removed.
                return this.DateTimeValue.Date;
            }
        }

        public string StrValue
        {
            get
            {
                // A null value reads as empty text, so every typed getter sees "" and returns its
                // default.
                if (this.value == null)
                    return string.Empty;

                return this.value.ToString();
            }
        }

        /// <summary>
        /// Copies only the field description; the clone's Value starts as null.
        /// </summary>
        public object Clone()
        {
            return new TAFFieldInfo(this.info, this.field, this.tafField, this.tafFieldType, this.listAliases);
        }

        public override string ToString()
        {
            return this.tafFieldName;
        }

        public int CompareTo(TAFFieldInfo other)
        {
            // Orders fields by their lowercased names using culture-sensitive string comparison.
            return string.Compare(this.tafFieldName, other.tafFieldName);
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class,
        AllowMultiple = false, Inherited = false)]
    public class TAFTableAttribute : Attribute
    {
        public readonly Type tafTableObjectType;
        public readonly Type tafTableFieldsType;
        public readonly IxtaVik.TzTable table;
        public readonly bool existTable;
        public readonly string csvFile;
        //-------------------------------------------------------------------------------        
        public TAFTableAttribute(Type tafTableObjectType, Type tafTableFieldsType, string csvFile, object table)
        {
            this.tafTableObjectType = tafTableObjectType;
            this.tafTableFieldsType = tafTableFieldsType;
            this.csvFile = csvFile;
            // table is typed object so callers can pass something that is not a TzTable; then
            // existTable stays false and table keeps its default.
            if (table is IxtaVik.TzTable)
            {
                this.existTable = true;
                this.table = (IxtaVik.TzTable)table;
            }
        }
    }

    [AttributeUsage(
        AttributeTargets.Field,
        AllowMultiple = false, Inherited = false)]
    public class TAFFieldAttribute : Attribute
    {
        public readonly Enum tafField;
        public readonly Type tafFieldType;
        public readonly Enum field;
        public readonly System.Collections.Generic.List<string> listAliases;
        //-------------------------------------------------------------------------------
        public TAFFieldAttribute(object field, Type tafFieldType)
        {
            // A null field is allowed by the cast; any non-enum object throws
            // InvalidCastException.
            this.field = (Enum)field;
            this.tafFieldType = tafFieldType;
        }
        //-------------------------------------------------------------------------------
        // Feld ohne Obbenix-Spalte (nur in der TAF-/CSV-Datei)
        public TAFFieldAttribute(Type tafFieldType, params string[] aliases)
            : this(null, tafFieldType, aliases)
        {
        }
        //-------------------------------------------------------------------------------
        public TAFFieldAttribute(object field, Type tafFieldType, params string[] aliases)
        {
            // Reached with a null field from the alias-only constructor.
            this.field = (Enum)field;
            this.tafFieldType = tafFieldType;
            this.listAliases = new System.Collections.Generic.List<string>();
            // Aliases are stored lowercased; TAFTableInfo lowercases them again when building its
            // index.
            foreach (var alias in aliases)
                this.listAliases.Add(alias.ToLower());
        }
    }

    /// <summary>
    /// Hilfsklasse als Parameter für das Sortieren der Belege nach Typ
    /// </summary>
    public class TAFBkObjectComparer : System.Collections.Generic.IComparer<ATM.TAFBkObject>
    {
        /// <summary>
        /// Entries whose Flags value parses to 1 sort ahead of all others; every other pair
        /// compares equal. Example: x with Flags "1" and y with Flags "0" returns -1. List.Sort is
        /// not stable, so order within each group is not kept.
        /// </summary>
        public int Compare(TAFBkObject x, TAFBkObject y)
        {
            if (x[TAFBkEnum.Flags].IntValue == 1 && y[TAFBkEnum.Flags].IntValue != 1)
                return -1;

            if (y[TAFBkEnum.Flags].IntValue == 1 && x[TAFBkEnum.Flags].IntValue != 1)
                return 1;

            return 0;
        }
    }
}
