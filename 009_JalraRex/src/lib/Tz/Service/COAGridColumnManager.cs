/*
 * Imports and exports the COAGridColumn rows of a client. Row checking turns the ColumnGroup and
 * ColumnType references from source keys into database ids, with -1 meaning no reference. It then
 * copies the JokerRegEx and JokerCOA values returned by OnAT.CheckCOAGridColumnJoker onto the row.
 * After import, the WithOrder values of all the client's columns are renumbered into a gap-free
 * sequence that starts at 0. Export is narrowed by date for one Mandalink export kind, and with no
 * client selected it emits three fixed template columns.
 */
using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    class TzCOAGridColumnManager : TzTableManager
    {
        #region Properties

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.COAGridColumn;
            }
        }
        #endregion Properties

        #region Methods

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int group = row[TzCOAGridColumnFilter.ColumnGroup].IntValue;

            // -1 marks a column without a group; such a row skips the lookup and keeps -1.
            if (group != -1)
            {
                int groupID = -1;
                if (parent.FindID(TzTable.COAGroup, group, ref groupID))
                {
                    row[TzCOAGridColumnFilter.ColumnGroup].Value = groupID;
                }
                else
                {
                    return TzCommandError.VerifyError_COAGridColumnNotExistColumnGroup;
                }
            }

            int colType = row[TzCOAGridColumnFilter.ColumnType].IntValue;
            int colTypeID = -1;
            // The same rule as for the group applies: -1 means no column type, and any other value
            // must resolve through FindID or the row is rejected.
            if (colType != -1)
            {
                if (parent.FindID(TzTable.ReportAmountColumnType,
                  colType, ref colTypeID))
                {
                    row[TzCOAGridColumnFilter.ColumnType].Value = colTypeID;
                }
                else
                {
                    return TzCommandError.VerifyError_COAGridColumnNotExistColumnType;
                }
            }

            var jokerRow = OnAT.CheckCOAGridColumnJoker(row);
            // Only the two joker fields are taken from the returned row; every other value of the
            // checked row stays as it was.
            row[TzCOAGridColumnFilter.JokerRegEx].Value = jokerRow[TzCOAGridColumnFilter.JokerRegEx].Value;
            row[TzCOAGridColumnFilter.JokerCOA].Value = jokerRow[TzCOAGridColumnFilter.JokerCOA].Value;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError err = TzCommandError.None;

            TzDataTable dt = null;
            dbm.Table = TzTable.COAGridColumn;
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAGridColumnFilter.ID |
              TzCOAGridColumnFilter.WithOrder;
            dbm.Criteria.Add(TzCOAGridColumnFilter.ClientId, TzSQLOperator.Equal, parent.clientID);
            // Sorting by WithOrder keeps the existing relative order, so the loop below only
            // closes gaps. For example, stored orders 0, 2, 5 become 0, 1, 2: the first row is not
            // written and the other two are updated.
            dbm.Order.Add(TzCOAGridColumnFilter.WithOrder);

            err = dbm.dbSelect(out dt);
            if (err != TzCommandError.None)
            {
                return err;
            }

            int newSeq = 0;
            foreach (TzDataRow row in dt.Rows)
            {
                // A row whose order already equals the running index is not written, so a sequence
                // that is already compact needs no updates.
                if (row[TzCOAGridColumnFilter.WithOrder].IntValue != newSeq)
                {
                    row[TzCOAGridColumnFilter.WithOrder].Value = newSeq;
                    dbm.Table = TzTable.COAGridColumn;
                    dbm.DataRow = row;
                    // Only WithOrder is written, and the criteria limit the update to this row's
                    // ID.
                    dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOAGridColumnFilter.WithOrder;
                    dbm.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, row.ID);

                    err = dbm.dbUpdate();
                    if (err != TzCommandError.None)
                    {
                        return err;
                    }
                }
                newSeq++;
            }

            return base.PostImport();
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // The date condition is added only for the MandalinkMonatsabschluss export, and only
            // while mandalinkModifyDate is still DateTime.MinValue.
            if (parent.ExportKind == TzExportKind.MandalinkMonatsabschluss
                && parent.mandalinkModifyDate == DateTime.MinValue)
            {
                // The group keeps the OR local. A row passes when its MtaDate or its MtbDate is on
                // or before mandalinkDocDate, and the group is then combined with whatever
                // base.PrepareExportCriteria adds.
                criteria.BeginGroup();
                criteria.Add(TzCOAGridColumnFrnFilter.MtaDate, TzSQLOperator.LessOrEqual, parent.mandalinkDocDate);
                criteria.GroupOperator(TzSQLGroupOperator.Or);
                criteria.Add(TzCOAGridColumnFrnFilter.MtbDate, TzSQLOperator.LessOrEqual, parent.mandalinkDocDate);
                criteria.EndGroup();
            }
            return base.PrepareExportCriteria(criteria);
        }

        internal override TzCommandError Export()
        {
            if (parent.clientID == -1)
            {
                // The template columns have IDs 1 to 3 with WithOrder 0 to 2. The first two use
                // AccountDesignation, and the second is also evaluated as negative; the third uses
                // AccountNumber.
                TzDataTable dt = new TzDataTable(TableEnum);
                TzDataRow row = dt.NewRow();
                row.ID = 1;
                row[TzCOAGridColumnFilter.WithOrder].Value = 0;
                row[TzCOAGridColumnFilter.AmountReportColumnType].Value = TzAmountReportColumnType.AccountDesignation;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row.ID = 2;
                row[TzCOAGridColumnFilter.WithOrder].Value = 1;
                row[TzCOAGridColumnFilter.IsEvaluateAsNegative].Value = true;
                row[TzCOAGridColumnFilter.AmountReportColumnType].Value = TzAmountReportColumnType.AccountDesignation;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row.ID = 3;
                row[TzCOAGridColumnFilter.WithOrder].Value = 2;
                row[TzCOAGridColumnFilter.AmountReportColumnType].Value = TzAmountReportColumnType.AccountNumber;
                dt.Rows.Add(row);

                DS_OUT.Tables.Add(dt.ExportPrimary());
                return TzCommandError.None;
            }
            else
            {
                return base.Export();
            }
        }
        #endregion Methods
    }
}
