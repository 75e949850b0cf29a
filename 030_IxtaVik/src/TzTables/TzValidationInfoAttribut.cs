/*
 * Holds one row waiting to be validated together with one join description, and reads that row's
 * field values by enum through a TzDataRow wrapper. Init, or the three-argument constructor, must
 * run before any instance member is used, because they all read the stored row, join and table.
 * From these the attribute builds DataTable filter strings for finding referenced rows, narrows
 * several candidate rows down to one, and writes the chosen key back in Validate. It can also
 * build a new reference row and commit changes to a linked row. Derived attributes adjust each
 * step through the protected virtual On… hooks and the Commitable property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Globalization;
namespace IxtaVik
{
    ////////////////////////////////////////////////////////////////
    /// <summary>
    ///  <Attribut für den TzValidationInfo Prozess/>
    ///Auf Klassenebene muss das Attribut auf TzValidationInfoAttribute gesetzt werden. Dieses enthält unter anderem die Abbildung auf Eigenschaften, Methoden an der ValidationInfo. 
    ///Auf Eigenschaften- bzw. Methodenebene muss das Attribut auf TzValidationInfoValueAttribute gesetzt werden. 
    ///Dieses enthält unter anderem die Abbildung auf Eigenschaften, Methoden an der ValidationInfo.
    /// </summary>
    public class TzValidationInfoAttribute : Attribute
    {
        private TzValidationJOIN m_joinItem;
        private DataRow m_validationRow;
        /// <summary>
        /// Wraps m_validationRow and caches per-field values, defaults and Assigned flags. Init
        /// creates it and Validate recreates it, and both the indexer and IsAssigned read through
        /// it.
        /// </summary>
        private TzDataRow m_tzDataRow;
        private TzValidationTable m_table;
        public TzValidationInfoAttribute(TzValidationTable table, TzValidationJOIN joinItem, DataRow validationRow)
        {
            Init(table, joinItem, validationRow);
        }
        /// <summary>
        /// Leaves every field null, so Init must be called before any other instance member.
        /// </summary>
        public TzValidationInfoAttribute()
        { 
        }
      
        #region Init

        /// <summary>
        /// OnAfterInit runs last, so an override already sees the stored table, join, row and
        /// wrapper.
        /// </summary>
        public void Init(TzValidationTable table, TzValidationJOIN joinItem, DataRow validationRow)
        {                  
            m_table = table;
            m_joinItem = joinItem;
            m_validationRow = validationRow;
            m_tzDataRow = new TzDataRow(validationRow);
            OnAfterInit();
        }

        #endregion
        protected DataRow ValidationRow
        {
            get { return m_validationRow; }
        }

        protected TzValidationJOIN JoinIntem
        {
            get { return m_joinItem; }
        }
        #region Property

        public bool Validatable
        {
            get
            {
                return IsValidatable();
            }
        }
      
        #region Indexier
        /// <summary>
        /// Reads and writes a field of the validation row, addressed by its enum through the
        /// wrapper's column name.
        /// </summary>
        protected object this[Enum field]
        {
           
            get
            {
                // When the row's table has the column, the current row value is copied into the
                // wrapper and returned. A missing column, or an ArgumentException during lookup,
                // returns the field's default value instead.
                try
                {
                    if (m_validationRow.Table.Columns.Contains(m_tzDataRow[field].Name))
                    {
                        m_tzDataRow[field].Value = m_validationRow[m_tzDataRow[field].Name];
                        return m_tzDataRow[field].Value;
                    }
                    return m_tzDataRow[field].DefValue;
                }
                catch (ArgumentException)
                {
                    return m_tzDataRow[field].DefValue;
                }
            }
            set
            {   
                // A failed write to the row (ArgumentException) is ignored, but the wrapper value
                // is still updated, so later reads of a missing column still return DefValue.
                try
                {
                    m_validationRow[m_tzDataRow[field].Name] = value;
                }
                catch (ArgumentException)
                {

                }
                m_tzDataRow[field].Value = value;
            }
        }

        #endregion  

        #endregion

        public Enum ReferenceTable
        {
            get { return m_joinItem.ReferenceTable; }
        }
        /// <summary>
        /// JoinString für Refernzrelationen erstellen.
        /// </summary>
        public string GetCriteriaString(System.Data.DataTable dt, bool byJoinFields, bool byReferencedFields, bool byDBID)
        {
            // Builds a filter for DataTable.Select. For example, referenced fields Name = "O'Neil"
            // and Code = 5, both assigned and not default, give "Name = 'O''Neil' AND Code = 5".
            // The join clause is appended after them.
            string criteriaString = string.Empty;
            string strCritAND = string.Empty;
            if (byReferencedFields)
            {
                // Fields not used in validation, or mapped onto the reference table's key enum,
                // are skipped. Identity references are included only when byJoinFields is set.
                foreach (Enum fieldEnum in m_joinItem.Fields.Keys)
                {
                    TzValidationReference valJoinItem = m_joinItem.Fields[fieldEnum] as TzValidationReference;
                    if (valJoinItem.UseInValidation == false ||
                        valJoinItem.ReferenceEnum.Equals(m_joinItem.ReferenceTableInfo.Settings.KeyEnum))
                    {
                        continue;
                    }
                    if (!valJoinItem.IsIdentityReference || byJoinFields)
                    {
                        if (valJoinItem.Selectable && dt.Columns.Contains(valJoinItem.ReferenceEnumName))
                        {
                            bool isCriteria;
                            string value = GetValue(fieldEnum, out isCriteria);
                            // A field is added when it holds an assigned, non-default value, or
                            // when UseDefault allows an assigned default. Bool values clear
                            // isCriteria in GetValue, so they only enter through the UseDefault
                            // branch.
                            if (isCriteria || (valJoinItem.UseDefault && IsAssigned(fieldEnum)))
                            {
                                criteriaString = criteriaString + strCritAND + valJoinItem.ReferenceEnumName + " = " + value;
                            }
                            // The separator is switched to " AND " only once something has been
                            // appended, so the string never starts with AND.
                            if (criteriaString != string.Empty)
                            {
                                strCritAND = " AND ";
                            }
                        }
                    }
                }
            }
            
            // JoinFields prüfen
            
            if (byJoinFields && !IsDefault(m_joinItem.JoinEnum) && dt.Columns.Contains(m_joinItem.ReferenceFieldName) && m_joinItem.ReferenceFieldName != string.Empty)
            {
                // For a row loaded from the database whose join field is its own primary key, the
                // clause compares against the row's validation ID from TzPreValidator rather than
                // the join field's value.
                if (byDBID && IsDBSource && m_tzDataRow.PKeyEnum.Equals(m_joinItem.JoinEnum))
                {
                    bool isCriteria=false;
                    criteriaString = criteriaString + strCritAND + m_joinItem.ReferenceFieldName + " = " + GetValue(TzPreValidator.GetValidationID(m_validationRow), ref isCriteria);                    
                }
                else
                {
                    bool isCriteria;
                    criteriaString = criteriaString + strCritAND + m_joinItem.ReferenceFieldName + " = " + GetValue(m_joinItem.JoinEnum, out isCriteria);                    
                }
            }
            // Derived classes may rewrite or extend the final string. The base returns it
            // unchanged.
            return OnGetCriteriaString(criteriaString, dt);
        }

        private DataRow[] CheckSelectedRows(DataRow[] selectedRows)
        {
            return OnCheckSelectedRows(selectedRows);            
        }
        protected virtual DataRow[] OnCheckSelectedRows(DataRow[] selectedRows)
        {
            return selectedRows;            
        }

        /// <summary>
        /// Nupt von PreValidator
        /// </summary>
        public DataRow[] GetPreferedRows(DataRow[] selectedRows)
        {
            // Narrows several candidates down to one. Filters run in order: the hook, then
            // matching join keys and their shared reference fields, then this table's primary
            // filter fields. The method returns as soon as one row is left. Fewer than two rows
            // after the hook are returned unchanged.
            selectedRows = CheckSelectedRows(selectedRows);
            if (selectedRows.Length < 2)
            {
                return selectedRows;
            }
            TzValidationTable refTable = m_table.Validator[ReferenceTable];
            DataRow[] resultRows = selectedRows;
            foreach (TzValidationJOIN ownJoin in m_table.ValidationJOINs)
            {
                if (ownJoin.ReferenceField == null)
                {
                    continue;
                }
                foreach (TzValidationJOIN referenceJoin in refTable.ValidationJOINs)
                {
                    // Only joins that point at the same reference key on both sides are compared.
                    if (referenceJoin.ReferenceField == null || !ownJoin.ReferenceField.Equals(referenceJoin.ReferenceField))
                    {
                        continue;
                    }
                    resultRows = GetFilteredRows(ownJoin.JoinEnum, referenceJoin.JoinFieldName, resultRows);
                    if (resultRows.Length == 1)
                    {
                        return resultRows;
                    }

                    foreach (TzValidationReference ownRef in ownJoin.Fields.Values)
                    {
                        foreach (TzValidationReference referenceRef in referenceJoin.Fields.Values)
                        {
                            if (!ownRef.ReferenceEnum.Equals(referenceRef.ReferenceEnum))
                            {
                                continue;
                            }
                            resultRows = GetFilteredRows(ownRef.ValidateEnum, referenceRef.ValidateEnumName, resultRows);
                            if (resultRows.Length == 1)
                            {
                                return resultRows;
                            }
                        }
                    }
                }
            }
            // Last pass: reference fields of the referenced table that map onto this table's
            // primary filter enums.
            foreach (TzValidationJOIN referenceJoin in refTable.ValidationJOINs)
            {
                foreach (TzValidationReference referenceRef in referenceJoin.Fields.Values)
                {
                    foreach (Enum ownEnum in m_table.TableInfo.FilterPrimary)
                    {
                        if (referenceRef.ReferenceEnum.Equals(ownEnum))
                        {
                            resultRows = GetFilteredRows(ownEnum, referenceRef.ValidateEnumName, resultRows);
                            if (resultRows.Length == 1)
                            {
                                return resultRows;
                            }
                        }
                    }
                }
            }
            return resultRows;
        }
        /// <summary>
        /// Keeps rows whose referenceField column is non-null and equal to this row's ownField
        /// value. A default ownField, or no match at all, returns the input unchanged. For example,
        /// three rows with two matching give two, and with none matching give all three back. So a
        /// filter can only narrow the set, never empty it.
        /// </summary>
        private DataRow[] GetFilteredRows( Enum ownField, string referenceField, DataRow[] referenceRows)
        {
            if (IsDefault(ownField))
            {
                return referenceRows;
            }
            List<DataRow> filtered = new List<DataRow>();
            foreach (DataRow item in referenceRows)
            {
                if (item.Table.Columns.Contains(referenceField) && !item.IsNull(referenceField) &&
                    this[ownField].Equals(item[referenceField]))
                {
                    filtered.Add(item);
                }
            }
            if (filtered.Count <= 0)
            {
                return referenceRows;
            }
            return filtered.ToArray();
        }

        /// <summary>
        /// Links the validation row to the first referenced row and returns true. An empty array
        /// returns false with no change.
        /// </summary>
        public bool Validate(DataRow[] referencedRows)
        {
            if (0 == referencedRows.Length)
            {
                return false;
            }
            TzDataRow referenceDataRow = new TzDataRow(referencedRows[0]);
            // joinPKey
            m_tzDataRow = new TzDataRow(m_validationRow);

            // The join column is added to the validation table on demand, typed and defaulted like
            // the referenced table's primary key, so the assignments below have a target column.
            if (!m_validationRow.Table.Columns.Contains(m_joinItem.JoinFieldName))
            {
                m_validationRow.Table.Columns.Add(m_joinItem.JoinFieldName, referenceDataRow.PKey.Type);
                m_validationRow.Table.Columns[m_joinItem.JoinFieldName].DefaultValue = referenceDataRow.PKey.DefValue;
            }
            m_table.CheckRowID(referencedRows[0]);
            // Case one: the join field is this row's own primary key. The key is pushed into each
            // referenced-table column that joins back to it. Case two (else): the referenced row's
            // primary key value is copied into this row's join column.
            if (m_tzDataRow.PKeyEnum.Equals(m_joinItem.JoinEnum))
            {
                // DBId übernehmen bzw. in Referenztabellen ersetzen
                TzTableInfo tableInfo = TzTableProvider.Instance.FindTableInfoByFilter(referenceDataRow.PKeyEnum);
                foreach (Enum pkey in tableInfo.FilterPrimary)
                {
                    TzJoinAttribute ja = TzAttributProvider.GetJoinAttribute(pkey);
                    if (ja == null || ja.GetInfo(m_tzDataRow.PKeyEnum) == null ||
                        !ja.GetInfo(m_tzDataRow.PKeyEnum).keyEnum.Equals(m_tzDataRow.PKeyEnum))
                    {
                        continue;
                    }
                    string referenceColName = TzAttributProvider.GetShortName(pkey);
                    if (referencedRows[0].Table.Columns.Contains(referenceColName))
                    {
                        // If the referenced row held a different key, every validator join whose
                        // single reference enum is this pkey is remapped from the old value to the
                        // new one. This happens before the overwrite below, while the old value
                        // can still be read.
                        if (!IsDefault(m_joinItem.JoinEnum) && !this[m_joinItem.JoinEnum].Equals(referencedRows[0][referenceColName]))
                        {
                            // change all current joins
                            foreach (TzValidationTable vaTable in m_table.Validator)
                            {
                                foreach (TzValidationJOIN valJoin in vaTable.ValidationJOINs)
                                {
                                    Enum[] enums = valJoin.ReferenceEnums;
                                    if ((enums).Length == 1 && enums[0].Equals(pkey))
                                    {
                                        m_table.Validator.ChangeValidationFieldsValue(valJoin.JoinEnum, referencedRows[0][referenceColName], this[m_joinItem.JoinEnum]);
                                    }
                                }
                            }
                        }
                        referencedRows[0][referenceColName] = m_validationRow[m_joinItem.JoinFieldName];
                    }
                }
            }
            else
            {
                // Reference setzen
                m_validationRow[m_joinItem.JoinFieldName] = referencedRows[0][referenceDataRow.PKey.Name];
            }
            return true;
        }



        /// <summary>
        /// Returns false for a null table, or when a selectable field with a non-default value has
        /// no matching column in dt, since the criteria string would need that column.
        /// </summary>
        public bool CanBesource( System.Data.DataTable dt)
        {
            if (dt == null)
            {
                return false;
            }
            foreach (Enum field in m_joinItem.Fields.Keys)
            {
                TzValidationReference jo = m_joinItem.Fields[field] as TzValidationReference;
                if (jo.Selectable && !IsDefault(field) && !dt.Columns.Contains(jo.ReferenceEnumName))
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        ///  DataRow für die Referenz-Tabelle erstellen bzw anlegen.
        /// </summary>
        /// <returns>DataRow</returns>
        public DataRow CreateReferenceRow()
        {
            // Copies each validate field into its reference field on a new row of the reference
            // table. A value already assigned there is kept when this row's value has empty text.
            // Returns null if OnCreateDataRow rejects the row, otherwise the exported DataRow.
            TzDataRow tzRow = new TzDataRow(this.ReferenceTable);
            
            foreach (TzValidationReference valJoinItem in m_joinItem.Fields.Values)
            {
                // nicht überschreiben, wenn bereits Wert vorhanden und in ValidationRow kein Wert vorhanden
                if (tzRow[valJoinItem.ReferenceEnum].Assigned && string.IsNullOrEmpty(this[valJoinItem.ValidateEnum].ToString()))
                {
                    continue;
                }
                tzRow[valJoinItem.ReferenceEnum].Value = this[valJoinItem.ValidateEnum];
            }
            // Mandant, User, etc. Checken
            if (!OnCreateDataRow(tzRow))
            {
                // irgend etwas nicht korrekt
                return null;
            }
            return tzRow.ExportToDataRow((DataTable)null, (TzFilter)null, -1);
        }

        /// <summary>
        ///  Commit des Validierens.
        /// </summary>
        /// <param name="dataTable"></param>
        public void CommitValidation(DataTable dataTable)
        {
            // Does nothing unless Commitable (false in the base class) and a table are given. It
            // finds the row whose key column equals the join value, for example "ID = 42" when the
            // key column is named ID. OnCommitValidation edits a wrapper of that row, and the
            // result is copied back into it.
            if (Commitable == false || dataTable==null )
            {
                return;
            }
            TzTableSettingsAttribute settings = TzTableProvider.Instance[m_joinItem.ReferenceTable].Settings;
            if (!dataTable.Columns.Contains(settings.KeyEnumName))
            {
                return;
            }
            bool isCriteria;
            string value = GetValue(m_joinItem.JoinEnum, out isCriteria);
            DataRow[] dataRow = dataTable.Select(settings.KeyEnumName + " = " + value);
            if (dataRow.Length == 0)
            {
                return;
            }
            TzDataRow tzRow = new TzDataRow(dataRow[0]);
            OnCommitValidation(tzRow);
            tzRow.CopyToDataRow(dataRow[0]);
        }
        protected virtual void OnCommitValidation(TzDataRow linkedRow)
        {

        }
        protected virtual bool Commitable
        {
            get { return false; }
        }
        public virtual bool ValidateByJoin
        {
            get { return false; }
        }
        protected virtual void OnAfterInit()
        { 
            
        }

        protected virtual string OnGetCriteriaString(string criteriaString, System.Data.DataTable dt)
        {
            return criteriaString;
        }
        /// <summary>
        /// Base behaviour records a TzValidatorCreateItem for the new row through the table's
        /// AddError, when a table is set, and always accepts the row.
        /// </summary>
        protected virtual bool OnCreateDataRow(TzDataRow dr)
        {
            if (m_table != null)
            {
                m_table.AddError(new TzValidatorCreateItem(dr));
            }
            return true;

        }
        /// <summary>
        /// isCriteria starts true only for an assigned, non-default value. The static formatter may
        /// then clear it for bool or byte[] values.
        /// </summary>
        private string GetValue( Enum field, out bool isCriteria)
        {
            isCriteria = !IsDefault(field) && IsAssigned(field);
            return GetValue(this[field], ref isCriteria);
        }

        /// <summary>
        /// Formats a value as a DataTable expression literal. Strings are single-quoted with inner
        /// quotes doubled ("O'Neil" becomes 'O''Neil'), Guids are quoted, and DateTime is wrapped
        /// in # using the invariant culture. Other types use their TypeConverter's invariant
        /// string, so 3.5 becomes 3.5 and true becomes "True". bool and byte[] set isCriteria to
        /// false, and byte[] returns an empty string. Null returns an empty string and leaves
        /// isCriteria unchanged.
        /// </summary>
        public static string GetValue(object value, ref bool isCriteria)
        {
            if (null != value)
            {
                Type type = value.GetType();
                if (type.Equals(typeof(string)))
                {
                    return "'" + value.ToString().Replace("'", "''") + "'";
                }
                else if (type.Equals(typeof(Guid)))
                {
                    return "'" + value.ToString() + "'";
                }
                else if (type.Equals(typeof(DateTime)))
                {
                    return "#" + ((DateTime)value).ToString(CultureInfo.InvariantCulture) + "#";
                }
                else if (type.Equals(typeof(bool)))
                {
                    isCriteria = false;
                }
                else if (type.Equals(typeof(byte[])))
                {
                    isCriteria = false;
                    return string.Empty;
                }
                return TypeDescriptor.GetConverter(type).ConvertToInvariantString(value);
            }
            return string.Empty;
        }

        /// <summary>
        /// False when the join is switched off or the row is already marked Validated. Otherwise
        /// the decision is left to OnCheckValidatable.
        /// </summary>
        private bool IsValidatable()
        {
            if (!m_joinItem.IsJoinValidatable)
                return false;
            if (TzPreValidator.GetValidationState(m_validationRow) == TzValidationState.Validated)
            {
                return false;
            }
            return OnCheckValidatable();
        }

        /// <summary>
        /// True when at least one field is both validatable and used in validation, and either
        /// allows defaults or holds a non-default value.
        /// </summary>
        protected virtual bool OnCheckValidatable()
        {
            foreach (Enum joinItem in m_joinItem.Fields.Keys)
            {
                TzValidationReference tzValItem = (m_joinItem.Fields[joinItem] as TzValidationReference);
                if (tzValItem.Validatable && tzValItem.UseInValidation)
                {
                    if (tzValItem.UseDefault || (!IsDefault(joinItem)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike OnCheckValidatable, this also requires the field to be assigned and ignores
        /// UseInValidation.
        /// </summary>
        public virtual bool CouldBeValidated()
        {
            foreach (Enum joinItem in m_joinItem.Fields.Keys)
            {
                if (!IsDefault(joinItem) ||
                    (m_joinItem.Fields[joinItem] as TzValidationReference).UseDefault)
                {
                    if ((m_joinItem.Fields[joinItem] as TzValidationReference).Validatable
                        && IsAssigned(joinItem))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reference equality alone would miss boxed values. For example, if the default is a boxed
        /// 0, a current boxed 0 is a different object, but CompareTo returns 0, so the field counts
        /// as default.
        /// </summary>
        protected virtual bool IsDefault(Enum field)
        {
            bool isDefault = (this[field] == m_tzDataRow[field].DefValue) ? true : false;
            IComparable comp = this[field] as IComparable;
            if (null != comp)
            {
                isDefault = (comp.CompareTo(m_tzDataRow[field].DefValue) == 0) ? true : false;
            }
            return isDefault;
        }

        /// <summary>
        /// Reads the wrapper's Assigned flag rather than comparing the current value.
        /// </summary>
        protected virtual bool IsAssigned(Enum field)
        {
            return m_tzDataRow[field].Assigned;	
        }

        #region public Properties

        public bool IsDBSource
        {
            get { return TzPreValidator.GetValidationSource(m_validationRow) == TzValidatedFrom.DBSource; }
        }
        public Guid ClientGUID
        {
            get { return TzPreValidator.GetValidationSourceClientGuid(m_validationRow); }
        }
        #endregion
        /// <summary>
        /// Builds a multi-line diagnostic text: the table name, the join field and value, then each
        /// referenced field's formatted value with its criteria flag.
        /// </summary>
        public string GetInfoString()
        {
            string info = "Validation table: " + m_table.ValidationTableName + Environment.NewLine;
            info = info + "Validaion join:" + m_joinItem.JoinFieldName + Environment.NewLine;
            bool isCriteria = false;
            info = info + "Join value:" + GetValue(m_joinItem.JoinEnum, out isCriteria);
            info = info + " Is Criteria:" + isCriteria.ToString() + Environment.NewLine;
            info = info + "Referenced Values:";
            foreach (Enum field in m_joinItem.Fields.Keys)
            {
                info = info + Environment.NewLine;
                string value = GetValue(field, out isCriteria);
                info = info + field + "=" + value;
                info = info + " Is Criteria:" + isCriteria.ToString() + Environment.NewLine;
            }
            return info;
        }
        /// <summary>
        /// Returns false if any non-default validate field maps to a filter field of the target
        /// table and dataRow holds a different non-null value in that column. After the first
        /// matching filter enum, the inner loop stops.
        /// </summary>
        public virtual bool CheckReferenceFields(DataRow dataRow)
        {
            TzValidationTable target = m_table.Validator[ReferenceTable];
            foreach (TzValidationReference valJoinItem in m_joinItem.Fields.Values)
            {
                foreach (Enum filterEnum in target.TableInfo.Filter)
                {
                    if (IsDefault(valJoinItem.ValidateEnum) || !valJoinItem.ReferenceEnum.Equals(filterEnum))
                    {
                        continue;                    
                    }
                    string filterName = target.TableInfo.filterEnumString[filterEnum].ToString();                                        
                    if (dataRow.Table.Columns.Contains(filterName) && !dataRow.IsNull(filterName)
                        && !this[valJoinItem.ValidateEnum].Equals(dataRow[filterName]))
                    {
                        return false;
                    }
                    break;
                }
            }
            return true;
        }
    }
}
