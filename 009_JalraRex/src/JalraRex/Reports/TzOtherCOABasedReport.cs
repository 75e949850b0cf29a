/*
 * Abstract base that adds nothing to the chart-of-accounts base report.
 */
using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal abstract class TzOtherCOABasedReport : TzCOABaseReport
    {
    }
}
