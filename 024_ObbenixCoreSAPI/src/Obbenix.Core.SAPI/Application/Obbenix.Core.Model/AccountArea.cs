namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    /// Class AccountArea
    /// </summary> 
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(CGuid.AccountArea)]
    [ComVisible(true)]
    public class AccountArea : TzDataRow, IAccountArea
    {
        /// <summary>
        /// Constructor AccountArea
        /// </summary>
        public AccountArea()
            : base(TzTable.AccountArea)
        {
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Property BalanceOrNominal
        /// <para>for account balancing or a nominal account</para>
        /// </summary>
        public bool BalanceOrNominal
        {
            get { return this[TzAccountAreaFilter.balanceOrNominal].BooleanValue; }
            set { this[TzAccountAreaFilter.balanceOrNominal].Value = value; }
        }

        /// <summary>
        /// Property Name
        /// <para>Account area name</para>
        /// </summary>
        public string Name
        {
            get { return this[TzAccountAreaFilter.name].StringTrimValue; }
            set { this[TzAccountAreaFilter.name].Value = value; }
        }
    }
}
