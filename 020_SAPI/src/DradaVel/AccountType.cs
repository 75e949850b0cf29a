using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Specifies account types
    /// </summary>
    [Guid("C7931183-3080-4124-BB8C-04F16119DC2C")]
    public enum AccountType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        None = 0,
        /// <summary>
        /// Assets
        /// </summary>
        Assets = 1,
        /// <summary>
        /// Liabilities
        /// </summary>
        Liabilities = 2,
        /// <summary>
        /// Revenue account
        /// </summary>
        Revenue = 3,
        /// <summary>
        /// Cost
        /// </summary>
        Cost = 4
    }
}
