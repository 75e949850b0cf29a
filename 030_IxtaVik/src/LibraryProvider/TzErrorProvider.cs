/*
 * Builds error, warning and info records that pair a TzCommandError with a TzDataRow made from the
 * affected row, and moves them to and from a flat DataTable holding one row per identifying field.
 * The identifying fields come from the table's settings attribute and drive both the readable
 * ItemInfo text and serialization. AddToDataTable writes id, code, message, table, field name,
 * serialized value and flag, and the DataTable constructor reads those same columns back. Warning
 * and info items reuse the error item, clearing the error flag and setting the message.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
    public class TzErrorLevelAttribute : Attribute
    {
        public readonly TzErrorLevel Level;

        public TzErrorLevelAttribute(TzErrorLevel errorLevel)
        {
            this.Level = errorLevel;
        }
    }

    public class TzErrorItem
    {
        /// <summary>
        /// New Guid per item; every row the item writes carries it, which is how one item's rows
        /// are grouped.
        /// </summary>
        protected Guid m_id;
        protected TzCommandError m_err;
        protected TzDataRow m_row;
        protected List<Enum> m_fields;
        protected bool m_isError = true;
        protected string m_message = string.Empty;
        public TzErrorItem(TzCommandError err, TzDataRow dr)
        {
            m_isError = true;
            m_id = Guid.NewGuid();
            m_err = err;
            m_row = new TzDataRow(dr, false);
            InitFields();
        }
        public TzErrorItem(string message, TzCommandError err, TzDataRow dr)
        {
            m_isError = true;
            m_id = Guid.NewGuid();
            m_err = err;
            m_message = message;
            m_row = new TzDataRow(dr, false);
            InitFields();
        }
        
        /// <summary>
        /// Expects at least one row, all belonging to one item: id, code, message, table and flag
        /// are read from row 0 only. The code is stored as int and narrowed through ushort,
        /// mirroring AddToDataTable.
        /// </summary>
        public TzErrorItem(DataTable dtItem)
        {
            m_isError = true;
            m_id = (Guid)dtItem.Rows[0]["id"];
            m_err = (TzCommandError)(ushort)(int)dtItem.Rows[0]["err"];
            m_message = Convert.ToString(dtItem.Rows[0]["msg"]);
            m_row = new TzDataRow((TzTable)(int)dtItem.Rows[0]["tableEnum"]);
            m_isError = (bool)dtItem.Rows[0]["isError"];
            // InitFields needs the table enum, so the row must be created before this call.
            InitFields();

            foreach (DataRow dr in dtItem.Rows)
            {
                foreach (Enum field in m_fields)
                {
                    // Rows whose field name is not an identifying field of the table are skipped,
                    // and an empty serialized value leaves that field at its default.
                    if (field.ToString() == dr["fieldName"].ToString())
                    {
                        string serializedValue = DataRowHelper.GetSafeValue<string>(dr, "value", String.Empty);
                        if (String.IsNullOrEmpty(serializedValue))
                            break;

                        m_row[field].Value = ObbenixObjectSerializer.Instance.Deserialize(serializedValue, m_row[field].Type);
                        break;
                    }

                }
            }
        }
        
        public bool IsError
        {
            get { return m_isError;}
        }

        public TzCommandError Error
        { get { return m_err; } }

        internal Guid ID 
        { get { return m_id; } }        
        
        public TzDataRow Row 
        { get { return m_row; } }

        public string ErrorMessage
        {
            get
            {
                // A blank or whitespace-only message falls back to the standard text for the error
                // code.
                if (string.IsNullOrWhiteSpace(m_message))
                    return TzErrorProvider.ErrorMessage(m_err);
                else
                    return m_message;
            }
        }

        public string ItemInfo
        {
            get
            {
                // Generic errors carry their text in one field, so that field is returned as the
                // whole description.
                if (m_row.TableEnum.Equals(TzTable.GenericError))
                {
                    return m_row[TzGenericErrorFilter.errorMessage].StringTrimValue;
                }
                else 
                {
                    string info = string.Empty;
                    string tableName = TzLocalization.GetEnumText(m_row.TableEnum, false);
                    // The prefix is built before the fallback below, so the item name in front of
                    // the first field stays the localized table text.
                    string seporator = tableName + ": ";
                    if (tableName.Trim() == string.Empty)
                        tableName = m_row.TableEnum.ToString();
                    foreach (Enum @field in m_fields)
                    {
                        // Lists only fields that differ from their default and are not the primary
                        // key, giving text like "Table: name = 'A', code = '7'"; when none
                        // qualify, just the table name is returned.
                        if (m_row[@field] != null && !m_row[@field].Value.Equals(m_row[@field].DefValue) && !@field.Equals(m_row.PKeyEnum))
                        {
                            string fieldName = TzLocalization.GetEnumText(@field, false);
                            string fieldValue = null;
                            var currCell = m_row[@field];
                            if (currCell.Type == typeof(DateTime))
                            {
                                fieldValue = currCell.DateValue.ToShortDateString();
                            }
                            else
                            {
                                fieldValue = currCell.StringTrimValue;
                            }

                            info += seporator + fieldName + " = '" + fieldValue + "'";
                            seporator = ", ";
                        }
                    }
                    if (!info.Trim().Equals(string.Empty))
                        return info;
                    else
                        return tableName;
                }
            }
        }

        /// <summary>
        /// Copies the table's identifying fields, which fix both the ItemInfo fields and the rows
        /// written per item.
        /// </summary>
        private void InitFields()
        {
            TzTableSettingsAttribute attr = TzAttributProvider.GetTableSettingsAttribute(m_row.TableEnum);
            m_fields = new List<Enum>(attr.IdentFields.Length);
            foreach (Enum field in attr.IdentFields)
                m_fields.Add(field);
        }

        /// <summary>
        /// Writes one row per identifying field; the value stays blank for a missing cell, an
        /// unassigned default or the primary key, except that the errorMessage field is always
        /// serialized.
        /// </summary>
        internal virtual void AddToDataTable(ref DataTable dtErrors)
        {        
            foreach (Enum field in m_fields)
            {
                DataRow row = dtErrors.NewRow();
                row["id"] = m_id;
                row["err"] = (int)((ushort)m_err);
                row["msg"] = m_message;
                row["tableEnum"] = Convert.ToInt32(m_row.TableEnum);
                row["fieldName"] = field.ToString();
                // ein Kennfeld, das die Zeile nicht führt (ein Fremdfeld, das die Abfrage nicht las, z. B. COATreeView.originalCode
                // einer gelesenen Zeile im Zähler von 009 TzCOABaseReport), bleibt leer
                if( m_row[field] == null ||
                    (m_row[field].Value.Equals(m_row[field].DefValue) && !m_row[field].Assigned) || 
                    (!field.Equals(TzGenericErrorFilter.errorMessage) && field.Equals(m_row.PKeyEnum)))
                    row["value"] = string.Empty;
                else
                    row["value"] = ObbenixObjectSerializer.Instance.Serialize(m_row[field].Value);

                row["isError"] = m_isError;
                    
                dtErrors.Rows.Add(row);
            }
        }

        public override string ToString()
        {
            // Info items also clear the flag, so they print as "Warning" too.
            return (m_isError ? "Error" : "Warning") + ": " + this.ErrorMessage + " - " + this.ItemInfo;
        }
    }

    public class TzWarningItem : TzErrorItem
    {

        /// <summary>
        /// A null message becomes empty, so ErrorMessage shows the standard text for the code.
        /// </summary>
        public TzWarningItem(TzCommandError err, TzDataRow dr, string message = null)
            : base (err, dr)
        {
            m_isError = false;
            m_message = message ?? string.Empty;
        }

        public TzWarningItem(DataTable dtItem)
        : base (dtItem)
        {
            // Forces the flag off whatever isError value the table stored.
            m_isError = false;
        }
    }

    public class TzInfoItem : TzErrorItem
    {

        public TzInfoItem(TzDataRow dr, string message = null)
            : base(TzCommandError.OK, dr)
        {
            m_isError = false;
            // Without a message, the localized text of the OK code is used.
            m_message = message ?? TzLocalization.GetEnumText(TzCommandError.OK, false);
        }
    }


    /// <summary>
    /// Warning with the ValidatorDefault code and no custom message.
    /// </summary>
    public class TzValidatorCreateItem : TzWarningItem
    {
        public TzValidatorCreateItem( TzDataRow dr)
        : base(TzCommandError.ValidatorDefault, dr)
        { }
    }
}
