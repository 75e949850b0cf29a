using IxtaVik;


namespace JalraRex
{
    /// <summary>
    /// Imports and Exports data from DataTables; The class processes the transaction tables
    /// </summary>
	internal abstract class TzTransactionDVManager : TzDBDataViewManager
    {
        internal TzTransactionDVManager(TzNetClient TZ_CI) : base(TZ_CI)
        {
        }

        /// <summary>
        /// Every transaction manager reports true unless a subclass overrides it.
        /// </summary>
        protected override bool HasStatic
        {
            get { return true; }
        }

        /// <summary>
        /// Adds the transaction tables to the base export filter instead of replacing it.
        /// </summary>
        protected override TzFilter GetExportFilter()
        {
            return base.GetExportFilter() | TzTable.Transaction;
        }
    }
}
