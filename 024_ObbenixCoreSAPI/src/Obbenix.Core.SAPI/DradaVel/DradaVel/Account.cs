namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;
    using PelvaTor;

    /// <summary>
    /// Class Account
    /// </summary> 
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(CGuid.Account)]
    [ComVisible(true)]
    public class Account : TzDataRow, IAccount
    {
        COATreeView coaTreeView = new COATreeView();

        /// <summary>
        /// Constructor Account
        /// </summary>
        public Account()
            : base(TzTable.Account)
        {
        }

        public override string ToString()
        {
            return this.Code + " - " + this.Name;
        }

        /// <summary>
        /// Property AccTypeFID
        /// <para>Acount type</para>
        /// </summary>
        public int AccTypeFID
        {
            get { return this[TzAccountFilter.accTypeFID].IntValue; }
            set { this[TzAccountFilter.accTypeFID].Value = value; }
        }

        /// <summary>
        /// Property VatFID
        /// <para>Vat account</para>
        /// </summary>
        public int VatFID
        {
            get { return this[TzAccountFilter.vatFID].IntValue; }
            set { this[TzAccountFilter.vatFID].Value = value; }
        }

        /// <summary>
        /// Property CostCenterFID
        /// </summary>
        public int CostCenterFID
        {
            get { return this[TzAccountFilter.costCenterFID].IntValue; }
            set { this[TzAccountFilter.costCenterFID].Value = value; }
        }

        /// <summary>
        /// Property CurrencyFID
        /// </summary>
        public int CurrencyFID
        {
            get { return this[TzAccountFilter.currencyFID].IntValue; }
            set { this[TzAccountFilter.currencyFID].Value = value; }
        }

        #region frightFilter

        /// <summary>
        /// Property Code
        /// <para>Account code</para>
        /// </summary>
        public string Code
        {
            get { return this[TzAccountFrnFilter.code].StringValue; }
            set { this[TzAccountFrnFilter.code].Value = value; }
        }

        /// <summary>
        /// Property Name
        /// <para>Account name</para>
        /// </summary>
        public string Name
        {
            get { return this[TzAccountFrnFilter.name].StringValue; }
            set { this[TzAccountFrnFilter.name].Value = value; }
        }
        #endregion

        /// <summary>
        /// Property IsMoneyAcc
        /// </summary>
        public bool IsMoneyAcc
        {
            get { return this[TzAccountFilter.isMoneyAcc].BooleanValue; }
            set { this[TzAccountFilter.isMoneyAcc].Value = value; }
        }

        /// <summary>
        /// Property NoAccDetails
        /// <para>Account can not be available for entering data.</para>
        /// </summary>
        public bool NoAccDetails
        {
            get { return this[TzAccountFilter.noAccDetails].BooleanValue; }
            set { this[TzAccountFilter.noAccDetails].Value = value; }
        }

        /// <summary>
        /// Property IsCcRequired
        /// <para>Account contribution center is mandatory if it is forecast to do so.</para>
        /// </summary>
        public bool IsCcRequired
        {
            get { return this[TzAccountFilter.isCcRequired].BooleanValue; }
            set { this[TzAccountFilter.isCcRequired].Value = value; }
        }

        /// <summary>
        /// Property NoZeroPrint
        /// <para>Account can not print at zero balance.</para>
        /// </summary>
        public bool NoZeroPrint
        {
            get { return this[TzAccountFilter.noZeroPrint].BooleanValue; }
            set { this[TzAccountFilter.noZeroPrint].Value = value; }
        }

        /// <summary>
        /// Property NoDirectPosting
        /// <para>Account is defined for processing some complex propages.</para>
        /// </summary>
        public bool NoDirectPosting
        {
            get { return this[TzAccountFilter.noDirectPosting].BooleanValue; }
            set { this[TzAccountFilter.noDirectPosting].Value = value; }
        }

        /// <summary>
        /// Property IsInactiv
        /// <para>Account is not in use but we can not erase it because old data.</para>
        /// </summary>
        public bool IsInactiv
        {
            get { return this[TzAccountFilter.isInactiv].BooleanValue; }
            set { this[TzAccountFilter.isInactiv].Value = value; }
        }

        /// <summary>
        /// Property StartingBalance
        /// <para>Account opening balance for the initial date of the fiscal year.</para>
        /// </summary>
        public decimal StartingBalance
        {
            get { return this[TzAccountFilter.startingBalance].DecimalValue; }
            set { this[TzAccountFilter.startingBalance].Value = value; }
        }

        /// <summary>
        /// Property StartingBalanceFC
        /// <para>Account opening balance in foreign currency ($) for the initial date of the fiscal year.</para>
        /// </summary>
        public decimal StartingBalanceFC
        {
            get { return this[TzAccountFilter.startingBalanceFC].DecimalValue; }
            set { this[TzAccountFilter.startingBalanceFC].Value = value; }
        }

        /// <summary>
        /// Property Balance
        /// <para>Account balance at current date.</para>
        /// </summary>
        public decimal Balance
        {
            get { return this[TzAccountFrnFilter.balance].DecimalValue; }
            set { this[TzAccountFrnFilter.balance].Value = value; }
        }

        /// <summary>
        /// Property BalanceFC
        /// <para>Account balance at current date in foreign currency ($).</para>
        /// </summary>
        public decimal BalanceFC
        {
            get { return this[TzAccountFrnFilter.balanceFC].DecimalValue; }
            set { this[TzAccountFrnFilter.balanceFC].Value = value; }
        }

        /// <summary>
        /// Property NoAccBalance
        /// </summary>
        public bool NoAccBalance
        {
            get { return this[TzAccountFrnFilter.noAccBalance].BooleanValue; }
            set { this[TzAccountFrnFilter.noAccBalance].Value = value; }
        }

        /// <summary>
        /// Property InclInValuation
        /// <para>Account currency rate to be included in calculating the currency differences between foreign currencies.</para>
        /// </summary>
        public bool InclInValuation
        {
            get { return this[TzAccountFilter.inclInValuation].BooleanValue; }
            set { this[TzAccountFilter.inclInValuation].Value = value; }
        }

        /// <summary>
        /// Property DebitAmount
        /// </summary>
        public decimal DebitAmount
        {
            get { return this[TzAccountFrnFilter.debitAmount].DecimalValue; }
        }

        /// <summary>
        /// Property CreditAmount
        /// </summary>
        public decimal CreditAmount
        {
            get { return this[TzAccountFrnFilter.creditAmount].DecimalValue; }
        }

        /// <summary>
        /// Property AccountTypeName
        /// </summary>
        public string AccountTypeName
        {
            get { return this[TzAccountFrnFilter.accTypeName].StringValue; }
        }

        /// <summary>
        /// Property CurrencyRate
        /// <para>Account Currency exchange rate.</para>
        /// </summary>
        public decimal CurrencyRate
        {
            get { return this[TzAccountFrnFilter.currencyRate].DecimalValue; }
        }

        /// <summary>
        /// Property CurrencyUnit
        /// <para>Account Currency units.</para>
        /// </summary>
        public decimal CurrencyUnit
        {
            get { return this[TzAccountFrnFilter.currencyUnit].DecimalValue; }
        }

        /// <summary>
        /// Property CurrencyCode
        /// <para>Account currency code.</para>
        /// </summary>
        public string CurrencyCode
        {
            get { return this[TzAccountFrnFilter.currencyCode].StringValue; }
        }

        /// <summary>
        /// Property VATCode
        /// <para>VAT account code.</para>
        /// </summary>
        public string VATCode
        {
            get { return this[TzAccountFrnFilter.vatCode].StringValue; }
        }

        /// <summary>
        /// Property CostCenterCode
        /// <para>Account contribution center code.</para>
        /// </summary>
        public string CostCenterCode
        {
            get { return this[TzAccountFrnFilter.costCenterCode].StringValue; }
        }

        /// <summary>
        /// Property BalanceCF
        /// <para>Account closing balance for the last date before opening and after closing.</para>
        /// </summary>
        public decimal BalanceCF
        {
            get { return this[TzAccountFrnFilter.balanceCF].DecimalValue; }
        }

        /// <summary>
        /// Property BalanceCFFC
        /// <para>Account closing balance in foreign currency ($) for the last date before opening and after closing.</para>
        /// </summary>
        public decimal BalanceCFFC
        {
            get { return this[TzAccountFrnFilter.balanceCFFC].DecimalValue; }
        }

        /// <summary>
        /// Property PostingsCount
        /// </summary>
        public int PostingsCount
        {
            get { return this[TzAccountFrnFilter.postingsCount].IntValue; }
        }

        public int DebitPostingsCount
        {
            get { return this[TzAccountFrnFilter.debitPostingsCount].IntValue; }
        }

        public int CreditPostingsCount
        {
            get { return this[TzAccountFrnFilter.creditPostingsCount].IntValue; }
        }

        public TzCommandError FillBalances(TzClientManager manager)
        {
            try
            {
                decimal bal = 0, balFC = 0;
                TzCommandError errCode = manager.GetAccountBalance(this, out bal, out balFC);
                if (errCode == TzCommandError.OK)
                {
                    this.Balance = bal;
                    this.BalanceFC = balFC;
                }

                return errCode;
            }
            catch (Exception)
            {
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public TzCommandError FillBalancesByDate(TzClientManager manager, System.DateTime date)
        {
            try
            {
                decimal bal = 0, balFC = 0;
                TzCommandError errCode = manager.GetAccountBalanceByDate(this, date,  out bal, out balFC);
                if (errCode == TzCommandError.OK)
                {
                    this.Balance = bal;
                    this.BalanceFC = balFC;
                }

                return errCode;
            }
            catch (Exception)
            {
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public ICOATreeView COATreeView
        {
            get
            {
                return coaTreeView;
            }
        }

        public int FillBalances(IManager manager)
        {
            try
            {
                decimal bal = 0, balFC = 0;
                int errCode = manager.GetAccountBalance(this, out bal, out balFC);
                if (errCode == 0)
                {
                    this.Balance = bal;
                    this.BalanceFC = balFC;
                }

                return errCode;
            }
            catch (Exception)
            {
                return 9;
            }
        }

        public int FillBalancesByDate(IManager manager, System.DateTime date)
        {
            try
            {
                decimal bal = 0, balFC = 0;
                int errCode = manager.GetAccountBalanceByDate(this, date, out bal, out balFC);
                if (errCode == 0)
                {
                    this.Balance = bal;
                    this.BalanceFC = balFC;
                }

                return errCode;
            }
            catch (Exception)
            {
                return 9;
            }
        }
    }
}
