/*
 * Pre-validates the rows of a DataSet against the tables they reference. Construction collects the
 * filtered tables and, recursively, every table they reference into TzValidationTable objects, and
 * indexes their JOINs by referenced table. Validate(DataSet) builds a fresh TzValidationCache over
 * that DataSet and validates each filtered table row by row, stopping at the first error. The
 * cache resolves a referenced row from the DataSet itself, then from each source's DataSet,
 * loading it from that client's database through IDBManager when needed, or creates it. It then
 * copies the row into the validation DataSet under a new primary key. Validation status, origin
 * and origin client are kept in extra columns added to the rows' tables on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// Summary description for TzPreValidator.
    /// </summary>
    /// 
    public class TzPreValidator : IEnumerable
    {
        /// <summary>
        /// Passed to the cache's Validate; when true and recursive validation is on, a referenced
        /// row that is found nowhere is created through CreateReferenceRow.
        /// </summary>
        public bool CreateNonExisting = true;
        /// <summary>
        /// When false, the cache neither moves nor creates rows in its fallback lookup, and it does
        /// not call validationInfo.Validate on the rows found.
        /// </summary>
        public bool RecursiveValidation = true;
        /// <summary>
        /// Resolves client GUIDs to database managers and client IDs.
        /// </summary>
        private IDBInfoProvider m_dbInfoProvider;
        /// <summary>
        /// Keyed by table enum; holds the filtered tables plus every table reachable through
        /// references.
        /// </summary>
        private Hashtable m_htValidationTables;
        /// <summary>
        /// Keyed by referenced table enum; each value is a List of the JOINs that point at that
        /// table.
        /// </summary>
        private Hashtable m_htReferencedJOINs;
        private TzFilter m_tableFilter;
        private List<TzValidationSource> m_sources = new List<TzValidationSource>();
        /// <summary>
        /// Per-client cache of database managers, filled by GetDBM.
        /// </summary>
        private IDictionary<Guid, IDBManager> m_dbms = new Dictionary<Guid, IDBManager>();

        /// <summary>
        /// Extra column names added to DataTables on demand; COLUMN_ID holds a database row's own
        /// primary key after MoveRow has given it a new one.
        /// </summary>
        public const string COLUMN_ID = "validationRowID";
        public const string COLUMN_STATUS = "validationRowStatus";
        public const string COLUMN_SOURCE = "validationRowSource";
        public const string COLUMN_SOURCE_CLIENT_GUID = "validationClientGUID";

        /// <summary>
        /// Created anew by each Validate(DataSet) call; the methods that forward to it expect that
        /// call to have happened.
        /// </summary>
        protected TzValidationCache m_cache;

        /// <summary>
        /// Builds a single source from the client GUID and the fiscal year and VAT period FIDs.
        /// </summary>
        public TzPreValidator(IDBInfoProvider dbInfoProvider, Guid clientGuid, int fiscalYearFID, int vatPeriodYearFID, TzFilter tableFiler) {
            var sources = new List<TzValidationSource>();
            sources.Add(new TzValidationSource(clientGuid, fiscalYearFID, vatPeriodYearFID, null, null));
            Init(dbInfoProvider, tableFiler, sources);
        }

        public TzPreValidator(IDBInfoProvider dbInfoProvider, List<TzValidationSource> sources, TzFilter tableFiler) {
            Init(dbInfoProvider, tableFiler, sources);
        }

        public List<TzValidationSource> Sources {
            get {
                return m_sources;
            }
        }

        public TzFilter ValidationFilter {
            get {
                return m_tableFilter;
            }
        }

        /// <summary>
        /// Gives null for a table enum that was never registered.
        /// </summary>
        public TzValidationTable this[Enum tableEnum] {
            get {
                return m_htValidationTables[tableEnum] as TzValidationTable;
            }
        }

        protected Hashtable ValidationTables {
            get {
                return m_htValidationTables;
            }
        }

        protected Hashtable ReferencedJOINs {
            get {
                return m_htReferencedJOINs;
            }
        }

        internal void ChangeValidationFieldsValue(Enum field, object prevValue, object newValue) {
            m_cache.ChangeValidationFieldsValue(field, prevValue, newValue);
        }

        //determine the tables affected by the tablefilter and call Validate for all such tables
        public TzCommandError Validate(DataSet ds) {
            // Each call replaces the cache, so a validator can be reused for another DataSet.
            m_cache = new TzValidationCache(this, ds);
            TzCommandError cmdErr = TzCommandError.OK;

            TzFilter validationFilter = new TzFilter();
            // When both Invoice and Transaction are filtered, Invoice is skipped where it appears
            // and added together with Transaction at the point where Transaction is reached.
            if (m_tableFilter.Contains(TzTable.Invoice) && m_tableFilter.Contains(TzTable.Transaction)) {
                foreach (Enum myEnum in m_tableFilter) {
                    if (myEnum.Equals(TzTable.Invoice))
                        continue;
                    else if (myEnum.Equals(TzTable.Transaction)) {
                        validationFilter |= TzTable.Invoice;
                        validationFilter |= TzTable.Transaction;
                    } else
                        validationFilter |= myEnum;
                }
            } else
                validationFilter = m_tableFilter;

            // The first table that fails stops the run and its error is returned.
            foreach (Enum table in validationFilter) {
                cmdErr = Validate(table);
                if (cmdErr != TzCommandError.OK)
                    return cmdErr;
            }
            return TzCommandError.OK;
        }

        //Validate all the rows in the table specified by a tableEnum
        private TzCommandError Validate(Enum tableEnum) {
            TzCommandError cmdErr = TzCommandError.OK;

            // Tables missing from the DataSet, or not validatable in their current shape, count as
            // success.
            TzValidationTable valTable = m_htValidationTables[tableEnum] as TzValidationTable;
            DataTable dt = m_cache[tableEnum];
            if (dt == null)
                return TzCommandError.OK;

            if (!valTable.IsValidatable(dt)) {
                return TzCommandError.OK;
            }

            for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++) {
                cmdErr = valTable.ValidateRow(dt.Rows[rowIndex]);
                if (cmdErr != TzCommandError.OK)
                    return cmdErr;
            }
            return TzCommandError.OK;
        }

        //Validate the row in the source table. According to updated values of the validated columns, validate all the rows in tables that refer to it.
        //Validate all the rows in relate tables that refer to this row.
        public TzCommandError Validate(TzValidationInfoAttribute validationInfo) {
            // Resolves one reference with the current CreateNonExisting and RecursiveValidation
            // settings.
            return m_cache.Validate(validationInfo, CreateNonExisting, RecursiveValidation);
        }

        /// <summary>
        /// Reloads a row from the source client's database: the validation table configures the
        /// query for client ID, fiscal year and VAT period, the row's identity is added as
        /// criterion, and the first returned row is imported into dr.
        /// </summary>
        public TzCommandError FillRow(TzDataRow dr, TzValidationSource source) {
            TzValidationTable table = this[dr.TableEnum];

            TzCommandError cmdErr = TzCommandError.OK;
            IDBManager db;
            // GetDBM reuses a cached manager, and Reset clears any earlier query state before the
            // new query is built.
            cmdErr = GetDBM(source.clientGUID, out db);
            if (cmdErr != TzCommandError.OK)
                return cmdErr;
            db.Reset();
            table.FillDbm(db, GetClientID(source.clientGUID), source.fiscalYearFID, source.vatPeriodFID);
            db.Criteria.AddRowIdentity(dr);
            DataTable dt;
            cmdErr = db.dbSelect(out dt);
            if (cmdErr != TzCommandError.OK)
                return cmdErr;

            dr.Import(dt.Rows[0], false);

            return TzCommandError.OK;
        }

        //Validate the validationrow in the table with the same tablename as the schema of the validationRow
        public TzCommandError Validate(DataRow validationRow) {
            // Maps the row's table name to its enum and lets that validation table validate the
            // row.
            return (m_htValidationTables[TzTableProvider.Instance.GetTableEnum(validationRow.Table.TableName)] as TzValidationTable).ValidateRow(validationRow);
        }

        //Commit the validated values to the referenced table in the cache
        public void CommitValidation(TzValidationInfoAttribute validationInfo) {
            m_cache.CommitValidation(validationInfo);
        }

        public void MoveValidationErrors(TzErrorProtocol errProtocol) {
            // Errors for tables that this validator does not know are left where they are.
            if (m_htValidationTables.Contains(errProtocol.TableEnum))
                this[errProtocol.TableEnum].MoveErrors(errProtocol);
        }

        /// <summary>
        /// An empty GUID returns OK with a null manager. A manager is cached only after a
        /// successful, non-null lookup, so a failed lookup is retried on the next call.
        /// </summary>
        public TzCommandError GetDBM(Guid clientGuid, out IDBManager dbm) {
            TzCommandError ret = TzCommandError.OK;
            dbm = null;

            if (clientGuid == Guid.Empty)
                return ret;

            if (m_dbms.ContainsKey(clientGuid))
                dbm = m_dbms[clientGuid];
            else {
                ret = m_dbInfoProvider.GetDBMByClientGuid(clientGuid, out dbm);
                if (ret == TzCommandError.OK && dbm != null)
                    m_dbms.Add(clientGuid, dbm);
            }
            return ret;
        }

        public int GetClientID(Guid clientGuid) {
            return m_dbInfoProvider.GetClientIDByGuid(clientGuid);
        }

        public static TzValidationState GetValidationState(DataRow validationRow) {
            // The Get helpers fall back to a default when the column is missing or DBNull; stored
            // values must be boxed int or Guid for the casts to succeed.
            if (validationRow.Table.Columns.Contains(COLUMN_STATUS) && !Convert.IsDBNull(validationRow[COLUMN_STATUS]))
                return (TzValidationState)(int)validationRow[COLUMN_STATUS];
            else
                return TzValidationState.NotValidated;
        }

        public static TzValidatedFrom GetValidationSource(DataRow validationRow) {
            if (validationRow.Table.Columns.Contains(COLUMN_SOURCE) && !Convert.IsDBNull(validationRow[COLUMN_SOURCE]))
                return (TzValidatedFrom)(int)validationRow[COLUMN_SOURCE];
            else
                return TzValidatedFrom.Unknown;
        }

        public static Guid GetValidationSourceClientGuid(DataRow validationRow) {
            if (validationRow.Table.Columns.Contains(COLUMN_SOURCE_CLIENT_GUID) && !Convert.IsDBNull(validationRow[COLUMN_SOURCE_CLIENT_GUID]))
                return (Guid)validationRow[COLUMN_SOURCE_CLIENT_GUID];
            else
                return Guid.Empty;
        }

        public static object GetValidationID(DataRow dr) {
            return dr[COLUMN_ID];
        }

        /// <summary>
        /// Adding the column changes the schema of the whole table, not only this row.
        /// </summary>
        public static void SetValidationState(DataRow validationRow, TzValidationState state) {
            if (!validationRow.Table.Columns.Contains(COLUMN_STATUS))
                validationRow.Table.Columns.Add(COLUMN_STATUS, typeof(int));
            validationRow[COLUMN_STATUS] = (int)state;
        }

        public static void SetValidationSource(DataRow validationRow, TzValidatedFrom source) {
            if (!validationRow.Table.Columns.Contains(COLUMN_SOURCE))
                validationRow.Table.Columns.Add(COLUMN_SOURCE, typeof(int));
            // The first origin written wins; a null or zero value counts as unset. For example, a
            // row already marked XMLSource keeps that mark.
            if (validationRow.IsNull(COLUMN_SOURCE) || (int)validationRow[COLUMN_SOURCE] == 0)
                validationRow[COLUMN_SOURCE] = (int)source;
        }

        /// <summary>
        /// The origin is set only if still unset, but the client GUID is always overwritten.
        /// </summary>
        public static void SetValidationDBSource(DataRow validationRow, Guid clientGuid) {
            SetValidationSource(validationRow, TzValidatedFrom.DBSource);
            if (!validationRow.Table.Columns.Contains(COLUMN_SOURCE_CLIENT_GUID))
                validationRow.Table.Columns.Add(COLUMN_SOURCE_CLIENT_GUID, typeof(Guid));
            validationRow[COLUMN_SOURCE_CLIENT_GUID] = clientGuid;
        }

        /// <summary>
        /// Follows a chain of foreign references: if the enum is among its own table's secondary
        /// filters and its enum type is marked foreign, the referenced enum is checked in turn. A
        /// foreign enum without a reference attribute is not selectable; anything else is.
        /// </summary>
        public static bool IsSelectable(Enum referenceEnum) {
            foreach (Enum enumSecondary in TzTableProvider.Instance.FindTableInfoByFilter(referenceEnum).FilterSecondary) {
                if (enumSecondary.Equals(referenceEnum) && TzAttributProvider.GetSetupTableAttribute(enumSecondary.GetType()).isForeign) {
                    TzReferenceAttribute refAttribute = TzAttributProvider.GetReferenceAttribute(enumSecondary);
                    if (refAttribute == null)
                        return false;
                    return IsSelectable(refAttribute.ReferenceEnum);
                }
            }
            return true;
        }

        /// <summary>
        /// True as soon as any table whose name the table provider knows is validatable; the
        /// throwaway validation tables are built without a validator.
        /// </summary>
        public static bool IsValidatable(DataSet ds) {
            foreach (System.Data.DataTable dt in ds.Tables) {
                if (TzTableProvider.Instance.ContainTable(dt.TableName)) {
                    TzValidationTable newValidationTable = new TzValidationTable(TzTableProvider.Instance.GetTableEnum(dt.TableName));
                    if (newValidationTable.IsValidatable(dt))
                        return true;
                }
            }
            return false;
        }

        #region Private Members

        private void Init(IDBInfoProvider dbInfoProvider, TzFilter tableFiler, List<TzValidationSource> sources) {
            // Null or empty sources become one source with Guid.Empty and -1 for both FIDs, so
            // Sources is never empty. Database loading and GetDBM then do nothing for that source.
            if (sources == null)
                sources = new List<TzValidationSource>();
            if (sources.Count == 0)
                sources.Add(new TzValidationSource(Guid.Empty, -1, -1, null, null));

            this.m_sources = sources;
            m_dbInfoProvider = dbInfoProvider;
            m_tableFilter = tableFiler;

            m_htValidationTables = new Hashtable();
            m_htReferencedJOINs = new Hashtable();

            // The tables must be collected before the JOINs, because FillReferencedJOINs reads
            // them.
            FillValidationTables(m_htValidationTables, m_tableFilter);
            FillReferencedJOINs(m_htValidationTables, m_htReferencedJOINs);
        }

        private void FillValidationTables(Hashtable htTables, TzFilter filter) {
            foreach (Enum tableEnum in filter) {
                // The Contains check creates each table once and ends the recursion on references
                // that loop back.
                if (!htTables.Contains(tableEnum)) {
                    TzValidationTable newTable = new TzValidationTable(this, tableEnum);
                    htTables.Add(tableEnum, newTable);
                    // Recurses into the tables this one references, so they are validated as well.
                    FillValidationTables(htTables, newTable.GetReferenceTablesFilter());
                }
            }
        }

        //For each referenced table, get the JOINs that refer to it.
        private void FillReferencedJOINs(Hashtable htTables, Hashtable htJOINs) {
            foreach (TzValidationTable table in htTables.Values) {
                foreach (TzValidationJOIN join in table.ValidationJOINs) {
                    List<TzValidationJOIN> colJoin = null;
                    if (htJOINs.ContainsKey(join.ReferenceTable))
                        colJoin = htJOINs[join.ReferenceTable] as List<TzValidationJOIN>;
                    else {
                        colJoin = new List<TzValidationJOIN>();
                        htJOINs.Add(join.ReferenceTable, colJoin);
                    }
                    colJoin.Add(join);
                }
            }
        }

        #endregion

        /// <summary>
        /// Enumerates the TzValidationTable values in Hashtable order, which is not defined.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return m_htValidationTables.Values.GetEnumerator();
        }
    }

    /// <summary>
    /// Cached validation data. Manipulates the validation tables in the DataSet.
    /// Looks up referenced rows in the DataSet or in the sources' databases, or creates them,
    /// moves them into the DataSet and assigns their primary keys.
    /// Gets info from validation rows, e.g. Status, how a row is being validated.
    /// </summary>
    public class TzValidationCache {
        /// <summary>
        /// The DataSet being validated; moved and created rows end up here.
        /// </summary>
        private DataSet m_validationDS;
        private TzPreValidator m_validator;

        public TzValidationCache(TzPreValidator validator, DataSet validationDS) {
            this.m_validationDS = validationDS;
            m_validator = validator;
        }

        /// <summary>
        /// Looks a table up by its configured name; CheckTable may add a primary key column as a
        /// side effect.
        /// </summary>
        public DataTable this[Enum tableEnum] {
            get {
                return GetTableFromDS(tableEnum, m_validationDS);
            }
        }

        /// <summary>
        /// Finds the row a reference points at and validates the reference against it.
        /// Non-validatable references are resolved only by join, and only from their own client's
        /// database source. Validatable ones are first looked up by join and reference field in the
        /// validation DataSet. If that fails, the lookup is tried by reference field alone, then in
        /// each source's DataSet, and finally by creating a row. Errors from loading a source table
        /// are returned; the rest ends in OK.
        /// </summary>
        public TzCommandError Validate(TzValidationInfoAttribute validationInfo, bool createNonExisting, bool recursiveValidation) {
            TzCommandError cmdErr = TzCommandError.OK;
            DataRow[] validationRows = null;

            bool validatable = validationInfo.Validatable;
            if (!validatable && !validationInfo.ValidateByJoin) {
                return TzCommandError.OK;
            }

            if (!validatable && validationInfo.ValidateByJoin) {
                if (validationInfo.IsDBSource && validationInfo.ClientGUID != Guid.Empty) {
                    // SingleOrDefault throws if several sources share the GUID. If none matches,
                    // validationRows stays null and the general lookup below runs.
                    TzValidationSource source = this.m_validator.Sources.SingleOrDefault(s => s.clientGUID == validationInfo.ClientGUID);
                    if (source != null) {
                        cmdErr = CheckCacheRefrenceTable(validationInfo, source);
                        if (cmdErr != TzCommandError.OK)
                            return cmdErr;
                        // Looked up by DB ID, so the rows are detached copies; marking and moving
                        // them leaves source.DS unchanged.
                        validationRows = GetRowsFromDataSet(source.DS, validationInfo, true, true, true);
                        if (validationRows != null && validationRows.Length > 0) {
                            foreach (var row in validationRows)
                                TzPreValidator.SetValidationDBSource(row, source.clientGUID);
                            this.m_validator.Validate(MoveRow(validationRows[0]));
                        } else {
                            return TzCommandError.OK;
                        }
                    }
                } else {
                    return TzCommandError.OK;
                }
            } else {
                validationRows = GetRowsFromDataSet(m_validationDS, validationInfo, true, true, false);
                if (validationRows != null && validationRows.Length > 0) {
                    foreach (DataRow validationRow in validationRows) {
                        TzPreValidator.SetValidationSource(validationRow, TzValidatedFrom.XMLSource);
                    }
                }
            }

            // Fallback chain: reference field alone in the validation DataSet, then each source in
            // order. A source is searched by reference field, and if it is the reference's own
            // client, also by join, reference and DB ID. The first hit stops the loop.
            if (validationRows == null || validationRows.Length == 0) {
                validationRows = GetRowsFromDataSet(m_validationDS, validationInfo, false, true, false);
                if (validationRows != null && validationRows.Length > 0) {
                    foreach (DataRow validationRow in validationRows) {
                        TzPreValidator.SetValidationSource(validationRow, TzValidatedFrom.XMLSource);
                    }
                }
                if (validationRows == null || validationRows.Length == 0) {
                    foreach (TzValidationSource source in this.m_validator.Sources) {
                        cmdErr = CheckCacheRefrenceTable(validationInfo, source);
                        if (cmdErr != TzCommandError.OK)
                            return cmdErr;
                        validationRows = GetRowsFromDataSet(source.DS, validationInfo, false, true, false);
                        if (validationRows != null && validationRows.Length > 0) {
                            foreach (var row in validationRows)
                                TzPreValidator.SetValidationDBSource(row, source.clientGUID);
                            break;
                        } else if (validationInfo.IsDBSource && validationInfo.ClientGUID == source.clientGUID) {
                            validationRows = GetRowsFromDataSet(source.DS, validationInfo, true, true, true);
                            if (validationRows != null && validationRows.Length > 0) {
                                foreach (var row in validationRows)
                                    TzPreValidator.SetValidationDBSource(row, source.clientGUID);
                                break;
                            }
                        }
                    }

                    if (recursiveValidation) {
                        // The ((… Length == 0) || == null) test means no row was found.
                        if (createNonExisting && ((validationRows != null && validationRows.Length == 0) || validationRows == null)) {
                            DataRow newValidationRow = validationInfo.CreateReferenceRow();
                            if (newValidationRow != null) {
                                TzPreValidator.SetValidationSource(newValidationRow, TzValidatedFrom.Created);
                                validationRows = new DataRow[] { newValidationRow };
                            }
                        }
                        if (validationRows != null && validationRows.Length > 0) {
                            // MoveRow inserts a copy under a new key. The lookup is therefore
                            // repeated in the validation DataSet to validate that copy instead of
                            // the source row, first by reference field, then by join and reference
                            // field.
                            MoveRow(validationRows[0]);
                            validationRows = GetRowsFromDataSet(m_validationDS, validationInfo, false, true, false);
                            if (validationRows != null && validationRows.Length > 0) {
                                this.m_validator.Validate(validationRows[0]);
                            } else {
                                validationRows = GetRowsFromDataSet(m_validationDS, validationInfo, true, true, false);
                                if (validationRows != null && validationRows.Length > 0) {
                                    this.m_validator.Validate(validationRows[0]);
                                }
                            }
                        }
                    }
                }
            }

            // The rows checked here are the ones from the last lookup, which may still belong to a
            // source DataSet.
            if (recursiveValidation && validationRows != null)
                validationInfo.Validate(validationRows);
            return TzCommandError.OK;
        }

        public void CommitValidation(TzValidationInfoAttribute validationInfo) {
            // Hands the referenced table of the validation DataSet to the attribute, which writes
            // the validated values into it.
            validationInfo.CommitValidation(this[validationInfo.ReferenceTable]);
        }

        //Copy the row into the table of the same name in the validation DataSet and assign its primary key.
        private DataRow MoveRow(DataRow row) {
            // The key is assigned on the passed row before it is imported, so a row taken directly
            // from a source DataSet has its key changed there too.
            TzDataRow dr = new TzDataRow(row);
            string pkColumnName = TzAttributProvider.GetName(dr.PKeyEnum);
            // For database rows the original key is saved in COLUMN_ID, typed Guid or int like the
            // key, so the database identity survives the new key.
            if (TzPreValidator.GetValidationSource(row) == TzValidatedFrom.DBSource) {
                if (!row.Table.Columns.Contains(TzPreValidator.COLUMN_ID)) {
                    if (dr.IsGuid)
                        row.Table.Columns.Add(TzPreValidator.COLUMN_ID, typeof(Guid));
                    else
                        row.Table.Columns.Add(TzPreValidator.COLUMN_ID, typeof(int));
                }
                row[TzPreValidator.COLUMN_ID] = row[pkColumnName];
            }
            DataTable targetTable = m_validationDS.Tables[row.Table.TableName];
            // A missing or empty target table is replaced by a clone of the row's schema, so the
            // row's columns define the table.
            if (targetTable == null || targetTable.Rows.Count == 0) {
                if (targetTable != null)
                    m_validationDS.Tables.Remove(targetTable);
                targetTable = row.Table.Clone();
                m_validationDS.Tables.Add(targetTable);
            }

            if (targetTable.Rows.Count > 0) {
                // A Guid key gets a new Guid unless the table uses global IDs and already has a
                // non-empty one.
                if (dr.IsGuid) {
                    if (!(dr.TableInfo.UseGlobalID && dr.Guid != Guid.Empty))
                        row[pkColumnName] = Guid.NewGuid();
                } else {//take the highest existing key + 1
                    int lastPKValue = 0;
                    // With existing keys 3, 7 and 5 the row gets 8. If the top value is DBNull,
                    // the row keeps its key.
                    DataRow[] rowArray = targetTable.Select("", pkColumnName + " DESC");
                    if (rowArray.Length > 0) {
                        if (rowArray[0][pkColumnName] != DBNull.Value) {
                            lastPKValue = (int)rowArray[0][pkColumnName];
                            row[pkColumnName] = ++lastPKValue;
                        }
                    }
                }
            } else {
                //if the pk's guid is empty, create it, else leave it as it is
                if (dr.TableInfo.UseGlobalID) {
                    if (dr.PKey.Type.Equals(typeof(Guid))) {
                        if (dr.Guid == Guid.Empty)
                            row[pkColumnName] = Guid.NewGuid();
                    }
                    else 
                        row[pkColumnName] = 1;
                } else {
                    //if the type is guid, create it, otherwise start at 1
                    if (dr.PKey.Type.Equals(typeof(Guid)))
                        row[pkColumnName] = Guid.NewGuid();
                    else
                        row[pkColumnName] = 1;
                }
            }
            // Copies columns the target lacks, such as the validation columns added to source
            // rows, so ImportRow keeps their values.
            foreach (DataColumn column in row.Table.Columns) {
                if (!targetTable.Columns.Contains(column.ColumnName))
                    targetTable.Columns.Add(column.ColumnName, column.DataType);
            }

            targetTable.ImportRow(row);
            // ImportRow appends, so the last row is the imported copy, which is the one callers
            // must use.
            return targetTable.Rows[targetTable.Rows.Count - 1];
        }

        /// <summary>
        /// Returns null when the table is missing, the criteria string is empty, or a DB-ID lookup
        /// finds nothing. Otherwise it returns the attribute's preferred rows.
        /// </summary>
        private DataRow[] GetRowsFromDataSet(DataSet ds, TzValidationInfoAttribute validationInfo, bool byJoinField, bool byReferenceField, bool byDBID) {
            DataTable dtReferenceTable = GetTableFromDS(validationInfo.ReferenceTable, ds);

            if (dtReferenceTable != null) {
                string criteria = validationInfo.GetCriteriaString(dtReferenceTable, byJoinField, byReferenceField, byDBID);
                if (criteria != string.Empty) {
                    DataRow[] rows = validationInfo.GetPreferedRows(dtReferenceTable.Select(criteria));
                    // Without byDBID the rows still belong to ds, so later marking changes ds
                    // itself.
                    if (!byDBID)
                        return rows;

                    if (rows.Length > 0) {
                        // DB-ID hits are copied into a cloned table and returned as detached
                        // copies.
                        DataTable dtReturnTable = dtReferenceTable.Clone();
                        foreach (var row in rows)
                            dtReturnTable.ImportRow(row);
                        return dtReturnTable.Select();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reloads the referenced table of a source from its client database when the cached copy
        /// cannot serve as a source. Nothing is loaded for a source with an empty GUID.
        /// </summary>
        private TzCommandError CheckCacheRefrenceTable(TzValidationInfoAttribute info, TzValidationSource source) {
            TzCommandError ret = TzCommandError.OK;
            DataTable dt = GetTableFromDS(info.ReferenceTable, source.DS);
            if (!info.CanBesource(dt)) {
                if (source.clientGUID == Guid.Empty)
                    return TzCommandError.OK;

                var table = m_validator[info.ReferenceTable];
                IDBManager db;
                // A manager set on the source takes precedence over the one cached by the
                // validator.
                if (source.DBM == null) {
                    ret = m_validator.GetDBM(source.clientGUID, out db);
                    if (ret != TzCommandError.OK)
                        return ret;
                } else {
                    db = source.DBM;
                }
                db.Reset();
                // An explicit client ID on the source avoids the lookup by GUID.
                table.FillDbm(db, source.clientID ?? m_validator.GetClientID(source.clientGUID), source.fiscalYearFID, source.vatPeriodFID);
                DataTable selectedDT = null;
                ret = db.dbSelect(out selectedDT);
                if (ret != TzCommandError.OK)
                    return ret;
                // The old table is dropped before the new one is added. Later lookups find it by
                // configured name, so the selected table must carry that name.
                if (dt != null)
                    source.DS.Tables.Remove(dt);
                source.DS.Tables.Add(selectedDT);
            }
            return TzCommandError.OK;
        }

        private DataTable GetTableFromDS(Enum tableEnum, DataSet ds) {
            string tableName = GetTableName(tableEnum);
            DataTable dt = ds.Tables[tableName];
            CheckTable(dt);
            return dt;
        }

        internal void ChangeValidationFieldsValue(Enum field, object prevValue, object newValue) {
            // Rewrites every row in the validation DataSet whose field holds prevValue to
            // newValue. Primary key fields are ignored.
            TzTableInfo ti = TzTableProvider.Instance.FindTableInfoByFilter(field);
            if (ti.Settings.KeyEnum.Equals(field))
                return;

            DataTable dt = GetTableFromDS(ti.Table, m_validationDS);
            if (dt != null) {
                string fieldName = ti.filterEnumString[field] as string;
                if (dt.Columns.Contains(fieldName)) {
                    bool bContinue = true;
                    // GetValue turns prevValue into a filter literal; when it clears bContinue or
                    // gives an empty string, nothing is changed.
                    string prevSFS = TzValidationInfoAttribute.GetValue(prevValue, ref bContinue);

                    if (bContinue && prevSFS != string.Empty) {
                        DataRow[] rows = dt.Select(fieldName + " = " + prevSFS);
                        if (rows.Length > 0) {
                            foreach (DataRow row in rows)
                                row[fieldName] = newValue;
                        }
                    }
                }
            }
        }

        private string GetTableName(Enum tableEnum) {
            return TzTableProvider.Instance[tableEnum].Settings.Name;
        }

        /// <summary>
        /// Adds a missing primary key column and numbers the existing rows: new Guids, or 1, 2, 3
        /// for three rows with an int key.
        /// </summary>
        private void CheckTable(DataTable dt) {
            if (dt != null) {
                TzDataRow newRow = new TzDataRow(dt.TableName);
                TzFieldAttribute pkAttribute = TzAttributProvider.GetFieldAttribute(newRow.PKeyEnum);
                if (!dt.Columns.Contains(pkAttribute.Name)) {
                    dt.Columns.Add(pkAttribute.Name, pkAttribute.Type);
                    int pkValue = 1;
                    foreach (DataRow row in dt.Rows) {
                        if (pkAttribute.Type.Equals(typeof(Guid)))
                            row[pkAttribute.Name] = Guid.NewGuid();
                        else
                            row[pkAttribute.Name] = pkValue++;
                    }
                }
            }
        }
    }
}
