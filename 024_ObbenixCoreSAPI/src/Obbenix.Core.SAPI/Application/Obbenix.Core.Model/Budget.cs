/*
 * Wraps a budget record in a TzDataRow, with Name and Comment columns keyed by TzBudgetFilter.
 */
namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    /// Class Budget
    /// </summary> 
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(CGuid.Budget)]
    [ComVisible(true)]
    public class Budget : TzDataRow, IBudget
    {

        public Budget()
            : base(TzTable.Budget)
        {
        }

        /// <summary>
        /// Property Comment
        /// </summary>
        public string Comment
        {
            // Both getters use StringTrimValue, so callers get the text through the trimming
            // accessor rather than StringValue, which Bank and BankAccount use.
            get { return this[TzBudgetFilter.comment].StringTrimValue; }
            set { this[TzBudgetFilter.comment].Value = value; }
        }

        /// <summary>
        /// Property Name
        /// </summary>
        public string Name
        {
            get { return this[TzBudgetFilter.name].StringTrimValue; }
            set { this[TzBudgetFilter.name].Value = value; }
        }
    }
}
