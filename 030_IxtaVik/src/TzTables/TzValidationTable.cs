using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
    /// <summary>
    /// Eine Tabelle im Validierungsprozess (TzPreValidator): ihre Verknüpfungen (TzValidationJOIN) zu den
    /// referenzierten Tabellen und die Fehler, die beim Validieren ihrer Zeilen anfallen.
    /// </summary>
    public class TzValidationTable
    {
        private readonly TzPreValidator m_validator;
        private readonly TzTableInfo m_tableInfo;
        private readonly List<TzValidationJOIN> m_joins = new List<TzValidationJOIN>();
        private readonly List<TzErrorItem> m_errors = new List<TzErrorItem>();

        public TzValidationTable(Enum tableEnum) : this(null, tableEnum)
        {
        }

        public TzValidationTable(TzPreValidator validator, Enum tableEnum)
        {
            m_validator = validator;
            m_tableInfo = TzTableProvider.Instance[tableEnum];

            // Verknüpfungen: jedes Feld mit TzJoin auf eine andere Tabelle
            foreach (Enum fieldEnum in m_tableInfo.FilterPrimary)
            {
                TzJoinAttribute join = TzAttributProvider.GetJoinAttribute(fieldEnum);
                if (join == null)
                    continue;
                foreach (Enum refTable in join.GetReferenceTables())
                {
                    if (refTable.Equals(m_tableInfo.Table))
                        continue;
                    TzValidationJOIN validationJoin = new TzValidationJOIN(m_tableInfo, refTable, fieldEnum);
                    if (validationJoin.IsJoinValidatable)
                        m_joins.Add(validationJoin);
                }
            }
        }

        public TzPreValidator Validator
        {
            get { return m_validator; }
        }

        public TzTableInfo TableInfo
        {
            get { return m_tableInfo; }
        }

        public Enum TableEnum
        {
            get { return m_tableInfo.Table; }
        }

        public string ValidationTableName
        {
            get { return m_tableInfo.TableName; }
        }

        public List<TzValidationJOIN> ValidationJOINs
        {
            get { return m_joins; }
        }

        public TzFilter GetReferenceTablesFilter()
        {
            TzFilter filter = new TzFilter();
            foreach (TzValidationJOIN join in m_joins)
                if (!filter.Contains(join.ReferenceTable))
                    filter = filter | join.ReferenceTable;
            return filter;
        }

        /// <summary>
        /// Eine Tabelle ist zu validieren, wenn sie mindestens ein Verknüpfungsfeld enthält.
        /// </summary>
        public bool IsValidatable(DataTable dt)
        {
            foreach (TzValidationJOIN join in m_joins)
                if (dt.Columns.Contains(join.JoinFieldName))
                    return true;
            return false;
        }

        /// <summary>
        /// Validiert die Verknüpfungen einer Zeile, die eine eigene Validierungsinformation haben.
        /// </summary>
        public TzCommandError ValidateRow(DataRow row)
        {
            foreach (TzValidationJOIN join in m_joins)
            {
                if (!join.CustomValidationInfo || !row.Table.Columns.Contains(join.JoinFieldName))
                    continue;
                TzValidationInfoAttribute pattern = TzAttributProvider.GetAttribute(join.JoinEnum, typeof(TzValidationInfoAttribute)) as TzValidationInfoAttribute;
                TzValidationInfoAttribute info = (TzValidationInfoAttribute)Activator.CreateInstance(pattern.GetType());
                info.Init(this, join, row);
                if (m_validator == null)
                    continue;
                TzCommandError err = m_validator.Validate(info);
                if (err != TzCommandError.OK)
                    return err;
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Setzt den Datenbankmanager auf diese Tabelle, beschränkt auf Mandant, Geschäftsjahr und MWST-Periode,
        /// soweit die Tabelle diese Felder hat.
        /// </summary>
        public void FillDbm(IDBManager db, int clientID, int fiscalYearFID, int vatPeriodFID)
        {
            db.SetTable((TzTable)m_tableInfo.Table);
            // eigene Felder als Auswahl, Fremdfelder (z.B. Account.code über den Kontenplan) als Fremdfilter: ein
            // TzFilter nimmt nur Werte eines Enum-Typs
            db.SetSelFilter(m_tableInfo.FilterPrimary);
            db.SetFrnFilter(m_tableInfo.FilterSecondary);
            db.SetParam(TzFieldParam.clientFID, clientID);
            db.SetParam(TzFieldParam.fiscalYearFID, fiscalYearFID);
            db.SetParam(TzFieldParam.vatPeriodFID, vatPeriodFID);
            if (m_tableInfo.enumClientFID != null && clientID > 0)
                db.AddCriteria(m_tableInfo.enumClientFID, TzSQLOperator.EQUAL, clientID);
        }

        /// <summary>
        /// Eine referenzierte Zeile braucht einen Schlüssel; fehlt er, bekommt sie den Vorgabewert der Spalte.
        /// </summary>
        public void CheckRowID(DataRow referencedRow)
        {
            foreach (DataColumn column in referencedRow.Table.PrimaryKey)
                if (referencedRow.IsNull(column))
                    referencedRow[column] = column.DefaultValue;
        }

        public void AddError(TzErrorItem item)
        {
            m_errors.Add(item);
        }

        public void MoveErrors(TzErrorProtocol errProtocol)
        {
            foreach (TzErrorItem item in m_errors)
                errProtocol.Add(item);
            m_errors.Clear();
        }
    }
}
