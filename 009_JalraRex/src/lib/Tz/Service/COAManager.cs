/*
 * Manages the COA table. Rows are bulk inserted on import, and export can be narrowed to selected
 * COA ids. With no client selected, export writes one template COA with ID 1 and a localized name.
 */
using IxtaVik;

namespace JalraRex
{
    class TzCOAManager : TzTableManager
    {
        #region Properties

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.COA;
            }
        }

        #endregion Properties
        #region Methods

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;

        }

        internal override TzCommandError Export()
        {
            if (parent.clientID == -1)
            {
                TzDataRow row = new TzDataRow(TableEnum);
                row[TzCOAFilter.ID].Value = 1;
                row[TzCOAFilter.COA_Name].Value = CreateCOAName();
                DS_OUT.Tables.Add(row.ExportPrimaryToDataTable());
                return TzCommandError.None;
            }
            else
            {
                return base.Export();
            }

        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // An empty COA_IDs list adds no condition, so every COA row allowed by the base
            // criteria is exported.
            if (parent.exportDataFilter.COA_IDs.Count > 0)
            {
                criteria.Add(TzCOAFilter.ID, TzSQLOperator.In, parent.exportDataFilter.COA_IDs);
            }

            return base.PrepareExportCriteria(criteria);
        }

        // #22624
        private string CreateCOAName()
        {
            // Falls back to the fixed text "COA" when the localized text is null or empty.
            string locName = TzLocalization.GetLocalization(531811).Text;
            if (string.IsNullOrEmpty(locName))
            {
                locName = "COA";
            }

            return locName;
        }

        #endregion Methods
    }
}
