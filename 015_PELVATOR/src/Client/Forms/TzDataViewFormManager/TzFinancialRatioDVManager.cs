namespace PelvaTor
{
    using System.Data;
    using PelriDor;
    using IxtaVik;

    /// <summary>
    /// this class manages the data for the financial ration and root tables
    /// </summary>
    public class TzFinancialRatioDVManager : TzDataViewManager
    {
        /// <summary>
		/// the tree containing the formulas for the financial ratios
		/// </summary>
        private TzFCRFormulasTree tree;

        /// <summary>
        /// the selected view Id
        /// </summary>
        private int frTreeID = -1;

        /// <summary>
        /// initializes a new instance
        /// </summary>
        /// <param name="frTreeID">the selected view Id</param>
        /// <param name="tree">the tree containing the formulas for the financial ratios</param>
        public TzFinancialRatioDVManager(int frTreeID, TzFCRFormulasTree tree)
            : base(null, TzDataViewEnum.FinancialRatio, TzDataViewMode.Normal) 
        {
            this.frTreeID = frTreeID;
            this.tree = tree;

            withClientChanged = false;
            withFYChanged = false;
        }

        #region public methods


        /// <summary>
        /// Gets the query
        /// </summary>
        /// <returns>query</returns>
        public override TzQuery GetQuery()
        {
			if (frTreeID == -1) 
            { 
                return null;
            }

            TzQuery query = new TzQuery(TzCommand.GetTreeData);

            DataTable dataTable = query.DS.Tables.Add("FRTreeView");
            dataTable.Columns.Add("frTreeFID", typeof(int));
            dataTable.Rows.Add(this.frTreeID);

            return query;
        }
		
        /// <summary>
        /// Fills the schema
        /// </summary>
        /// <param name="ds">dataset</param>
        public override void FillSchema(DataSet ds)
        {
            base.FillSchema(ds);
            if (tree != null) { tree.FillTree(ds);}
        }
        #endregion

        #region IDisposable members

        /// <summary>
		/// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            this.frTreeID = -1;
            this.tree = null;
            base.Dispose(disposing);
        }
        #endregion
    }
}
