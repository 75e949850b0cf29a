/*
 * Imports interest rate rows in bulk. Each row's interest reference is rewritten from its imported
 * ID to the database ID.
 */
using IxtaVik;
using JalraRex;

namespace JalraRex
{
    class TzInterestRateManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.InterestRate; }
        }

        internal override void Init()
        {
            /* Initialize member variables
            */
            base.Init();

            this.bulkInsert = true;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int impFIntID = row[TzInterestRateFilter.InterestFID].IntValue;
            int dbFIntID = -1;
            // FindID fills dbFIntID only when the interest was imported. Otherwise the row is
            // rejected with RefInterestNotFound before the base check.
            if (this.parent.FindID(TzTable.Interest, impFIntID, ref dbFIntID))
            {
                row[TzInterestRateFilter.InterestFID].Value = dbFIntID;
            }
            else
            {
                return TzCommandError.RefInterestNotFound;
            }
            return base.OnCheckRow(row);

        }
    }
}
