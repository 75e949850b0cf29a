using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// type of bank account
    /// </summary>
    [Guid("DD206CAC-CC43-4420-BC53-2F1166851C26")]
    public enum BankAccountType
    {
        /// <summary>
        /// No bank account type setup
        /// </summary>
        None = 0,
        /// <summary>
        /// Type for bank account
        /// </summary>
        BankAccount = 1,
        /// <summary>
        /// Type for postal account
        /// </summary>
        PostalAccount = 2,
        /// <summary>
        /// Engange general ledger account
        /// </summary>
        GLAccount = 3
    }
}
