/*
 * Resolves placeholder text against a DataSet: report strings and free text carry tokens written
 * as [table].[column] or [alias], and each token is replaced by the row-0 value of the matching
 * column. That value is looked up first in the table named with a "_Report_" prefix and then in
 * the plain table. Aliases come from attributes on enum values and from the columns of a few named
 * DataSet tables. They are rebuilt whenever a different DataSet is assigned, and a second index
 * keyed by localized alias names converts text between localized and internal alias spellings.
 * Subclasses extend the registered strings and alias enums through virtual hooks that the
 * constructors reach via Init, and TzDSStringItem performs the lookup and formatting for one
 * token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections;

namespace IxtaVik
{
    /// <summary>
    /// Hashtable-backed map whose keys all pass through OnFormatIndexer on Add, Contains, get and
    /// set, so a subclass can normalize keys in one place; enumerating yields the stored
    /// (formatted) keys, not the items.
    /// </summary>
    public class TzCustomIndexer<IndexerType, ItemType>: IEnumerable
    {
        private Hashtable ht;

        public TzCustomIndexer()
        {
            ht = new Hashtable();
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when the formatted key already exists, so
        /// registering the same name twice fails; the indexer setter overwrites instead.
        /// </summary>
        public void Add(IndexerType indexerValue, ItemType itemValue)
        {
            ht.Add(OnFormatIndexer(indexerValue), itemValue);
        }

        public bool Contains(IndexerType indexerValue)
        {
            return ht.Contains(OnFormatIndexer(indexerValue));
        }

        protected virtual IndexerType OnFormatIndexer(IndexerType index)
        {
            return index;
        }

        public ItemType this[IndexerType index]
        {
            // A missing key makes the Hashtable return null, which the cast passes on as null for
            // a reference ItemType; TzDSStringItem relies on this for unknown aliases.
            get { return (ItemType)ht[OnFormatIndexer(index)]; }
            set { ht[OnFormatIndexer(index)] = value; }
        }

        public IEnumerator GetEnumerator()
        {
            return ht.Keys.GetEnumerator();
        }
    }

    /// <summary>
    /// Lower-cases every key, so "[Date]" and "[date]" find the same alias; a null key fails in
    /// ToLower.
    /// </summary>
    public class AliasIndexer : TzCustomIndexer<string, TzDSStringAliasAttribute>
    {
        protected override string OnFormatIndexer(string index)
        {
            return index.ToLower();
        }
    }

    public class TzDSStringBuilder : System.Attribute 
    {
        //[source]*.[column]* - path [table]*.[column]*
        public const string pathRegEx = @"(?<path>\[\w*\].\[\w*\])";

        //replace [alias]
        public const string aliasRegEx = @"(?<alias>\[[^]]*\])";
        
        private DataSet m_DS;
        /// <summary>
        /// Assigns the field rather than the DS property so that Init registers column aliases from
        /// this DataSet exactly once, instead of the setter running ResetAlias a second time.
        /// </summary>
        public TzDSStringBuilder(DataSet ds)
        {
            m_DS = ds;
            Init();
        }

        /// <summary>
        /// Without a DataSet only enum aliases are registered; column aliases appear once DS is
        /// assigned.
        /// </summary>
        public TzDSStringBuilder()
        {
            Init();
        }

       
        /// <summary>
        /// Every alias attribute in registration order, including ones whose names were already
        /// claimed and so are absent from the two indexes.
        /// </summary>
        private List<TzDSStringAliasAttribute> m_aliases;
        /// <summary>
        /// Internal alias name (lower-cased) to attribute; the first attribute to claim a name
        /// keeps it.
        /// </summary>
        private AliasIndexer m_htAliases;
        /// <summary>
        /// Localized alias name (lower-cased) to attribute, used to turn localized tokens back into
        /// internal ones.
        /// </summary>
        private AliasIndexer m_htLocAliases;

        public TzCustomIndexer<string, TzDSStringAliasAttribute> Aliases
        { get { return m_htAliases; } }

        public DataSet DS
        {
            get { return m_DS; }
            set 
            {                 
                // Reference comparison: reassigning the same DataSet, even after tables were added
                // to it, does not rebuild the aliases.
                if (value != m_DS)
                { 
                    m_DS = value;
                    ResetAlias();                    
                }
            }
        }

        /// <summary>
        /// Rewrites each [alias] in the stored string to its localized name for display; unknown
        /// names and aliases without a LocName stay as written. An unregistered string name yields
        /// null, which Regex.Replace rejects with ArgumentNullException.
        /// </summary>
        public string GetLocalizedString(string innerString)
        {
            string strValue = this.Strings[innerString];
            Regex MyReg2 = new Regex(aliasRegEx);
            return MyReg2.Replace(strValue, new MatchEvaluator(AliasReplaceToLocalization));
        }

        /// <summary>
        /// Inverse of GetLocalizedString: localized alias tokens are stored in internal form, so
        /// the Strings values always hold internal alias names.
        /// </summary>
        public void SetLocalizedString(string innerString, string stringValue)
        {
            Regex MyReg2 = new Regex(aliasRegEx);
            this.Strings[innerString] = MyReg2.Replace(stringValue, new MatchEvaluator(AliasReplaceFromLocalization));
        }
        
        public string ParseLocalizedString(string innerString)
        {
            return ParseLocalizedText(this.Strings[innerString]);
        }

        /// <summary>
        /// With no DataSet the text comes back unchanged, localized aliases included.
        /// </summary>
        public string ParseLocalizedText(string inputText)
        {
            if (DS == null)
                return inputText;  

            // 1. replace localized alias            
            Regex MyReg2 = new Regex(aliasRegEx);
            // Step 1 must run first, because step 3 resolves tokens only through the internal-name
            // index; for example "[Datum]" becomes "[date]" when an alias "date" has LocName
            // "Datum", and only then can its value be found.
            string innerStr = MyReg2.Replace(inputText, new MatchEvaluator(AliasReplaceFromLocalization)); ;

            // 2. get all columns names [table].[column] and numeric values 
            Regex MyReg = new Regex(pathRegEx);
            // Paths are resolved before aliases because the alias pattern would otherwise split
            // "[table].[column]" into two separate alias tokens.
            innerStr = MyReg.Replace(innerStr, new MatchEvaluator(StringReplace));

            // 3. get aliases value [alias]
            MyReg2 = new Regex(aliasRegEx);
            // Text produced in step 2 is scanned again here, so a column value that itself
            // contains a bracketed name is resolved as an alias too.
            return MyReg2.Replace(innerStr, new MatchEvaluator(StringReplace));            
        }

        /// <summary>
        /// Only the first bracketed token in the field value is examined; internal names are
        /// checked before localized ones, and when neither matches, both flags are reset to false.
        /// </summary>
        public void SetReadOnlyAndKnownProperties(TelbeNix.FieldValue fv)
        {
            string val = fv.Value;
            Regex MyReg = new Regex(@"\[(?<AliasName>[^]]*)\]");
            Match mAlias = MyReg.Match(val);

            if (mAlias.Success)
            {
                string alias = mAlias.Groups["AliasName"].Value;
                if (m_htAliases.Contains(alias))
                {
                    TzDSStringAliasAttribute stringAlias = m_htAliases[alias];
                    fv.ReadOnly = stringAlias.ReadOnly;
                    fv.KnownField = true;
                    return;
                }
                else if (m_htLocAliases.Contains(alias))
                {
                    TzDSStringAliasAttribute stringAlias = m_htLocAliases[alias];
                    fv.ReadOnly = stringAlias.ReadOnly;
                    fv.KnownField = true;
                    return;
                }                
            }
            fv.ReadOnly = false;
            fv.KnownField = false;
        }
        
        /// <summary>
        /// Same pipeline as ParseLocalizedText minus the localization step, so localized alias
        /// tokens are left to the generic alias lookup.
        /// </summary>
        public string ParseText(string inputText)
        {
            if (DS == null)
                return inputText;

            // 1. get all columns names [table].[column] and numeric values 
            Regex MyReg = new Regex(pathRegEx);
            string innerStr = MyReg.Replace(inputText, new MatchEvaluator(StringReplace));

            // 2. get aliases value [alias]
            Regex MyReg2 = new Regex(aliasRegEx);
            return MyReg2.Replace(innerStr, new MatchEvaluator(StringReplace));            
        }

        public string ParseString(string innerString)
        {
            return ParseText(m_strings[innerString]);
        }

        /// <summary>
        /// Long layout: one row per registered string with its name and raw, unparsed value, in
        /// Hashtable key order rather than registration order.
        /// </summary>
        public DataTable GetStringDataTable()
        {
            TzDataTable dt = new TzDataTable(TzTable.ReportString);

            foreach (string stringName in m_strings)
            {
                var row = dt.NewRow();
                dt.Rows.Add(row);

                row[TzReportStringFilter.stringName].Value = stringName;
                row[TzReportStringFilter.stringValue].Value = Strings[stringName];
            }

            return dt.Export();
        }


        /// <summary>
        /// Wide layout: a single row with one column per registered string holding its fully parsed
        /// value, unlike the name/value rows of GetStringDataTable.
        /// </summary>
        public DataTable GetParsedStringDataTable()
        {
            DataTable dt = new DataTable(TzTableProvider.Instance.GetTableName(TzTable.ReportString));
            dt.Rows.Add(dt.NewRow());
            foreach (string stringName in m_strings)
            {
             
                dt.Columns.Add(stringName);
                dt.Rows[0][stringName] = ParseString(stringName);
            }

            return dt;
        }

        /// <summary>
        /// Names are trimmed before lookup, and rows naming a string that was never registered are
        /// ignored, so this only updates the existing set of strings.
        /// </summary>
        public void SetStringDataTable(DataTable dtString)
        {
            TzDataTable stringTable = new TzDataTable(TzTable.ReportString); 

            foreach (DataRow dataRow in dtString.Rows)
            {
                TzDataRow row = new TzDataRow(TzTable.ReportString);
                row.Import(dataRow, false);

                if (m_strings.Contains(row[TzReportStringFilter.stringName].StringTrimValue))
                    Strings[row[TzReportStringFilter.stringName].StringTrimValue] = row[TzReportStringFilter.stringValue].StringTrimValue;
            }
        }

        /// <summary>
        /// The "_Report_" table wins when both exist; false means neither was found and the strings
        /// keep their values.
        /// </summary>
        public bool SetStringDataTable(DataSet ds)
        {
            string stringTableName = TzTableProvider.Instance.GetTableName(TzTable.ReportString);

            if (ds.Tables.Contains("_Report_" + stringTableName))
            {
                SetStringDataTable(ds.Tables["_Report_" + stringTableName]);
                return true;
            }
            else if (ds.Tables.Contains(stringTableName))
            {
                SetStringDataTable(ds.Tables[stringTableName]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Filters the full registration list, so attributes whose names were shadowed in the
        /// indexes are still returned when public.
        /// </summary>
        public List<TzDSStringAliasAttribute> GetPublicAliases()
        {
            List<TzDSStringAliasAttribute> aliases = new List<TzDSStringAliasAttribute>();
            foreach (TzDSStringAliasAttribute alias in m_aliases)
                if (alias.IsPublic)
                    aliases.Add(alias);

            return aliases;
        }

        private string GetFormatAlias(string aliasName)
        {
            return "[" + aliasName + "]";
        }      
        
        /// <summary>
        /// Fixed set of report string names, created by Init and filled by OnRegisterStrings;
        /// values change later through the indexer or SetStringDataTable.
        /// </summary>
        private TzCustomIndexer<string, string> m_strings;
        public TzCustomIndexer<string, string> Strings 
        {
            get { return m_strings; }
        }

        private string m_text = String.Empty;

        /// <summary>
        /// Called from both constructors, so the virtual hooks of a subclass run before that
        /// subclass's constructor body.
        /// </summary>
        private void Init()
        {
            m_strings = new TzCustomIndexer<string, string>();
            OnRegisterStrings(m_strings);
                 
            ResetAlias();                                  
        }
        
        private TzDSStringAliasAttribute GetAlias(Enum aliasEnum)
        {            
            // The as-cast yields null when the lookup returns no TzDSStringAliasAttribute.
            return TzAttributProvider.GetAttribute(aliasEnum, typeof(TzDSStringAliasAttribute)) as TzDSStringAliasAttribute;            
        }

        /// <summary>
        /// The evaluator only sees successful matches; an unresolved token comes back from
        /// TzDSStringItem.Value as its own text, so it survives in the output.
        /// </summary>
        private string StringReplace(Match match)
        {
            if (match.Success)
            {
                TzDSStringItem item = new TzDSStringItem(match.Value, this);        
                return item.Value;           
            }   
            return match.Value;
        }   
    
        /// <summary>
        /// Looks up the inner name through the case-insensitive internal index and emits the
        /// localized name in brackets, for example "[date]" to "[Datum]"; an empty LocName keeps
        /// the token.
        /// </summary>
        private string AliasReplaceToLocalization(Match match)
        {
            if (match.Success)
            {
                Regex MyReg = new Regex(@"\[(?<AliasName>[^]]*)\]");
                Match mAlias = MyReg.Match(match.Value);

                if (mAlias.Success && this.Aliases.Contains(mAlias.Groups["AliasName"].Value))
                {
                    TzDSStringAliasAttribute stringAlias = this.Aliases[mAlias.Groups["AliasName"].Value];
                    string locAlias = stringAlias.LocName;
                    if (locAlias != string.Empty)
                        return GetFormatAlias(locAlias);
                }                
            }
            return match.Value;
        }

        /// <summary>
        /// Maps a localized name back to the first internal name of its attribute, keeping that
        /// name's original casing; attributes with no internal names leave the token as it is.
        /// </summary>
        private string AliasReplaceFromLocalization(Match match)
        {
            if (match.Success)
            {
                Regex MyReg = new Regex(@"\[(?<AliasName>[^]]*)\]");
                Match mAlias = MyReg.Match(match.Value);

                if (mAlias.Success && m_htLocAliases.Contains(mAlias.Groups["AliasName"].Value))
                {
                    TzDSStringAliasAttribute stringAlias = m_htLocAliases[mAlias.Groups["AliasName"].Value];
                    if (stringAlias.Aliases.Length > 0)
                        return GetFormatAlias(stringAlias.Aliases[0]);
                }

            }
            return match.Value;
        }

        /// <summary>
        /// Rebuilds the list and both indexes from scratch. Enum aliases are registered before
        /// table-column aliases, so an enum alias wins a name that a column shares; among enums,
        /// the base types listed first win.
        /// </summary>
        private void ResetAlias()
        {
            m_aliases = new List<TzDSStringAliasAttribute>();

            m_htAliases = new AliasIndexer();   
            m_htLocAliases = new AliasIndexer(); 

            OnRegiterAliases(m_aliases);

            foreach (TzDSStringAliasAttribute alias in m_aliases)
            {
                foreach (string alName in alias.Aliases)
                {
                    if (!m_htAliases.Contains(alName))
                        m_htAliases.Add(alName, alias);                    
                }

                if (alias.LocName != string.Empty && !m_htLocAliases.Contains(alias.LocName) )
                    m_htLocAliases.Add(alias.LocName, alias);                
            }
        }

        /// <summary>
        /// Within each named table, the plain table is preferred over its "_Report_" copy, the
        /// reverse of the order GetValue and SetStringDataTable(DataSet) use, and only one of the
        /// two contributes columns.
        /// </summary>
        protected virtual void OnRegiterAliases(List<TzDSStringAliasAttribute> aliases)
        {
            foreach (Type enumType in OnGetAliasesEnums())
            {
                foreach (Enum aliasEnum in Enum.GetValues(enumType))
                {
                    TzDSStringAliasAttribute alias = GetAlias(aliasEnum);
                    aliases.Add(alias);
                }                
            }

            if (DS != null)
            { 
                foreach (string tableName in OnGetAliasesTableName())
                {
                    if (DS.Tables.Contains(tableName))
                    {
                        foreach (DataColumn col in DS.Tables[tableName].Columns)
                        {
                            aliases.Add(new TzDSStringAliasAttribute(col));
                        }
                    }
                    else if (DS.Tables.Contains("_Report_" + tableName))
                    {
                        foreach (DataColumn col in DS.Tables["_Report_" + tableName].Columns)
                        {
                            aliases.Add(new TzDSStringAliasAttribute(col));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses call base and append, so TzBaseStringAliases stays first and keeps any name
        /// it shares with later enums.
        /// </summary>
        protected virtual List<Type> OnGetAliasesEnums()
        {
            return new List<Type> { typeof(TzBaseStringAliases) };
        }

        /// <summary>
        /// Tables whose every column becomes an alias when present in DS.
        /// </summary>
        protected virtual string[] OnGetAliasesTableName()
        {
            return new string[] { "ReportFilter", "Current_Date" };
        }

        /// <summary>
        /// Overrides call base first and then add names; repeating a base name would make the
        /// Hashtable Add throw.
        /// </summary>
        protected virtual void OnRegisterStrings(TzCustomIndexer<string, string> strings)
        {
            strings.Add("mainTitle", String.Empty);
            strings.Add("mainFooter", String.Empty);
        }
    }    

    public class TzDocumentDSStringBuilder : TzDSStringBuilder
    {      
        protected override void OnRegisterStrings(TzCustomIndexer<string, string> strings)
        {
            base.OnRegisterStrings(strings);

            strings.Add("Title1", String.Empty);
            strings.Add("Title2", String.Empty);
        }
    }

    /// <summary>
    /// Shared string set for the COA builders; concrete subclasses add only their alias enums.
    /// </summary>
    public abstract class TzCOABaseDSStringBuilder : TzDSStringBuilder
    {
        protected override void OnRegisterStrings(TzCustomIndexer<string, string> strings)
        {
            base.OnRegisterStrings(strings);

            strings.Add("balanceTitle", String.Empty);
            strings.Add("PLTitle", String.Empty);
            strings.Add("balanceColumn1", String.Empty);
            strings.Add("balanceColumn2", String.Empty);
            strings.Add("balanceColumn3", String.Empty);
            strings.Add("balanceColumn4", String.Empty);
            strings.Add("balanceColumn5", String.Empty);
            strings.Add("balanceColumn6", String.Empty);
            strings.Add("balanceColumn7", String.Empty);
            strings.Add("PLColumn1", String.Empty);
            strings.Add("PLColumn2", String.Empty);
            strings.Add("PLColumn3", String.Empty);
            strings.Add("PLColumn4", String.Empty);
            strings.Add("PLColumn5", String.Empty);
            strings.Add("PLColumn6", String.Empty);
            strings.Add("PLColumn7", String.Empty);
        }               
    }    

    public class TzCOAPeriodsDSStringBuilder : TzCOABaseDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzCOAPeriodsStringAliases));

            return aliases;
        }        
    }

    /// <summary>
    /// Derives directly from TzDSStringBuilder and registers a smaller column set than the COA
    /// base, which TzCostCenterAmountDSStringBuilder inherits.
    /// </summary>
    public class TzCOAAmountDSStringBuilder : TzDSStringBuilder
    {
        protected override void OnRegisterStrings(TzCustomIndexer<string, string> strings)
        {
            base.OnRegisterStrings(strings);

            strings.Add("balanceTitle", String.Empty);
            strings.Add("PLTitle", String.Empty);
            strings.Add("balanceColumn1", String.Empty);
            strings.Add("balanceColumn2", String.Empty);
            strings.Add("PLColumn1", String.Empty);
            strings.Add("PLColumn2", String.Empty);
        }                


        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzCOAAmountStringAliases));

            return aliases;
        }                  
    }    
    
    public class TzCostCenterAmountDSStringBuilder : TzCOAAmountDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzCostCenterAmountStringAliases));
            return aliases;
        }
    }
        

    public class TzCOADSStringBuilder : TzCOABaseDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzCOAStringAliases));

            return aliases;
        }        
    }

    public class TzAutomationDSStringBuilder : TzDSStringBuilder
    {        
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzAutomationStringAliases));

            return aliases;
        }
    }

    public class TzTransactionDSStringBuilder : TzDSStringBuilder
    {
        /// <summary>
        /// Automation aliases are listed before the transaction ones, so they keep any name both
        /// define; the invoice and report builders follow the same order.
        /// </summary>
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzAutomationStringAliases));
            aliases.Add(typeof(TzTransactionStringAliases));

            return aliases;
        }
    }

    public class TzInvoiceDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzAutomationStringAliases));
            aliases.Add(typeof(TzInvoiceStringAliases));

            return aliases;
        }
    }

    public class TzReportDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzAutomationStringAliases));
            aliases.Add(typeof(TzReportStringAliases));

            return aliases;
        }
    }

    public class TzClientDSStringBuilder : TzDSStringBuilder
    {
        protected override List<Type> OnGetAliasesEnums()
        {
            List<Type> aliases = base.OnGetAliasesEnums();
            aliases.Add(typeof(TzAutomationStringAliases));                        

            return aliases;
        }
    }

    /// <summary>
    /// Resolves one token to its DataSet value, taking table and column either straight from a path
    /// token or from the alias it names.
    /// </summary>
    public class TzDSStringItem
    {
        // [table].[column] - full path in the DataSet
        public const string pathRegex = @"\[(?<TableName>\w*)\].\[(?<ColumnName>\w*)\]";

        // [alias]
        public const string aliasRegex = @"\[(?<AliasName>[^]]*)\]";
        
        public readonly string TableName;
        public readonly string ColumnName;  

        private TzDSStringBuilder m_parentBuilder;
        private string m_path;

        public TzDSStringItem(string path, TzDSStringBuilder parent)
        {
            m_path = path;
            m_parentBuilder = parent;
            
            Regex MyReg = new Regex(pathRegex);
            Match m = MyReg.Match(path);

            if (m.Success)
            {
                TableName = m.Groups["TableName"].Value;
                ColumnName = m.Groups["ColumnName"].Value;
            }
            else
            {
                MyReg = new Regex(aliasRegex);
                m = MyReg.Match(path);

                if (m.Success)
                {
                    // Unknown aliases give null here, which leaves TableName and ColumnName null,
                    // so GetValue finds no table and returns the token text.
                    TzDSStringAliasAttribute alias = m_parentBuilder.Aliases[m.Groups["AliasName"].Value];
                    if (alias != null)
                    {
                        TableName = alias.TableName;
                        ColumnName = alias.ColumnName;
                    }
                }
            }
        }

        public string Value
        {
            get
            { 
                return GetValue();
            }
        }

        /// <summary>
        /// Checks the "_Report_" table before the plain one; the column must exist and the table
        /// must have at least one row, and only row 0 is read. When nothing qualifies, the original
        /// token is returned unchanged.
        /// </summary>
        private string GetValue()
        {
            string[] tables = { "_Report_" + TableName, TableName };
            foreach (string table in tables)
            {
                if (m_parentBuilder.DS.Tables.Contains(table) && m_parentBuilder.DS.Tables[table].Columns.Contains(ColumnName) && m_parentBuilder.DS.Tables[table].Rows.Count > 0)
                {
                    return ConvertValue(m_parentBuilder.DS.Tables[table].Rows[0][ColumnName]);
                }
            }
            
            return m_path;
        }

        /// <summary>
        /// DBNull and null become an empty string and dates use the current culture's short date
        /// form; a decimal holds at most 29 significant digits, so precision 99 rounds none away.
        /// </summary>
        private string ConvertValue(object columnValue)
        {
            if (Convert.IsDBNull(columnValue) || columnValue == null)
            {
                return string.Empty;
            }
            else if (columnValue is DateTime)
            {
                return ((DateTime)columnValue).ToShortDateString();
            }
            else if (columnValue is decimal)
            {
                return ((decimal)columnValue).ToString("G99");
            }
            else
            {
                return columnValue.ToString();
            }
        }
    }    
}
