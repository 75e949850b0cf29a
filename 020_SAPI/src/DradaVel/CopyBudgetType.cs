using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Type of copy data
    /// </summary>
    [Guid("B774C047-373E-45E4-9EBF-A5363BD287E5")]
    public enum CopyBudgetType
    {
        /// <summary>
        /// Do not copy
        /// </summary>
        NotCopy = -1,
        /// <summary>
        /// Copy current balance equal with 0
        /// </summary>
        Zero = 0,
        /// <summary>
        /// Copy current balance
        /// </summary>
        CurrentBalance = 1,
        /// <summary>
        /// Copy current budget (for new budget)
        /// </summary>
        CurrentBudget = 2
    }
}
