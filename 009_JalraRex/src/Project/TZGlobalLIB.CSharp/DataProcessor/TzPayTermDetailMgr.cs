/*
 * Validates and enriches pay-term detail rows against their parent PayTerm rows during import,
 * check and update. OnImportRow and OnUpdateRow both look up the parent by the row's PayTermID,
 * copy the parent's Code into the row, and reject a LevelNo above the parent's MaxLevelNo. Import
 * also rejects a level that is already stored for that pay term. OnCheckRow replaces PayTermID
 * with the key that FindID resolves, and Init turns on duplicate-row removal.
 */
using System;
using IxtaVik;

namespace JalraRex
{
    internal class TzPayTermDetailManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.PayTermDetail; }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
        }

        #region Import

        /// <summary>
        /// The checks run in order and the first failure is returned; the base import runs only
        /// after all of them pass.
        /// </summary>
        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            TzCommandError Result = TzCommandError.OK;

            var payTermID = row[TzPayTermDetailFilter.PayTermID].IntValue;
            var payTermLevelNo = row[TzPayTermDetailFilter.LevelNo].IntValue;

            TzDataRow dataRow = parent.FindRow(TzTable.PayTerm, TzPayTermFilter.ID, payTermID);

            if (dataRow == null)
                return TzCommandError.PayTermDetailNotFindMasterTable;

            row[TzPayTermDetailFrnFilter.PayTermCode].Value = dataRow[TzPayTermFilter.Code].Value;

            int currentMaxLevel = dataRow[TzPayTermFilter.MaxLevelNo].IntValue;
            // A level equal to the maximum is allowed: with MaxLevelNo 3, level 3 passes and level
            // 4 returns the error.
            if (row[TzPayTermDetailFilter.LevelNo].IntValue > currentMaxLevel)
                return TzCommandError.PayTermDetailLeveLNoGreateThanMaxLevelNo;

            dbm.Table = (Enum)TableEnum;
            // Counts the stored details with the same PayTermID and LevelNo; any match, even one,
            // rejects the row as a duplicate level.
            dbm.Criteria.Add(TzPayTermDetailFilter.PayTermID, TzSQLOperator.Equal, payTermID, true);
            dbm.Criteria.Add(TzPayTermDetailFilter.LevelNo, TzSQLOperator.Equal, payTermLevelNo, true);
            int count = 0;
            Result = dbm.dbCount(out count);
            if (TzCommandError.OK != Result)
                return Result;

            if (count > 0)
                return TzCommandError.PayTermDetailDuplicatedLevelNo;

            return base.OnImportRow(row);
        }

        #endregion

        #region Process data
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // The value FindID writes into maxPkey replaces PayTermID; if the lookup fails, the
            // row fails with the master-table error and keeps its unresolved key.
            int pkeyFID = row[TzPayTermDetailFilter.PayTermID].IntValue;
            int maxPkey = -1;
            if (parent.FindID(TzTable.PayTerm, pkeyFID, ref maxPkey))
                row[TzPayTermDetailFilter.PayTermID].Value = pkeyFID = maxPkey;
            else
                return TzCommandError.PayTermDetailNotFindMasterTable;

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Repeats the import checks except the duplicate-level count, so an update is not rejected
        /// for a level the stored data already holds.
        /// </summary>
        internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
        {
            var payTermID = row[TzPayTermDetailFilter.PayTermID].IntValue;
            var payTermLevelNo = row[TzPayTermDetailFilter.LevelNo].IntValue;

            TzDataRow dataRow = parent.FindRow(TzTable.PayTerm, TzPayTermFilter.ID, payTermID);

            if (dataRow == null)
                return TzCommandError.PayTermDetailNotFindMasterTable;

            row[TzPayTermDetailFrnFilter.PayTermCode].Value = dataRow[TzPayTermFilter.Code].Value;

            int currentMaxLevel = dataRow[TzPayTermFilter.MaxLevelNo].IntValue;
            if (row[TzPayTermDetailFilter.LevelNo].IntValue > currentMaxLevel)
                return TzCommandError.PayTermDetailLeveLNoGreateThanMaxLevelNo;

            return base.OnUpdateRow(dbID, row);
        }


        #endregion
    }
}
