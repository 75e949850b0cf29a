/*
 * Builds SQL Server statements for one table, described by a TzDataRow, and runs them on a shared
 * SqlCommand, mapping every outcome to a TzCommandError. A caller picks the table, fills the
 * column filter sets, Criteria and Order, then calls a db* method. Most db* methods first let a
 * private builder assemble the SQL text: AddJoin gathers joins into joinList and values into
 * paramTable as @P parameters, and CreateSqlCommand binds them to cmd. Execution goes through
 * dbFill, dbExec and related methods, which run the license check and the DBInfo state check first
 * and record the result in err. Init and Reset clear the per-query state so one instance can run
 * successive queries.
 */
namespace IxtaVik
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Security.Principal;
	using System.Diagnostics;
	using System.Linq;
	using System.ComponentModel;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Driver for the interaction with the DataBase (DB).
	/// </summary>
	public class TzDBManager : IDBManager
	{
		/// <summary>
		/// License checks start enabled. Init sets this back to true when AutoResetCheckLicense
		/// holds. dbDelete and dbDeleteSplit switch it off for their own execution and then restore
		/// the caller's value.
		/// </summary>
		private bool m_checkLicense = true;
		/// <summary>
		/// When true, a failed license check in either dbFill overload returns OK with an empty
		/// result table instead of the license error.
		/// </summary>
		private bool m_hideLicenseError = true;
		/// <summary>
		/// Read by Init only: when true, each re-initialisation (table or row change) turns
		/// CheckLicense back on.
		/// </summary>
		private bool m_autoResetCheckLicense = true;

		private IDBInfo dbInfo;
		private SqlConnection connection;
		private SqlTransaction transaction;

		/// <summary>
		/// Copied from dataRow.TableName in Init and placed in square brackets into every FROM,
		/// INSERT, UPDATE and DELETE text. CheckLicensing and CheckRestriction also use it to look
		/// up the table's license settings.
		/// </summary>
		private string tableName = string.Empty;
		/// <summary>
		/// Values substituted for '?' placeholders in attribute-defined field texts by AddJoin,
		/// keyed by TzFieldParam. It is seeded from DefaultValue attributes and overwritten through
		/// SetParam.
		/// </summary>
		private Dictionary<Enum, object> fieldParams;

		private TzCriteria criteria;
		private TzOrder order;
		private TzCommandError err;
		private string str_err;
		private TzDataRow dataRow;
		private TzFilter sumFlt;
		private TzFilter countFlt;
		private TzFilter grpFlt;
		private TzFilter selFlt;
		private TzFilter frnFlt;
		private TzFilter updFlt;
		private TzFilter insFlt;
		/// <summary>
		/// 0 means no TOP clause. Only GetSelectString reads it; Init and Reset set it back to 0.
		/// </summary>
		private int topValue;

		/// <summary>
		/// One command is kept per manager and rebuilt for each statement; InitCommand disposes the
		/// previous instance. CommandText and CommandParameters dereference it directly, so they
		/// need a constructor that ran Init, or a call to InitCommand.
		/// </summary>
		private SqlCommand cmd;
		private Dictionary<string, object> paramTable;
		/// <summary>
		/// Joins collected by AddJoin during one build. Builders clear it first and render it with
		/// GetJoinString only after the criteria and order text have been produced, so joins needed
		/// by those parts are included.
		/// </summary>
		private List<TzJoinString> joinList;
		private int paramCounter;
		private bool m_temporaryHandling;

		/// <summary>
		/// Start index of the current chunk in _splitList; set only while dbSelectSplit_local or
		/// dbDeleteSplit run, and reset to 0 in their finally blocks.
		/// </summary>
		private int _splitPosition;
		/// <summary>
		/// Number of list items in the current chunk, for example 4520 for the last chunk of a
		/// 25000-item list.
		/// </summary>
		private int _splitLength;
		/// <summary>
		/// The criteria list being chunked. CreateCriteriaItemText replaces a criteria list with
		/// the current window only when it Equals this object, which for ordinary lists means the
		/// same instance.
		/// </summary>
		private IList _splitList;
		/// <summary>
		/// Chunk size for the split methods. With 25000 items: 25000 / 10240 + 1 = 3 chunks, of
		/// 10240, 10240 and 4520 items.
		/// </summary>
		private readonly int _splitCount = 10240;

		/// <summary>
		/// Consulted only by dbFill(string, out DataTable): when false, a SqlException is rethrown
		/// after err has been set from it.
		/// </summary>
		public bool catchExceptions = true;

		/// <summary>
		/// The only constructor that sets m_ignore and calls Init directly; the others reach Init
		/// through the DataRow setter. Without a row, Init leaves the filters null, so Table or
		/// DataRow has to be assigned before filter properties are used.
		/// </summary>
		public TzDBManager(IDBInfo dbInfo, bool ignore = false, IObbenixSqlConnection obbenixSqlConnection = null)
		{
			InitSql(dbInfo, obbenixSqlConnection);
			m_ignore = ignore;
			this.Init();
		}

		/// <summary>
		/// Assigning DataRow runs Init, which builds the filters from this row's filter types; a
		/// null row leaves the manager without a command.
		/// </summary>
		public TzDBManager(IDBInfo dbInfo, TzDataRow dataRow)
		{
			this.InitSql(dbInfo);
			this.DataRow = dataRow;
		}

		public TzDBManager(IDBInfo dbInfo, DataRow dataRow)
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
		/// Read by both dbFill overloads: when true, each returned row gets dbInfo.DatabaseID in a
		/// "dbID" column. The DataTable path adds that column; the TzDataTable path expects the row
		/// to already have it.
		/// </summary>
		public bool AutoSetDBID { get; set; }

		public bool CheckLicense
		{
			get { return m_checkLicense; }
			set { m_checkLicense = value; }
		}

		public bool AutoResetCheckLicense
		{
			get { return m_autoResetCheckLicense; }
			set { m_autoResetCheckLicense = value; }
		}


		public bool HideLicenseError
		{
			get { return m_hideLicenseError; }
			set { m_hideLicenseError = value; }
		}

		/// <summary>
		/// When true, GetTableName prefixes names with "##", a global temporary table in SQL
		/// Server, and GetCheckAndDeleteString looks the table up in tempdb.
		/// </summary>
		public bool TemporaryHandling
		{
			get { return m_temporaryHandling; }
			set { m_temporaryHandling = value; }
		}

		public enum PKeyTypeEnum : int
		{
			UNKNOWN = 0,
			INT = 1,
			GUID = 2
		}

		public TzCommandError Err
		{
			get { return this.err; }
		}

		public IDBInfo DBInfo
		{
			get { return this.dbInfo; }
		}

		/// <summary>
		/// The getter turns newlines into spaces for trace output. The setter writes the raw text
		/// only: it neither adds paramTable values nor runs ProcessLocalization, and parameters
		/// already on cmd stay attached.
		/// </summary>
		public string CommandText
		{
			get { return this.cmd.CommandText.Replace(Environment.NewLine, " "); }
			set { this.cmd.CommandText = value; }
		}

		/// <summary>
		/// A value set while no command exists is stored and copied into each command InitCommand
		/// creates. A value set while a command exists goes to that command only, so commands
		/// created later by Init or Reset take the stored field.
		/// </summary>
		public int CommandTimeout
		{
			get
			{
				if (cmd != null)
				{
					return cmd.CommandTimeout;
				}
				return commandTimeout;
			}
			set
			{
				if (cmd == null)
				{
					commandTimeout = value;
					return;
				}
				cmd.CommandTimeout = value;
			}
		}
		private int commandTimeout;

		public SqlParameterCollection CommandParameters
		{
			get { return this.cmd.Parameters; }
		}

		/// <summary>
		/// Null is ignored. Any other row replaces the current one, and Init then discards
		/// criteria, order, filters, field parameters and the command.
		/// </summary>
		public TzDataRow DataRow
		{
			get { return dataRow; }
			set
			{
				if (value != null)
				{
					dataRow = value;
					Init();
				}
			}
		}

		/// <summary>
		/// Stores a new TzDataRow built from the given row with the extra false argument, not the
		/// given instance itself, then reinitialises like DataRow.
		/// </summary>
		public TzDataRow DataRow2
		{
			get { return dataRow; }
			set
			{
				if (value != null)
				{
					dataRow = new TzDataRow(value, false);
					Init();
				}
			}
		}

		/// <summary>
		/// The setter creates a fresh row for the table enum and reinitialises the whole manager;
		/// the getter gives null while there is no row.
		/// </summary>
		public Enum Table
		{
			get
			{
				if (dataRow != null)
				{
					return dataRow.TableEnum;
				}
				return null;
			}
			set
			{
				this.dataRow = new TzDataRow(value);
				this.Init();
			}
		}

		public string TableName {
			get { return tableName; }
			set { tableName = value; }
		}

		public int TopValue {
			get { return topValue; }
			set { topValue = value; }
		}

		/// <summary>
		/// Assigning null resets the existing criteria instead of replacing them, so after Init the
		/// property does not become null through this setter.
		/// </summary>
		public TzCriteria Criteria {
			get { return criteria; }
			set
			{
				if (value == null) { criteria.Reset(); return; }
				criteria = value;
			}
		}

		/// <summary>
		/// As with Criteria, null resets the current order object instead of storing null.
		/// </summary>
		public TzOrder Order {
			get { return order; }
			set
			{
				if (value == null) { order.Reset(); return; }
				order = value;
			}
		}

		public TzFilter SumFlt {
			get { return sumFlt; }
			set { sumFlt = value; }
		}

		public TzFilter CountFlt {
			get { return countFlt; }
			set { countFlt = value; }
		}

		public TzFilter GrpFlt {
			get { return grpFlt; }
			set { grpFlt = value; }
		}

		public TzFilter SelFlt {
			get { return selFlt; }
			set { selFlt = value; }
		}

		public TzFilter FrnFlt {
			get { return frnFlt; }
			set { frnFlt = value; }
		}

		public TzFilter UpdFlt {
			get { return updFlt; }
			set { updFlt = value; }
		}

		/// <summary>
		/// Private, unlike the other filters. CreateInsertString overwrites it with the full field
		/// set, so SetInsFilter has no effect on the columns inserted.
		/// </summary>
		private TzFilter InsFlt {
			get { return insFlt; }
			set { insFlt = value; }
		}


		/// <summary>
		/// Derived from the primary key's CLR type: a Guid key gives GUID, an int key gives INT,
		/// and anything else (for example a long key) gives UNKNOWN, on which dbInsert throws.
		/// </summary>
		public PKeyTypeEnum PKeyType
		{
			get
			{
				if (this.DataRow == null)
				{
					return PKeyTypeEnum.UNKNOWN;
				}
				if (this.DataRow.PKey.Type == typeof(Guid))
				{
					return PKeyTypeEnum.GUID;
				}
				if (this.DataRow.PKey.Type == typeof(int))
				{
					return PKeyTypeEnum.INT;
				}
				return PKeyTypeEnum.UNKNOWN;
			}
		}

		/// <summary>
		/// Unlike the other *FltEnums lists, this one is not checked against the row's field
		/// attributes.
		/// </summary>
		private List<Enum> SelFltEnums { get { return this.selFlt.Enums; } }

		/// <summary>
		/// Rebuilt on every read. It keeps only enums whose field attribute the row's TableInfo
		/// holds and marks SQLVisible, so fields unknown to the table or hidden from SQL never
		/// reach the statement. Loops that test SumFltEnums.Count rebuild the list on each pass.
		/// </summary>
		private List<Enum> SumFltEnums
		{
			get
			{
				int count = this.SumFlt.Count;
				//  контроль соответствия поля используемой в запросе таблице
				List<Enum> result = new List<Enum>(count);
				for (int i = 0; i < count; i++)
				{
					Enum enumValue = this.SumFlt[i];
					var attr = dataRow.TableInfo.FieldAttributes[enumValue];
					if (attr != null && attr.SQLVisible)
					{
						result.Add(enumValue);
					}
				}
				return result;
			}
		}

		private List<Enum> CountFltEnums
		{
			get
			{
				int count = this.CountFlt.Count;
				//  контроль соответствия поля используемой в запросе таблице
				List<Enum> result = new List<Enum>(count);
				for (int i = 0; i < count; i++)
				{
					Enum enumValue = this.CountFlt[i];
					var attr = dataRow.TableInfo.FieldAttributes[enumValue];
					if (attr != null && attr.SQLVisible)
					{
						result.Add(enumValue);
					}
				}
				return result;
			}
		}

		private List<Enum> GrpFltEnums
		{
			get
			{
				int count = this.GrpFlt.Count;
				//  контроль соответствия поля используемой в запросе таблице
				List<Enum> result = new List<Enum>(count);
				for (int i = 0; i < count; i++)
				{
					Enum enumValue = this.GrpFlt[i];
					var attr = dataRow.TableInfo.FieldAttributes[enumValue];
					if (attr != null && attr.SQLVisible)
					{
						result.Add(enumValue);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Same visibility rule as the other lists, applied to enums of the foreign filter type;
		/// these fields are rendered through AddJoin, which adds their joins.
		/// </summary>
		private List<Enum> FrnFltEnums
		{
			get
			{
				int count = this.FrnFlt.Count;
				//  контроль соответствия поля используемой в запросе таблице
				List<Enum> result = new List<Enum>(count);
				for (int i = 0; i < count; i++)
				{
					var enumValue = this.FrnFlt[i];
					var attr = dataRow.TableInfo.FieldAttributes[enumValue];
					if (attr != null && attr.SQLVisible)
					{
						result.Add(enumValue);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// An injected connection wins for both connection and transaction, so the pair always
		/// comes from one source; dbInfo itself is stored in either case.
		/// </summary>
		private void InitSql(IDBInfo dbinfo, IObbenixSqlConnection obbenixSqlConnection = null)
		{
			this.connection = obbenixSqlConnection == null ? dbinfo.SQLConnection : obbenixSqlConnection.SqlConnection;
			this.transaction = obbenixSqlConnection == null ? dbinfo.SQLTransaction : obbenixSqlConnection.SqlTransaction;
			this.dbInfo = dbinfo;
		}

		/// <summary>
		/// Order matters: InitCommand runs first so cmd exists before anything else touches it, and
		/// field parameters are reseeded before any filter is built. The filters are created only
		/// when a row exists; tableName, paramTable and joinList are renewed here, while
		/// paramCounter keeps counting.
		/// </summary>
		private void Init()
		{
			TzTypesSettings.Trace("Init", Table);
			this.InitCommand("");

			this.fieldParams = new Dictionary<Enum, object>();
			AddDefaultFieldParams();

			this.err = TzCommandError.OK;
			this.str_err = string.Empty;
			this.criteria = new TzCriteria();
			this.order = new TzOrder();
			this.topValue = 0;
			this.AutoSetDBID = false;

			if (AutoResetCheckLicense)
				CheckLicense = true;

			if (this.dataRow != null)
			{
				// The group filter also accepts the foreign filter type, so grouping can name
				// fields reached through joins; the other own-table filters accept only the row's
				// filter type.
				this.grpFlt = new TzFilter(dataRow.FilterType);
				this.grpFlt.EnumTypes.Add(dataRow.ForeignFilterType);
				this.grpFlt.Lock();
				this.sumFlt = new TzFilter(dataRow.FilterType);
				this.sumFlt.Lock();
				this.countFlt = new TzFilter(dataRow.FilterType);
				this.countFlt.Lock();
				this.selFlt = new TzFilter(dataRow.FilterType);
				this.selFlt.Lock();
				this.insFlt = new TzFilter(dataRow.FilterType);
				this.insFlt.Lock();
				this.updFlt = new TzFilter(dataRow.FilterType);
				this.updFlt.Lock();
				this.frnFlt = new TzFilter(dataRow.ForeignFilterType);
				this.frnFlt.Lock();
				this.tableName = dataRow.TableName;
			}
			this.paramTable = new Dictionary<string, object>();
			this.joinList = new List<TzJoinString>();
		}

		/// <summary>Standardwerte der Feldparameter (DefaultValue), wie Init und Reset sie setzen.</summary>
		private void AddDefaultFieldParams()
		{
			// Called by Init on a new dictionary and by Reset after Clear; Dictionary.Add would
			// throw if an entry were already present.
			foreach (TzFieldParam fieldParam in TzAttributProvider.GetEnums(typeof(TzFieldParam))) // Alias-Member nur einmal
			{
				DefaultValueAttribute attr = TzAttributProvider.GetDefaultValueAttribute(fieldParam);
				if (attr != null)
				{
					// Only members carrying a DefaultValueAttribute get an entry. For any other
					// member AddJoin throws until SetParam supplies a value.
					fieldParams.Add(fieldParam, attr.Value);
				}
			}
		}

		private void Done()
		{
			this.DoneCommand();
		}

		/// <summary>
		/// Throws when a join would target the manager's own table. Two joins count as the same
		/// when their field pair matches in either direction, so (A = B) and (B = A) are added
		/// once.
		/// </summary>
		private bool ContainsJoinString(TzJoinString str)
		{
			//  нельзя создавать соединение с самим собой
			if (str.TableName == TableName)
				throw new Exception("JOIN");
			for (int i = 0; i < joinList.Count; i++)
			{
				TzJoinString js = (TzJoinString)joinList[i];
				if ((js.LeftField == str.LeftField && js.RightField == str.RightField) || (js.LeftField == str.RightField && js.RightField == str.LeftField))
				{
					return true;
				}
			}
			return false;
		}

		private string AddJoin(Enum enumValue, bool isCriteria)
		{
			string text = string.Empty;

			// Each placeholder in the text needs a value: a '?' missing from the text makes
			// IndexOf return -1 and Substring throw ArgumentOutOfRangeException.
			if (isCriteria)
				text = TzAttributProvider.GetFullName(enumValue);
			else
				text = TzAttributProvider.GetLongName(enumValue);

            var jList = TzAttributProvider.GetJoinStrings(enumValue);
			foreach (TzJoinString item in jList)
				if (!ContainsJoinString(item))
					joinList.Add(item);

			// Example: text "a = ? AND b = ?" with two scalar values becomes "a = @P0 AND b =
			// @P1", because each replacement removes the '?' it filled, and the next search from
			// the start finds the following one.
			ArrayList arrayList = TzAttributProvider.GetParameters(enumValue);
			if (arrayList.Count > 0)
			{
				int pcounter = 0;
				foreach (TzFieldParam tzFieldParam in arrayList)
				{
					if (!fieldParams.ContainsKey(tzFieldParam))
						throw new Exception("AddJoin: fieldParam = '" + tzFieldParam + "', enumValue = '" + enumValue + "'");

					object objValue = fieldParams[tzFieldParam];

					// A list value expands into one parameter per element joined by ", ". A list
					// {3, 8} at the first placeholder yields "@P4, @P5" when paramCounter stood at
					// 4; an empty list leaves nothing between the surrounding text.
					if (objValue is IList)
					{
						IList values = (IList)objValue;
						int size = values.Count;
						int cnt = 1;

						StringBuilder param_string = new StringBuilder();
						foreach (object obj in values)
						{
							string param = AddParam(enumValue, tzFieldParam, obj);
							param_string.Append(param);
							if (cnt < size)
								param_string.Append(", ");
							cnt++;
						}
						int length = text.Length;

						int index = 0;

						// Each IndexOf starts at the previous hit, so the loop stops on the first
						// '?' still in the text; earlier placeholders are already replaced, so
						// that is the next unfilled one.
						for (int i = 0; i <= pcounter; i++)
							index = text.IndexOf("?", index);

						string textBefore = text.Substring(0, index);
						string paramList = param_string.ToString();
						string textAfter = text.Substring(index + 1);

						text = textBefore + paramList + textAfter;
					}
					else
					{
						int length = text.Length;

						// The scalar case searches from position 0 directly, for the same reason:
						// every filled '?' is already gone.
						int index = text.IndexOf("?", 0);
						string param = AddParam(enumValue, tzFieldParam, objValue);

						string textBefore = text.Substring(0, index);
						string textAfter = text.Substring(index + 1);

						text = textBefore + param + textAfter;
					}
					pcounter++;
				}
			}

			return text;
		}

		private string AddParam(Enum enumValue, TzFieldParam fieldParam, object objValue)
		{
			string p_name = "@P" + paramCounter++;
			paramTable.Add(p_name, objValue);
			return p_name;
		}

		/// <summary>
		/// Renders one criteria item by value kind, checked in order: a raw Statement wins, then
		/// null (field text alone), DBNull (IS NULL), another Enum (field op field), an IList
		/// (field op ( ... )), and anything else (field op parameter). Each branch goes through
		/// AddJoin, so the joins a condition needs are registered as a side effect.
		/// </summary>
		private string CreateCriteriaItemText(TzCriteriaItem item)
		{
			if (item.Statement != string.Empty)
				return item.Statement;

			StringBuilder text = new StringBuilder();

			object objValue = item.objValue;
			Enum enumValue = item.enumValue;
			TzSQLOperator op = item.op;

			// A null value emits only the field's criteria text, without operator or value.
			if (objValue == null)
			{
				//		ничего не делаем
				string fieldName = AddJoin(enumValue, true);
				text.Append(fieldName);
			}
			else if (objValue == DBNull.Value)
			{
				//		добавляем IS NULL
				string fieldName = AddJoin(enumValue, true);
				text.Append(fieldName + " IS NULL ");
			}
			else if (objValue is Enum)
			{
				Enum enum2Value = (Enum)objValue;
				//		добавляем обычное выражение вида nameLong op nameLong2
				string fieldName = AddJoin(enumValue, true);
				string otherFieldName = AddJoin(enum2Value, true);
				string operatorName = TzAttributProvider.GetName(op);

				text.Append(fieldName + " " + operatorName + " " + otherFieldName);
			}
			else if (objValue is IList)
			{
				IList List = (IList)objValue;

                string fieldName = AddJoin(enumValue, true);
				string operatorName = TzAttributProvider.GetName(op);

				//		добавляем обычное выражение вида nameLong op (item1, item2, item3, ...)
				text.Append(fieldName + " " + operatorName + " ( ");

                // Split ConditionAnalize
                if (_splitList != null && List.Equals(_splitList))
                {
                    // During a split run only the list that is the split list is cut down to the
                    // current window. Example: position 10240, length 10240 copies items 10240 to
                    // 20479.
                    ArrayList tmpList = new ArrayList(_splitLength);
                    for (int i = 0; i < _splitLength; i++)
                    {
                        tmpList.Add(List[_splitPosition + i]);
                    }
                    List = tmpList;
                }

				// Count is taken after the window is applied, so the separator logic below works
				// on the chunk, not on the whole list.
				int count = List.Count;
				//  нельзя добавлять пустой список - результат неопределен, добавляем IN (NULL) - что дает false
				if (count == 0)
				{
					text.Append("NULL");
				}
				else
				{
                    int sentinel = 0;

					for (int i = 0; i < List.Count; i++)
					{
						// Ints and Guids go inline as literals (Guids in quotes), null becomes
						// NULL, and every other value becomes a parameter. Example: {5, null, "a"}
						// renders as "5, NULL, @P7" when paramCounter stood at 7.
						object item_ = List[i];
						string valueText = string.Empty;

						//  обработка в случае NULLового значения
						if (item_ == null)
						{
							valueText = "NULL";
						}
						else if (item_.GetType().Equals(typeof(int)))
						{
							valueText = item_.ToString();
						}
						else if (item_.GetType().Equals(typeof(Guid)))
						{
							valueText = "'" + item_.ToString() + "'";
						}
						else
						{
							valueText = AddParam(enumValue, TzFieldParam.NONE, item_);
						}

						// sentinel counts the items written, so only the last one gets no trailing
						// comma.
						string separator = ((++sentinel == count) ? "" : ", ");

						//		формирование выражения
						text.Append(valueText + separator);

					}
				}
				text.Append(" ) ");
			}
			else
			{
				string fieldName = AddJoin(enumValue, true);
				string operatorName = TzAttributProvider.GetName(op);

				if (op == TzSQLOperator.LIKE && objValue is string)
				{
					// LIKE values are escaped by GetLikeString, and the ESCAPE clause is appended
					// only when some character actually needed escaping.
					string escapeState;
					string objValue_new = GetLikeString(objValue.ToString(), out escapeState);
					string valueText = AddParam(enumValue, TzFieldParam.NONE, objValue_new);
					text.Append(fieldName + " " + operatorName + " " + valueText + escapeState);
				}
				else if (op == TzSQLOperator.LIKE_CS && objValue is string)
				{
					string escapeState;
					string objValue_new = GetLikeString(objValue.ToString(), out escapeState);
					string valueText = AddParam(enumValue, TzFieldParam.NONE, objValue_new);
					text.Append(fieldName + " " + operatorName + " " + valueText + " COLLATE Latin1_General_CS_AS" + escapeState);
				}
				else if (((op == TzSQLOperator.LIKE_ESCAPE) || (op == TzSQLOperator.LIKE_ESCAPE_CS)) && objValue is string)
				{
					// For the LIKE_ESCAPE operators the value is bound unchanged and ESCAPE '/' is
					// appended every time, so the caller's pattern has to use '/' as its escape
					// character. The field is RTRIMmed before matching.
					string valueText = AddParam(enumValue, TzFieldParam.NONE, objValue);
					text.Append(" RTRIM(" + fieldName + ") " + operatorName);
					if (op == TzSQLOperator.LIKE_ESCAPE)
					{
						text.Append(" " + valueText);
					}
					else
					{
						text.Append(" " + valueText + " collate Latin1_General_CS_AS ");
					}
					text.Append(" ESCAPE '/'");
				}
				else
				{
					string valueText = AddParam(enumValue, TzFieldParam.NONE, objValue);

					//		формирование выражения
					text.Append(fieldName + " " + operatorName + " " + valueText);
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// Puts '/' before every character found in TzTypesSettings.EscapeChars and reports "
		/// ESCAPE '/'" when it inserted one. For example, if '_' is in that set, "a_b" becomes
		/// "a/_b"; otherwise the string is unchanged and escapedString stays empty.
		/// </summary>
		string GetLikeString(string str, out string escapedString)
		{
			escapedString = string.Empty;

			StringBuilder sb = new StringBuilder();
			bool isEscaped = false;
			foreach (char ch in str)
			{
				if (TzTypesSettings.EscapeChars.Contains(ch))
				{
					isEscaped = true;
					sb.Append("/");
				}
				sb.Append(ch);
			}
			if (isEscaped)
				escapedString = " ESCAPE '/'";

			return sb.ToString();
		}

		/// <summary>
		/// Starts with " WHERE " plus the first item's GetOperator text. Each item is wrapped in
		/// the bracket text from isBrecket(i, true/false) and prefixed with its GetOperator(i).
		/// With no items it returns an empty string, so the statement has no WHERE. Rendering goes
		/// through CreateCriteriaItemText, so it fills joinList and paramTable.
		/// </summary>
		private string CreateCriteriaString()
		{
			if (this.Criteria.Count > 0)
			{
				StringBuilder text = new StringBuilder(" WHERE " + Criteria.GetOperator(0)
					+ " " + Criteria.isBrecket(0, true) + CreateCriteriaItemText(this.Criteria[0]) + this.Criteria.isBrecket(0, false));
				for (int i = 1; i < this.Criteria.Count; i++)
				{
					text.Append(" " + Criteria.GetOperator(i)
						+ " " + Criteria.isBrecket(i, true)
						+ this.CreateCriteriaItemText(this.Criteria[i])
						+ Criteria.isBrecket(i, false) + " ");
				}
				return text.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Each order item gets its full-name text, and through AddJoin its joins, before
		/// Order.Text is read; this has to run before GetJoinString so sort fields from joined
		/// tables have their join.
		/// </summary>
		private string CreateOrderText()
		{
			foreach (TzOrderItem tzOrderItem in this.Order.Items)
			{
				tzOrderItem.UpdateValue(this.AddJoin(tzOrderItem.enumValue, true));
			}
			return Order.Text;
		}

		/// <summary>
		/// Concatenates the joins in the order AddJoin added them; each TzJoinString supplies its
		/// own clause text.
		/// </summary>
		private string GetJoinString()
		{
			StringBuilder text = new StringBuilder();
			foreach (TzJoinString tzJoinString in this.joinList)
			{
				text.Append(tzJoinString.ToString());
			}
			return text.ToString();
		}

		/// <summary>
		/// Build the SELECT string
		/// </summary>
		private bool GetSelectString()
		{
			// Plain SELECT: no DISTINCT and no IN-subquery on a field.
			return GetSelectString(false);
		}

		/// <summary>
		/// Build the SELECT string
		/// </summary>
		private bool GetSelectString(bool isDistinct)
		{
			// Builds a SELECT without the IN-subquery form.
			return GetSelectString(isDistinct, null);
		}

		/// <summary>
		/// Build the SELECT string
		/// </summary>
		private bool GetSelectString(bool isDistinct, Enum immediateCriteriaField)
		{
			// Column order is SUM fields, COUNT fields, selected fields, then foreign fields via
			// AddJoin. When none is present it returns false without touching cmd, so callers
			// return the unchanged err with a null table. GROUP BY uses full names of the visible
			// group fields; TOP is added only when topValue is positive.
			StringBuilder sqlText = new StringBuilder();
			StringBuilder sel_str = new StringBuilder();
			StringBuilder sum_str = new StringBuilder();
			StringBuilder frn_str = new StringBuilder();
			StringBuilder grp_str = new StringBuilder();

			// Cleared first because criteria, order and foreign columns all add joins during this
			// build.
			this.joinList.Clear();

			//  заполним строку выборочных параматров
			bool result = false;
			//  добавим поля суммы
			for (int i = 0; i < SumFltEnums.Count; i++)
			{
				Enum enumValue = SumFltEnums[i];
				sel_str.Append((result ? ", " : "") + "SUM (" + TzAttributProvider.GetLongName(enumValue) + ") AS " + TzAttributProvider.GetShortName(enumValue));
				result = true;
			}
			//  добавим поля количество
			for (int i = 0; i < CountFltEnums.Count; i++)
			{
				Enum enumValue = CountFltEnums[i];
				sel_str.Append((result ? ", " : "") + "COUNT (" + TzAttributProvider.GetLongName(enumValue) + ") AS " + TzAttributProvider.GetShortName(enumValue));
				result = true;
			}
			//  добавим выборочные поля
			for (int i = 0; i < SelFltEnums.Count; i++)
			{
				Enum enumValue = SelFltEnums[i];
				sel_str.Append((result ? ", " : "") + TzAttributProvider.GetLongName(enumValue));
				result = true;
			}

			//  добавим поля внешних ключей
			for (int i = 0; i < FrnFltEnums.Count; i++)
			{
				Enum enumValue = FrnFltEnums[i];
				sel_str.Append((result ? ", " : "") + AddJoin(enumValue, false));
				result = true;
			}

			// result becomes true after the first column, which also decides whether later columns
			// are prefixed with a comma.
			if (result)
			{
				//  формирование группировки
				string text_group = string.Empty;
				for (int i = 0; i < GrpFltEnums.Count; i++)
				{
					Enum enumValue = GrpFltEnums[i];
					text_group += (text_group == string.Empty ? "" : ", ") +
						TzAttributProvider.GetFullName(enumValue);
				}
				text_group = (text_group == string.Empty) ? string.Empty : "GROUP BY " + text_group;

				// The criteria and order are rendered before GetJoinString, so their joins appear
				// in the FROM part. With immediateCriteriaField the criteria move into "WHERE f IN
				// (SELECT f FROM [t] joins WHERE ...)", and the same join text is also repeated in
				// the outer FROM.
				string text_e = this.CreateCriteriaString();
				string text_o = this.CreateOrderText();

				if (immediateCriteriaField != null)
					text_e = " WHERE " + (TzAttributProvider.GetLongName(immediateCriteriaField) + " IN (SELECT "
						+ TzAttributProvider.GetLongName(immediateCriteriaField) + " FROM [" + this.tableName + "] " + this.GetJoinString() + " " + text_e + " )");

				//  формируем строку запроса
				sqlText.Append("SELECT " + ((isDistinct) ? " DISTINCT " : "") + ((this.topValue > 0) ? " TOP " + this.topValue + " " : "") +
					sel_str + " FROM [" + this.tableName + "] " + this.GetJoinString() + " " + text_e + "  " + text_group + " " + text_o);

				this.CreateSqlCommand(sqlText.ToString());
				return true;
			}
			//  невозможно построить запрос - нет параметров для отображения
			return false;
		}

		/// <summary>
		/// Without withPkey, a non-Guid key is removed from the full field set by XOR, leaving it
		/// to the database identity; a Guid key, already generated by dbInsert, is inserted with
		/// the rest. Either way insFlt is replaced by All, so every field of the row is written
		/// with its current dataRow value as a parameter.
		/// </summary>
		private bool CreateInsertString(bool withPkey)
		{
			StringBuilder names = new StringBuilder();
			StringBuilder values = new StringBuilder();

			if (!withPkey && dataRow.PKey.Type != typeof(Guid))
				insFlt = insFlt.All ^ dataRow.PKeyEnum;
			else
				insFlt = insFlt.All;

			// we need to make sure there are some fields to insert
			if (insFlt.Count == 0)
				return false;

			int index = 0;

			foreach (Enum fieldEnum in insFlt)
			{
				//  имя поля
				string name = TzAttributProvider.GetLongName(fieldEnum);
				//  параметризированное значение
				string value = AddParam(fieldEnum, TzFieldParam.NONE, dataRow[fieldEnum].Value);

				names.Append(name + ((index == (insFlt.Count - 1)) ? "" : ", "));
				values.Append(value + ((index == (insFlt.Count - 1)) ? "" : ", "));
				index++;
			}

			// With withPkey on an int-key row, the INSERT is wrapped in SET IDENTITY_INSERT ON/OFF
			// for [dbo].[table] so the explicit key value is accepted.
			string text = "INSERT INTO [" + tableName + "] ( " + names + " ) VALUES ( " + values + " ) ";

			if (withPkey && DataRow != null && DataRow.IsInt)
				text = "SET IDENTITY_INSERT [dbo].[" + tableName + "] ON " + text +
					" SET IDENTITY_INSERT [dbo].[" + tableName + "] OFF";

			this.CreateSqlCommand(text);
			return true;
		}

		private bool CreateUpdateString()
		{
			this.joinList.Clear();

			StringBuilder text = new StringBuilder();
			if (updFlt.Count == 0)
				return false;

			int index = 0;
			foreach (Enum fieldEnum in UpdFlt)
			{
				string name = TzAttributProvider.GetLongName(fieldEnum);
				string value = AddParam(fieldEnum, TzFieldParam.NONE, dataRow[fieldEnum].Value);
				text.Append(name + " = " + value + ((index == (UpdFlt.Count - 1)) ? "" : ", "));
				index++;
			}

			// The SET list is parameterised before CreateCriteriaString runs, so update values
			// take the lower @P numbers and criteria values follow.
			string sql = "UPDATE [" + tableName + "] SET " + text + this.CreateCriteriaString();

			this.CreateSqlCommand(sql);
			return true;
		}

		/// <summary>
		/// Without joins it is a plain DELETE with the criteria; with no criteria at all it removes
		/// every row. When the criteria need joins, rows are deleted by primary key through "key IN
		/// (SELECT key FROM [t] joins criteria)", since the DELETE text itself carries no joins.
		/// </summary>
		private void GetDeleteString()
		{
			this.joinList.Clear();

			string criteria = this.CreateCriteriaString();
			string joins = this.GetJoinString();

			// joinList is only filled by CreateCriteriaString above, so this test reflects exactly
			// the joins the criteria needed.
			if (joinList.Count == 0)
			{
				this.CreateSqlCommand("DELETE FROM [" + tableName + "] " + criteria);
			}
			else
			{
				string keyName = TzAttributProvider.GetFullName(DataRow.PKeyEnum);

				this.CreateSqlCommand("DELETE FROM [" + tableName + "] WHERE " + keyName + " IN (SELECT " + keyName + " FROM [" + tableName + "] " + joins + criteria + ")");
			}
		}

		/// <summary>
		/// Counts rows matching the current criteria, including any joins those criteria require;
		/// dbCount reads the single value it returns.
		/// </summary>
		private void GetCountString()
		{
			this.joinList.Clear();

			string sqlCriteria = this.CreateCriteriaString();
			string sqlJoin = this.GetJoinString();

			this.CreateSqlCommand("SELECT count(*) FROM [" + this.tableName + "] " + sqlJoin + sqlCriteria);
		}

		//  формирует строку для SQL-запроса суммирования
		private bool GetSumString()
		{
			//  строка обьеденения JOIN 
			StringBuilder text = new StringBuilder();
			// Sums the selected (SelFlt) fields and the foreign fields; SumFlt is not used here.
			// It returns false when both lists are empty, and emits no GROUP BY, so the result is
			// one row of totals.
			StringBuilder value_text = new StringBuilder();
			StringBuilder add_value_text = new StringBuilder();
			StringBuilder group_text = new StringBuilder();

			this.joinList.Clear();

			// определим наличие получемых полей
			bool hasValues = SelFltEnums.Count > 0;
			for (int i = 0; i < SelFltEnums.Count; i++)
			{
				Enum enumValue = SelFltEnums[i];
				string value_string = TzAttributProvider.GetLongName(enumValue);
				string value_name = TzAttributProvider.GetShortName(enumValue);
				value_text.Append("SUM (" + value_string + ") as " + value_name + ((i == (SelFltEnums.Count - 1)) ? "" : ", "));
			}

			//  определим наличие внешних ключей - FRN
			bool hasFrnValues = this.FrnFltEnums.Count > 0;
			for (int i = 0; i < FrnFltEnums.Count; i++)
			{
				Enum enumValue = FrnFltEnums[i];
				string value_string = this.AddJoin(enumValue, true);
				string value_name = TzAttributProvider.GetShortName(enumValue);
				add_value_text.Append("SUM (" + value_string + ") as " + value_name + ((i == (FrnFltEnums.Count - 1)) ? "" : ", "));
			}

			string text_criteria = this.CreateCriteriaString();

            if (hasValues && !hasFrnValues)
                text.Append(value_text);
            else if (!hasValues && hasFrnValues)
                text.Append(add_value_text);
            else if (hasValues && hasFrnValues)
                text.Append(value_text + ", " + add_value_text);
            else
                return false;

			this.CreateSqlCommand("SELECT " + text + " FROM [" + this.tableName + "] " + this.GetJoinString() + text_criteria);

			return true;

		}

		/// <summary>
		/// Looks for rows that match this row's values in the coincidence fields: string values are
		/// compared with LIKE, others with EQUAL. The primary key is added to SelFlt permanently,
		/// and the added criteria stay in Criteria after the call. It returns false when nothing is
		/// selected or the coincidence filter is empty.
		/// </summary>
		private bool GetCoincedenceString(TzFilter coincedenceFilter)
		{
			this.joinList.Clear();

			StringBuilder text = new StringBuilder();
			StringBuilder sel_text = new StringBuilder();
			StringBuilder frn_text = new StringBuilder();

			// Adding the key first means the result always identifies the matching rows, and the
			// selection never ends up empty.
			this.SelFlt |= this.DataRow.PKeyEnum;

			//  определим наличие выборочных параматров
			bool isSel = SelFltEnums.Count > 0;

			//  добавим выборочные поля
			for (int i = 0; i < SelFltEnums.Count; i++)
			{
				Enum enumValue = SelFltEnums[i];
				sel_text.Append(TzAttributProvider.GetLongName(enumValue) + ((i == (SelFltEnums.Count - 1)) ? "" : ", "));
			}

			//  определим наличие внешних ключей - FRN
			bool isFrn = this.FrnFltEnums.Count > 0;
			for (int i = 0; i < FrnFltEnums.Count; i++)
			{
				Enum enumValue = FrnFltEnums[i];
				string name = this.AddJoin(enumValue, false);
				frn_text.Append(name + ((i == (FrnFltEnums.Count - 1)) ? "" : ", "));
			}

			if (isSel && !isFrn)
				text.Append(sel_text);
			else if (!isSel && isFrn)
				text.Append(frn_text);
			else if (isSel && isFrn)
				text.Append(sel_text + ", " + frn_text);
			else
				return false;
			object value;

			// заносим данные в критерий
			if (coincedenceFilter.Count > 0)
			{
				// String values go through the LIKE branch of CreateCriteriaItemText, so escape
				// characters in them are escaped before matching.
				foreach (Enum enumValue in coincedenceFilter)
				{
					value = this.dataRow[enumValue].Value;

					if (value is string)
					{
						this.Criteria.Add(enumValue, TzSQLOperator.LIKE, value, true);
					}
					else
					{
						this.Criteria.Add(enumValue, TzSQLOperator.EQUAL, value, true);
					}
				}
			}
			else
				return false;

			string text_e = this.CreateCriteriaString();
			string text_o = this.CreateOrderText();

			StringBuilder text_coinc = new StringBuilder(
				"SELECT " + text + " FROM [" + tableName + "] " + this.GetJoinString() + " " + text_e + "  " + text_o);

			this.CreateSqlCommand(text_coinc.ToString());
			return true;
		}

		/// <summary>
		/// Creates a table with an identity "rank" primary key plus one nullable column per visible
		/// selected and foreign field, in that order; GetInsertIntoString fills it in the same
		/// order and GetSelectAllString pages through it by rank.
		/// </summary>
		private bool GetCreateString(string tableName)
		{
			StringBuilder fields_text = new StringBuilder();

			string before_char = string.Empty;
			for (int i = 0; i < SelFltEnums.Count; i++)
			{
				Enum enumValue = SelFltEnums[i];
				fields_text.Append(before_char + GetCreationFieldString(enumValue));
				before_char = ", ";
			}

			for (int i = 0; i < FrnFltEnums.Count; i++)
			{
				Enum enumValue = FrnFltEnums[i];
				fields_text.Append(before_char + GetCreationFieldString(enumValue));
				before_char = ", ";
			}

			// The constraint name uses the plain tableName, while the table name goes through
			// GetTableName and may carry the "##" prefix.
			StringBuilder sqlText = new StringBuilder(
				"CREATE TABLE " + this.GetTableName(tableName) + " ( rank int identity not null, " + fields_text +
				", CONSTRAINT PK_RANK_" + tableName + " PRIMARY KEY (rank))");

			this.CreateSqlCommand(sqlText.ToString());
			return true;
		}

		/// <summary>
		/// Returns "##" + name when TemporaryHandling is on, otherwise the name unchanged.
		/// </summary>
		private string GetTableName(string tableName)
		{
			if (TemporaryHandling)
				return "##" + tableName;

			return tableName;
		}

		// формирует инструкцию создания поля
		private string GetCreationFieldString(Enum enumValue)
		{
			// Maps the field's CLR type to a SQL type. Strings with MaxSymbols 0 become ntext, and
			// a decimal whose attribute Name contains "rate" in any case becomes numeric(15, 6),
			// others numeric(19, 4). Example: "ExchangeRate" lowercases to "exchangerate" and
			// takes (15, 6). A type outside the listed ones leaves the type text empty.
			TzFieldAttribute fieldAttribure = TzAttributProvider.GetRecursiveFieldAttribute(enumValue);

			string field_name = TzAttributProvider.GetName(enumValue);
			string field_type = string.Empty;

			//  определим тип данных
			if (fieldAttribure.Type.Equals(typeof(int)))
			{
				field_type = "int";
			}
			else if (fieldAttribure.Type.Equals(typeof(string)))
			{
				//  добовляем размер поля, если его нет - делаем ntext
				if (fieldAttribure.MaxSymbols != 0)
					field_type = "[nvarchar](" + fieldAttribure.MaxSymbols + ")";
				else
					field_type = "[ntext]";
			}
			else if (fieldAttribure.Type.Equals(typeof(bool)))
			{
				field_type = "[bit]";
			}
			else if (fieldAttribure.Type.Equals(typeof(DateTime)))
			{
				field_type = "[datetime]";
			}
			else if (fieldAttribure.Type.Equals(typeof(decimal)))
			{
				if (fieldAttribure.Name.ToLower().Contains("rate"))
					field_type = "[numeric](15, 6)";
				else
					field_type = "[numeric](19, 4)";
			}
			else if (fieldAttribure.Type.Equals(typeof(Guid)))
			{
				field_type = "[uniqueidentifier]";
			}

			return "[" + field_name + "] " + field_type + " NULL";
		}

		/// <summary>
		/// For temporary tables the existence test uses OBJECT_ID in tempdb; otherwise it queries
		/// INFORMATION_SCHEMA.TABLES. Single quotes are doubled only inside the quoted literal, not
		/// in the DROP target.
		/// </summary>
		private bool GetCheckAndDeleteString(string tableName)
		{
			if (TemporaryHandling)
				CreateSqlCommand(
					@"IF OBJECT_ID('tempdb.." + this.GetTableName(tableName).Replace("'", "''") + @"') IS NOT NULL 
                                DROP TABLE " + GetTableName(tableName));
			else
				CreateSqlCommand("IF  EXISTS (SELECT " +
								" *  FROM " +
								" INFORMATION_SCHEMA.TABLES WHERE table_name = '" + GetTableName(tableName).Replace("'", "''") + "')  DROP TABLE [dbo]." + GetTableName(tableName));
			return true;
		}

		// заполнение таблицы выбранными полями
		private bool GetInsertIntoString(string tableName, Enum immediateCriteriaField)
		{
			// Column names use GetName, matching the names GetCreateString gave the columns, in
			// the same selected-then-foreign order. GetSelectString places SUM and COUNT columns
			// first, so SumFlt and CountFlt have to be empty for the two lists to line up.
			StringBuilder fields_text = new StringBuilder();

			string before_char = string.Empty;
			for (int i = 0; i < SelFltEnums.Count; i++)
			{
				Enum enumValue = SelFltEnums[i];
				fields_text.Append(before_char + TzAttributProvider.GetName(enumValue));
				before_char = ", ";
			}

			for (int i = 0; i < FrnFltEnums.Count; i++)
			{
				Enum enumValue = FrnFltEnums[i];
				fields_text.Append(before_char + TzAttributProvider.GetName(enumValue));
				before_char = ", ";
			}

			// The SELECT is built first, parameters included, and INSERT INTO is then prefixed to
			// the command text already in cmd.
			if (!this.GetSelectString(false, immediateCriteriaField))
				return false;

			this.cmd.CommandText = "INSERT INTO " + this.GetTableName(tableName) + "(" + fields_text + ") " + this.cmd.CommandText;
			return true;
		}

		/// <summary>
		/// BETWEEN is inclusive: from 1 until 100 returns ranks 1 to 100, which is 100 rows when
		/// the ranks have no gaps.
		/// </summary>
		private bool GetSelectAllString(string tableName, int from, int until)
		{
			CreateSqlCommand("SELECT * FROM " + this.GetTableName(tableName) + " WHERE rank BETWEEN " + from + " AND " + until);
			return true;
		}

		// Zeile einer Tabelle (mit ihrem rank) zur ID eines Eintrags
		private bool GetSelectAllByIdString(string tableName, string idColumnName, object id)
		{
			// The id is bound as @entryID after CreateSqlCommand, since CreateSqlCommand clears
			// the parameter collection first.
			CreateSqlCommand("SELECT * FROM " + this.GetTableName(tableName) + " WHERE [" + idColumnName + "] = @entryID");
			cmd.Parameters.AddWithValue("@entryID", id);
			return true;
		}

		/// <summary>
		/// DROP TABLE without an existence check; dbCheckAndDeleteTable is the variant that tests
		/// first.
		/// </summary>
		private bool GetDropString(string tableName)
		{
			CreateSqlCommand("DROP TABLE " + this.GetTableName(tableName));
			return true;
		}

		private void CreateSqlCommand(string sqlText)
		{
			cmd.Parameters.Clear();
			cmd.CommandText = ProcessLocalization(sqlText); 

			foreach (string key in paramTable.Keys)
			{
				object obj = paramTable[key];
				// Decimal, string and byte[] values are added through this typed-looking call;
				// every other type goes through plain AddWithValue in the final branch.
				if (obj is decimal)
					cmd.Parameters.AddWithValue(key, SqlDbType.Float).Value = obj;
				else if (obj is string)
					cmd.Parameters.AddWithValue(key, SqlDbType.NVarChar).Value = obj;
				else if (obj is byte[])
					cmd.Parameters.AddWithValue(key, SqlDbType.Binary).Value = obj;
				else if (obj is DateTime)
				{
					// A DateTime earlier than SqlDateTime.MinValue is raised to that minimum, so
					// DateTime.MinValue is stored as the smallest value the datetime column type
					// accepts.
					var param = cmd.Parameters.AddWithValue(key, SqlDbType.DateTime);
					DateTime val = (DateTime)obj;
					param.Value = val < System.Data.SqlTypes.SqlDateTime.MinValue.Value ? System.Data.SqlTypes.SqlDateTime.MinValue.Value : obj;
				}
				else
					cmd.Parameters.AddWithValue(key, obj);
			}
		}

        public string ProcessLocalization(string sql)
        {
            if (!sql.Contains("#"))
                return sql;
            int counter = 0;
            int locLanguageID = dbInfo.LocLanguageID == -1 ? TzTypesSettings.ProductLanguageFID : dbInfo.LocLanguageID;
            var sqlParams = new Dictionary<string, string>();

            // The pattern needs at least one digit between the two '#', so a "##name" temporary
            // table prefix alone does not match. counter increases on every match, so the
            // ContainsKey test is always true and repeated ids still get separate parameters.
            return Regex.Replace(sql, @"#(?<localization>[\d]+)#", (Match m)=>{
                var localizationID = m.Groups["localization"].Value;
                var key = String.Format(@"@L{0}", counter++);
                if(!sqlParams.ContainsKey(key))
                {
                    var localText = new ObbenixLocalizer().LocalizeBy(locLanguageID, localizationID, null).text;
                    cmd.Parameters.AddWithValue(key, localText);
                    sqlParams.Add(key, localText);
                }

                return key;
            });
        }

		/// <summary>
		/// Asks DBInfo for the command state; ex is null before execution and the caught exception
		/// afterwards. err is always updated from DBInfo, but with m_ignore and no exception the
		/// method reports OK anyway. An OK result stamps LastTimeStamp.
		/// </summary>
		private TzCommandError Check(SqlException ex)
		{
			err = this.DBInfo.CheckSqlCommandState(cmd, ex);
			if (ex == null && m_ignore)
				return TzCommandError.OK;
			if (err == TzCommandError.OK)
			{
				dbInfo.LastTimeStamp = DateTime.Now;
			}
			return err;
		}

		/// <summary>
		/// Checks the current login against the license type this table's settings derive for this
		/// manager. It runs only with CheckLicense on, a row present and the table known to
		/// TzTableProvider; otherwise it returns OK.
		/// </summary>
		private TzCommandError CheckLicensing()
		{
			err = TzCommandError.OK;
			if (CheckLicense && dataRow != null)
			{
				TzTableInfo tableInfo = TzTableProvider.Instance[this.TableName];
				if (tableInfo != null)
				{
					// проверяем лицензию на вызов процедуры
					err = TzLicenseManager.CheckLicense(DBInfo.Login, tableInfo.TableLicense.GetLicenseType(this));
					return err;
				}
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Enforces licensed count limits before insert and update; test mode and CheckLicense off
		/// skip it. Inserts into a user-client table first check the number of clients of the
		/// user's license; then, for restriction licenses, the table's row count is compared with
		/// the limit.
		/// </summary>
		private TzCommandError CheckRestriction(bool isInsert)
		{
			if (DBInfo.IsTestMode)
				return TzCommandError.OK;
			TzTableInfo tableInfo = TzTableProvider.Instance[this.TableName];
			if (CheckLicense && dataRow != null && tableInfo != null)
			{
				TzTypesSettings.Trace("BEGIN", Table);
				try
				{
					// The license item is looked up by the login's license instance and the
					// table's license type; an item absent from AllLicenseItems comes back null
					// from the as-cast.
					ITzServerLicenseItem licenseItem = TzLicenseManager.LicenseInstances[DBInfo.Login].AllLicenseItems[tableInfo.TableLicense.GetLicenseType(this)] as ITzServerLicenseItem;

					// implicit restriction on clients count
					if (isInsert && licenseItem is TzUserClientLicenseItem)
					{
						// take users
						TzDBManager UsersDBManager = new TzDBManager(this.DBInfo, false);
						TzDataTable dtUsers = null;
						UsersDBManager.Table = TzTable.UserAccount;
						UsersDBManager.SelFlt = UsersDBManager.SelFlt.Empty | TzUserAccountFilter.licenseName | TzUserAccountFilter.login;
						UsersDBManager.Criteria.Add(TzUserAccountFilter.userID, TzSQLOperator.EQUAL, dataRow[TzUserClientFilter.userFID].Value, true);
						err = UsersDBManager.dbSelect(out dtUsers);
						if (err != TzCommandError.OK)
							return err;
						if (dtUsers.Rows.Count > 0)
						{
							string licenseName = dtUsers.Rows[0][TzUserAccountFilter.licenseName].StringTrimValue.ToLower();
                            string userLogin = dtUsers.Rows[0][TzUserAccountFilter.login].StringTrimValue.ToLower();

							TzLicenseInstance lInstance = TzLicenseManager.LicenseInstance;
							if (!string.IsNullOrWhiteSpace(licenseName))
							{
								// A user with a license name gets that license group's file
								// loaded; otherwise the manager's default instance is used.
								string licenseFilePath = TzLicenseManager.GetFileNameByGroup(dtUsers.Rows[0][TzUserAccountFilter.licenseName].StringTrimValue.ToLower());
								lInstance = new TzLicenseInstance(false, licenseFilePath);
							}

							TzUserClientLicenseItem lItem = lInstance.AllLicenseItems[TzLicenseItemType.UserClient] as TzUserClientLicenseItem;
							int restrictionCount = lItem.RestrictionCount;
							// A restriction count of 0 or less means no limit on user clients.
							if (restrictionCount > 0)
							{
								// find user in license name by logins
								HashSet<string> userLogins = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
								// Collects the logins that belong to the same license name,
								// case-insensitively; the cached user-client rows of those logins
								// then get the license name written in, so GetCount can attribute
								// them.
								foreach (TzDataRow row in DBInfo.Users)
								{
									if (TzIxtaVikHelper.EqualNoCase(row[TzUserAccountFilter.licenseName].StringValue, licenseName, false))
									{
										userLogins.Add(row[TzUserAccountFilter.login].StringValue);
									}
								}

								// set license name to user client from userLogin
								foreach(TzDataRow row in DBInfo.UserClients)
								{
									if (userLogins.Contains(row[TzUserClientFrnFilter.userLogin].StringValue))
									{
										row[TzUserClientFrnFilter.licenseName].Value = licenseName;
									}
								}

								int count = lItem.GetCount(licenseName, DBInfo.UserClients, DBInfo.Users);
								// Example with restriction 5: an insert is refused at 5 existing
								// clients, since it would make a sixth; any check is refused at 6
								// or more.
								if (count > restrictionCount || (isInsert && count == restrictionCount))
								{
									TzTypesSettings.LogMessage("Licensing: ",
													String.Format("User:{0}  {1} User Clients, Restriction Count: {2}/{3} License Status: {4}",
																		userLogin, TzCommandError.LICENSE_RESTRICTION_COUNT,
																		count, restrictionCount, TzLicenseManager.LicenseInstances[DBInfo.Login].Status.ToString()) + 
																		" License name: " + licenseName);
									DBInfo.ErrorManager.AddErrorItem(new TzErrorItem(
										TzCommandError.LICENSE_RESTRICTION_COUNT,
										new TzGenericErrorDataRow(
											TzLocalization.GetEnumText(licenseItem.Type, false)
										)));

									return TzCommandError.LICENSE_RESTRICTION_COUNT;
								}
							}
						}
					}

					// Applies only to restriction licenses that check on insert and update and
					// have a non-negative limit.
					if (licenseItem.CheckOnInsertUpdate && licenseItem.IsRestrictionLicense && 
						licenseItem.RestrictionCount >= 0)
					{
						// определить количество записей - если превысило - сообщение об ошибке
						int rowCount = 0;
						// For inserts with CheckByClientFID, the count is narrowed to rows of the
						// same client and fiscal year as the new row: each field whose join points
						// to clientID or fiscalYearID and whose value isn't -1 adds an EQUAL
						// criterion.
						if (isInsert)
						{
							foreach (Enum fieldEnum in tableInfo.Filter)
							{
								if(tableInfo.TableLicense.CheckByClientFID)
								{
									TzJoinAttribute joinAttribute = TzAttributProvider.GetJoinAttribute(fieldEnum);
									if (joinAttribute != null && joinAttribute.GetInfo(TzClientFilter.clientID) != null &&
										joinAttribute.GetInfo(TzClientFilter.clientID).keyEnum.Equals(TzClientFilter.clientID)
										&& dataRow[fieldEnum].IntValue != -1)
									{
										criteria.Add(fieldEnum, TzSQLOperator.EQUAL, dataRow[fieldEnum].IntValue, true);
									}
									joinAttribute = TzAttributProvider.GetJoinAttribute(fieldEnum);
									if (joinAttribute != null &&
										joinAttribute.GetInfo(TzFiscalYearFilter.fiscalYearID) != null &&
										joinAttribute.GetInfo(TzFiscalYearFilter.fiscalYearID).keyEnum.Equals(
									TzFiscalYearFilter.fiscalYearID) && dataRow[fieldEnum].IntValue != -1)
									{
										criteria.Add(fieldEnum, TzSQLOperator.EQUAL, dataRow[fieldEnum].Value, true);
									}
								}
							}
						}
						// dbCount goes through dbFill, so the normal license and state checks also
						// apply to this count query.
						err = this.dbCount(out rowCount);
						if (err != TzCommandError.OK)
							return err;
						// Only the insert path added criteria, so only it resets them; an update
						// counts with the caller's criteria unchanged.
						if (isInsert)
						{
							criteria.Reset();
						}
						// Example with limit 100: an insert is refused at 100 counted rows, while
						// an update is refused only above 100.
						if ((isInsert && rowCount >= (licenseItem.RestrictionCount)) ||
							(!isInsert && rowCount > licenseItem.RestrictionCount))
						{
							TzTypesSettings.LogMessage("Licensing: ",
													TzCommandError.LICENSE_RESTRICTION_COUNT + " Item Type: " + licenseItem.Type + " Restriction Count: " + rowCount + "/" + licenseItem.RestrictionCount + " License Status: " +
													TzLicenseManager.LicenseInstances[DBInfo.Login].Status.ToString() +
													" License File: " + TzLicenseManager.LicenseInstances[DBInfo.Login].LicenseFilePath);
							DBInfo.ErrorManager.AddErrorItem(new TzErrorItem(
										TzCommandError.LICENSE_RESTRICTION_COUNT,
										new TzGenericErrorDataRow(
											TzLocalization.GetEnumText(licenseItem.Type, false)
										)));

							return TzCommandError.LICENSE_RESTRICTION_COUNT;
						}
					}
		
					return err;
				}
				finally
				{
					TzTypesSettings.Trace("END", Table);
				}
			}
			else
			{
				return TzCommandError.OK;
			}
		}

		/// <summary>
		/// Disposes the previous command and creates a new one on this manager's connection and
		/// transaction with the stored timeout; each extra argument is added to the parameter
		/// collection.
		/// </summary>
		public void InitCommand(string sql, params object[] objParams)
		{
			DoneCommand();
			cmd = new SqlCommand(sql, this.connection, this.transaction);
			cmd.CommandTimeout = commandTimeout;
			if (objParams != null)
			{
				foreach (object objParam in objParams)
				{
					cmd.Parameters.Add(objParam);
				}
			}
		}

		/// <summary>
		/// Disposes and releases the current command, if any, so the next InitCommand starts from a
		/// fresh one.
		/// </summary>
		private void DoneCommand()
		{
			if (this.cmd != null)
			{
				this.cmd.Dispose();
				this.cmd = null;
			}
		}

		public TzDBManager dbm
		{
			get
			{
				return this;
			}
		}

		public TzDBManager GetManager()
		{
			return this;
		}

		/// <summary>
		/// Clears the command and counters in every case; filters, criteria, order, field
		/// parameters, row values, paramTable and joinList are reset only when a row exists. Table
		/// and row stay, and unlike Init it leaves CheckLicense as it is.
		/// </summary>
		public IDBManager Reset()
		{
			this.InitCommand("");
			this.cmd.CommandText = string.Empty;
			this.cmd.Parameters.Clear();
			this.err = TzCommandError.OK;
			this.str_err = string.Empty;
			this.topValue = 0;
			this.paramCounter = 0;
			this.AutoSetDBID = false;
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
				AddDefaultFieldParams();
				this.dataRow.Reset();
				this.paramTable.Clear();
				this.joinList.Clear();

			}
			return this;
		}

		public IDBManager SetTable(TzTable table)
		{
			this.Table = table;
			return this;
		}

		/// <summary>
		/// Starting from Empty replaces the previous selection instead of adding to it; the same
		/// holds for every Set*Filter overload below.
		/// </summary>
		public IDBManager SetSelFilter(Enum selEnum)
		{
			this.SelFlt = this.SelFlt.Empty | selEnum;
			return this;
		}

		public IDBManager SetSelFilter(TzFilter selFlt)
		{
			this.SelFlt = this.SelFlt.Empty | selFlt;
			return this;
		}

		public IDBManager SetFrnFilter(Enum frnEnum)
		{
			this.FrnFlt = this.FrnFlt.Empty | frnEnum;
			return this;
		}

		public IDBManager SetFrnFilter(TzFilter frnFlt)
		{
			this.FrnFlt = this.FrnFlt.Empty | frnFlt;
			return this;
		}

		public IDBManager SetUpdFilter(Enum updEnum)
		{
			this.UpdFlt = this.UpdFlt.Empty | updEnum;
			return this;
		}

		public IDBManager SetUpdFilter(TzFilter updFlt)
		{
			this.UpdFlt = this.UpdFlt.Empty | updFlt;
			return this;
		}

		public IDBManager SetInsFilter(Enum insEnum)
		{
			this.InsFlt = this.InsFlt.Empty | insEnum;
			return this;
		}

		public IDBManager SetInsFilter(TzFilter insFlt)
		{
			this.InsFlt = this.InsFlt.Empty | insFlt;
			return this;
		}

		public IDBManager SetSumFilter(Enum sumEnum)
		{
			this.SumFlt = this.SumFlt.Empty | sumEnum;
			return this;
		}

		public IDBManager SetSumFilter(TzFilter sumFlt)
		{
			this.SumFlt = this.SumFlt.Empty | sumFlt;
			return this;
		}

		public IDBManager SetCountFilter(Enum countEnum)
		{
			this.CountFlt = this.CountFlt.Empty | countEnum;
			return this;
		}

		public IDBManager SetCountFilter(TzFilter countFlt)
		{
			this.CountFlt = this.CountFlt.Empty | countFlt;
			return this;
		}

		public IDBManager SetGrpFilter(Enum grpEnum)
		{
			this.GrpFlt = this.GrpFlt.Empty | grpEnum;
			return this;
		}

		public IDBManager SetGrpFilter(TzFilter grpFlt)
		{
			this.GrpFlt = this.GrpFlt.Empty | grpFlt;
			return this;
		}

		/// <summary>
		/// The condition overloads below add the item only when the condition is true and return
		/// this for chaining either way.
		/// </summary>
		public IDBManager AddCriteria(TzCriteriaItem criteriaItem)
		{
			this.Criteria.Add(criteriaItem);
			return this;
		}

		public IDBManager AddCriteria(bool condition, TzCriteriaItem criteriaItem)
		{
			if (condition)
				this.Criteria.Add(criteriaItem);
			return this;
		}

		public IDBManager AddCriteria(Enum enumValue, TzSQLOperator op, object objValue)
		{
			Criteria.Add(enumValue, op, objValue, true);
			return this;
		}

		public IDBManager AddCriteria(bool condition, Enum enumValue, TzSQLOperator op, object objValue)
		{
			if (condition) AddCriteria(enumValue, op, objValue);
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
				this.Order.Add(enumValue);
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
				this.Order.Add(enumValue, sortOrder);
			return this;
		}

		/// <summary>
		/// Blank entries are skipped and execution stops at the first failure, which is returned;
		/// an empty array returns OK. Text goes in through CommandText, so no localization markers
		/// are processed.
		/// </summary>
		public TzCommandError ExecScripts(string[] sqls)
		{
			TzCommandError e = TzCommandError.OK;

			foreach (string s in sqls)
			{
				if (string.IsNullOrWhiteSpace(s))
					continue;

				this.dbm.CommandText = s;
				e = this.dbm.dbExec();
				if (e != TzCommandError.OK)
					return e;
			}

			return e;
		}

		public IDBManager AddOrder(TzOrderItem orderItem)
        {
			this.Order.Add(orderItem);
			return this;
		}

		public IDBManager AddOrder(bool condition, TzOrderItem orderItem)
        {
			if (condition)
				this.Order.Add(orderItem);
			return this;
		}

		/// <summary>
		/// Adds or overwrites the value. An IList value is later expanded by AddJoin into one
		/// parameter per element.
		/// </summary>
		public IDBManager SetParam(Enum enumValue, object obj)
		{
			if (!fieldParams.ContainsKey(enumValue))
			{
				fieldParams.Add(enumValue, obj);
			}
			fieldParams[enumValue] = obj; 
			return this;
		}

		/// <summary>
		/// Runs "SELECT 1" through dbExec, so the license and DBInfo state checks apply as for any
		/// statement.
		/// </summary>
		public TzCommandError dbTest()
		{
			this.CreateSqlCommand("SELECT 1");
			return this.dbExec();
		}

		/// <summary>
		/// When the builder finds no column, this returns the current err, typically OK, with dt
		/// null, so callers have to check dt.
		/// </summary>
		public TzCommandError dbSelect(out DataTable dt)
		{
			dt = null;
			if (!this.GetSelectString())
				return this.err;
			this.err = this.dbFill(this.tableName, out dt);
			return this.err;
		}

		public TzCommandError dbSelect(out DataTable dt, Enum immediateString)
		{
			dt = null;
			if (!this.GetSelectString(false, immediateString))
				return this.err;
			this.err = this.dbFill(this.tableName, out dt);
			return this.err;
		}

		public TzCommandError dbSelectDistinct(out DataTable dt)
		{
			dt = null;
			if (!this.GetSelectString(true))
				return this.err;
			this.err = this.dbFill(this.TableName, out dt);
			return this.err;
		}

		public TzCommandError dbSelectDistinct(out TzDataTable dt)
		{
			dt = null;
			DataTable dt_ = null;
			this.err = this.dbSelectDistinct(out dt_);
			if (this.err != TzCommandError.OK)
				return this.err;
			if (dt_ != null)
			{
				dt = new TzDataTable(dt_);
				dt_.Dispose();
			}
			return this.err;
		}

		/// <summary>
		/// Uses the reader-based dbFill, which maps result columns onto the table's field indices
		/// by name.
		/// </summary>
		public TzCommandError dbSelect(out TzDataTable dt)
		{
			dt = null;
			if (!this.GetSelectString())
				return this.err;
			this.err = this.dbFill(this.Table, out dt);
			return this.err;
		}

        /// <summary>
        /// For each chunk the SELECT is rebuilt with the next window of the split list and run;
        /// rows from every chunk are appended to one table created with the first chunk's
        /// structure.
        /// </summary>
        TzCommandError dbSelectSplit_local(out TzDataTable dt, IList list, bool isDistinct)
        {
            dt = null;
            try
            {
                _splitPosition = 0;
                _splitList = list;

                // Example with 25000 items: chunks start at 0, 10240 and 20480 with lengths 10240,
                // 10240 and 4520; after the third, the position 30720 exceeds the count and the
                // loop returns.
                int splitCount = list.Count / _splitCount + 1;
                for (int i = 0; i < splitCount; i++)
                {
                    _splitLength = _splitPosition + _splitCount < list.Count ? _splitCount : list.Count - _splitPosition;
                    if (!GetSelectString(isDistinct))
                        return err;
                    TzDataTable tdt = null;
                    err = dbFill(this.Table, out tdt);
                    if (err != TzCommandError.OK)
                        return err;
                    if (dt == null)
                        dt = new TzDataTable(tdt.Table);
                    foreach (TzDataRow row in tdt.Rows)
                        dt.Rows.Add(row);

                    _splitPosition += _splitCount;

                    if (_splitPosition > list.Count)
                        return err;
                }
                return err;
            }
            finally
            {
                // Clearing the split state in finally makes later builds use the whole criteria
                // list again, including after an early return or exception.
                _splitPosition = 0;
                _splitLength = 0;
                _splitList = null;
            }
        }

        /// <summary>
        /// Lists shorter than one chunk use the plain select. Example: 10239 items give 10239 /
        /// 10240 + 1 = 1, while 10240 items give 2 and take the split path. The list has to be the
        /// same object as the one in Criteria for the windowing to apply.
        /// </summary>
        public TzCommandError dbSelectSplit(out TzDataTable dt, IList list, bool isDistinct = false)
        {
            dt = null;
            int splitCount = list.Count / _splitCount + 1;
            if (splitCount == 1)
            {
                if(isDistinct)
                    return dbSelectDistinct(out dt);
                return dbSelect(out dt);
            }
            
            return dbSelectSplit_local(out dt, list, isDistinct);
        }

		/// <summary>
		/// Disposes the re-selected table; only the row written back by dbInsert(out DataTable)
		/// remains.
		/// </summary>
		public TzCommandError dbInsert()
		{
			DataTable dt = null;
			this.err = this.dbInsert(out dt);
			if (this.err != TzCommandError.OK)
				return this.err;
			if (dt != null)
				dt.Dispose();
			return this.err;
		}

		public TzCommandError dbInsertWithID()
		{
			DataTable dt = null;
			this.err = this.dbInsertWithID(out dt);
			if (this.err != TzCommandError.OK)
				return this.err;
			if (dt != null)
				dt.Dispose();
			return this.err;
		}

		public TzCommandError dbInsert(out TzDataTable dt)
		{
			dt = null;
			DataTable dt_ = null;
			this.err = dbInsert(out dt_);
			if (this.err != TzCommandError.OK)
				return this.err;
			if (dt_ != null)
			{
				dt = new TzDataTable(dt_);
				dt_.Dispose();
			}
			return this.err;
		}

		public TzCommandError dbInsertWithID(out TzDataTable dt)
		{
			dt = null;
			DataTable dt_ = null;
			this.err = dbInsertWithID(out dt_);
			if (this.err != TzCommandError.OK)
				return this.err;
			if (dt_ != null)
			{
				dt = new TzDataTable(dt_);
				dt_.Dispose();
			}
			return this.err;
		}

		/// <summary>
		/// Runs the restriction check, then inserts. A Guid key is generated here and written into
		/// the row before the INSERT is built; an int key comes back from SCOPE_IDENTITY and is
		/// written into the row afterwards. If selected or foreign fields are set, the criteria are
		/// replaced with key = new id and the row is read back into dt.
		/// </summary>
		public TzCommandError dbInsert(out DataTable dt)
		{
			dt = null;
			err = CheckRestriction(true);
			if (err != TzCommandError.OK) return err;
			object objID = -1;
			if (DataRow.PKey.Type == typeof(Guid))
			{
				DataRow.PKey.Value = objID = Guid.NewGuid();
			}
			CreateInsertString(false);
			switch (PKeyType)
			{
				case PKeyTypeEnum.GUID:
					err = this.dbExec();
					if (err != TzCommandError.OK)
						return this.err;
					break;
				case PKeyTypeEnum.INT:
					int intID = -1;
					err = this.dbExecAndSelect(out intID);
					if (err != TzCommandError.OK)
						return this.err;
					DataRow.PKey.Value = objID = intID;
					break;
				default:
					throw new Exception("TzDBManager.dbInsert");
			}
			if (this.SelFlt.Count > 0 || this.FrnFlt.Count > 0)
			{
				this.Criteria.Reset();
				this.Criteria.Add(dataRow.PKeyEnum, TzSQLOperator.EQUAL, objID, true);
				this.err = this.dbSelect(out dt);
			}
			return this.err;
		}

		/// <summary>
		/// Inserts the row's current key value explicitly; for int keys CreateInsertString wraps
		/// the statement in IDENTITY_INSERT. It re-reads by that key like dbInsert.
		/// </summary>
		public TzCommandError dbInsertWithID(out DataTable dt)
		{
			dt = null;
			err = CheckRestriction(true);
			if (err != TzCommandError.OK) return err;
			object objID = -1;
			objID = DataRow.PKey.Value;
			CreateInsertString(true);
			err = this.dbExec();
			if (err != TzCommandError.OK) return this.err;
			if (this.SelFlt.Count > 0 || this.FrnFlt.Count > 0)
			{
				this.Criteria.Reset();
				this.Criteria.Add(dataRow.PKeyEnum, TzSQLOperator.EQUAL, objID, true);
				this.err = this.dbSelect(out dt);
			}
			return this.err;
		}


		public TzCommandError dbUpdate()
		{
			int rowCount = 0;
			return this.dbUpdate(out rowCount);
		}

		/// <summary>
		/// The re-select uses the same criteria as the update, so dt holds the rows those criteria
		/// match after the update.
		/// </summary>
		public TzCommandError dbUpdate(out DataTable dt)
		{
			dt = null;
			this.err = this.dbUpdate();
			if (this.err != TzCommandError.OK)
				return this.err;
			if (this.SelFlt.Count > 0 || this.FrnFlt.Count > 0)
				this.err = this.dbSelect(out dt);
			return this.err;
		}

		public TzCommandError dbUpdate(out TzDataTable dt)
		{
			dt = null;
			DataTable dt_ = null;
			this.err = this.dbUpdate(out dt_);
			if (this.err != TzCommandError.OK)
				return this.err;
			if (dt_ != null)
			{
				dt = new TzDataTable(dt_);
				dt_.Dispose();
			}
			return this.err;
		}

		/// <summary>
		/// Set only by the first constructor; when true, Check reports OK before execution
		/// regardless of DBInfo's state.
		/// </summary>
		private readonly bool m_ignore;

		/// <summary>
		/// countRows stays -1 when the checks fail or no update fields are set; otherwise it is the
		/// row count from ExecuteNonQuery.
		/// </summary>
		public TzCommandError dbUpdate(out int countRows)
		{
			countRows = -1;
			err = CheckRestriction(false);
			if (err != TzCommandError.OK) return err;
			if (!CreateUpdateString())
				return this.err;
			this.err = this.dbExec(out countRows);
			return this.err;
		}

		/// <summary>
		/// The coincidence criteria added by the builder stay in Criteria after this call.
		/// </summary>
		public TzCommandError dbCheckCoincidence(out DataTable dt, TzFilter coincedenceFilter)
		{
			dt = null;
			if (!GetCoincedenceString(coincedenceFilter))
				return this.err;
			return this.dbFill(this.tableName, out dt);
		}

		/// <summary>
		/// isExist is true only when the single "tableCount" value is positive; a failed query or
		/// empty result leaves it false.
		/// </summary>
		public TzCommandError dbCheckTableOnExisting(string tableName, out bool isExist)
		{
			isExist = false; DataTable dt = null;
			if (!this.GetCheckTableOnExistingString(tableName))
				return this.err;
			err = this.dbFill("Result", out dt);
			if (err != TzCommandError.OK) return err;
			if (dt == null || dt.Rows.Count == 0) return this.err;
			if (((int)dt.Rows[0]["tableCount"]) > 0)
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
		/// No restriction check runs, and the license check is suspended for this execution and
		/// then restored. With no criteria, every row of the table is deleted.
		/// </summary>
		public TzCommandError dbDelete()
		{
			this.GetDeleteString();
			bool checkLicense = CheckLicense;
			CheckLicense = false;
			err = this.dbExec();
			CheckLicense = checkLicense;
			return this.err;
		}


        /// <summary>
        /// Deletes in chunks of the split list, with the license check suspended; the finally block
        /// restores it and clears the split state even after an error.
        /// </summary>
        public TzCommandError dbDeleteSplit(ArrayList list)
        {
            int splitCount = list.Count / _splitCount + 1;
            if (splitCount == 1)
                return dbDelete();

            bool checkLicense = CheckLicense;
            CheckLicense = false;
            try
            {
                _splitPosition = 0;
                _splitList = list;

                for (int i = 0; i < splitCount; i++)
                {
                    _splitLength = _splitPosition + _splitCount < list.Count ? _splitCount : list.Count - _splitPosition;
                    GetDeleteString();
                    err = dbExec();
                    if (err != TzCommandError.OK)
                        return err;
                    _splitPosition += _splitCount;

                    if (_splitPosition > list.Count)
                        return err;
                }
                return err;
            }
            finally
            {
                _splitPosition = 0;
                _splitLength = 0;
                _splitList = null;

                CheckLicense = checkLicense;
            }
        }
        /// <summary>
        /// count stays 0 unless the query succeeded with exactly one row; the cast expects count(*)
        /// to come back as int.
        /// </summary>
        public TzCommandError dbCount(out int count)
        {
            this.GetCountString();
            DataTable dt = null;
            count = 0;
            this.err = this.dbFill(this.tableName, out dt);
            if (dt != null && dt.Rows.Count == 1 && this.err == TzCommandError.OK)
            {
                count = (int)dt.Rows[0][0];
                dt.Dispose();
            }
            return this.err;
        }

        /// <summary>
        /// Converts the summed result to a TzDataTable and disposes the intermediate DataTable.
        /// </summary>
        public TzCommandError dbSum(out TzDataTable dt)
        {
            dt = null;
            DataTable dt_ = null;
            if (!this.GetSumString())
                return this.err;
            this.err = this.dbFill(this.tableName, out dt_);
            if (dt_ != null)
            {
                dt = new TzDataTable(dt_);
                dt_.Dispose();
            }
            return this.err;
        }

        public TzCommandError dbSum(out DataTable dt)
        {
            dt = null;
            if (!this.GetSumString())
                return this.err;
            this.err = this.dbFill(this.tableName, out dt);
            return this.err;
        }

        //----------------------------------------------
        //   метод заполнения таблицы(datatable) SQL- запросом
        //   SQL- запрос с полями содержащими заголовки для формирования таблицы DataTable
        public TzCommandError dbFill(string tableName, out DataTable dt)
        {
            // Order of checks: license first (a failure becomes OK with an empty table schema when
            // HideLicenseError is on), then DBInfo state, then the adapter fill. A thread abort
            // sets ABORT and is rethrown; a SqlException sets err and is rethrown only when
            // catchExceptions is false.
            TzTypesSettings.Trace("BEGIN", Table);
            try
            {
                dt = null;
                err = CheckLicensing();
                if (err != TzCommandError.OK)
                {
                    // The empty result uses the schema of the selected and foreign fields when a
                    // row exists, so callers can still bind columns.
                    if (HideLicenseError)
                    {
                        if (dataRow != null)
                            dt = dataRow.CreateTableSchema(TzFilter.EmptyFilter | SelFlt | FrnFlt);
                        else
                            dt = new DataTable(tableName);
                        return TzCommandError.OK;
                    }
                    return err;
                }
                err = Check(null);
                if (err != TzCommandError.OK)
                    return err;

                try
                {
                    using (SqlDataAdapter sqlda = new SqlDataAdapter(cmd))
                    {
                        dt = new DataTable(tableName);

                        TzTypesSettings.Trace(CommandText);
                        sqlda.Fill(dt);
                    }

                    // The dbID column is added after the fill, with every row set to this
                    // database's id.
                    if (this.AutoSetDBID)
                    {
                        dt.Columns.Add("dbID", typeof(string));
                        foreach (DataRow row in dt.Rows)
                        {
                            row["dbID"] = dbInfo.DatabaseID;
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    err = TzCommandError.ABORT;
                    throw;
                }
                catch (SqlException ex)
                {
                    err = Check(ex);
                    if (!catchExceptions)
                        throw;
                }
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}

		/// <summary>
		/// Fills a TzDataTable through a data reader. Each result column is matched by name to the
		/// table's field index; columns unknown to the table get index -1 and are skipped. A
		/// license failure with HideLicenseError returns an empty table with OK. Only SqlException
		/// is caught.
		/// </summary>
		public TzCommandError dbFill(Enum tableEnum, out TzDataTable dt)
		{
			TzTypesSettings.Trace("BEGIN", Table);
			dt = null;
			err = CheckLicensing();
			if (err != TzCommandError.OK)
			{
				if (HideLicenseError)
				{
					dt = new TzDataTable(tableEnum);
					return TzCommandError.OK;
				}
				return err;
			}
			err = Check(null);
			if (err != TzCommandError.OK)
				return err;

			try
			{
				dt = new TzDataTable(tableEnum);

				using (SqlDataReader sqldr = cmd.ExecuteReader())
				{
                    if (sqldr.HasRows)
                    {
                        TzTypesSettings.Trace(CommandText);
                        int fieldCount = sqldr.FieldCount;

                        List<TzDataColumn> cols = new List<TzDataColumn>(fieldCount);
                        for (int i = 0; i < fieldCount; i++)
                        {
                            Type dataType = sqldr.GetFieldType(i);
                            string name = sqldr.GetName(i);
                            int index = -1;

                            TzTableInfo tableInfo = TzTableProvider.Instance[tableEnum];

                            // A name present in AllStringEnum takes that field's index, so aliases
                            // in the SELECT have to match field names to be kept.
                            if (tableInfo.AllStringEnum.ContainsKey(name))
                            {
                                index = tableInfo[name].Index;
                            }

                            cols.Add(new TzDataColumn(sqldr.GetName(i), sqldr.GetFieldType(i), index));
                        }
                        while (sqldr.Read())
                        {
                            object o = null;
                            TzDataRow row = dt.NewRow();
                            dt.Rows.AddRow(row);

                            for (int i = 0; i < fieldCount; i++)
                            {
                                TzDataColumn col = cols[i];
                                if(col.Index != -1)
                                {
                                    // NULL values are not written, so such fields keep the value a
                                    // new row starts with.
                                    if (!sqldr.IsDBNull(i))
                                    {
                                        o = sqldr[i];
                                        row.SetValue(col.Index, o);
                                    }
                                }
                            }
                        }
                    }
				}
				// Writes the database id into the row's "dbID" field; the table's fields must
				// include one, because it is not created here.
				if (this.AutoSetDBID)
				{
					foreach (TzDataRow row in dt.Rows)
					{
						row["dbID"].Value = dbInfo.DatabaseID;
					}
				}
			}
			catch (SqlException Ex)
			{
				err = Check(Ex);
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
			return err;
		}

		//	метод выполнения SQL запроса , в котором не нужно заполнять данными таблицу
		public TzCommandError dbExec()
		{
			// Runs the license and state checks, then ExecuteNonQuery; a SqlException is turned
			// into the returned error, and other exceptions propagate.
			TzTypesSettings.Trace("BEGIN", Table);
			try
			{
				err = CheckLicensing();
				if (err != TzCommandError.OK) return err;
				err = Check(null);
				if (err != TzCommandError.OK) return err;

				try
				{
					TzTypesSettings.Trace(CommandText);
					cmd.ExecuteNonQuery();
				}
				catch (SqlException Ex)
				{
					err = Check(Ex);
				}
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}

		/// <summary>
		/// countRows is -1 when a check fails or the statement throws; otherwise it is the
		/// affected-row count.
		/// </summary>
		public TzCommandError dbExec(out int countRows)
		{
			TzTypesSettings.Trace("BEGIN", Table);
			try
			{
				countRows = -1;
				err = CheckLicensing();
				if (err != TzCommandError.OK) return err;
				err = Check(null);
				if (err != TzCommandError.OK)
					return err;
				countRows = -1;
				try
				{
					TzTypesSettings.Trace(CommandText);
					countRows = cmd.ExecuteNonQuery();
				}
				catch (SqlException Ex)
				{
					err = Check(Ex);
				}
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}


		/// <summary>
		/// Runs arbitrary text with only the DBInfo state check, no license check. Parameters
		/// already on cmd remain attached. The local err is what gets returned, while Check also
		/// writes the field.
		/// </summary>
		public TzCommandError dbExecToDataTable(string cmdText, out DataTable dt, string tableName = null)
		{
			TzCommandError err = TzCommandError.OK;
			dt = null;
			TzTypesSettings.Trace("BEGIN", Table);
			try
			{
				err = Check(null);
				if (err != TzCommandError.OK)
					return err;
				CommandText = cmdText;

				try
				{
					TzTypesSettings.Trace(CommandText);
					using (SqlDataAdapter sqlda = new SqlDataAdapter(cmd))
					{
						dt = new DataTable(tableName);
						sqlda.Fill(dt);
					}
				}
				catch (SqlException Ex)
				{
					err = Check(Ex);
				}
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}

		/// <summary>
		/// Each result set becomes a table in the DataSet, which is named "DS" unless a name is
		/// given.
		/// </summary>
		public TzCommandError dbExecToDataSet(string cmdText, out DataSet ds, string dataSetName = null)
		{
			TzCommandError err = TzCommandError.OK;
			ds = null;
			TzTypesSettings.Trace("BEGIN", Table);
			try
			{
				err = Check(null);
				if (err != TzCommandError.OK)
					return err;
				CommandText = cmdText;

				try
				{
					TzTypesSettings.Trace(CommandText);
					using (SqlDataAdapter sqlda = new SqlDataAdapter(cmd))
					{
						ds = new DataSet(dataSetName == null ? "DS" : dataSetName);
						sqlda.Fill(ds);
					}
				}
				catch (SqlException Ex)
				{
					err = Check(Ex);
				}
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}

		/// <summary>
		/// Appends "; SELECT SCOPE_IDENTITY()" so the insert and the identity lookup run in one
		/// batch and scope. The state is checked again after execution, and the parameters are
		/// cleared only on success. SCOPE_IDENTITY comes back as a decimal, which Convert.ToInt32
		/// converts.
		/// </summary>
		public TzCommandError dbExecAndSelect(out int intID)
		{
			TzTypesSettings.Trace("BEGIN", Table);
			try
			{
				intID = -1;
				err = CheckLicensing();
				if (err != TzCommandError.OK) return err;
				err = Check(null);
				if (err != TzCommandError.OK) return err;
				intID = -1;

				try
				{
					TzTypesSettings.Trace(CommandText);
					cmd.CommandText += "; SELECT SCOPE_IDENTITY()";
					object identity = cmd.ExecuteScalar();
					// A state error after execution returns before the identity is converted,
					// leaving intID at -1.
					err = Check(null);
					if (err != TzCommandError.OK) return err;
					cmd.Parameters.Clear();
					//  не совсем правильное приведение - для больших таблиц нужны long
					intID = Convert.ToInt32(identity);
				}
				catch (SqlException Ex)
				{
					err = Check(Ex);
				}
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}

		/// <summary>
		/// A null or DBNull scalar gives false, any non-zero int gives true; the cast expects an
		/// int result, so "SELECT 1" yields true.
		/// </summary>
		public TzCommandError dbExecScalar(out bool boolState)
		{
			TzTypesSettings.Trace("BEGIN", Table);
			try
			{
				boolState = false;
				err = CheckLicensing(); if (err != TzCommandError.OK) return err;
				err = Check(null);
				if (err != TzCommandError.OK)
					return err;

				try
				{
					TzTypesSettings.Trace(CommandText);
					object scalar = cmd.ExecuteScalar();
					int intID = (scalar == null || scalar == DBNull.Value) ? 0 : (int)scalar;
					boolState = intID != 0 ? true : false;
				}
				catch (SqlException Ex)
				{
					err = Check(Ex);
				}
				return err;
			}
			finally
			{
				TzTypesSettings.Trace("END", Table);
			}
		}

		/// <summary>
		/// Turns IDENTITY_INSERT on for this table through dbExec, so the usual license and state
		/// checks apply; dbIdentityOff turns it off again.
		/// </summary>
		public TzCommandError dbIdentityOn()
		{
			CommandText = TzFormat.CreateText("SET IDENTITY_INSERT [{0}] ON", TableName);
			return this.dbExec();
		}

		public TzCommandError dbIdentityOff()
		{
			CommandText = TzFormat.CreateText("SET IDENTITY_INSERT [{0}] OFF", TableName);
			return this.dbExec();
		}

		/// <summary>
		/// Reseeds the table's identity to startValue with DBCC CHECKIDENT.
		/// </summary>
		public TzCommandError dbIdentityReset(int startValue)
		{
			CommandText = TzFormat.CreateText("DBCC CHECKIDENT ('{0}',RESEED, {1})",
												TableName, startValue);
			return this.dbExec();
		}

		/// <summary>
		/// Creates the rank-keyed table for the current selected and foreign fields.
		/// </summary>
		public TzCommandError dbCreateTemporary(string tableName)
		{
			if (!this.GetCreateString(tableName))
				return this.err;
			this.err = this.dbExec();
			return this.err;
		}

		/// <summary>
		/// Drops the table only when the existence test finds it.
		/// </summary>
		public TzCommandError dbCheckAndDeleteTable(string tableName)
		{
			if (!this.GetCheckAndDeleteString(tableName))
				return this.err;
			this.err = this.dbExec();
			return this.err;
		}

		public TzCommandError dbDropTable(string tableName)
		{
			if (!this.GetDropString(tableName))
				return this.err;
			this.err = this.dbExec();
			return this.err;
		}

		/// <summary>
		/// rowsCount is the number of rows the INSERT ... SELECT wrote, or -1 when execution fails
		/// after the build.
		/// </summary>
		public TzCommandError dbInsertIntoTable(string tableName, Enum immediateCriteriaField, out int rowsCount)
		{
			rowsCount = 0;
			if (!this.GetInsertIntoString(tableName, immediateCriteriaField))
				return this.err;
			this.err = this.dbExec(out rowsCount);
			return this.err;
		}

		/// <summary>
		/// The returned DataTable is named after the manager's table, not the rank table being
		/// read.
		/// </summary>
		public TzCommandError dbSelectAll(string tableName, int from, int until, out DataTable dt)
		{
			dt = null;
			if (!this.GetSelectAllString(tableName, from, until))
				return this.err;
			this.err = this.dbFill(this.tableName, out dt);
			return this.err;
		}

		/// <summary>
		/// Reads the rank table's row whose idColumnName column equals id.
		/// </summary>
		public TzCommandError dbSelectAllById(string tableName, string idColumnName, object id, out DataTable dt)
		{
			dt = null;
			if (!this.GetSelectAllByIdString(tableName, idColumnName, id))
				return this.err;
			this.err = this.dbFill(this.tableName, out dt);
			return this.err;
		}

		/// <summary>
		/// Public builder that only prepares cmd; dbCheckTableOnExisting runs it and reads the
		/// tableCount column.
		/// </summary>
		public bool GetCheckTableOnExistingString(string tableName)
		{
			CreateSqlCommand("SELECT " + " COUNT(*) AS tableCount FROM " + " INFORMATION_SCHEMA.TABLES WHERE table_name = '" + GetTableName(tableName).Replace("'", "''") + "'");
			return true;
		}
	}
}
