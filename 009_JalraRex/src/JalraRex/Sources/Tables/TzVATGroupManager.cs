/*
 * Checks VAT group rows for abbreviation clashes before they are stored, and reports true for
 * InsertOriginalID. OnCheckRow searches for other groups with the same abbreviation but a
 * different GUID. A row without a GUID takes the GUID of the first match. A row with its own GUID
 * is rejected as a self reference only when its abbreviation is one of the TzVatGroup names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    class TzVATGroupManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.VATGroup; }
        }

        internal override bool InsertOriginalID
        {
            get { return true; }
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            TzDataTable vatGroups = null;

            dbm.Table = TzTable.VATGroup;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzVATGroupFilter.Abbreviation, TzSQLOperator.Equal, row[TzVATGroupFilter.Abbreviation].Value);
            dbm.Criteria.Add(TzVATGroupFilter.VATGroupGUID, TzSQLOperator.NotEqual, row.Guid);

            TzCommandError retError = dbm.dbSelect(out vatGroups);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            if (vatGroups.Rows.Count > 0)
            {
                if (row.Guid == Guid.Empty)
                {
                    row.Guid = vatGroups.Rows[0].Guid;
                }
                else if (new List<string>(Enum.GetNames(typeof(TzVatGroup))).Contains(row[TzVATGroupFilter.Abbreviation].StringTrimValue))
                {
                    return TzCommandError.MCMD_SLIB_SELFREFERENCE;
                }
            }

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// The switch has only a default branch, so every export kind gets exactly the base
        /// criteria.
        /// </summary>
        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            switch (parent.ExportKind)
            {
                default:
                    break;
            }

            return base.PrepareExportCriteria(criteria);
        }

    }
}
