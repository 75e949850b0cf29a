/*
 * Represents one row of the account table as a COM-visible object, exposing its columns as typed
 * properties through the base row indexer. Each property looks up a field id from TzAccountFilter
 * or TzAccountFrnFilter; getters read the matching typed value, and setters assign Value. The
 * FillBalances and FillBalancesByDate pairs ask a manager for the local and foreign-currency
 * balance and copy both into the row only when the manager reports success. One pair works with
 * TzClientManager and TzCommandError, the other with IManager and plain int codes where 0 means
 * success. Neither pair lets an exception escape.
 */
using PelvaTor;
using IxtaVik;

namespace DradaVel
{
    /// \cond private
    [System.Runtime.InteropServices.Guid("83C241B5-C20B-4b08-913E-4FC6EEF6D156")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Account : TzDataRow, IAccount
    {
        /// <summary>
        /// Built once per Account with a null argument and returned unchanged by the COATreeView
        /// property, so every caller of one instance gets the same object.
        /// </summary>
        private COATreeView coaTreeView = new COATreeView(null);

        /// <summary>
        /// Binds the row to TzTable.Account; the field ids used by the properties below are looked
        /// up in this row.
        /// </summary>
        public Account() : base(TzTable.Account) { }
        public override string ToString()
        {
            // Example: Code "1000" and Name "Cash" give "1000 - Cash".
            return Code + " - " + Name;
        }

        //=====================================================================
        //===Field-readers/writers==============================================
        public int AccTypeFID
        {
            // The four ...FID properties keep related ids as int columns, read through IntValue.
            get { return this[TzAccountFilter.FID_AccType].IntValue; }
            set { this[TzAccountFilter.FID_AccType].Value = value; }
        }
        public int VatFID
        {
            get { return this[TzAccountFilter.FID_VAT].IntValue; }
            set { this[TzAccountFilter.FID_VAT].Value = value; }
        }
        public int CostCenterFID
        {
            get { return this[TzAccountFilter.FID_CC].IntValue; }
            set { this[TzAccountFilter.FID_CC].Value = value; }
        }
        public int CurrencyFID
        {
            get { return this[TzAccountFilter.FID_Currency].IntValue; }
            set { this[TzAccountFilter.FID_Currency].Value = value; }
        }

        /// <summary>
        /// Code and Name use TzAccountFrnFilter ids, unlike the flag and id columns above, which
        /// use TzAccountFilter.
        /// </summary>
        public string Code
        {
            get { return this[TzAccountFrnFilter.AccCode].StringValue; }
            set { this[TzAccountFrnFilter.AccCode].Value = value; }
        }
        public string Name
        {
            get { return this[TzAccountFrnFilter.AccName].StringValue; }
            set { this[TzAccountFrnFilter.AccName].Value = value; }
        }
       
        public bool IsMoneyAcc
        {
            get { return this[TzAccountFilter.MoneyAcc].BooleanValue; }
            set { this[TzAccountFilter.MoneyAcc].Value = value; }
        }
        public bool NoAccDetails
        {
            get { return this[TzAccountFilter.NoViewInDetail].BooleanValue; }
            set { this[TzAccountFilter.NoViewInDetail].Value = value; }
        }
        public bool IsCcRequired
        {
            get { return this[TzAccountFilter.CC_Required].BooleanValue; }
            set { this[TzAccountFilter.CC_Required].Value = value; }
        }
        public bool NoZeroPrint
        {
            get { return this[TzAccountFilter.NoZeroPrint].BooleanValue; }
            set { this[TzAccountFilter.NoZeroPrint].Value = value; }
        }
        public bool NoDirectPosting
        {
            get { return this[TzAccountFilter.NoDirectPosting].BooleanValue; }
            set { this[TzAccountFilter.NoDirectPosting].Value = value; }
        }
        public bool IsInactiv
        {
            get { return this[TzAccountFilter.Inactiv].BooleanValue; }
            set { this[TzAccountFilter.Inactiv].Value = value; }
        }

        public decimal StartingBalance
        {
            get { return this[TzAccountFilter.StartingBalance].DecimalValue; }
            set { this[TzAccountFilter.StartingBalance].Value = value; }
        }
        public decimal StartingBalanceFC
        {
            get { return this[TzAccountFilter.StartingBalanceFC].DecimalValue; }
            set { this[TzAccountFilter.StartingBalanceFC].Value = value; }
        }
        /// <summary>
        /// Balance and BalanceFC are the two properties that FillBalances and FillBalancesByDate
        /// overwrite.
        /// </summary>
        public decimal Balance
        {
            get { return this[TzAccountFrnFilter.Balance].DecimalValue; }
            set { this[TzAccountFrnFilter.Balance].Value = value; }
        }
        public decimal BalanceFC
        {
            get { return this[TzAccountFrnFilter.BalanceFC].DecimalValue; }
            set { this[TzAccountFrnFilter.BalanceFC].Value = value; }
        }

        public bool NoAccBalance
        {
            get { return this[TzAccountFrnFilter.NoAccBalance].BooleanValue; }
            set { this[TzAccountFrnFilter.NoAccBalance].Value = value; }
        }
        public bool InclInValuation
        { 
            get { return this[TzAccountFilter.InclInValuation].BooleanValue; }
            set { this[TzAccountFilter.InclInValuation].Value = value; }
        }

        /// <summary>
        /// From here on, the properties have no setter, so this class can only read these columns.
        /// </summary>
        public decimal DebitAmount 
        {
            get { return this[TzAccountFrnFilter.DebitAmount].DecimalValue; }
        }
        public decimal CreditAmount 
        {
            get { return this[TzAccountFrnFilter.CreditAmount].DecimalValue; }
        }

        public string AccountTypeName 
        {
            get { return this[TzAccountFrnFilter.AccountTypeName].StringValue; }
        }
        public decimal CurrencyRate 
        {
            get { return this[TzAccountFrnFilter.CurrencyRate].DecimalValue; }
        }
        public decimal CurrencyUnit 
        {
            get { return this[TzAccountFrnFilter.CurrenyUnit].DecimalValue; }
        }
        public string CurrencyCode 
        {
            get { return this[TzAccountFrnFilter.CurrencyCode].StringValue; }
        }
        public string VATCode 
        {
            get { return this[TzAccountFrnFilter.VAT].StringValue; }
        }
        public string CostCenterCode 
        {
            get { return this[TzAccountFrnFilter.CC].StringValue; }
        }
        public decimal BalanceCF 
        {
            get { return this[TzAccountFrnFilter.BalanceCF].DecimalValue; }
        }
        public decimal BalanceCFFC 
        {
            get { return this[TzAccountFrnFilter.BalanceCFFC].DecimalValue; }
        }
        public int PostingsCount 
        {
            get { return this[TzAccountFrnFilter.PostingsCount].IntValue; }
        }
        public int DebitPostingsCount 
        {
            get { return this[TzAccountFrnFilter.DebitPostingsCount].IntValue; }
        }
        public int CreditPostingsCount 
        {
            get { return this[TzAccountFrnFilter.CreditPostingsCount].IntValue; }
        }

        /// <summary>
        /// Gets the current balances from the manager and stores them in Balance and BalanceFC,
        /// then returns the manager's result code.
        /// </summary>
        public TzCommandError FillBalances(TzClientManager manager)
        {
            try
            {
            decimal balance;
            decimal balanceFC;
            TzCommandError error = manager.GetAccountBalance(this, out balance, out balanceFC);
            // Any result other than OK leaves Balance and BalanceFC at their earlier values,
            // whatever the out parameters hold.
            if (error == TzCommandError.OK)
            {
                Balance = balance;
                BalanceFC = balanceFC;
            }
            return error;
            }
            catch(System.Exception)
            {
                // Any exception, from the manager call or from the setters, is returned as
                // TzCommandError.Exception instead of being thrown. If the BalanceFC setter
                // throws, Balance may already hold the new value.
                return TzCommandError.Exception;
            }
        }

        /// <summary>
        /// Same flow as FillBalances, but the manager computes the balances as of the given date.
        /// </summary>
        public TzCommandError FillBalancesByDate(TzClientManager manager, System.DateTime date)
        {
            try
            {
                decimal balance;
                decimal balanceFC;
                TzCommandError error = manager.GetAccountBalanceByDate(this, date, out balance, out balanceFC);
                if (error == TzCommandError.OK)
                {
                    Balance = balance;
                    BalanceFC = balanceFC;
                }
                return error;
            }
            catch (System.Exception)
            {
                return TzCommandError.Exception;
            }
        }

        /// <summary>
        /// Exposes the shared instance from the coaTreeView field through its interface type.
        /// </summary>
        public ICOATreeView COATreeView
        {
            get { return coaTreeView; }
        }

        /// <summary>
        /// Overload for IManager callers; it follows the same steps with int results, and 0 stands
        /// for success.
        /// </summary>
        public int FillBalances(IManager manager)
        {
            try
            {
                decimal balance;
                decimal balanceFC;
                int error = manager.GetAccountBalance(this, out balance, out balanceFC);
                // Only 0 copies the balances into the row; any other code is passed back
                // unchanged.
                if (error == 0)
                {
                    Balance = balance;
                    BalanceFC = balanceFC;
                }
                return error;
            }
            catch (System.Exception)
            {
                // Any exception is turned into the fixed code 9 and returned instead of
                // propagating.
                return 9;
            }
        }

        /// <summary>
        /// IManager variant of FillBalancesByDate; 0 means success, and an exception is returned as
        /// 9.
        /// </summary>
        public int FillBalancesByDate(IManager manager, System.DateTime date)
        {
            try
            {
                decimal balance;
                decimal balanceFC;
                int error = manager.GetAccountBalanceByDate(this, date, out balance, out balanceFC);
                if (error == 0)
                {
                    Balance = balance;
                    BalanceFC = balanceFC;
                }
                return error;
            }
            catch (System.Exception)
            {
                return 9;
            }
        }

        #region IAccount Members

        /// <summary>
        /// Explicit implementation, reachable only through an IAccount reference, that reads and
        /// writes the base row's ID.
        /// </summary>
        int IAccount.ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID=value;
            }
        }

        #endregion
    }
    /// \endcond
}
