/*
 * Records errors and warnings raised against a data row, and turns them into and back from a flat
 * DataTable so that a protocol of them can be passed around. TzErrorProtocol collects TzErrorItem
 * entries. ToDataTable has each item append one row per ident field of its table, and
 * RefreshFromTable groups consecutive rows by id to rebuild items through the DataTable
 * constructor. Messages and captions are localized enum text, with the caption taken from the
 * TzErrorLevelAttribute on the error value. Extension methods turn a TzCommandError other than Ok
 * into an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace IxtaVik
{
    public class TzErrorProvider
    {
        public static string ErrorCaption(TzCommandError value)
        {
            // Reads the TzErrorLevelAttribute declared on this error member and returns the
            // localized text of its Level, not of the error itself.
            return TzLocalization.GetEnumText(((TzErrorLevelAttribute)TzAttributProvider.GetAttribute((Enum)value, typeof(TzErrorLevelAttribute))).Level, false);
        }
        public static string ErrorMessage(TzCommandError value)
        {
            return TzLocalization.GetEnumText(value, false);
        }
    }
    public class TzErrorLevelAttribute : Attribute
    {
        public readonly TzErrorLevel Level;
        public TzErrorLevelAttribute(TzErrorLevel errorLevel)
        {
            Level = errorLevel;
        }

    }
    public class TzErrorItem
    {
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
            // The item keeps a new TzDataRow built from dr, not the caller's instance.
            m_row = new TzDataRow(dr, false);
            // Must run after m_row is set, because InitFields reads m_row.TableEnum.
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
        /// Expects the rows of exactly one item as written by AddToDataTable; header values come
        /// from the first row, so dtItem must have at least one row.
        /// </summary>
        public TzErrorItem(DataTable dtItem)
        {
            m_isError = true;
            m_id = (Guid)dtItem.Rows[0]["id"];
            // The err column holds an int, which is narrowed through ushort before becoming the
            // enum.
            m_err = (TzCommandError)((ushort)((int)dtItem.Rows[0]["err"]));
            m_message = Convert.ToString(dtItem.Rows[0]["msg"]);

            // The row starts empty for its table; the loop below fills only the cells whose field
            // name matches an ident field.
            m_row = new TzDataRow((Enum)((TzTable)(int)dtItem.Rows[0]["tableEnum"]));
            m_isError = (bool)dtItem.Rows[0]["isError"];
            InitFields();
            foreach (DataRow dr in dtItem.Rows)
            {
                foreach (var field in m_fields)
                {
                    if (field.ToString() == dr["fieldName"].ToString())
                    {
                        // A DBNull value leaves the cell at its default and stops scanning fields
                        // for this data row.
                        if (Convert.IsDBNull(dr["value"]))
                            break;
                        m_row[field].Value = dr["value"];
                        break;
                    }
                }
            }
        }

        public bool IsError
        {
            get { return m_isError; }
        }
        public TzCommandError Error
        {
            get { return m_err; }
        }

        internal Guid ID
        {
            get
            {
                return m_id;
            }
        }

        public string ErrorMessage
        {
            get
            {
                // Falls back to the localized text of the error code when no explicit message was
                // given or it is only whitespace.
                return (string.IsNullOrWhiteSpace(m_message)) ? TzErrorProvider.ErrorMessage(m_err) : m_message;
            }
        }
        public string ItemInfo
        {
            get
            {
                // Generic error rows carry their own text in the errorMessage cell, which is
                // returned as is.
                if (m_row.TableEnum.Equals(TzTable.GenericError))
                    return m_row[(Enum)TzGenericErrorFilter.errorMessage].StringTrimValue;
                string Itemstr = string.Empty;
                string Tolocalization = TzLocalization.GetEnumText(m_row.TableEnum, false);
                // The first listed field gets the table caption as prefix and later ones get a
                // comma, e.g. fields A=1 and B=x give "Caption: A = '1', B = 'x'".
                string Delemiter = Tolocalization + ": ";
                // This fallback only shows in the result when no field qualifies, since Delemiter
                // was already built from the localized text.
                if (Tolocalization.Trim() == string.Empty)
                {
                    Tolocalization = m_row.TableEnum.ToString();
                }
                foreach (Enum enumvalue in m_fields)
                {
                    // A field is listed when its value differs from the default or it was
                    // explicitly assigned; the primary key is left out.
                    if (m_row[enumvalue] != null && (!m_row[enumvalue].Value.Equals(m_row[enumvalue].DefValue) || m_row[enumvalue].Assigned))
                    {
                        if (!enumvalue.Equals(m_row.PKeyEnum))
                        {
                            string enumName = TzLocalization.GetEnumText(enumvalue, false);
                            string enumValue = null;
                            TzDataCell cell = m_row[enumvalue];
                            // Date cells are shown in short date format; all other types use the
                            // trimmed string value.
                            if (cell.Type == typeof(DateTime))
                                enumValue = cell.DateValue.ToShortDateString();
                            else
                                enumValue = cell.StringTrimValue;
                            Itemstr += Delemiter + enumName + " = '" + enumValue + "'";
                            Delemiter = ", ";
                        }
                    }
                }
                if (Itemstr.Trim() == string.Empty)
                    Itemstr = Tolocalization;
                return Itemstr;
            }
        }
        public TzDataRow Row
        {
            get
            {
                return m_row;
            }
        }
        private void InitFields()
        {
            // The table's ident fields decide which cells are persisted by AddToDataTable and
            // shown by ItemInfo.
            TzTableSettingsAttribute settings = TzAttributProvider.GetTableSettingsAttribute(m_row.TableEnum);
            m_fields = new List<Enum>(settings.IdentFields.Length);
            foreach (var item in settings.IdentFields)
            {
                m_fields.Add((Enum)item);
            }
        }
        /// <summary>
        /// Writes one row per ident field, each repeating id, err, msg, tableEnum and isError; an
        /// item whose table has no ident fields writes nothing and is lost on a round trip.
        /// </summary>
        internal virtual void AddToDataTable(ref DataTable dtErrors)
        {
            foreach (var field in m_fields)
            {
                DataRow dr = dtErrors.NewRow();
                dr["id"] = m_id;
                dr["err"] = (int)m_err;
                dr["msg"] = m_message;
                dr["tableEnum"] = Convert.ToInt32(m_row.TableEnum);
                dr["fieldName"] = field.ToString();
                // Since && binds tighter than ||, value is null when the cell is an unassigned
                // default, or when the field is the primary key and not errorMessage.
                if ((m_row[field].Value.Equals(m_row[field].DefValue) && !m_row[field].Assigned) || !field.Equals(TzGenericErrorFilter.errorMessage) && (field.Equals(m_row.PKeyEnum)))
                    dr["value"] = null;
                else
                    dr["value"] = m_row[field].Value;
                dr["isError"] = m_isError;
                dtErrors.Rows.Add(dr);
            }
        }

        /// <summary>
        /// E.g. "Warning: &lt;message&gt;-&lt;info&gt;", depending on m_isError.
        /// </summary>
        public override string ToString()
        {
            return (m_isError ? "Error" : "Warning") + ": " + ErrorMessage + "-" + ItemInfo;
        }
    }
    public class TzWarningItem : TzErrorItem
    {
        public TzWarningItem(TzCommandError err, TzDataRow dr)
            : base(err, dr)
        {
            // Set after the base constructor, so a warning built from a table stays a warning
            // whatever its isError column holds.
            m_isError = false;
        }
        public TzWarningItem(DataTable dtItem)
            : base(dtItem)
        {
            m_isError = false;
        }
    }
    public class TzValidatorCreateItem : TzWarningItem
    {
        public TzValidatorCreateItem(TzDataRow dr)
            : base(TzCommandError.ValidatorCreate, dr)
        {
        }
    }
    public class TzErrorProtocol : System.Collections.CollectionBase
    {
        public readonly TzTable TableEnum;
        public int counter;
        public TzErrorProtocol(TzTable tableEnum)
        {
            TableEnum = tableEnum;
        }
        public TzErrorProtocol(Enum tableEnum)
        {
            TableEnum = (TzTable)tableEnum;
        }
        public TzErrorItem this[int index]
        {
            get { return List[index] as TzErrorItem; }
        }
        public int Add(TzErrorItem item)
        {
            return List.Add(item);
        }
        public DataTable ToDataTable()
        {
            return ToDataTable(false);
        }
        /// <summary>
        /// With invert set, items are written last-added first.
        /// </summary>
        public DataTable ToDataTable(bool invert)
        {
            DataTable dtErrors = new DataTable("ErrorProtocol");
            dtErrors.Columns.Add("id", typeof(Guid));
            dtErrors.Columns.Add("err", typeof(int));
            dtErrors.Columns.Add("msg", typeof(string));
            dtErrors.Columns.Add("tableEnum", typeof(int));
            dtErrors.Columns.Add("fieldName", typeof(string));
            dtErrors.Columns.Add("isError", typeof(bool));
            dtErrors.Columns.Add("value", typeof(Object));
            if (invert)
            {
                for (int i = List.Count - 1; i >= 0; i--)
                {
                    this[i].AddToDataTable(ref dtErrors);
                }
            }
            else
            {
                foreach (TzErrorItem item in this)
                {
                    item.AddToDataTable(ref dtErrors);
                }
            }
            return dtErrors;
        }
        /// <summary>
        /// Works on a copy so the caller's table keeps its rows. Rows move one at a time into
        /// dtItem, and an item is built once the next row has a different id or none is left, so
        /// the rows of one item must be contiguous or they split into several items. The list is
        /// cleared first, and every rebuilt item is a TzErrorItem whose flag comes from the isError
        /// column.
        /// </summary>
        public void RefreshFromTable(DataTable dtErrors)
        {
            List.Clear();
            dtErrors = dtErrors.Copy();
            DataTable dtItem = dtErrors.Clone();
            while (dtErrors.Rows.Count > 0)
            {
                DataRow dr = dtErrors.Rows[0];
                dtItem.ImportRow(dr);
                dtErrors.Rows.RemoveAt(0);
                if (dtErrors.Rows.Count == 0 || (Guid)dtItem.Rows[0]["id"] != (Guid)dtErrors.Rows[0]["id"])
                {
                    Add(new TzErrorItem(dtItem));
                    dtItem.Clear();
                }
            }

        }
        /// <summary>
        /// Returns one "message-info" line per item in the ErrorProtocol table, or an empty string
        /// when the set has no such table.
        /// </summary>
        public static string GetError(DataSet ds)
        {
            if (ds.Tables.Contains("ErrorProtocol"))
            {
                StringBuilder sb = new StringBuilder();
                TzErrorProtocol pr = new TzErrorProtocol(TzTable.Transaction);
                pr.RefreshFromTable(ds.Tables["ErrorProtocol"]);
                foreach (TzErrorItem item in pr)
                {
                    sb.AppendLine(item.ErrorMessage + "-" + item.ItemInfo);
                }
                return sb.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Carries the error code in CommandError; no message is passed to the base Exception.
    /// </summary>
    public class TzCommandErrorException : Exception
    {
        TzCommandError m_error;
        public TzCommandErrorException(TzCommandError err)
        {
            m_error = err;
        }
        public TzCommandError CommandError
        {
            get
            {
                return m_error;
            }
        }
    }

    public static class ErrorExtension
    {
        public static void ThrowException(this TzCommandError error)
        {
            // Throws a plain Exception with the enum name as message, not a
            // TzCommandErrorException.
            throw new Exception(error.ToString());
        }
        public static void ThrowExceptionIfError(this TzCommandError error)
        {
            // Ok is the only value that passes without throwing.
            if (error != TzCommandError.Ok)
                error.ThrowException();
        }
    }
}
