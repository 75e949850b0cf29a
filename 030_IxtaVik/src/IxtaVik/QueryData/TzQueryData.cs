using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace IxtaVik
{
    /// <summary>
    /// Daten eines Systembefehls zwischen Server-Agent und Server. Die öffentlichen Felder der abgeleiteten Klasse
    /// reisen als eine Zeile der Tabelle "QueryData" im DataSet der Abfrage; Listen von Datenzeilen (TzDataRow)
    /// als eigene Tabelle mit dem Namen des Feldes, eine Datenbank (DradeRen) als XML.
    /// Der Client schickt mit ClientSend und liest die Antwort mit ClientRead; der Server liest mit ServerRead und
    /// antwortet mit ServerSend.
    /// </summary>
    public abstract class TzQueryData
    {
        #region Felder
        public const string TableName = "QueryData";
        private const string ListTableSuffix = "Table";

        public TzCommandError err = TzCommandError.None;
        public string errMessage = string.Empty;
        #endregion

        /// <summary>Der Befehl, mit dem diese Daten reisen.</summary>
        protected abstract TzCommand Command { get; }

        #region Abfragen
        /// <summary>Neue Abfrage des Befehls mit diesen Daten als Absender.</summary>
        public TzQuery CreateQuery()
        {
            TzQuery query = new TzQuery(this, Command);
            if (query.DS == null)
                query.DS = TzTypesSettings.CreateDS();
            return query;
        }

        /// <summary>Abfrage des Clients mit den aktuellen Feldern.</summary>
        protected TzQuery ClientSend()
        {
            TzQuery query = CreateQuery();
            Write(query.DS);
            return query;
        }

        /// <summary>Liest die Antwort des Servers; liefert deren Fehlercode.</summary>
        public TzCommandError ClientRead(TzQuery query)
        {
            if (query == null)
                return err = TzCommandError.InvalidParameters;
            if (query.DS != null && query.DS.Tables.Contains(TableName))
                Read(query.DS);
            if (query.Result != TzCommandError.None)
            {
                err = query.Result;
                if (string.IsNullOrEmpty(errMessage))
                    errMessage = TzLocalization.GetEnumText(query.Result);
            }
            return err;
        }

        /// <summary>Liest die Anfrage des Clients auf dem Server.</summary>
        public TzCommandError ServerRead(TzQuery query)
        {
            if (query == null || query.DS == null || !query.DS.Tables.Contains(TableName) || query.DS.Tables[TableName].Rows.Count == 0)
                return TzCommandError.InvalidParameters;
            Read(query.DS);
            return TzCommandError.None;
        }

        /// <summary>Schreibt die Antwort des Servers (mit err) in die Abfrage.</summary>
        public void ServerSend(TzQuery query)
        {
            if (query == null)
                return;
            if (query.DS == null)
                query.DS = TzTypesSettings.CreateDS();
            Write(query.DS);
            query.Result = err;
        }
        #endregion

        #region Lesen und Schreiben
        private IEnumerable<FieldInfo> Fields()
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        private static bool IsList(Type t)
        {
            return t == typeof(List<TzDataRow>);
        }

        /// <summary>Schreibt die Felder in ds (ersetzt frühere Tabellen dieser Daten).</summary>
        protected void Write(DataSet ds)
        {
            if (ds.Tables.Contains(TableName))
                ds.Tables.Remove(TableName);
            DataTable table = new DataTable(TableName);
            table.Locale = CultureInfo.InvariantCulture;
            foreach (FieldInfo f in Fields())
                table.Columns.Add(IsList(f.FieldType) ? f.Name + ListTableSuffix : f.Name, typeof(string));
            DataRow row = table.NewRow();
            foreach (FieldInfo f in Fields())
            {
                object value = f.GetValue(this);
                if (IsList(f.FieldType))
                {
                    if (ds.Tables.Contains(f.Name))
                        ds.Tables.Remove(f.Name);
                    DataTable list = null;
                    foreach (TzDataRow r in (value as List<TzDataRow>) ?? new List<TzDataRow>())
                    {
                        if (list == null)
                            list = r.CreateTableSchema();
                        r.ExportToDataRow(list);
                    }
                    if (list != null)
                    {
                        // die Tabelle reist unter dem Namen des Feldes, ihr eigener Name in der Datenzeile
                        row[f.Name + ListTableSuffix] = list.TableName;
                        list.TableName = f.Name;
                        ds.Tables.Add(list);
                    }
                }
                else
                    row[f.Name] = (object)ToText(value) ?? DBNull.Value;
            }
            table.Rows.Add(row);
            ds.Tables.Add(table);
        }

        /// <summary>Liest die Felder aus ds.</summary>
        protected void Read(DataSet ds)
        {
            DataTable table = ds.Tables[TableName];
            DataRow row = table.Rows.Count > 0 ? table.Rows[0] : null;
            foreach (FieldInfo f in Fields())
            {
                if (IsList(f.FieldType))
                {
                    List<TzDataRow> list = new List<TzDataRow>();
                    string column = f.Name + ListTableSuffix;
                    if (ds.Tables.Contains(f.Name) && row != null && table.Columns.Contains(column) && !row.IsNull(column))
                    {
                        DataTable rows = ds.Tables[f.Name].Copy();
                        rows.TableName = (string)row[column];
                        foreach (DataRow r in rows.Rows)
                            list.Add(new TzDataRow(r));
                    }
                    f.SetValue(this, list);
                }
                else if (row != null && table.Columns.Contains(f.Name) && !row.IsNull(f.Name))
                    f.SetValue(this, FromText((string)row[f.Name], f.FieldType));
            }
        }

        private static string ToText(object value)
        {
            if (value == null)
                return null;
            if (value is DradeRen db)
                return DradeRen.ToXML(db);
            if (value is Enum e)
                return Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture);
            if (value is IFormattable fmt)
                return fmt.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(DradeRen))
                return DradeRen.FromXML(text);
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsEnum)
                return Enum.ToObject(t, long.Parse(text, CultureInfo.InvariantCulture));
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
