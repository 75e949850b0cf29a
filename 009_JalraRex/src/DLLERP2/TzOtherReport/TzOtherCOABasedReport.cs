using JalraRex;
using JalraRex.SqlQueries.COA;
using IxtaVik;

namespace JalraRex
{
    internal abstract class TzOtherCOABasedReport : TzCOABaseReport
    {
    }
}
