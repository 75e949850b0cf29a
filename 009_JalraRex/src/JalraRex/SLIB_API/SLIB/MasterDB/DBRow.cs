/*
 * Base class for table records whose values live in a TzDataRow that is created on first use;
 * subclasses supply the row type through CreateRow and choose which fields Import copies by
 * overriding UpdFilter.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex.MasterDB
{
    public abstract class DBRow
    {
         #region construction
        public abstract TzDataRow CreateRow ();

        protected TzDataRow _row = null;
        /// <summary>
        /// The row is created lazily, so a record built with no source, or with a null one, still
        /// gets an empty row of the subclass type.
        /// </summary>
        public TzDataRow Row { get { if(_row == null) _row = CreateRow();return _row; } }

        public TzDataRow RowCopy { get { return new TzDataRow(Row, false); } }
        /// <summary>
        /// The key is reset so the copy reads as a new record: -1 for an integer key, Guid.Empty
        /// otherwise.
        /// </summary>
        public TzDataRow RowCopyNew { get { var row = RowCopy; if(row.IsInt) row.ID = -1; else row.Guid = Guid.Empty; return row; } }

        public DBRow()
        {}

        public DBRow(System.Data.DataRow row)
        {
            if(row != null)
                Import(new TzDataRow(row));
        }

        public DBRow(TzDataRow row)
        {
            if (row != null)
                Import(row);
        }

        public DBRow(DBRow row)
        {
            if (row != null)
                Import(row);
        }
        #endregion

        #region properties
        public virtual TzFilter UpdFilter
        {
            get { return TzFilter.EmptyFilter | Row.TableInfo.FilterPrimary.All; }
        }
        
        public virtual void Import(TzDataRow row, TzFilter filter = null)
        {
            if (row == null)
                throw new ArgumentNullException();
            // With no filter given, only the table's primary-key fields plus any fields a subclass
            // adds to UpdFilter are imported.
            if (filter == null)
                filter = UpdFilter;
            
            Row.Import(row, filter);
        }

        public virtual void Import(DBRow row, TzFilter filter = null)
        {
            Import(row.Row, filter);
        }
        #endregion
    }
}
