/*
 * Defines a payment method record for COM clients. It holds integer references to a party, an
 * account, a bank account, a bank, a pay type and a person role, plus an account number, a name
 * and a payslip code.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("346B75DB-22A9-44AF-B81E-0A1D0556F1C4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayMethod
    {
        [DispId(0)]
        int ID
        {
            get; set;
        }
        [DispId(1)]
        int PartyFID
        {
            get; set;
        }
        [DispId(2)]
        int AccountFID
        {
            get; set;
        }
        [DispId(3)]
        int BankAccountFID
        {
            get; set;
        }
        [DispId(4)]
        int BankFID
        {
            get; set;
        }
        [DispId(5)]
        int PayTypeFID
        {
            get; set;
        }
        [DispId(6)]
        string AccountNum
        {
            get; set;
        }
        [DispId(7)]
        string Name
        {
            get; set;
        }
        [DispId(8)]
        string PayslipCode
        {
            get; set;
        }
        [DispId(9)]
        int PersonRoleFID
        {
            get; set;
        }

        /// <summary>
        /// Reset uses dispatch ID 100, which leaves IDs 10 to 99 free for new properties without
        /// renumbering the existing ones.
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}
