using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace IxtaVik
{
    /// <summary>
    /// Each instance keeps one command plus its accumulated joins, parameters, filters, criteria
    /// and error, so statements on one instance are built and run one after another, never
    /// interleaved.
    /// </summary>
    public class TzDBManager : IDBManager
    {
        /// <summary>
        /// Set once by InitSql; it supplies the connection, the state check used by Check, the
        /// login for license checks, the localization language and the error manager.
        /// </summary>
        private IDBInfo dbInfo;
        /// <summary>
        /// Neither the connection nor the transaction is opened, closed or committed here;
        /// InitCommand only attaches them to each new SqlCommand.
        /// </summary>
        private System.Data.SqlClient.SqlConnection connection;
        private System.Data.SqlClient.SqlTransaction  transaction;

        /// <summary>
        /// Values for TzFieldParam placeholders inside field expressions: seeded from DefaultValue
        /// attributes, overwritten by SetParam and read by AddJoin, which only looks up
        /// TzFieldParam members.
        /// </summary>
        private Dictionary<Enum, object> fieldParams;
        private TzCriteria criteria;
        private TzOrder order;
        /// <summary>
        /// Result of the last check or execution; builders that return false leave it untouched, so
        /// callers then return whatever value it already held.
        /// </summary>
        private TzCommandError err;
        private string str_err;

        /// <summary>
        /// Source of the table enum, the key field, the filter types, and the values bound as
        /// parameters by the INSERT and UPDATE builders and by GetCoincedenceString.
        /// </summary>
        private TzDataRow dataRow;

        /// <summary>
        /// One filter per role: SUM columns, COUNT columns, GROUP BY columns, plain selected
        /// columns, foreign (joined) columns, the UPDATE SET list and the INSERT column list; Init
        /// recreates and locks each for the current row, and the Set*Filter methods replace their
        /// content.
        /// </summary>
        private TzFilter sumFlt;
        private TzFilter countFlt;
        private TzFilter grpFlt;
        private TzFilter selFlt;
        private TzFilter frnFlt;
        private TzFilter updFlt;
        private TzFilter insFlt;
        /// <summary>
        /// Zero means no TOP clause; a positive value n makes GetSelectString put " TOP n " right
        /// after SELECT, e.g. 5 limits the result to five rows.
        /// </summary>
        private int topValue;

        /// <summary>
        /// Target of FROM, INSERT, UPDATE and DELETE, always written inside square brackets; Init
        /// overwrites it with the row's table name, so a value set through TableName only lasts
        /// until the next Init.
        /// </summary>
        private string tableName = string.Empty;
        /// <summary>
        /// The single live command; InitCommand disposes and replaces it, CreateSqlCommand rewrites
        /// its text and parameters, and the execution methods run it.
        /// </summary>
        private System.Data.SqlClient.SqlCommand cmd;

        /// <summary>
        /// Copied into a "dbID" column of every result row by both dbFill overloads when
        /// AutoSetDBID is true.
        /// </summary>
        private string _dbID;

        /// <summary>
        /// Read only by dbFill(string, out DataTable): when false, a SqlException is rethrown after
        /// err has been set from it; the other execution methods always keep exceptions as error
        /// codes.
        /// </summary>
        public bool catchExceptions = true;

        /// <summary>
        /// Init and Reset both set this to false, so it has to be switched on after the table is
        /// chosen and again after any Reset.
        /// </summary>
        public bool AutoSetDBID { get; set; } 


        /// <summary>
        /// Parameter name to value, filled by AddParam and GetSelectAllByEntryIdString and copied
        /// in full into cmd by CreateSqlCommand; it only grows until Reset or Init, so a later
        /// statement on the same instance also carries earlier parameters.
        /// </summary>
        private Dictionary<string, object> paramTable;
        /// <summary>
        /// Join clauses gathered by AddJoin; each builder clears it first, and GetJoinString has to
        /// run after criteria, order and foreign columns have been rendered, because rendering them
        /// adds entries.
        /// </summary>
        private List<TzJoinString> joinList;

        /// <summary>
        /// When true and a row is set, CheckLicensing and CheckRestriction consult the license
        /// manager for the table; dbDelete and dbDeleteSplit switch it off for their own execution
        /// and restore it afterwards.
        /// </summary>
        private bool m_checkLicense = true;
        public bool CheckLicense
        {
            get
            {
                return m_checkLicense;
            }
            set
            {
                m_checkLicense = value;
            }
        }

        /// <summary>
        /// When true, every Init sets CheckLicense back to true, so a disabled check does not
        /// survive a table change; Reset does not do this.
        /// </summary>
        private bool m_autoResetCheckLicense = true;
        public bool AutoResetCheckLicense
        {
            get { return m_autoResetCheckLicense; }
            set { m_autoResetCheckLicense = value; }
        }

        /// <summary>
        /// When a license check fails and this is true, dbFill returns SqlNone with an empty table
        /// instead of the error; dbExec and the other execution methods return the license error
        /// regardless.
        /// </summary>
        private bool m_hideLicenseError = true;
        public bool HideLicenseError
        {
            get { return m_hideLicenseError; }
            set { m_hideLicenseError = value; }
        }

        private int paramCounter;

        /// <summary>
        /// When true, GetTableName prefixes "##", so the create, drop, existence-check, insert-into
        /// and paging helpers work on a SQL Server global temporary table, which lives in tempdb.
        /// </summary>
        private bool m_temporaryHandling;
        public bool TemporaryHandling { get { return m_temporaryHandling; } set { m_temporaryHandling = value; } }

        public TzCommandError Err => this.err;

        public IDBInfo DBInfo { get { return this.dbInfo; } }

        /// <summary>
        /// The getter turns line breaks into spaces for single-line tracing; the setter replaces
        /// only the text, so parameters already on the command stay attached.
        /// </summary>
        public string CommandText
        {
            get 
            { 
                return cmd.CommandText.Replace(Environment.NewLine, " "); 
            }
            set 
            { 
                cmd.CommandText = value; 
            }
        }

        /// <summary>
        /// Set only by the first constructor; Check uses it to report SqlNone for a pre-execution
        /// state check even when IDBInfo returns another code, while err still keeps that code.
        /// </summary>
        private readonly bool m_ignore;
        private int commandTimeout;

        /// <summary>
        /// Stored in the field while no command exists and copied onto each command InitCommand
        /// creates; a value written while a command exists goes to that command only, so the next
        /// InitCommand uses the field's value again.
        /// </summary>
        public int CommandTimeout
        {
            get { return cmd != null ? cmd.CommandTimeout : this.commandTimeout; }
            set { if ( cmd != null ) cmd.CommandTimeout = value; else commandTimeout = value; }
        }

        /// <summary>
        /// Exposes the live command's parameters; CreateSqlCommand clears them every time it builds
        /// a statement, so anything added here has to come after the build.
        /// </summary>
        public System.Data.SqlClient.SqlParameterCollection CommandParameters
        {
            get { return cmd.Parameters; }
        }


        /// <summary>
        /// Важно! Присвоение свойству значений объекта TzDataRow ведет к сбросу базы к значениям таблицы по умолчанию (определенной в типах)
        /// </summary>
        public TzDataRow DataRow
        {
            get { return dataRow; }
            // A null value is ignored and keeps the current row and all query state; any other
            // value runs Init, which discards filters, criteria, order, parameters and the
            // command.
            set { if (value != null) { dataRow = value; Init();} }
        }

        /// <summary>
        /// Важно! Присвоение свойству значений объекта TzDataRow не ведет к сбросу базы к значениям таблицы по умолчанию
        /// </summary>
        public TzDataRow DataRow2
        {
            get { return dataRow; }
            // The value is wrapped in a new TzDataRow before Init, so the object held afterwards
            // is not the caller's instance; Init resets query state here as well.
            set { if (value != null) { dataRow = new TzDataRow(value, false); Init(); } }
        }

        /// <summary>
        /// Важно! Присвоение свойству вида объекта TzTable ведет к инициализации объекта TzDataRow и его дефолтному использованию в базе
        /// </summary>
        public Enum Table
        {
            get { return dataRow != null ? dataRow.TableEnum : null; }
            set
            {
                // Every assignment, even of the current table, builds a fresh row and reruns Init,
                // so all filters, criteria and parameters are lost.
                dataRow = new TzDataRow(value);
                Init();
            }
        }

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public int TopValue
        {
            get { return topValue; }
            set { topValue = value; }
        }

        public TzCriteria Criteria
        {
            get { return criteria; }
            set
            {
                // Assigning null empties the current criteria object in place instead of dropping
                // it, so references held elsewhere see the reset.
                if (value == null)
                {
                    criteria.Reset();
                    return;
                }

                criteria = value;
            }
        }

        public TzOrder Order
        {
            get { return order; }
            set
            {
                // As with Criteria, null resets the existing order object rather than replacing
                // it.
                if (value == null)
                {
                    order.Reset();
                    return;
                }

                order = value;
            }
        }

        public TzFilter SumFlt
        {
            get { return sumFlt; }
            set { sumFlt = value; }
        }

        public TzFilter CountFlt
        {
            get { return countFlt; }
            set { countFlt = value; }
        }

        public TzFilter GrpFlt
        {
            get { return grpFlt; }
            set { grpFlt = value; }
        }

        public TzFilter SelFlt
        {
            get { return selFlt; }
            set { selFlt = value; }
        }

        public TzFilter FrnFlt
        {
            get { return frnFlt; }
            set { frnFlt = value; }
        }

        public TzFilter UpdFlt
        {
            get { return updFlt; }
            set { updFlt = value; }
        }

        /// <summary>
        /// Private because CreateInsertString overwrites it with the full column set on every
        /// insert, so a filter chosen through SetInsFilter does not reach the statement.
        /// </summary>
        private TzFilter InsFlt
        {
            get { return insFlt; }
            set { insFlt = value; }
        }

        /// <summary>
        /// Maps the key's CLR type: Guid gives GUID, Int32 gives INT, and any other type or a
        /// missing row gives UNKNOWN, which dbInsert rejects with an exception.
        /// </summary>
        public PKeyTypeEnum PKeyType
        {
            get
            {
                if (this.DataRow == null)
                    return PKeyTypeEnum.UNKNOWN;

                if (this.DataRow.PKey.Type == typeof(Guid))
                    return PKeyTypeEnum.GUID;
                else if (this.DataRow.PKey.Type == typeof(Int32))
                    return PKeyTypeEnum.INT;
                else
                    return PKeyTypeEnum.UNKNOWN;
            }
        }

        /// <summary>
        /// Unlike the other *FltEnums lists this one is not filtered by SQLVisible, so every
        /// selected field reaches the SQL.
        /// </summary>
        List<Enum> SelFltEnums { get { return this.selFlt.Enums; } }

        /// <summary>
        /// Keeps only fields whose attribute exists and is SQLVisible, in filter order; e.g. a sum
        /// filter of three fields with one invisible yields two SUM columns. The list is rebuilt on
        /// every read.
        /// </summary>
        List<Enum> SumFltEnums
        {
            get
            {
                var countItems = SumFlt.Count;
                var lst = new List<Enum>(countItems);

                for (int i = 0; i < countItems; i++)
                {
                    var enumField = SumFlt[i];
                    var attr = dataRow.TableInfo.FieldAttributes[enumField];

                    if (attr != null)
                        if (attr.SQLVisible)
                            lst.Add(enumField);
                }

                return lst;
            }
        }


        /// <summary>
        /// Same visibility rule as SumFltEnums, applied to the COUNT filter.
        /// </summary>
        List<Enum> CountFltEnums
        {
            get
            {
                var countItems = CountFlt.Count;
                var lst = new List<Enum>(countItems);

                for (int i = 0; i < countItems; i++)
                {
                    var enumField = CountFlt[i];
                    var attr = dataRow.TableInfo.FieldAttributes[enumField];

                    if (attr != null)
                        if (attr.SQLVisible)
                            lst.Add(enumField);
                }

                return lst;
            }
        }


        /// <summary>
        /// Same visibility rule; attributes are looked up in the row's own TableInfo even though
        /// the group filter also accepts the foreign field type.
        /// </summary>
        List<Enum> GrpFltEnums
        {
            get
            {
                var countItems = GrpFlt.Count;
                var lst = new List<Enum>(countItems);

                for (int i = 0; i < countItems; i++)
                {
                    var enumField = GrpFlt[i];
                    var attr = dataRow.TableInfo.FieldAttributes[enumField];

                    if (attr != null)
                        if (attr.SQLVisible)
                            lst.Add(enumField);
                }

                return lst;
            }
        }


        /// <summary>
        /// Same visibility rule for foreign fields, again looked up in the row's own TableInfo.
        /// </summary>
        List<Enum> FrnFltEnums
        {
            get
            {
                var countItems = FrnFlt.Count;
                var lst = new List<Enum>(countItems);

                for (int i = 0; i < countItems; i++)
                {
                    var enumField = FrnFlt[i];
                    var attr = dataRow.TableInfo.FieldAttributes[enumField];

                    if (attr != null)
                        if (attr.SQLVisible)
                            lst.Add(enumField);
                }

                return lst;
            }
        }


        /// <summary>
        /// An explicitly passed connection wins over the one in dbInfo; with neither present,
        /// connection, transaction and database id stay null and commands are created without a
        /// connection.
        /// </summary>
        private void InitSql(IDBInfo dbinfo, IObbenixSqlConnection obbenixSqlConnection = null)
        {
            this.dbInfo = dbinfo;
            if (obbenixSqlConnection is null)
            {
                this.connection = dbinfo.ObbenixSQLConnection?.SqlConnection;
                this.transaction = dbinfo.ObbenixSQLConnection?.SqlTransaction;
                this._dbID = dbinfo.ObbenixSQLConnection?.DBID;
            }
            else
            {
                this.connection = obbenixSqlConnection.SqlConnection;
                this.transaction = obbenixSqlConnection.SqlTransaction;
                this._dbID = obbenixSqlConnection.DBID;
            }
        }

        /// <summary>
        /// Order matters: the old command is disposed and replaced first, field parameters are
        /// reseeded, criteria and order are recreated, and filters are built only when a row
        /// exists, so without a row the filter properties remain null and only the raw-text methods
        /// can be used.
        /// </summary>
        private void Init()
        {
            TzTypesSettings.Trace("Init", this.Table);

            this.InitCommand(string.Empty);

            this.fieldParams = new Dictionary<Enum, object>();

            this.AddDefaultFieldParams();

            this.err = TzCommandError.SqlNone;
            this.str_err = string.Empty;

            this.criteria = new TzCriteria();
            this.order = new TzOrder();
            topValue = 0;

            AutoSetDBID = false;

            if (this.AutoResetCheckLicense)
                this.CheckLicense = true;

            if (this.dataRow != null)
            {
                // The group filter also accepts the row's foreign field type, so grouping can use
                // joined columns; every other row filter accepts only the row's own type.
                this.grpFlt = new TzFilter(this.dataRow.FilterType);
                this.grpFlt.EnumTypes.Add(this.dataRow.ForeignFilterType);
                this.grpFlt.Lock();

                this.sumFlt = new TzFilter(this.dataRow.FilterType);
                this.sumFlt.Lock();

                this.countFlt = new TzFilter(this.dataRow.FilterType);
                this.countFlt.Lock();

                this.selFlt = new TzFilter(this.dataRow.FilterType);
                this.selFlt.Lock();

                this.insFlt = new TzFilter(this.dataRow.FilterType);
                this.insFlt.Lock();

                this.updFlt = new TzFilter(this.dataRow.FilterType);
                this.updFlt.Lock();

                this.frnFlt = new TzFilter(this.dataRow.ForeignFilterType);
                this.frnFlt.Lock();

                // The row's table name replaces any earlier TableName value.
                this.tableName = this.dataRow.TableName;
            }

            // Fresh collections rather than Clear, so the previous statement's parameters and
            // joins are dropped; paramCounter keeps counting from where it was.
            this.paramTable = new Dictionary<string, object>();
            this.joinList = new List<TzJoinString>();
        }

        /// <summary>Standardwerte der Feldparameter (DefaultValue), wie Init und Reset sie setzen.</summary>
        private void AddDefaultFieldParams()
        {
            // Only TzFieldParam members carrying a DefaultValue attribute get an entry; the rest
            // stay absent until SetParam, and AddJoin throws for an absent one. Dictionary.Add
            // needs an empty map, which Init (new dictionary) and Reset (Clear) provide.
            foreach (Enum value in Enum.GetValues(typeof(TzFieldParam)))
            {
                DefaultValueAttribute attr = TzAttributProvider.GetDefaultValueAttribute(value);
                if (attr != null)
                {
                    this.fieldParams.Add(value, attr.Value);
                }
            }
        }

        /// <summary>
        /// Disposes the live command without touching any other state.
        /// </summary>
        private void Done()
        {
            this.DoneCommand();
        }

        /// <summary>
        /// The only constructor that sets m_ignore; it runs Init with no row, so the filter
        /// properties stay null until Table or DataRow is assigned.
        /// </summary>
        public TzDBManager(IDBInfo dbInfo, bool ignore = false, IObbenixSqlConnection obbenixSqlConnection = null)
        {
            m_ignore = ignore;
            this.InitSql(dbInfo, obbenixSqlConnection);
            this.Init();
        }

        /// <summary>
        /// Init runs through the DataRow setter; a null row skips it, leaving command, criteria,
        /// order and parameter tables unset.
        /// </summary>
        public TzDBManager(IDBInfo dbInfo, TzDataRow dataRow)
        {
            this.InitSql(dbInfo);
            this.DataRow = dataRow;
        }

        /// <summary>
        /// These constructors differ only in how the TzDataRow is built; each then runs Init
        /// through the DataRow setter.
        /// </summary>
        public TzDBManager(IDBInfo dbInfo, System.Data.DataRow dataRow)
        {
            this.InitSql(dbInfo);
            this.DataRow = new TzDataRow(dataRow);
        }

        public TzDBManager(IDBInfo dbInfo, Enum tableEnum)
        {
            this.InitSql(dbInfo);
            this.DataRow = new TzDataRow(tableEnum);
        }

        public TzDBManager(IDBInfo dbInfo, string tableName)
        {
            this.InitSql(dbInfo);
            this.DataRow = new TzDataRow(tableName);
        }

        /// <summary>
        /// Joining the manager's own table throws; otherwise two joins count as duplicates when
        /// they link the same pair of fields in either direction, e.g. A=B and B=A are kept once.
        /// </summary>
        private bool ContainsJoinString(TzJoinString str)
        {
            if (str.TableName == this.TableName) throw new Exception("JOIN");

            for (int i = 0; i < joinList.Count; i++)
            {
                var item = joinList[i];
                if ((item.LeftField == str.LeftField && item.RightField == str.RightField) ||
                    (item.LeftField == str.RightField && item.RightField == str.LeftField))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the SQL text for a field: the full name for criteria and order, the long name
        /// for selected columns. On the way it registers the field's join clauses and turns each
        /// "?" in a parameterized expression into bound parameters taken from fieldParams.
        /// </summary>
        private string AddJoin(Enum enumValue, bool isCriteria)
        {
            string retStr = string.Empty;
            if (isCriteria)
            {
                retStr = TzAttributProvider.GetFullName(enumValue);
            }
            else
            {
                retStr = TzAttributProvider.GetLongName(enumValue);
            }

            foreach (TzJoinString str in TzAttributProvider.GetJoinStrings(enumValue))
            {
                if (!ContainsJoinString(str)) joinList.Add(str);
            }

            // Parameters are substituted in the order GetParameters lists them, each one consuming
            // the first "?" still left in the text.
            ArrayList paramList = TzAttributProvider.GetParameters(enumValue);

            if (paramList.Count > 0)
            {
                TzAttributProvider.GetName(enumValue);
                int counter = 0;
                foreach (TzFieldParam fieldParam in paramList)
                {
                    if (!this.fieldParams.ContainsKey(fieldParam))
                        throw new Exception($"{nameof(AddJoin)}: fieldParam = '{fieldParam}', enumValue = '{enumValue}'");

                    object obj = this.fieldParams[fieldParam];
                    // A list value expands into one parameter per element, joined with ", ", so it
                    // can fill an IN list; e.g. "F(?, ?)" with A = 5 and B = [1, 2], starting at
                    // @P0, becomes "F(@P0, @P1, @P2)".
                    if (obj is IList)
                    {
                        IList list = obj as IList;
                        int count = list.Count;
                        int i = 1;
                        StringBuilder sb = new StringBuilder();
                        foreach (object val in list)
                        {
                            var paramName = AddParam(enumValue, fieldParam, val);
                            sb.Append(paramName);
                            if (i < count) sb.Append(", ");
                            i++;
                        }

                        // Each search restarts at the previous match, so every pass lands on the
                        // same position: the first "?" still left, the same one the scalar branch
                        // uses.
                        var pos = 0;
                        for (var k = 0; k <= counter; k++)
                        {
                            pos = retStr.IndexOf("?", pos);
                        }
                        // Substring(pos + 1) drops exactly the one "?" character; when no "?" is
                        // left, pos is -1 and Substring throws.
                        retStr = retStr.Substring(0, pos) + sb + retStr.Substring(pos + 1);
                    }
                    else
                    {
                        int pos = retStr.IndexOf("?", 0);
                        string paramName = AddParam(enumValue, fieldParam, obj);
                        retStr = retStr.Substring(0, pos) + paramName + retStr.Substring(pos + 1);
                    }
                    counter++;
                }
            }

            return retStr;
        }

        private string AddParam(Enum enumValue, TzFieldParam fieldParam, object objValue)
        {
            var paramName = "@P" + this.paramCounter++;
            paramTable.Add(paramName, objValue);
            return paramName;
        }

        /// <summary>
        /// Turns one criterion into SQL, registering joins and parameters as it goes, so it has to
        /// run before GetJoinString for the same statement.
        /// </summary>
        private string CreateCriteriaItemText(TzCriteriaItem item)
        {
            // A non-empty Statement is used verbatim and skips all value handling, joins and
            // parameters for this item.
            if (item.Statement != string.Empty)
                return item.Statement;

            StringBuilder strbuilder = new StringBuilder();

            object objValue = item.objValue;
            Enum enumValue = item.enumValue;
            TzSQLOperator op = item.op;

            // A null value emits only the field expression, with no operator and no value.
            if (objValue == null)
            {
                string retStr = AddJoin(enumValue, true);
                strbuilder.Append(retStr);
            }
            else if (objValue == DBNull.Value)
            {
                // DBNull becomes IS NULL and the operator is ignored.
                string retStr = AddJoin(enumValue, true);
                strbuilder.Append(retStr + " IS NULL ");
            }
            else if (objValue is Enum)
            {
                // An enum value compares two fields, registering joins for both sides, with no
                // parameter.
                Enum objectEnumValue = (Enum)objValue;
                string leftStr = AddJoin(enumValue, true);
                string rightStr = AddJoin(objectEnumValue, true);
                string opStr = TzAttributProvider.GetName(op);
                strbuilder.Append(leftStr + " " + opStr + " " + rightStr);
            }
            else if (objValue is IList)
            {
                // A list becomes "field op ( ... )", in which ints are written inline, Guids as
                // quoted literals, nulls as NULL and all other values as parameters.
                IList objectList = (IList)objValue;
                string leftStr = AddJoin(enumValue, true);
                string opStr = TzAttributProvider.GetName(op);
                strbuilder.Append(leftStr + " " + opStr + " ( ");
                // Only the list object registered by a split method is cut down; ArrayList and
                // List do not override Equals, so the same instance has to be the criterion's
                // value.
                if (this._splitList != null)
                {
                    if (objectList.Equals(this._splitList))
                    {
                        // Takes the current window: with 25000 items, windows start at 0, 10240
                        // and 20480 with lengths 10240, 10240 and 4520.
                        var splitList = new ArrayList(this._splitLength);
                        for (var i = 0; i < this._splitLength; i++)
                        {
                            splitList.Add(objectList[this._splitPosition + i]);
                        }

                        objectList = splitList;
                    }
                }

                var size = objectList.Count;
                // An empty list renders as "( NULL )", so the statement stays syntactically valid.
                if (size == 0)
                {
                    strbuilder.Append("NULL");
                }
                else
                {
                    var k = 0;
                    for (int j = 0; j < objectList.Count; j++)
                    {
                        var val = objectList[j];
                        string valueAppendStr = string.Empty;

                        if (val == null)
                        {
                            valueAppendStr = "NULL";
                        }
                        else if (val.GetType().Equals(typeof(int)))
                        {
                            // Only exact System.Int32 values are inlined; long, short and other
                            // numeric types fall through to parameters.
                            valueAppendStr = val.ToString();
                        }
                        else if (val.GetType().Equals(typeof(Guid)))
                        {
                            // The Guid's default string form is written inline between single
                            // quotes.
                            valueAppendStr = "'" + val + "'";
                        }
                        else
                        {
                            valueAppendStr = AddParam(enumValue, TzFieldParam.None, val);
                        }

                        // k counts the items appended so far, so the separator is left off after
                        // the last one.
                        var flag = ++k == size;
                        strbuilder.Append(valueAppendStr + (flag ? "" : ", "));
                    }
                }

                strbuilder.Append(" ) ");
            }
            else 
            {
                string leftStr = AddJoin(enumValue, true);
                string opStr = TzAttributProvider.GetName(op);
                // Pattern values are escaped by GetLikeString and bound as a parameter; " ESCAPE
                // '/'" follows only when something was escaped.
                if (op == TzSQLOperator.IN2VARCHAR && objValue is string)
                {
                    string escapedString;
                    var likeStr = GetLikeString(objValue.ToString(), out escapedString);
                    var param = AddParam(enumValue, TzFieldParam.None, likeStr);
                    strbuilder.Append(leftStr + " " + opStr + " " + param + escapedString);

                }
                else if (op == TzSQLOperator.LIKEVARCHAR && objValue is string)
                {
                    string escapedString;
                    var likeStr = GetLikeString(objValue.ToString(), out escapedString);
                    var param = AddParam(enumValue, TzFieldParam.None, likeStr);
                    // Adds the case-sensitive Latin1_General_CS_AS collation before the escape
                    // clause, so this operator distinguishes letter case.
                    strbuilder.Append(leftStr + " " + opStr + " " + param + " COLLATE Latin1_General_CS_AS" + escapedString);
                }
                else if ((op == TzSQLOperator.RTRIMEqSTR || op == TzSQLOperator.RTRIMLikeSTR) && objValue is string)
                {
                    // The value is bound as given, without GetLikeString escaping, and the field
                    // is wrapped in RTRIM so trailing blanks in stored values do not take part.
                    var param = AddParam(enumValue, TzFieldParam.None, objValue);
                    strbuilder.Append(" RTRIM(" + leftStr + ") " + opStr);
                    if (op == TzSQLOperator.RTRIMEqSTR)
                    { 
                        strbuilder.Append(" " + param);
                    }
                    else
                    {
                        // The LIKE-style variant adds the case-sensitive collation after the
                        // parameter.
                        strbuilder.Append(" " + param + " collate Latin1_General_CS_AS ");
                    }

                    strbuilder.Append(" ESCAPE '/'");
                }
                else
                {
                    // Any other scalar becomes one bound parameter, e.g. "field op @P3".
                    var param = AddParam(enumValue, TzFieldParam.None, objValue);
                    strbuilder.Append(leftStr + " " + opStr + " " + param);
                }
            }

            return strbuilder.ToString();
        }

        /// <summary>
        /// Puts "/" before every character listed in TzTypesSettings.EscapeChars and reports
        /// through escapedString whether an ESCAPE clause is needed; if '%' were listed, "a%b"
        /// would become "a/%b" with " ESCAPE '/'", while a string without listed characters comes
        /// back unchanged with an empty clause.
        /// </summary>
        private string GetLikeString(string str, out string escapedString)
        {
            escapedString = string.Empty;
            var strBuilder = new StringBuilder();
            var anyEscaped = false;
            foreach (var c in str)
            {
                if (TzTypesSettings.EscapeChars.Contains(c))
                {
                    anyEscaped = true;
                    strBuilder.Append("/");
                }

                strBuilder.Append(c);
            }

            if (anyEscaped)
            {
                escapedString = " ESCAPE '/'";
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Builds " WHERE ..." from all criteria in insertion order, each wrapped in the bracket
        /// text isBrecket gives for its opening and closing side and preceded by its operator text;
        /// for the first item that text comes right after WHERE. With no criteria it returns an
        /// empty string and the statement has no WHERE.
        /// </summary>
        private string CreateCriteriaString()
        {
            if (this.Criteria.Count > 0)
            {
                StringBuilder sb = new StringBuilder(" WHERE " + this.Criteria.GetOperator(0) + " " + this.Criteria.isBrecket(0, true) + CreateCriteriaItemText(this.Criteria[0]) + this.Criteria.isBrecket(0, false));

                for (int i = 1; i < Criteria.Count; i++)
                    sb.Append(" " + this.Criteria.GetOperator(i) + " " + this.Criteria.isBrecket(i, true) + this.CreateCriteriaItemText(Criteria[i]) + this.Criteria.isBrecket(i, false) + " ");

                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Each order item's text is rewritten in place through AddJoin, so ordering by a foreign
        /// field adds its join; this has to run before GetJoinString.
        /// </summary>
        private string CreateOrderText()
        {
            foreach (TzOrderItem orderItem in Order.Items)
            {
                var enumValue = orderItem.enumValue;
                orderItem.UpdateValue(AddJoin(enumValue, true));
            }

            return Order.Text;
        }

        /// <summary>
        /// Joins are emitted in the order they were first registered; spacing between them comes
        /// from TzJoinString.ToString.
        /// </summary>
        private string GetJoinString()
        {
            StringBuilder strbuilder = new StringBuilder();

            foreach (TzJoinString joinString in joinList)
            {
                strbuilder.Append(joinString.ToString());
            }

            return strbuilder.ToString();
        }

        private bool GetSelectString()
        {
            return GetSelectString(false);
        }

        private bool GetSelectString(bool isDistinct)
        {
            return GetSelectString(isDistinct, null);
        }

        /// <summary>
        /// Column order is SUM, COUNT, plain select, then foreign columns; with none at all it
        /// returns false and builds nothing. Criteria and order are rendered before the join string
        /// because both may add joins.
        /// </summary>
        private bool GetSelectString(bool isDistinct, Enum immediateCriteriaField)
        {
            StringBuilder valueSql = new StringBuilder();

            // Clearing first keeps joins registered for a previous statement out of this one.
            this.joinList.Clear();

            bool HF = false;

            #region whats_selecting

            // Aggregates use the long name inside the function and the short name as alias, e.g.
            // "SUM (longname) AS shortname".
            foreach (Enum enumField in this.SumFltEnums)
            {
                valueSql.Append((HF ? ", " : "") + "SUM (" + TzAttributProvider.GetLongName(enumField) + ") AS " + TzAttributProvider.GetShortName(enumField));
                HF = true;
            }

            foreach (Enum enumField in this.CountFltEnums)
            {
                valueSql.Append((HF ? ", " : "") + "COUNT (" + TzAttributProvider.GetLongName(enumField) + ") AS " + TzAttributProvider.GetShortName(enumField));
                HF = true;
            }

            // Plain columns bypass AddJoin and add no joins; foreign columns below go through
            // AddJoin with long names, so their joins are registered.
            foreach (Enum enumField in this.SelFltEnums)
            {
                valueSql.Append((HF ? ", " : "") + TzAttributProvider.GetLongName(enumField));
                HF = true;
            }

            foreach (Enum enumField in this.FrnFltEnums)
            {
                valueSql.Append((HF ? ", " : "") + this.AddJoin(enumField, false));
                HF = true;
            }

            if (!HF)
                return false;

            #endregion

            #region whats_grouping_on

            string groupText = string.Empty;
            foreach (Enum enumField in this.GrpFltEnums)
            {
                groupText = groupText + (groupText == string.Empty ? "" : ", ") + TzAttributProvider.GetFullName(enumField);
            }

            // The GROUP BY clause uses full names and is left out when no visible group field
            // exists.
            groupText = groupText == string.Empty ? string.Empty : "GROUP BY " + groupText;

            #endregion

            #region filtering_by_criteria_or_findstring

            string criteriaText = CreateCriteriaString();

            #endregion

            #region order

            string orderText = CreateOrderText();

            #endregion

            #region Immediate_above_criteria_if_exists

            // With an immediate field the criteria move into a subquery, "WHERE f IN (SELECT f
            // FROM [table] joins criteria)", and the outer FROM repeats the same joins.
            if (immediateCriteriaField != null)
            {
                criteriaText = " WHERE " + TzAttributProvider.GetLongName(immediateCriteriaField) + " IN (SELECT " +
                    TzAttributProvider.GetLongName(immediateCriteriaField) + " FROM [" + this.tableName + "] " +
                    GetJoinString() + " " + criteriaText + " )";
            }
            #endregion
            // Parts are joined in fixed order: DISTINCT, TOP, columns, FROM, joins, WHERE, GROUP
            // BY, ORDER BY; the extra spaces between parts do not change the SQL.
            CreateSqlCommand("SELECT " + (isDistinct ? " DISTINCT " : "") + (topValue > 0 ? " TOP "+topValue+" " : "") + valueSql + " FROM [" + this.tableName + "] " + GetJoinString() + " " + criteriaText + "  " + groupText + " " + orderText);
            return true;
        }

        /// <summary>
        /// Inserts the row's current values for its columns as parameters. Without withPkey an int
        /// key is left out for the identity column to fill, while a Guid key stays in because
        /// dbInsert has already assigned it.
        /// </summary>
        private bool CreateInsertString(bool withPkey)
        {
            System.Text.StringBuilder valueParams = new StringBuilder();
            System.Text.StringBuilder valuesNames = new StringBuilder();

            if ( !withPkey && this.dataRow.PKey.Type != typeof(Guid) )
            {
                // All yields every field of the row and the XOR toggles the key out of that set,
                // so whatever SetInsFilter chose is replaced here.
                this.insFlt = this.insFlt.All ^ this.dataRow.PKeyEnum;
            }
            else
                this.insFlt = this.insFlt.All;

            // An empty column set builds nothing and returns false.
            if (this.insFlt.Count == 0)
                return false;

            int i = 0;
            foreach (Enum enumPrimary in this.insFlt)
            {
                string fieldColumnName = TzAttributProvider.GetLongName(enumPrimary);
                string inPutDataPlaceHolder = this.AddParam(enumPrimary, TzFieldParam.None, this.dataRow[enumPrimary].Value);
                valuesNames.Append(fieldColumnName + (i == this.insFlt.Count - 1 ? "" : ", "));
                valueParams.Append(inPutDataPlaceHolder + (i == this.insFlt.Count - 1 ? "" : ", "));
                i++;
            }

            string insString = "INSERT INTO [" + this.tableName + "] ( " + valuesNames + " ) VALUES ( " + valueParams + " ) ";
            if (withPkey && this.DataRow != null)
            {
                if (this.DataRow.IsInt)
                {
                    // With withPkey and an int key the insert is wrapped in SET IDENTITY_INSERT ON
                    // and OFF for [dbo].[table], so an explicit value is accepted for the identity
                    // column.
                    insString = string.Format($"SET IDENTITY_INSERT [dbo].[{this.tableName}] ON ") + insString + string.Format($" SET IDENTITY_INSERT [dbo].[{this.tableName}] OFF");
                }
            }

            CreateSqlCommand(insString);
            return true;
        }

        private bool CreateUpdateString()
        {
            this.joinList.Clear();

            System.Text.StringBuilder valueParams = new StringBuilder();

            if (this.updFlt.Count == 0)
                return false;

            int i = 0;
            foreach (Enum enumPrimary in this.UpdFlt)
            {
                var fieldColumnName = TzAttributProvider.GetLongName(enumPrimary);
                var newData = this.AddParam(enumPrimary, TzFieldParam.None, this.dataRow[enumPrimary].Value);
                valueParams.Append(fieldColumnName + " = " + newData + (i == this.UpdFlt.Count - 1 ? "" : ", "));
                i++;
            }

            CreateSqlCommand("UPDATE [" + this.tableName + "] SET " + valueParams + this.CreateCriteriaString());

            return true;
        }

        /// <summary>
        /// Renders the criteria first so joinList shows whether any criterion needs a join; if so,
        /// the delete targets key values selected through the joins, otherwise it is a plain
        /// DELETE. Empty criteria delete every row.
        /// </summary>
        private void GetDeleteString()
        {
            this.joinList.Clear();

            var criteria = this.CreateCriteriaString();
            var joinString = this.GetJoinString();
            if (this.joinList.Count > 0)
            {
                var fieldPK = TzAttributProvider.GetFullName(this.DataRow.PKeyEnum);
                // E.g. "DELETE FROM [t] WHERE key IN (SELECT key FROM [t] joins WHERE ...)", which
                // lets join-based criteria narrow the rows.
                var deleteText = $"DELETE FROM [{this.tableName}] WHERE {fieldPK} IN (SELECT {fieldPK} FROM [{this.tableName}] {joinString}{criteria})";

                this.CreateSqlCommand(deleteText);
            }
            else
            {
                this.CreateSqlCommand($"DELETE FROM [{this.tableName}] {criteria}");
            }
        }

        /// <summary>
        /// Counts rows matching the criteria together with their joins; select filters, grouping
        /// and order do not apply.
        /// </summary>
        private void GetCountString()
        {
            this.joinList.Clear();

            string criteriaText = CreateCriteriaString();
            string joinString = GetJoinString();

            CreateSqlCommand("SELECT count(*) FROM [" + tableName + "] " + joinString + criteriaText);
        }

        /// <summary>
        /// Sums the plain select fields and the foreign fields, each aliased by its short name
        /// (SumFlt is not used here); with neither it returns false. Foreign fields pass through
        /// AddJoin, so their joins reach the FROM clause.
        /// </summary>
        private bool GetSumString()
        {
            StringBuilder text = new StringBuilder();

            StringBuilder analogueText = new StringBuilder();
            StringBuilder possesVolumesText = new StringBuilder();

            this.joinList.Clear();

            bool boolSel = SelFltEnums.Count > 0;

            for (int i = 0; i < SelFltEnums.Count; i++)
            {
                Enum enumField = SelFltEnums[i];
                string longName = TzAttributProvider.GetLongName(enumField);
                string shortName = TzAttributProvider.GetShortName(enumField);

                possesVolumesText.Append("SUM (" + longName + ") as " + shortName + (i == SelFltEnums.Count - 1 ? "" : ", "));

            }

            bool frnSel = FrnFltEnums.Count > 0;

            for (int k = 0; k < FrnFltEnums.Count; k++)
            {
                Enum enumFrnField = FrnFltEnums[k];
                string lnFrnName = AddJoin(enumFrnField, true);
                string shortFrnName = TzAttributProvider.GetShortName(enumFrnField);

                analogueText.Append("SUM (" + lnFrnName + ") as " + shortFrnName + (k == FrnFltEnums.Count - 1 ? "" : ", "));
            }

            string criteriaText = CreateCriteriaString();

            if (boolSel && !frnSel)
            {
                text.Append(possesVolumesText);
            }
            else if (!boolSel && frnSel)
            {
                text.Append(analogueText);
            }
            else if (boolSel && frnSel)
            {
                text.Append(possesVolumesText + ", " + analogueText);
            }
            else
            {
                return false;
            }

            CreateSqlCommand("SELECT " + text + " FROM [" + tableName + "] " + GetJoinString() + criteriaText);
            return true;
        }

        /// <summary>
        /// Selects rows whose values equal this row's values in every field of coincedenceFilter,
        /// returning the key plus select and foreign columns. It adds the key to SelFlt and appends
        /// its criteria to Criteria, and both stay in place for later statements until Reset or
        /// Init.
        /// </summary>
        private bool GetCoincedenceString(TzFilter coincedenceFilter)
        {
            this.joinList.Clear();

            StringBuilder retStr = new StringBuilder();
            StringBuilder valuesNames = new StringBuilder();
            StringBuilder params2Names = new StringBuilder();

            SelFlt |= this.DataRow.PKeyEnum;

            bool boolSel = SelFltEnums.Count > 0;

            for (int i = 0; i < SelFltEnums.Count; i++)
            {
                Enum enumField = SelFltEnums[i];
                valuesNames.Append(TzAttributProvider.GetLongName(enumField) + (i == SelFltEnums.Count - 1 ? "" : ", "));
            }

            bool frnSel = FrnFltEnums.Count > 0;

            for (int k = 0; k < FrnFltEnums.Count; k++)
            {
                Enum enumFrnField = FrnFltEnums[k];
                string longFrnName = AddJoin(enumFrnField, false);
                params2Names.Append(longFrnName + (k == FrnFltEnums.Count - 1 ? "" : ", "));
            }

            if (boolSel && !frnSel)
            {
                retStr.Append(valuesNames);
            }
            else if (!boolSel && frnSel)
            {
                retStr.Append(params2Names);
            }
            else if (boolSel && frnSel)
            {
                retStr.Append(valuesNames + ", " + params2Names);
            }
            else
            {
                return false;
            }

            if (coincedenceFilter.Count > 0)
            {
                foreach (Enum enumField in coincedenceFilter)
                {
                    var toSet = this.dataRow[enumField].Value;
                    // String values compare with IN2VARCHAR, so they are escaped and bound like a
                    // pattern; every other value uses EqINT.
                    if (toSet is string)
                    {
                        Criteria.Add(enumField, TzSQLOperator.IN2VARCHAR, toSet, true);
                    }
                    else
                    {
                        Criteria.Add(enumField, TzSQLOperator.EqINT, toSet, true);
                    }
                }
            }
            else
            {
                // An empty coincidence filter returns false after SelFlt has already gained the
                // key.
                return false;
            }

            // Criteria and order are rendered before GetJoinString, so their joins are included.
            string criteriaText = CreateCriteriaString();
            string orderText = CreateOrderText();

            StringBuilder str = new StringBuilder(
                "SELECT " + retStr + 
                " FROM [" + tableName + 
                "] " + GetJoinString() +
                " " + criteriaText +
                "  " + orderText);

            CreateSqlCommand(str.ToString());

            return true;
        }

        /// <summary>
        /// Creates a table with an identity "rank" primary key plus one nullable column per select
        /// field and then per foreign field; with TemporaryHandling the name becomes a ## global
        /// temporary table, while the constraint name uses the plain name without the prefix.
        /// </summary>
        private bool GetCreateString(string tableName)
        {
            StringBuilder retSb = new StringBuilder();
            string type = string.Empty;

            for (int i = 0; i < SelFltEnums.Count; i++)
            {
                Enum enumValue = SelFltEnums[i];

                retSb.Append(type + this.GetCreationFieldString(enumValue));
                type = ", ";
            }

            for (int i = 0; i < FrnFltEnums.Count; i++)
            {
                Enum enumValue = FrnFltEnums[i];

                retSb.Append(type + GetCreationFieldString(enumValue));
                type = ", ";
            }

            CreateSqlCommand("CREATE TABLE " + QuoteName(GetTableName(tableName)) + " ( rank int identity not null, " + retSb + ", CONSTRAINT " + QuoteName("PK_RANK_" + tableName) + " PRIMARY KEY (rank))");

            return true;
        }

        /// <summary>
        /// "##" is added only when TemporaryHandling is true, e.g. "work" becomes "##work".
        /// </summary>
        private string GetTableName(string tableName) => TemporaryHandling ? "##" + tableName : tableName;

        /// <summary>
        /// Brackets a name for SQL Server and doubles any "]" inside it, e.g. "a]b" gives "[a]]b]";
        /// null gives "[]".
        /// </summary>
        private static string QuoteName(string name) => "[" + (name ?? string.Empty).Replace("]", "]]") + "]";


        /// <summary>
        /// Maps the field's CLR type to a column type: int to int, string to nvarchar(MaxSymbols)
        /// or ntext when MaxSymbols is 0, bool to bit, DateTime to datetime, decimal to numeric(19,
        /// 4) or numeric(15, 6), Guid to uniqueidentifier; any other type gets no type text. The
        /// column name is bracketed without escaping.
        /// </summary>
        private string GetCreationFieldString(Enum enumValue)
        {
            TzFieldAttribute fieldAttribute = TzAttributProvider.GetRecursiveFieldAttribute(enumValue);
            string fieldName = TzAttributProvider.GetName(enumValue);
            string typeString = string.Empty;

            if (fieldAttribute.Type.Equals(typeof(int)))
            {
                typeString = "int";
            }
            else if (fieldAttribute.Type.Equals(typeof(string)))
            {
                if (fieldAttribute.MaxSymbols != 0)
                {
                    typeString = "[nvarchar](" + fieldAttribute.MaxSymbols + ")";
                }
                else
                {
                    typeString = "[ntext]";
                }
            }
            else if (fieldAttribute.Type.Equals(typeof(bool)))
            {
                typeString = "[bit]";
            }
            else if (fieldAttribute.Type.Equals(typeof(DateTime)))
            {
                typeString = "[datetime]";
            }
            else if (fieldAttribute.Type.Equals(typeof(decimal)))
            {
                // The numeric(15, 6) form is chosen when the attribute name contains "rate" in any
                // letter case.
                if (fieldAttribute.Name.ToLower().Contains("rate")) // СуммаКурса - сумма от умножения поля Сумма на курс от дат ДатаОборотов и Дата данных. Требуется точность до 6 знака.
                { 
                    typeString = "[numeric](15, 6)";
                }
                else
                {
                    typeString = "[numeric](19, 4)";
                }
            }
            else if (fieldAttribute.Type.Equals(typeof(Guid)))
            {
                typeString = "[uniqueidentifier]";
            }

            return "[" + fieldName + "] " + typeString + " NULL";
        }

        /// <summary>
        /// Drops the table only when it exists: for temporary names through OBJECT_ID in tempdb,
        /// otherwise through INFORMATION_SCHEMA.TABLES and the dbo schema. Single quotes in the
        /// name are doubled inside the string literal, and the method always returns true.
        /// </summary>
        private bool GetCheckAndDeleteString(string tableName)
        {
            if (TemporaryHandling)
                CreateSqlCommand
                ("IF OBJECT_ID('tempdb.." + GetTableName(tableName).Replace("'", "''") + "') IS NOT NULL \n" +
                 "                                DROP TABLE " + QuoteName(GetTableName(tableName)));
            else
                CreateSqlCommand
                ("IF  EXISTS (SELECT  *  FROM  INFORMATION_SCHEMA.TABLES WHERE table_name = '" + GetTableName(tableName).Replace("'", "''") + "')  DROP TABLE [dbo]." + QuoteName(GetTableName(tableName)));
            return true;
        }

        /// <summary>
        /// Prefixes the SELECT built by GetSelectString with "INSERT INTO name (columns)", listing
        /// select fields and then foreign fields by plain name, the same order in which the SELECT
        /// emits them.
        /// </summary>
        private bool GetInsertIntoString(string tableName, Enum immediateCriteriaField)
        {
            System.Text.StringBuilder retStr = new StringBuilder();
            string type = string.Empty;

            // SUM and COUNT columns, which the SELECT puts first, have no names in this list, so
            // the column counts only line up when those filters are empty.
            for (int i = 0; i < SelFltEnums.Count; i++)
            {
                Enum enumValue = SelFltEnums[i];

                retStr.Append(type + TzAttributProvider.GetName(enumValue));
                type = ", ";
            }

            for (int i = 0; i < FrnFltEnums.Count; i++)
            {
                Enum enumValue = FrnFltEnums[i];

                retStr.Append(type + TzAttributProvider.GetName(enumValue));
                type = ", ";
            }
            if ( !GetSelectString(false, immediateCriteriaField) )
                return false;

            // Parameters already added to cmd by CreateSqlCommand stay valid because only the text
            // is prefixed.
            this.cmd.CommandText = "INSERT INTO " + QuoteName(GetTableName(tableName)) + "(" + retStr + ") " + this.cmd.CommandText;

            return true;
        }

        /// <summary>
        /// Reads one page of a table made by dbCreateTemporary through its rank identity; BETWEEN
        /// is inclusive, so from 1 until 100 returns up to 100 rows.
        /// </summary>
        private bool GetSelectAllString(string tableName, int from, int until)
        {
            CreateSqlCommand("SELECT * FROM " + QuoteName(GetTableName(tableName)) + " WHERE rank BETWEEN " + from + " AND " + until);

            return true;
        }

        private bool GetSelectAllByEntryIdString(string tableName, string idName, object entrID)
        {
            // The indexer overwrites instead of throwing, so repeated calls reuse the same
            // "idValue" entry.
            paramTable["idValue"] = entrID;

            CreateSqlCommand("SELECT * FROM " + QuoteName(GetTableName(tableName)) + " WHERE " + QuoteName(idName) + " = @idValue");

            return true;
        }

        /// <summary>
        /// Unconditional drop; dbCheckAndDeleteTable is the variant that first checks whether the
        /// table exists.
        /// </summary>
        private bool GetDropString(string tableName)
        {
            CreateSqlCommand("DROP TABLE " + QuoteName(GetTableName(tableName)));

            return true;
        }

        private void CreateSqlCommand(string sqlText)
        {
            this.cmd.Parameters.Clear();

            this.cmd.CommandText = ProcessLocalization(sqlText);

            foreach (string key in this.paramTable.Keys)
            {
                object obj = this.paramTable[key];

                // Each typed branch passes a SqlDbType member as the initial value and then
                // overwrites Value with the real object.
                if (obj is decimal)
                {                    
                    this.cmd.Parameters.AddWithValue(key, SqlDbType.Float).Value = obj;
                }
                else if (obj is string)
                {
                    this.cmd.Parameters.AddWithValue(key, SqlDbType.NVarChar).Value = obj;
                }
                else if (obj is byte[])
                {
                    this.cmd.Parameters.AddWithValue(key, SqlDbType.Binary).Value = obj;
                }
                else if ( obj is DateTime )
                {
                    var dtParam = this.cmd.Parameters.AddWithValue(key, SqlDbType.DateTime);
                    // Dates earlier than SqlDateTime.MinValue, such as DateTime.MinValue, are sent
                    // as SqlDateTime.MinValue so the datetime parameter accepts them.
                    dtParam.Value = ((DateTime)obj) < System.Data.SqlTypes.SqlDateTime.MinValue.Value ? System.Data.SqlTypes.SqlDateTime.MinValue.Value : (object)obj;
                }
                else
                {
                    this.cmd.Parameters.AddWithValue(key, obj);
                }
            }
        }


        public string ProcessLocalization(string sql)
        {
            if (!sql.Contains("#"))
            {
                return sql;
            }
            int counter = 0;
            var locLanguageID = this.dbInfo.LocLanguageID == -1 ? TzTypesSettings.ProductLanguageFID : this.dbInfo.LocLanguageID;
            Dictionary<string, string> sqlParams = new Dictionary<string, string>();

            return System.Text.RegularExpressions.Regex.Replace(sql, "#(?<localization>[\\d]+)#", (Match m) =>
            {
                var valueString = m.Groups["localization"].Value;
                // The counter advances on every match, so a repeated number still gets its own
                // parameter.
                var paramName = $"@L{counter++}";
                var localizedText = valueString;
                if (sqlParams.ContainsKey(paramName))
                {
                    localizedText = sqlParams[paramName];
                }
                else
                {
                    localizedText = new ObbenixLocalizer().LocalizeBy(locLanguageID, valueString).text;
                    this.cmd.Parameters.AddWithValue($"{paramName}", localizedText);
                    sqlParams.Add(paramName, localizedText);
                }

                return $"{paramName}";
            });
        }

        /// <summary>
        /// Lets IDBInfo classify the command and an optional exception; it is called with null
        /// before execution and with the exception after a failure. A SqlNone result stamps
        /// dbInfo.LastTimeStamp with the local time.
        /// </summary>
        private TzCommandError Check(System.Data.SqlClient.SqlException ex)
        {
            this.err = this.DBInfo.CheckSqlCommandState(this.cmd, ex);

            // This early return skips the LastTimeStamp update.
            if (ex is null && this.m_ignore)
                return TzCommandError.SqlNone;

            if (this.err == TzCommandError.SqlNone)
                this.dbInfo.LastTimeStamp = DateTime.Now;

            return this.err;
        }

        /// <summary>
        /// Returns SqlNone unless CheckLicense is on, a row is set and a table is registered under
        /// TableName; the lookup uses the name string, so a TableName that names no registered
        /// table skips the check.
        /// </summary>
        private TzCommandError CheckLicensing()
        {            
            this.err = TzCommandError.SqlNone;
            if (this.CheckLicense && this.dataRow != null)
            {
                TzTableInfo tableInfo = TzTableProvider.Instance[this.TableName];
                if (tableInfo != null)
                {
                    this.err = TzLicenseManager.CheckLicense(tableInfo.TableLicense.GetLicenseType(this), DBInfo.Login);

                    return this.err;
                }
            }

            return TzCommandError.SqlNone;
        }

        /// <summary>
        /// Enforces license count limits before an insert or update; test mode skips it, and like
        /// CheckLicensing it needs CheckLicense, a row and registered table info.
        /// </summary>
        private TzCommandError CheckRestriction(bool isInsert)
        {
            if (DBInfo.IsTestMode)
                return TzCommandError.SqlNone;

            TzTableInfo tableInfo = TzTableProvider.Instance[this.TableName];
            if (this.CheckLicense && this.dataRow != null && tableInfo != null)
            {
                TzTypesSettings.Trace("BEGIN", this.Table);
                try
                {
                    var licenseInstance = TzLicenseManager.GetInstance(DBInfo.Login);
                    ITzServerLicenseItem licenseItem = licenseInstance.AllLicenseItems[tableInfo.TableLicense.GetLicenseType(this)] as ITzServerLicenseItem;

                    // For an insert under a user-client license item, the limit is checked per
                    // account group: the pending row is added to the known user clients and the
                    // list is passed to GetCount.
                    if (isInsert && licenseItem is TzUserClientLicenseItem)
                    {
                        // A separate manager on the same IDBInfo, so this manager's criteria and
                        // command are not disturbed by the lookups.
                        TzDBManager userAccountManager = new TzDBManager(this.DBInfo);
                        TzDataTable dtUserAccount = null;

                        userAccountManager.Table = TzTable.UserAccounts;
                        userAccountManager.SelFlt = userAccountManager.SelFlt.Empty | TzUserAccountFilter.licencrestrictionniid | TzUserAccountFilter.loginstring;
                        // The account is found by its agentname equal to the new row's
                        // useraccountname.
                        userAccountManager.Criteria.Add(TzUserAccountFilter.agentname, TzSQLOperator.EqINT, this.dataRow[TzUserClientFilter.useraccountname].Value);
                        this.err = userAccountManager.dbSelect(out dtUserAccount);
                        if (this.err != TzCommandError.SqlNone)
                        {
                            return this.err;
                        }

                        if (dtUserAccount.Rows.Count > 0)
                        {
                            // Both values are trimmed and lowercased before use as group name and
                            // login.
                            var licenceRestriction = dtUserAccount.Rows[0][TzUserAccountFilter.licencrestrictionniid].StringTrimValue.ToLower();
                            var loginstring = dtUserAccount.Rows[0][TzUserAccountFilter.loginstring].StringTrimValue.ToLower();

                            var restrictionLicenseInstance = TzLicenseManager.LicenseInstance;

                            // Если параметр LicenceRestrictionNiid в таблице UserAccounts определен, 
                            // то это свидетельствует о необходимости проверки включения лицензии
                            // в рамках определенного клиента.

                            if (!string.IsNullOrWhiteSpace(licenceRestriction))
                                restrictionLicenseInstance = new TzLicenseInstance(
                                TzLicenseManager.GetFileNameByGroup(licenceRestriction)
                                );

                            var restrictedServerItem = restrictionLicenseInstance.AllLicenseItems[TzLicenseItemType.UserClient] as TzUserClientLicenseItem;

                            var serverLicenseRestrictionCount = restrictedServerItem.RestrictionCount;
                            // A restriction count of zero or less means no per-group limit is
                            // applied.
                            if (serverLicenseRestrictionCount > 0)
                            {
                                // Agent names of every account in the same restriction group,
                                // compared without regard to letter case.
                                HashSet<string> agentsOnLicense = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                                foreach (TzDataRow ua in this.DBInfo.Users)
                                {
                                    if (ua[TzUserAccountFilter.licencrestrictionniid].StringValue.EqualNoCase(licenceRestriction))
                                    {
                                        agentsOnLicense.Add(ua[TzUserAccountFilter.agentname].StringValue);
                                    }
                                }

                                // Writes the group name into matching rows of DBInfo.UserClients,
                                // changing those rows in place.
                                foreach (TzDataRow uc in this.DBInfo.UserClients)
                                {
                                    if (agentsOnLicense.Contains(uc[TzUserClientFrnFilter.useraccountname].StringValue))
                                    {
                                        uc[TzUserClientFrnFilter.licenceinstance].Value = licenceRestriction;
                                    }
                                }

                                TzDataTable dtClient = null;
                                // Assigning Table reruns Init on the helper, which drops the
                                // account query's filter and criteria before the client query.
                                userAccountManager.Table = TzTable.Clients;
                                userAccountManager.SelFlt = userAccountManager.SelFlt.Empty | TzClientFilter.fiscalyearid_asc;
                                userAccountManager.Criteria.Add(TzClientFilter.clientid, TzSQLOperator.EqINT, this.dataRow[TzUserClientFilter.clientid].Value);
                                this.err = userAccountManager.dbSelect(out dtClient);
                                if (this.err != TzCommandError.SqlNone)
                                {
                                    return this.err;
                                }

                                // A copy of the user clients plus a row describing the pending
                                // insert, so GetCount sees the list as if the insert were done.
                                var lastDbInfoUsers = new List<TzDataRow>(this.DBInfo.UserClients);

                                TzDataRow dataRowAction = new TzDataRow(TzTable.UserClients);
                                dataRowAction.Import(this.dataRow);
                                dataRowAction[TzUserClientFrnFilter.licenceinstance].Value = licenceRestriction;
                                dataRowAction[TzUserClientFrnFilter.useraccountname].Value = loginstring;
                                // Takes the fiscal year from the first client row, so a client
                                // with this row's clientid has to exist.
                                dataRowAction[TzUserClientFrnFilter.fiscalyearid_asc].Value = dtClient.Rows[0][TzClientFilter.fiscalyearid_asc].Value;

                                lastDbInfoUsers.Add(dataRowAction);
                                var count = restrictedServerItem.GetCount(licenceRestriction, lastDbInfoUsers, this.DBInfo.Users);

                                // Blocks only when GetCount's result exceeds the limit, e.g. a
                                // limit of 5 allows 5 and blocks 6.
                                if (count > serverLicenseRestrictionCount)
                                {
                                    TzTypesSettings.LogMessage("Licensing: ",
                                        $"User:{loginstring}  {TzCommandError.LicenceRestriction} User Clients, Restriction Count: {count}/{serverLicenseRestrictionCount}" +
                                        $" License Status: {TzLicenseManager.GetInstance(DBInfo.Login).Status}" +
                                        $" License name: {licenceRestriction}");
                                    this.DBInfo.ErrorManager.AddErrorItem(new TzErrorItem(TzCommandError.LicenceRestriction, new TzGenericErrorDataRow(TzLocalization.GetEnumText(licenseItem.Type))));
                                    return TzCommandError.LicenceRestriction;
                                }
                            }
                        }

                    }

                    // The general limit applies to items that check on insert and update, are
                    // restriction licenses and have a non-negative count.
                    if (licenseItem.CheckOnInsertUpdate && licenseItem.IsRestrictionLicense && licenseItem.RestrictionCount >= 0)
                    {
                        int count = 0;

                        if (isInsert)
                        {
                            foreach (var field in tableInfo.Filter)
                            {
                                // With client-scoped counting, each field joined to a client id or
                                // a fiscal year id adds an equality criterion with this row's
                                // value unless that value is -1, so the count covers only rows of
                                // the same client and year.
                                if (tableInfo.TableLicense.CheckByClientFID)
                                {
                                    var joinAttribute = TzAttributProvider.GetJoinAttribute(field);
                                    if (joinAttribute != null && 
                                        joinAttribute.GetInfo(TzClientFilter.clientid) != null &&
                                        joinAttribute.GetInfo(TzClientFilter.clientid).keyEnum.Equals(TzClientFilter.clientid) &&
                                        this.dataRow[field].IntValue != -1)
                                        this.criteria.Add(field, TzSQLOperator.EqINT, this.dataRow[field].IntValue);

                                    joinAttribute = TzAttributProvider.GetJoinAttribute(field);
                                    if (joinAttribute != null
                                        && joinAttribute.GetInfo(TzFiscalYearFilter.fiscalyearid) != null
                                        && joinAttribute.GetInfo(TzFiscalYearFilter.fiscalyearid).keyEnum.Equals(TzFiscalYearFilter.fiscalyearid)
                                        && this.dataRow[field].IntValue != -1)
                                        this.criteria.Add(field, TzSQLOperator.EqINT, this.dataRow[field].Value);
                                }
                            }
                        }

                        // On update the caller's update criteria are still in place, so the count
                        // covers the rows they match; dbCount also rebuilds cmd.
                        this.err = dbCount(out count);

                        if (err != TzCommandError.SqlNone)
                        {
                            return this.err;
                        }

                        // Reset clears every criterion, including any set before the insert, not
                        // only those added above.
                        if (isInsert)
                            this.criteria.Reset();

                        // An insert is blocked once the current count reaches the limit, an update
                        // only when it exceeds it; e.g. with a limit of 10, inserting at 10 fails
                        // while updating at 10 passes.
                        if ((isInsert && count >= licenseItem.RestrictionCount) || (!isInsert && count > licenseItem.RestrictionCount))
                        {
                            TzTypesSettings.LogMessage("Licensing: ",
                                $"{TzCommandError.LicenceRestriction} Item Type: {licenseItem.Type} Restriction Count: {count}/{licenseItem.RestrictionCount}" +
                                $" License Status: {TzLicenseManager.GetInstance(DBInfo.Login).Status}" +
                                $" License File: {TzLicenseManager.GetInstance(DBInfo.Login).LicenseFilePath}");

                            this.DBInfo.ErrorManager.AddErrorItem(new TzErrorItem(TzCommandError.LicenceRestriction, new TzGenericErrorDataRow(TzLocalization.GetEnumText(licenseItem.Type))));
                            return TzCommandError.LicenceRestriction;
                        }

                    }

                    return this.err;
                }
                finally
                {
                    TzTypesSettings.Trace("END", this.Table);
                }
            }

            return TzCommandError.SqlNone;
        }

        #region Virtual part

        /// <summary>
        /// Disposes the previous command first, then binds a new one to the stored connection and
        /// transaction with the stored timeout; each extra argument has to be a SqlParameter for
        /// SqlParameterCollection.Add(object) to accept it.
        /// </summary>
        public void InitCommand(string sql, params object[] objParams)
        {
            this.DoneCommand();
            this.cmd = new System.Data.SqlClient.SqlCommand(sql, this.connection, this.transaction);
            this.cmd.CommandTimeout = this.commandTimeout;

            if (objParams != null)
                foreach (object obj in objParams)
                    this.cmd.Parameters.Add(obj);
        }

        /// <summary>
        /// Leaves cmd null, so CommandText and CommandParameters need a following InitCommand
        /// before use.
        /// </summary>
        private void DoneCommand()
        {
            if (this.cmd != null)
            {
                this.cmd.Dispose();
                this.cmd = null;
            }
        }

        /// <summary>
        /// Returns this instance, for callers that hold only the interface.
        /// </summary>
        public TzDBManager dbm { get { return this; } }

        public TzDBManager GetManager()
        {
            return this;
        }

        /// <summary>
        /// Prepares the instance for the next statement on the same table: a new command, a zeroed
        /// counter, error and TOP, and, when a row exists, emptied filters, criteria, order and
        /// parameters, field parameters back to their defaults and row values reset. Unlike Init it
        /// keeps the filter objects and TableName and leaves CheckLicense unchanged.
        /// </summary>
        public IDBManager Reset()
        {
            this.InitCommand(string.Empty);

            this.cmd.CommandText = string.Empty;
            this.cmd.Parameters.Clear();

            this.err = TzCommandError.SqlNone;
            this.str_err = string.Empty;

            this.topValue = 0;
            this.paramCounter = 0;

            AutoSetDBID = false;

            if (this.dataRow != null)
            {
                this.FrnFlt.Reset();
                this.InsFlt.Reset();
                this.SelFlt.Reset();
                this.UpdFlt.Reset();
                this.SumFlt.Reset();
                this.CountFlt.Reset();
                this.GrpFlt.Reset();

                this.criteria.Reset();
                this.order.Reset();
                this.fieldParams.Clear();
                this.AddDefaultFieldParams();

                // Row values are reset too, so values meant for an insert or update have to be
                // written after Reset.
                this.dataRow.Reset();
                this.paramTable.Clear();
                this.joinList.Clear();
            }

            return this;
        }

        /// <summary>
        /// Assigning Table runs Init, so everything set before this call is discarded.
        /// </summary>
        public IDBManager SetTable(TzTable table) { this.Table = table; return this; }

        /// <summary>
        /// Each Set*Filter replaces the filter's content: Empty | x yields a filter holding only x,
        /// and the manager is returned for chaining.
        /// </summary>
        public IDBManager SetSelFilter(Enum selEnum) { this.SelFlt = this.SelFlt.Empty | selEnum; return this; }
        public IDBManager SetSelFilter(TzFilter selFlt) { this.SelFlt = this.SelFlt.Empty | selFlt; return this; }

        public IDBManager SetFrnFilter(Enum frnEnum) { this.FrnFlt = this.FrnFlt.Empty | frnEnum; return this; }
        public IDBManager SetFrnFilter(TzFilter frnFlt) { this.FrnFlt = this.FrnFlt.Empty | frnFlt; return this; }

        public IDBManager SetUpdFilter(Enum updEnum) { this.UpdFlt = (this.UpdFlt.Empty | updEnum); return this; }
        public IDBManager SetUpdFilter(TzFilter updFlt) { this.UpdFlt = (this.UpdFlt.Empty | updFlt); return this; }

        public IDBManager SetInsFilter(Enum insEnum) { this.InsFlt = this.InsFlt.Empty | insEnum; return this; }
        public IDBManager SetInsFilter(TzFilter insFlt) { this.InsFlt = this.InsFlt.Empty | insFlt; return this; }

        public IDBManager SetSumFilter(Enum sumEnum) { this.SumFlt = this.SumFlt.Empty | sumEnum; return this; }
        public IDBManager SetSumFilter(TzFilter sumFlt) { this.SumFlt = this.SumFlt.Empty | sumFlt; return this; }

        public IDBManager SetCountFilter(Enum countEnum) { this.CountFlt = this.CountFlt.Empty | countEnum; return this; }
        public IDBManager SetCountFilter(TzFilter countFlt) { this.CountFlt = this.CountFlt.Empty | countFlt; return this; }

        public IDBManager SetGrpFilter(Enum grpEnum) { this.GrpFlt = this.GrpFlt.Empty | grpEnum; return this; }
        public IDBManager SetGrpFilter(TzFilter grpFlt) { this.GrpFlt = this.GrpFlt.Empty | grpFlt; return this; }

        /// <summary>
        /// The conditional overloads add nothing when condition is false, so optional criteria and
        /// order can be chained inline.
        /// </summary>
        public IDBManager AddCriteria(TzCriteriaItem criteriaItem)
        {
            this.Criteria.Add(criteriaItem);
            return this;
        }

        public IDBManager AddCriteria(bool condition, TzCriteriaItem criteriaItem)
        {
            if (condition)
            {
                this.Criteria.Add(criteriaItem);
            }

            return this;
        }

        public IDBManager AddCriteria(Enum enumValue, TzSQLOperator op, object objValue)
        {
            this.Criteria.Add(enumValue, op, objValue, true);
            return this;
        }

        public IDBManager AddCriteria(bool condition, Enum enumValue, TzSQLOperator op, object objValue)
        {
            if (condition)
            {
                AddCriteria(enumValue, op, objValue);
            }

            return this;
        }

        public IDBManager AddOrder(Enum enumValue)
        {
            this.Order.Add(enumValue);
            return this;
        }

        public IDBManager AddOrder(bool condition, Enum enumValue)
        {
            if (condition)    
            {
                this.Order.Add(enumValue);
            }

            return this;
        }

        public IDBManager AddOrder(Enum enumValue, SortOrder sortOrder)
        {
            this.Order.Add(enumValue, sortOrder);
            return this;
        }

        public IDBManager AddOrder(bool condition, Enum enumValue, SortOrder sortOrder)
        {
            if (condition)
            {
                this.Order.Add(enumValue, sortOrder);
            }

            return this;
        }

        /// <summary>
        /// Runs the non-blank scripts in order through dbExec and stops at the first error; blank
        /// entries are skipped and an empty array returns SqlNone. Only the text changes between
        /// scripts, so parameters already on cmd stay attached.
        /// </summary>
        public TzCommandError ExecScripts(string[] sqls)
        {
            TzCommandError err = TzCommandError.SqlNone;
            foreach (var sql in sqls)
            {
                if (string.IsNullOrWhiteSpace(sql)) continue;
                this.dbm.CommandText = sql;
                err = this.dbm.dbExec();
                if (err != TzCommandError.SqlNone) return err;
            }
            return err;
        }
        public IDBManager AddOrder(TzOrderItem orderItem)
        {
            this.Order.Add(orderItem);
            return this;
        }

        public IDBManager AddOrder(bool condition, TzOrderItem orderItem)
        {
            if (condition)
            {
                this.Order.Add(orderItem);
            }

            return this;
        }

        /// <summary>
        /// Adds or replaces the value; either way the entry ends up holding obj.
        /// </summary>
        public IDBManager SetParam(Enum enumValue, Object obj)
        {
            if (!fieldParams.ContainsKey(enumValue))
            {
                fieldParams.Add(enumValue, obj);
            }

            fieldParams[enumValue] = obj;
            return this;
        }

        /// <summary>
        /// Runs through dbExec, so the license and state checks apply to this probe as well.
        /// </summary>
        public TzCommandError dbTest()
        {
            this.CreateSqlCommand("SELECT 1");
            return this.dbExec();
        }

        /// <summary>
        /// The result DataTable is named after tableName; a failed build returns the current err
        /// with dt null.
        /// </summary>
        public TzCommandError dbSelect(out System.Data.DataTable dt)
        {
            dt = null;

            if (!GetSelectString())
            {
                return this.err;
            }

            this.err = this.dbFill(tableName, out dt);
            return this.err;
        }

        /// <summary>
        /// Narrows the result through GetSelectString's immediate-field subquery.
        /// </summary>
        public TzCommandError dbSelect(out System.Data.DataTable dt, Enum immediateString)
        {
            dt = null;

            if (!GetSelectString(false, immediateString))
            {
                return err;
            }

            this.err = this.dbFill(tableName, out dt);
            return this.err;
        }

        public TzCommandError dbSelectDistinct(out System.Data.DataTable dt)
        {
            dt = null;

            if (!GetSelectString(true))
            {
                return err;
            }

            this.err = this.dbFill(TableName, out dt);
            return this.err;
        }

        /// <summary>
        /// Converts the DataTable to a TzDataTable and disposes the intermediate table; dt stays
        /// null on error.
        /// </summary>
        public TzCommandError dbSelectDistinct(out TzDataTable dt)
        {
            dt = null;
            DataTable dataTable = null;

            this.err = this.dbSelectDistinct(out dataTable);

            if ( err != TzCommandError.SqlNone )
                return err;

            if ( dataTable != null )
            {
                dt = new TzDataTable(dataTable);
                dataTable.Dispose();
            }

            return this.err;
        }

        /// <summary>
        /// Uses the enum-based dbFill, which maps result columns onto the table's fields by name.
        /// </summary>
        public TzCommandError dbSelect(out TzDataTable dt)
        {
            dt = null;

            if (!GetSelectString())
            {
                return err;
            }

            this.err = this.dbFill(Table, out dt);
            return this.err;
        }

        /// <summary>
        /// Largest number of list elements sent per chunk by dbSelectSplit and dbDeleteSplit.
        /// </summary>
        private readonly int _splitCount = 10240;

        /// <summary>
        /// Start index of the current chunk within _splitList.
        /// </summary>
        private int _splitPosition;

        /// <summary>
        /// Element count of the current chunk.
        /// </summary>
        private int _splitLength;

        /// <summary>
        /// The list instance that CreateCriteriaItemText cuts to the current chunk; null outside a
        /// split run.
        /// </summary>
        private IList _splitList;

        /// <summary>
        /// Runs the select once per chunk of list and appends every chunk's rows to one table built
        /// from the first chunk's schema; the list has to be the same instance used as a criterion
        /// value. With DISTINCT, duplicates are removed only within each chunk.
        /// </summary>
        public TzCommandError dbSelectSplit(out TzDataTable dt, IList list, bool isDistinct = false)
        {
            dt = null;
            // Count / 10240 + 1: lists shorter than 10240 take the single-query path, 25000 items
            // give 3 chunks, and exactly 10240 gives 2, the second of length 0, which renders as (
            // NULL ).
            var cnt = list.Count / this._splitCount + 1;
            if (cnt == 1)
            {
                if (isDistinct)
                {
                    var e = this.dbSelectDistinct(out dt);
                    return e;
                }
                else
                {
                    var e = this.dbSelect(out dt);
                    return e;
                }
            }

            try
            {
                this._splitPosition = 0;
                this._splitList = list;
                for (var i = 0; i < cnt; i++)
                {
                    // The last chunk takes whatever remains, e.g. 4520 of 25000.
                    this._splitLength = this._splitPosition + this._splitCount < list.Count
                        ? this._splitCount
                        : list.Count - this._splitPosition;
                    if (!GetSelectString(isDistinct))
                    {
                        return err;
                    }

                    TzDataTable dataTable = null;
                    this.err = this.dbFill(Table, out dataTable);
                    if (this.err != TzCommandError.SqlNone)
                        return this.err;

                    if (dt == null)
                        dt = new TzDataTable(dataTable.Table);
                    foreach(TzDataRow row in dataTable.Rows)
                        dt.Rows.Add(row);

                    // The loop ends once the position passes the end of the list.
                    this._splitPosition += this._splitCount;
                    if (this._splitPosition > list.Count)
                        return err;
                }

                return this.err;
            }
            finally
            {
                // Split state is cleared even on an early return or exception, so later statements
                // see full lists again.
                this._splitPosition = 0;
                this._splitLength = 0;
                this._splitList = null;
            }
        }

        /// <summary>
        /// Discards the reselected table; only the error code is returned.
        /// </summary>
        public TzCommandError dbInsert()
        {
            DataTable dataTable = null;

            this.err = this.dbInsert(out dataTable);

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            if (dataTable != null) dataTable.Dispose();

            return this.err;
        }

        public TzCommandError dbInsertWithID()
        {
            DataTable dataTable = null;

            this.err = this.dbInsertWithID(out dataTable);

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            if (dataTable != null) dataTable.Dispose();

            return this.err;
        }

        public TzCommandError dbInsert(out TzDataTable dt)
        {
            dt = null;
            DataTable dataTable = null;

            this.err = this.dbInsert(out dataTable);

            if (this.err != TzCommandError.SqlNone )
                return this.err;

            if (dataTable != null)
            {
                dt = new TzDataTable(dataTable);
                dataTable.Dispose();
            }

            return this.err;
        }

        public TzCommandError dbInsertWithID(out TzDataTable dt)
        {
            dt = null;
            DataTable dataTable = null;

            this.err = this.dbInsertWithID(out dataTable);

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            if (dataTable != null)
            {
                dt = new TzDataTable(dataTable);
                dataTable.Dispose();
            }

            return this.err;
        }

        /// <summary>
        /// Runs the restriction check, assigns a new Guid key or reads back the identity for an int
        /// key, then reselects the inserted row by key when select or foreign columns are set;
        /// otherwise dt stays null.
        /// </summary>
        public TzCommandError dbInsert(out System.Data.DataTable dt)
        {
            dt = null;

            this.err = this.CheckRestriction(true);

            if (this.err != TzCommandError.SqlNone )
                return this.err;

            object objectID = -1;

            if (this.DataRow.PKey.Type == typeof(Guid))
            {
                // The Guid goes into the row before the statement is built, so it is inserted and
                // later used for the reselect.
                this.DataRow.PKey.Value = objectID = Guid.NewGuid();
            }

            // Built with withPkey false, so an int key is left to the identity column.
            this.CreateInsertString(false);

            switch (PKeyType)
            {
                case PKeyTypeEnum.INT:

                    // Runs the insert and SCOPE_IDENTITY in one batch, then writes the new id back
                    // into the row.
                    this.err = this.dbExecAndSelect(out int ii);

                    if (this.err != TzCommandError.SqlNone)
                        return this.err;
                    this.DataRow.PKey.Value = objectID = ii;

                    break;
                case PKeyTypeEnum.GUID:

                    this.err = this.dbExec();

                    if (this.err != TzCommandError.SqlNone)
                        return this.err;
                    break;
                // An unknown key type throws here, after the text is built but before anything
                // runs.
                default: throw new Exception("TzDBManager.dbInsert");
            }

            // The reselect replaces every criterion with key equal to the id, using EqINT for Guid
            // keys as well.
            if (this.SelFlt.Count > 0 || this.FrnFlt.Count > 0)
            {
                this.Criteria.Reset();
                this.Criteria.Add(this.dataRow.PKeyEnum, TzSQLOperator.EqINT, objectID);
                this.err = this.dbSelect(out dt);
            }

            return this.err;
        }

        /// <summary>
        /// Inserts with the key value the caller already put into the row, using IDENTITY_INSERT
        /// for int keys, then reselects like dbInsert.
        /// </summary>
        public TzCommandError dbInsertWithID(out System.Data.DataTable dt)
        {
            dt = null;
            this.err = this.CheckRestriction(true);

            if (this.err != TzCommandError.SqlNone )
                return this.err;

            object objectID = -1;

            objectID = this.DataRow.PKey.Value;

            this.CreateInsertString(true);

            this.err = this.dbExec();

            if ( this.err != TzCommandError.SqlNone )
                return this.err;

            if ( this.SelFlt.Count > 0 || this.FrnFlt.Count > 0 )
            {
                this.Criteria.Reset();
                this.Criteria.Add(this.dataRow.PKeyEnum, TzSQLOperator.EqINT, objectID);
                this.err = this.dbSelect(out dt);
            }

            return this.err;
        }

        /// <summary>
        /// Discards the affected row count.
        /// </summary>
        public TzCommandError dbUpdate()
        {
            int cnt = 0;
            return this.dbUpdate(out cnt);
        }

        /// <summary>
        /// The reselect reuses the update's criteria, so the result shows the rows that still match
        /// them after the change.
        /// </summary>
        public TzCommandError dbUpdate(out System.Data.DataTable dt)
        {
            dt = null;

            this.err = this.dbUpdate();

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            if ( this.SelFlt.Count > 0 || this.FrnFlt.Count > 0 )
            {
                this.err = this.dbSelect(out dt);
            }

            return this.err;
        }

        public TzCommandError dbUpdate(out TzDataTable dt)
        {
            dt = null;
            DataTable dataTable = null;

            this.err = this.dbUpdate(out dataTable);

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            if (dataTable != null)
            {
                dt = new TzDataTable(dataTable);
                dataTable.Dispose();
            }

            return this.err;
        }

        /// <summary>
        /// countRows stays -1 when the restriction check fails, when UpdFlt is empty, or when
        /// execution fails; for an empty UpdFlt the err left by CheckRestriction is returned.
        /// </summary>
        public TzCommandError dbUpdate(out int countRows)
        {
            countRows = -1;
            this.err = this.CheckRestriction(false);

            if (this.err != TzCommandError.SqlNone )
                return this.err;

            if ( !this.CreateUpdateString() )
                return this.err;

            this.err = this.dbExec(out countRows);

            return this.err;
        }

        /// <summary>
        /// Returns dbFill's result directly; dbFill also stores it in err.
        /// </summary>
        public TzCommandError dbCheckCoincidence(out System.Data.DataTable dt, TzFilter coincedenceFilter)
        {
            dt = null;
            if (!GetCoincedenceString(coincedenceFilter))
            {
                return this.err;
            }

            return this.dbFill(this.tableName, out dt);
        }

        /// <summary>
        /// The result table is named "Result"; isExist becomes true when the count column is
        /// non-zero and stays false on error or an empty result. COUNT(*) yields an int, so the
        /// cast below holds.
        /// </summary>
        public TzCommandError dbCheckTableOnExisting(string tableName, out bool isExist)
        {

            isExist = false;
            System.Data.DataTable dt = null;

            if (!GetCheckTableOnExistingString(tableName))
            {
                return 
                    this.err;
            }

            this.err = this.dbFill("Result", out dt);

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            if (dt == null || dt.Rows.Count == 0)
            {
                return this.err;
            }

            if ((int)dt.Rows[0]["tableCount"] != 0)
            {
                isExist = true;
            }
            else
            {
                isExist = false;
            }
            return this.err;
        }

        public TzCommandError dbCheckTableOnExisting(out bool isExist)
        {
            return dbCheckTableOnExisting(tableName, out isExist);
        }


        /// <summary>
        /// License checking is off only for the execution and restored afterwards; deletes go
        /// through no restriction check.
        /// </summary>
        public TzCommandError dbDelete()
        {
            GetDeleteString();
            var saveValue = this.CheckLicense;
            this.CheckLicense = false;
            this.err = dbExec();
            this.CheckLicense = saveValue;

            return this.err;
        }

        /// <summary>
        /// Deletes chunk by chunk, each chunk a separate DELETE; on an error, chunks already
        /// deleted stay deleted unless the surrounding transaction is rolled back. License checking
        /// stays off for the whole run and is restored in finally, and the list has to be the
        /// instance used as a criterion value.
        /// </summary>
        public TzCommandError dbDeleteSplit(ArrayList list)
        {
            var cnt = list.Count / this._splitCount + 1;
            if (cnt == 1) return this.dbDelete();

            var saveValue = this.CheckLicense;
            this.CheckLicense = false;

            try
            {
                this._splitPosition = 0;
                this._splitList = list;
                for (var i = 0; i < cnt; i++)
                {
                    this._splitLength = this._splitPosition + this._splitCount < list.Count
                        ? this._splitCount
                        : list.Count - this._splitPosition;
                    GetDeleteString();
                    this.err = this.dbExec();

                    if (this.err != TzCommandError.SqlNone)
                        return this.err;

                    this._splitPosition += this._splitCount;
                    if (this._splitPosition > list.Count)
                        return this.err;
                }

                return this.err;
            }
            finally
            {
                this._splitPosition = 0;
                this._splitLength = 0;
                this._splitList = null;
                this.CheckLicense = saveValue;
            }
        }

        /// <summary>
        /// count stays 0 unless the query succeeds with exactly one row; that single value is read
        /// as an int.
        /// </summary>
        public TzCommandError dbCount(out int count)
        {
            GetCountString();
            DataTable dataTable = null;
            count = 0;

            this.err = dbFill(this.tableName, out dataTable);

            if (dataTable != null && dataTable.Rows.Count == 1 && this.err == TzCommandError.SqlNone )
            {
                count = (int) dataTable.Rows[0][0];
                dataTable.Dispose();
            }

            return this.err;
        }

        /// <summary>
        /// Converts the summed result to a TzDataTable and disposes the intermediate table.
        /// </summary>
        public TzCommandError dbSum(out TzDataTable dt)
        {
            dt = null;
            DataTable dataTable = null;

            if (!GetSumString())
            {
                return this.err;
            }

            this.err = this.dbFill(this.tableName, out dataTable);

            if (dataTable != null)
            {
                dt = new TzDataTable(dataTable);
                dataTable.Dispose();
            }

            return this.err;
        }

        public TzCommandError dbSum(out System.Data.DataTable dt)
        {
            dt = null;

            if (!GetSumString())
            {
                return this.err;
            }

            this.err = this.dbFill(this.tableName, out dt);
            return this.err;
        }

        /// <summary>
        /// Checks run in order: license, then IDBInfo state, then the fill. A failed license check
        /// with HideLicenseError returns SqlNone and an empty table, built by CreateTableSchema
        /// from the select and foreign filters or merely named when no row exists, so callers
        /// cannot tell it from an empty result.
        /// </summary>
        public TzCommandError dbFill(string tableName, out System.Data.DataTable dt)
        {
            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {
                dt = null;

                this.err = this.CheckLicensing();

                if (this.err != TzCommandError.SqlNone)
                {
                    if (this.HideLicenseError)
                    {
                        if (dataRow != null)
                        {
                            dt = this.dataRow.CreateTableSchema(TzFilter.EmptyFilter | this.SelFlt | this.FrnFlt);
                        }
                        else
                        {
                            dt = new System.Data.DataTable(tableName);
                        }
                        return TzCommandError.SqlNone;
                    }

                    return this.err;
                }

                // State check before execution; a non-None result returns without running the
                // command.
                this.err = this.Check(null);

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                try
                {
                    using ( System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        dt = new System.Data.DataTable(tableName);
                        TzTypesSettings.Trace(this.CommandText);
                        da.Fill(dt);
                    }

                    // Adds a string column "dbID" holding the database id on every row.
                    if (AutoSetDBID)
                    {
                        dt.Columns.Add("dbID", typeof(string));
                        foreach (DataRow row in dt.Rows)
                        {
                            row["dbID"] = this._dbID;
                        }

                    }

                }
                catch (System.Threading.ThreadAbortException)
                {
                    // A thread abort is recorded in err and rethrown.
                    this.err = TzCommandError.SqlThreadAbort;
                    throw;
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    // A SqlException is turned into err and rethrown only when catchExceptions is
                    // false.
                    this.err = this.Check(ex);
                    if (!this.catchExceptions)
                        throw;
                }

                return this.err;
            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }

        /// <summary>
        /// Reads with a SqlDataReader into a TzDataTable for tableEnum; license and state checks
        /// run as in the string overload, but SqlExceptions are always kept as err and never
        /// rethrown.
        /// </summary>
        public TzCommandError dbFill(Enum tableEnum, out TzDataTable dt)
        {
            TzTypesSettings.Trace("BEGIN", this.Table);
            dt = null;

            this.err = this.CheckLicensing();

            if (this.err != TzCommandError.SqlNone)
            {
                if (this.HideLicenseError)
                {
                    dt = new TzDataTable(tableEnum);
                    return TzCommandError.SqlNone;
                }

                return this.err;
            }

            this.err = this.Check(null);

            if (this.err != TzCommandError.SqlNone)
                return this.err;

            try
            {
                // The table is created before execution, so a successful query with no rows gives
                // an empty table rather than null.
                dt = new TzDataTable(tableEnum);

                using (System.Data.SqlClient.SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        TzTypesSettings.Trace(this.CommandText);
                        int cntField = sdr.FieldCount;

                        List<TzDataColumn> listTypes = new List<TzDataColumn>(cntField);

                        for (int i = 0; i < cntField; i++)
                        {
                            // Result columns are matched to the table's fields by name; names not
                            // found keep index -1 and their values are skipped.
                            string filedName = sdr.GetName(i);
                            int index = -1;
                            TzTableInfo tableInfo = TzTableProvider.Instance[tableEnum];
                            if (tableInfo.AllStringEnum.ContainsKey(filedName))
                            {
                                index = tableInfo[filedName].Index;
                            }

                            listTypes.Add(new TzDataColumn(sdr.GetName(i), sdr.GetFieldType(i), index));
                        }

                        while (sdr.Read())
                        {
                            object value = null;
                            TzDataRow newRow = dt.NewRow();
                            // The row is added before it is filled; DBNull values are skipped,
                            // leaving the row's own initial value in place.
                            dt.Rows.AddRow(newRow);

                            for (int i = 0; i < cntField; i++)
                            {
                                TzDataColumn tDC = listTypes[i];
                                if (tDC.Index != -1 && !sdr.IsDBNull(i))
                                {
                                    value = sdr[i];
                                    newRow.SetValue(tDC.Index, value);
                                }
                            }
                        }
                    }
                }

                // Needs a "dbID" field in the table's row definition.
                if (AutoSetDBID)
                {
                    foreach (TzDataRow row in dt.Rows)
                    {
                        row["dbID"].Value = this._dbID;
                    }

                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.err = this.Check(ex);
            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }

            return this.err;
        }

        /// <summary>
        /// Unlike dbFill, a license failure is always returned, whatever HideLicenseError says; a
        /// SqlException becomes err and nothing is rethrown.
        /// </summary>
        public TzCommandError dbExec()
        {
            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {

                err = CheckLicensing();
                if (err != TzCommandError.SqlNone)
                {
                    return err;
                }

                this.err = this.Check(null);

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                try
                {
                    TzTypesSettings.Trace(this.CommandText);
                    cmd.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.err = this.Check(ex);
                }

                return this.err;

            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }
        /// <summary>
        /// countRows is the value ExecuteNonQuery returns, or -1 when a check or the execution
        /// fails.
        /// </summary>
        public TzCommandError dbExec(out int countRows)
        {
            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {

                countRows = -1;

                this.err = this.CheckLicensing();

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                this.err = this.Check(null);

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                countRows = -1;

                try
                {
                    TzTypesSettings.Trace(this.CommandText);
                    countRows = cmd.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.err = this.Check(ex);
                }

                return this.err;

            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }

        /// <summary>
        /// Runs arbitrary text with no license check; only the text is replaced, so parameters
        /// already on cmd remain. The result goes to a local variable, though Check also writes
        /// err.
        /// </summary>
        public TzCommandError dbExecToDataTable(string cmdText, out System.Data.DataTable dt, string tableName = null)
        {
            var err = TzCommandError.SqlNone;
            dt = null;

            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {

                err = this.Check(null);

                if (err != TzCommandError.SqlNone)
                    return err;

                this.CommandText = cmdText;

                try
                {
                    TzTypesSettings.Trace(this.CommandText);
                    using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        dt = new System.Data.DataTable(tableName);
                        da.Fill(dt);
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    err = this.Check(ex);
                }

                return err;

            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }

        /// <summary>
        /// Same steps as dbExecToDataTable but fills a DataSet named "DS" unless a name is given,
        /// one table per result set.
        /// </summary>
        public TzCommandError dbExecToDataSet(string cmdText, out System.Data.DataSet ds, string dataSetName = null)
        {
            var err = TzCommandError.SqlNone;
            ds = null;

            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {

                err = this.Check(null);

                if (err != TzCommandError.SqlNone)
                    return err;

                this.CommandText = cmdText;

                try
                {
                    TzTypesSettings.Trace(this.CommandText);
                    using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        ds = new System.Data.DataSet(dataSetName ?? "DS");
                        da.Fill(ds);
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    err = this.Check(ex);
                }

                return err;

            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }

        /// <summary>
        /// Appends "; SELECT SCOPE_IDENTITY()" so the identity is read in the same batch and scope
        /// as the insert; the scalar is converted with Convert.ToInt32, and intID stays -1 when a
        /// check or the execution fails.
        /// </summary>
        public TzCommandError dbExecAndSelect(out int intID)
        {
            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {

                intID = -1;

                this.err = this.CheckLicensing();

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                this.err = this.Check(null);

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                intID = -1;

                try
                {
                    TzTypesSettings.Trace(this.CommandText);
                    this.cmd.CommandText += "; SELECT SCOPE_IDENTITY()";
                    object identity = this.cmd.ExecuteScalar();

                    // The state check is repeated after execution, before the id is used.
                    this.err = this.Check(null);
                    if (this.err != TzCommandError.SqlNone)
                    {
                        return this.err;
                    }

                    cmd.Parameters.Clear();
                    intID = Convert.ToInt32(identity);

                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.err = this.Check(ex);
                }

                return this.err;

            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }

        /// <summary>
        /// The scalar has to be an int: null, DBNull or zero give false, and any other int gives
        /// true.
        /// </summary>
        public TzCommandError dbExecScalar(out bool boolState)
        {
            TzTypesSettings.Trace("BEGIN", this.Table);

            try
            {

                boolState = false;

                this.err = this.CheckLicensing();

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                this.err = this.Check(null);

                if (this.err != TzCommandError.SqlNone)
                    return this.err;

                try
                {
                    TzTypesSettings.Trace(this.CommandText);
                    object scalar = cmd.ExecuteScalar();
                    int iRowCount = (scalar == null || scalar == DBNull.Value) ? 0 : (int)scalar;
                    if (iRowCount != 0)
                    {
                        boolState = true;
                    }
                    else
                    {
                        boolState = false;
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.err = this.Check(ex);
                }

                return this.err;

            }
            finally
            {
                TzTypesSettings.Trace("END", this.Table);
            }
        }

        /// <summary>
        /// The table name is placed in brackets without escaping; IDENTITY_INSERT is a session
        /// setting, so it applies to later commands on the same connection.
        /// </summary>
        public TzCommandError dbIdentityOn()
        {
            this.CommandText = TzFormat.CreateText("SET IDENTITY_INSERT [{0}] ON", TableName);
            return this.dbExec();
        }

        public TzCommandError dbIdentityOff()
        {
            this.CommandText = TzFormat.CreateText("SET IDENTITY_INSERT [{0}] OFF", TableName);
            return this.dbExec();
        }

        /// <summary>
        /// Reseeds the identity of TableName to startValue through DBCC CHECKIDENT.
        /// </summary>
        public TzCommandError dbIdentityReset(int startValue)
        {
            this.CommandText = TzFormat.CreateText("DBCC CHECKIDENT ('{0}',RESEED, {1})", this.TableName, startValue);
            return this.dbExec();
        }
        /// <summary>
        /// Creates the table from the select and foreign filters; with TemporaryHandling it is a ##
        /// temporary table, otherwise a permanent one.
        /// </summary>
        public TzCommandError dbCreateTemporary(string tableName)
        {
            if (!GetCreateString(tableName))
            {
                return err;
            }

            this.err = this.dbExec();
            return this.err;
        }

        public TzCommandError dbCheckAndDeleteTable(string tableName)
        {
            if (!GetCheckAndDeleteString(tableName))
            {
                return err;
            }

            this.err = this.dbExec();
            return this.err;
        }

        public TzCommandError dbDropTable(string tableName)
        {
            if (!GetDropString(tableName))
            {
                return err;
            }

            this.err = this.dbExec();
            return this.err;
        }

        /// <summary>
        /// Fills a table made by dbCreateTemporary from the current select; its rank identity
        /// assigns values as rows are inserted, and dbSelectAll pages through them. rowsCount is
        /// the inserted count.
        /// </summary>
        public TzCommandError dbInsertIntoTable(string tableName, Enum immediateCriteriaField, out int rowsCount)
        {
            rowsCount = 0;

            if (!GetInsertIntoString(tableName, immediateCriteriaField))
            {
                return err;
            }

            this.err = this.dbExec(out rowsCount);
            return this.err;
        }

        /// <summary>
        /// The DataTable is named after this manager's tableName, not after the paged table.
        /// </summary>
        public TzCommandError dbSelectAll(string tableName, int from, int until, out System.Data.DataTable dt)
        {
            dt = null;

            if (!GetSelectAllString(tableName, from, until))
            {
                return err;
            }

            this.err = this.dbFill(this.tableName, out dt);
            return this.err;
        }

        public TzCommandError dbSelectAllById(string tableName, string idName, Object entryID, out System.Data.DataTable dt)
        {
            dt = null;

            if (!GetSelectAllByEntryIdString(tableName, idName, entryID))
            {
                return err;
            }

            this.err = this.dbFill(this.tableName, out dt);
            return this.err;
        }

        /// <summary>
        /// Public builder that sets the command text without running it; single quotes in the name
        /// are doubled.
        /// </summary>
        public bool GetCheckTableOnExistingString(string tableName)
        {
            CreateSqlCommand("SELECT  COUNT(*) AS tableCount " +
                                       "FROM  INFORMATION_SCHEMA.TABLES " +
                                       "WHERE table_name = '" + GetTableName(tableName).Replace("'", "''") + "'");
            return true;
        }
        #endregion

        /// <summary>
        /// Key kinds reported by PKeyType.
        /// </summary>
        public enum PKeyTypeEnum
        {
            UNKNOWN = 0,
            INT = 1,
            GUID = 2
        }
    }
}
