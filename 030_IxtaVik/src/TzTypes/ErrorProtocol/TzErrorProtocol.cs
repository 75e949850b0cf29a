/*
 * Keeps an ordered list of TzErrorItem objects and converts it to and from a seven-column
 * DataTable named "ErrorProtocol". ToDataTable builds the columns and lets each item append its
 * own rows. RefreshFromTable does the reverse: it groups consecutive rows that share an "id" and
 * builds one item per group. The two static helpers rebuild such a list from a DataSet's
 * "ErrorProtocol" table and format each item's message and info as text.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzErrorProtocol : CollectionBase, IEnumerable<TzErrorItem>
    {
        public readonly TzTable TableEnum;

        public int counter;
        public TzErrorProtocol(TzTable tableEnum)
        {
            TableEnum = tableEnum;
        }

        /// <summary>
        /// Casting the boxed Enum to TzTable is an unboxing conversion, so passing a value of any
        /// other enum type throws InvalidCastException.
        /// </summary>
        public TzErrorProtocol(Enum tableEnum)
        {
            TableEnum = (TzTable) tableEnum;
        }

        public TzErrorItem this[int index]
        {
            // The `as` cast yields null for an element that is not a TzErrorItem, while an index
            // outside 0..Count-1 throws.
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
        /// With invert set, rows are appended from the last item to the first, so the newest
        /// entries come first in the table.
        /// </summary>
        public DataTable ToDataTable(bool invert)
        {
            var dtErrors = new DataTable("ErrorProtocol");
            dtErrors.Columns.Add("id", typeof(Guid));
            dtErrors.Columns.Add("err", typeof(int));
            dtErrors.Columns.Add("msg", typeof(string));
            dtErrors.Columns.Add("tableEnum", typeof(int));
            dtErrors.Columns.Add("fieldName", typeof(string));
            dtErrors.Columns.Add("isError", typeof(bool));
            dtErrors.Columns.Add("value", typeof(string));

            if (invert)
            {
                for (int i = List.Count - 1; i >= 0; i--)
                {
                    var item = this[i];
                    item.AddToDataTable(ref dtErrors);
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

        public void RefreshFromTable(DataTable dtErrors)
        {
            List.Clear();
            // Rows are removed from this copy while grouping, so the caller's table stays
            // unchanged.
            dtErrors = dtErrors.Copy();

            // Clone copies only the schema; this empty table buffers the rows of the item
            // currently being collected.
            DataTable table = dtErrors.Clone();
            while (dtErrors.Rows.Count > 0)
            {
                DataRow row = dtErrors.Rows[0];

                table.ImportRow(row);
                dtErrors.Rows.RemoveAt(0);
                // A group ends when the source runs out or the next row has a different id than
                // the buffered first row. Only adjacent rows are merged, so ids A,A,B,A give three
                // items: A with two rows, then B, then A. A DBNull id makes the Guid cast throw.
                if (dtErrors.Rows.Count == 0 || (Guid)table.Rows[0]["id"] != (Guid)dtErrors.Rows[0]["id"])
                {
                    Add(new TzErrorItem(table));
                    // The same buffer table is emptied and reused for the next group.
                    table.Clear();
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the DataSet has no "ErrorProtocol" table. Otherwise the
        /// text is a ":" line followed by one " - message [ info ]" line per item.
        /// TzTable.Transaction is passed only because the constructor needs a value.
        /// </summary>
        public static string GetErrorProtocolIfExists(DataSet ds)
        {
            if (ds.Tables.Contains("ErrorProtocol"))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(":");
                var errProt = new TzErrorProtocol(TzTable.Transaction);
                errProt.RefreshFromTable(ds.Tables["ErrorProtocol"]);
                foreach (TzErrorItem item in errProt)
                {
                    string res = " - " + item.ErrorMessage + " [ " + item.ItemInfo + " ]";
                    sb.AppendLine(res);
                }
                return sb.ToString();
            }
            return String.Empty;
        }

        IEnumerator<TzErrorItem> IEnumerable<TzErrorItem>.GetEnumerator()
        {
            foreach (var item in this.List)
            {
                yield return (TzErrorItem) item;
            }
        }
        /// <summary>
        /// Same source as GetErrorProtocolIfExists, but with no header line and each line formatted
        /// as "message-info".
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
}
