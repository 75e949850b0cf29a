/*
 * Checks party-to-product link rows before they are stored. Each row's product and party
 * references are mapped to master-table IDs through the parent manager, and the database is then
 * queried for another row with the same pair. A failed lookup, a database error or a duplicate
 * stops the row with an error code before the base checks run. Init turns on duplicate-row removal
 * and bulk insert.
 */
using System;
using IxtaVik;

namespace JalraRex
{
    internal class TzPartyProductManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.PartyProduct; }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        #region Process data

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int productFID = row[TzPartyProductFilter.ProductFID].IntValue;
            // A value of -1 means the field was not supplied, so it is rejected in the same way as
            // a product that cannot be found.
            if (productFID != -1) // обязательное поле, но default = -1
            {
                int pkeyFID = -1;
                // The row's incoming value is replaced with the ID that was found, so the
                // duplicate query further down compares resolved IDs.
                if (parent.FindID(TzTable.Product, productFID, ref pkeyFID))
                    row[TzPartyProductFilter.ProductFID].Value = pkeyFID;
                else
                    return TzCommandError.ProductNotFindMasterTable;
            }
            else // значение по умолчанию
                return TzCommandError.ProductNotFindMasterTable;


            int partyFID = row[TzPartyProductFilter.PartyFID].IntValue;
            if (partyFID != -1) // обязательное поле, но default = -1
            {
                int pkeyFID = -1;
                if (parent.FindID(TzTable.Party, partyFID, ref pkeyFID))
                    row[TzPartyProductFilter.PartyFID].Value = pkeyFID;
                else
                    return TzCommandError.PartyProductNotFindMasterPartyTable;
            }
            else // значение по умолчанию
                return TzCommandError.PartyProductNotFindMasterPartyTable;


            //проверяем, нет ли уже такой записи в базе
            dbm.Table = (Enum)TableEnum;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyProductFilter.ProductFID;
            dbm.Criteria.Add(TzPartyProductFilter.PartyFID, TzSQLOperator.Equal, row[TzPartyProductFilter.PartyFID].Value, true);
            dbm.Criteria.Add(TzPartyProductFilter.ProductFID, TzSQLOperator.Equal, row[TzPartyProductFilter.ProductFID].Value, true);
            // Leaving out the row's own ID keeps a row that is being re-checked from counting as
            // its own duplicate.
            dbm.Criteria.Add(TzPartyProductFilter.ID, TzSQLOperator.NonEqual, row[TzPartyProductFilter.ID].Value, true);

            int count = 0;
            TzCommandError Result = dbm.dbCount(out count);
            // A failed count query returns its own error code, and the count is not used.
            if (TzCommandError.OK != Result)
                return Result;

            if (count > 0)
                return TzCommandError.PartyProductContainsDuplicateRow;

            // The base checks run only after both IDs are resolved and no duplicate was found.
            return base.OnCheckRow(row);
        }

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            return base.OnImportRow(row);
        }

        #endregion

    }
}
