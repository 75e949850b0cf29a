/*
 * Interest table manager that only enables bulk insert on top of the base setup.
 */
using IxtaVik;

namespace JalraRex
{
    class TzInterestManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.Interest; }
        }

        internal override void Init()
        {
            /* Initialize member variables
            */
            base.Init();

            this.bulkInsert = true;
        }
    }
}
