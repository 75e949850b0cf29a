/*
 * Flattens the model's cost-center tree into rows of one CostCenter table by walking it depth
 * first. Each row records its parent's id and its previous sibling's id. The table is exported to
 * the data set only after all rows exist.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Target.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Mappers
{
    public class CostCenterDataSetMapper : IDataSetMapper
    {
        public void Map(MappingContext mappingContext)
        {
            TzDataTable dt = new TzDataTable(TzTable.CostCenter);
            MapCostCenters(mappingContext.Model.CostCenters, null, dt, mappingContext.IdentityManager);
            dt.ExportPrimaryToDataSet(mappingContext.DataSet);
        }


        /// <summary>
        /// Rows are added in pre-order. GroupID is the parent's id (0 at top level) and
        /// PrevCostCenterID is the preceding sibling's id (0 for the first). Example: A with
        /// children A1 and A2, then B, gives A(0,0), A1(A,0), A2(A,A1), B(0,A).
        /// </summary>
        private void MapCostCenters(IEnumerable<Model.CostCenter> costCenters, Model.CostCenter group, TzDataTable dt,
                                    IIdentityManager identityManager)
        {
            // This is local to each call, so the sibling chain restarts at every level and never
            // links across levels.
            Model.CostCenter lastCostCenter = null;
            foreach (Model.CostCenter costCenter in costCenters)
            {
                TzDataRow costCenterRow = dt.AddNewRow();
                costCenterRow[TzCostCenterFilter.CostCenterID].Value = identityManager.GetIntId(costCenter);
                costCenterRow[TzCostCenterFilter.Code].Value = costCenter.Code;
                costCenterRow[TzCostCenterFilter.Name].Value = costCenter.Name;
                costCenterRow[TzCostCenterFilter.GroupID].Value = group == null ? 0 : identityManager.GetIntId(group);
                costCenterRow[TzCostCenterFilter.PrevCostCenterID].Value = lastCostCenter == null ? 0 : identityManager.GetIntId(lastCostCenter);
                // Only nodes with children are marked as groups. CostCenters must not be null,
                // since Count is read from it.
                if (costCenter.CostCenters.Count > 0)
                {
                    costCenterRow[TzCostCenterFilter.IsGroup].Value = true;
                    MapCostCenters(costCenter.CostCenters, costCenter, dt, identityManager);
                }

                lastCostCenter = costCenter;
            }
        }
    }
}
