/*
 * Integer-backed enums for how budgets are copied, the kinds of chart-of-accounts tree nodes, user
 * group types, account types and bank account types. All but UserGroupType carry a fixed Guid
 * attribute.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
    // COATreeView
    [Guid("95852066-4845-4977-94E6-C7613ED4F171")]
    public enum CopyBudgetType : int
    {
        NotCopy = -1,
        Zero = 0,
        CurrentBalance = 1,
        CurrentBudget = 2
    }

    [Guid("A9974B48-983A-44FA-A817-906D73F30284")]
    public enum COATreeViewType : int
    {
        /// <summary>
        /// Values count up from None = 0: Account 1, AccountGroup 2, Counter 3, AccountMirror 4,
        /// AccountCopy 5, Result 6, Comment 7. Formula and VirtualAccount share the values 3 and 5,
        /// so ToString on such a value may give either name.
        /// </summary>
        None = 0, Account, AccountGroup, Counter, AccountMirror, AccountCopy, Result, Comment,
        // Namen des TzClientManager: Formelzeile = Zähler, virtuelles Konto = Kontokopie
        Formula = Counter, VirtualAccount = AccountCopy
    }

    // UserAccount: Art der Benutzergruppe (userGroupType)
    public enum UserGroupType : int
    {
        Unknown = 0,
        Admin = 1,
        PowerUser = 2,
        Guest = 3
    }

    // Account
    [Guid("8AC5977F-69FA-4603-9735-4E775CEB2620")]
    public enum AccountType : int
    {
        None = 0, Assets, Liabilities, Revenue, Cost
    }

    // BankAccount
    [Guid("6652402C-9E00-4D36-A7BA-EE8D89F98947")]
    public enum BankAccountType : int
    {
        None = 0, BankAccount, PostalAccount, GLAccount
    }
}
