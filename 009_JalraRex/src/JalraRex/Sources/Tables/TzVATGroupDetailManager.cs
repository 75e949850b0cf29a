/*
 * Checks and exports VAT group detail rows, each of which refers to a VAT rate and a VAT period.
 * Before a row is stored, both references are mapped from incoming IDs to the IDs already assigned
 * here, and the row is rejected if either is unknown. A normal export is limited to the details of
 * the client's latest VAT period.
 */
using IxtaVik;

namespace JalraRex
{
    class TzVATGroupDetailManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.VATGroupDetail; }
        }

        /// <summary>
        /// The VAT rate is checked first, so a row whose rate and period are both unknown reports
        /// VATNOTEXIST. For example, if VATID 5 maps to 12, the row is rewritten to 12 before the
        /// period is checked.
        /// </summary>
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int vatID = row[TzVATGroupDetailFilter.VATID].IntValue;
            int vatFID = -1;
            if (parent.FindID(TzTable.VAT, vatID, ref vatFID))
            {
                row[TzVATGroupDetailFilter.VATID].Value = vatFID;
            }
            else
            {
                return TzCommandError.VATGRPENTRY_SLIB_VATNOTEXIST;
            }

            int periodID = row[TzVATGroupDetailFilter.VATPeriodID].IntValue;
            int periodFID = -1;
            if (parent.FindID(TzTable.VATPeriod, periodID, ref periodFID))
            {
                row[TzVATGroupDetailFilter.VATPeriodID].Value = periodFID;
            }
            else
            {
                return TzCommandError.VATGRPENTRY_SLIB_DATENOTEXIST;
            }

            return base.OnCheckRow(row);
        }


        /// <summary>
        /// FindData sorts the client's VAT periods by VATDate in descending order, so Rows[0] is
        /// the latest period. Other export kinds add no criteria here.
        /// </summary>
        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            switch (parent.ExportKind)
            {
                case TzExportKind.Normal:
                    TzDataTable vatPeriodTable = null;
                    TzCommandError retError = parent.FindData(ref vatPeriodTable, TzTable.VATPeriod, TzVATPeriodFilter.ClientID, order: new TzOrder(TzVATPeriodFilter.VATDate, SortOrder.Descending));
                    if (retError != TzCommandError.TZ_OK)
                        return retError;

                    int vatperiodID = vatPeriodTable.Rows[0].ID;
                    criteria.Add(TzVATGroupDetailFrnFilter.VATPeriodID, TzSQLOperator.Equal, vatperiodID);

                    break;
            }

            return base.PrepareExportCriteria(criteria);
        }
    }
}
