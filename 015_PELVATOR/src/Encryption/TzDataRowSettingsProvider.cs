/*
 * Presents encrypted settings as individual data cells, passed around as plain objects. The cells
 * come from the storage's rows, one per encrypted field listed for that row's table. Get and Set
 * read or write a cell's value. Saving collects the distinct rows that own the given cells and
 * hands them back to the same storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using IxtaVik.Encryption;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// OBBENIX implementation of <see cref="ISettingsProvider"/>
    /// </summary>
    public class TzDataRowSettingsProvider : ISettingsProvider
    {
        #region fields
        private readonly ITzDataRowStorage _storage;
        /// <summary>
        /// Static, so each new instance reloads it and all instances see the latest list.
        /// </summary>
        public static IList<EncryptionTable> _encryptionTables;
        #endregion
        #region ctors/init/dtors
        public TzDataRowSettingsProvider(ITzDataRowStorage storage)
        {
            _storage = storage;
            _encryptionTables = EncryptionHelper.GetEncryptedTables();
        }
        #endregion
        public string GetObjectSettings(object obj)
        {
            return GetCell(obj).StringValue;
        }

        public IList<object> GetSettingsObjects()
        {
            IList<TzDataRow> dataRows = _storage.GetSettingsDataRows();

            List<object> cells = new List<object>();

            foreach (TzDataRow dr in dataRows)
            {
                // Single throws if the row's table is listed zero times or more than once among
                // the encrypted tables.
                EncryptionTable et = _encryptionTables.Single(t => t.Table.Equals(dr.TableEnum));
                foreach (Enum field in et.Fields)
                {
                    cells.Add(dr[field]);
                }
            }

            return cells;
        }

        public bool SaveSettingsObjects(IList<object> objects)
        {
            // Several cells can share a row; cells from rows A, A, B give two rows to save.
            HashSet<TzDataRow> dataRows = new HashSet<TzDataRow>();
            foreach (object obj in objects)
            {
                TzDataCell cell = GetCell(obj);
                if (!dataRows.Contains(cell.Row))
                {
                    dataRows.Add(cell.Row);
                }
            }

            return _storage.SaveSettingsDataRows(dataRows.ToList());
        }



        public void SetObjectSettings(object obj, string settings)
        {
            GetCell(obj).Value = settings;
        }

        private TzDataCell GetCell(object obj)
        {
            // Any object that is not a TzDataCell makes this cast throw InvalidCastException.
            return ((TzDataCell)obj);
        }
    }
}
