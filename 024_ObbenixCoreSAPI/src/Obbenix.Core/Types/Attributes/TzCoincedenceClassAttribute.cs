/*
 * CheckCoincedence copies the table's coincidence filter into a new TzFilter and passes it to
 * OnCheckCoincedence, which subclasses may adjust before calling back here.
 */
using System;
using System.Data;

namespace IxtaVik
{
    public class TzCoincedenceClassAttribute : Attribute
    {
        public virtual TzCommandError CheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt)
        {
            var flt = new TzFilter(row.TableInfo.FilterCoincedence);
            return OnCheckCoincedence(dbm, row, out dt, flt);
        }

        protected virtual TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            TzCommandError err = TzCommandError.OK;
            // The row and full selection must be on the manager before the hook and the check run.
            dbm.DataRow = row;
            dbm.SelFlt = dbm.SelFlt.All;
            ProcessingDBManager(dbm);
            err = dbm.dbCheckCoincidence(out dt, coincedenceFilter);
            return err;
        }
        protected virtual void ProcessingDBManager(IDBManager dbm)
        {

        }
    }
}
