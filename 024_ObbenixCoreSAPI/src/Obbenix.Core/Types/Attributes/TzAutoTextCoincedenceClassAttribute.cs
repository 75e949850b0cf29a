/*
 * Filters the base coincidence check's result table down to rows whose trimmed
 * TzAutoTextFilter.name value matches the checked row's; base errors are returned without
 * filtering.
 */
using System.Data;

namespace IxtaVik
{
    public class TzAutoTextCoincedenceClassAttribute : TzCoincedenceClassAttribute
    {
        protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out DataTable dt, TzFilter coincedenceFilter)
        {
            TzCommandError err = base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
            if (err != TzCommandError.OK)
                return err;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                TzDataRow r = new TzDataRow(dt.Rows[i]);
                if (r[TzAutoTextFilter.name].StringTrimValue != row[TzAutoTextFilter.name].StringTrimValue)
                {
                    // i-- re-examines the row that shifts into this index after removal, so no row
                    // is skipped.
                    dt.Rows.RemoveAt(i--);
                }
            }
            return TzCommandError.OK;
        }
    }
}
