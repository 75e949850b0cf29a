using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Filter for generic report based on chart of account
    /// </summary>
    [Guid("3C279891-AA9B-4A05-893D-DED5F8582F37")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOAGenericReportFilter : ICOABasedReportFilter, IReportFilter
    {
        /// <summary>
        /// Use budget for comparison (done only when CoaViewFID=0)
        /// </summary>
        bool UseForBudget { get; set; }
        /// <summary>
        /// Use currency balance for comparison (done only when CoaViewFID=0)
        /// </summary>
        bool UseForFC {  get; set; }
        /// <summary>
        /// Show the variance from compared period/value
        /// </summary>
        bool UseForDifference { get; set; }
    }
}
