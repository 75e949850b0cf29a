/*
 * Builds the in-memory list of cost centers from a cost-center table and a table of method rows
 * that split one center onto other centers by percentage. Centers with no method rows are built at
 * once. The rest are deferred and built in rounds, each round taking those whose target centers
 * are already built, so each method can hold its finished target. Lookups by id or code scan that
 * list. Dispose releases only the copied table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using IxtaVik;
namespace PelvaTor.Features.Transactions
{
    public class CostCenterProvider : IDisposable
    {
        public CostCenter this[int id] => FindById(id);
        public CostCenter this[string code] => FindByCode(code);
        public DataTable Table { get; private set; }
        public CostCenter[] CostCenters => _costCenters.ToArray();
        readonly List<CostCenter> _costCenters = new List<CostCenter>();
        public CostCenterProvider(DataContext provider, DataTable dt_CostCenter, DataTable dt_CostCenterMethod)
        {
            Table = dt_CostCenter.Copy();
            List<TzDataRow> drMethods = new List<TzDataRow>();
            foreach (var dr in new TzDataTable(dt_CostCenter).Rows)
            {
                // Method rows belong to this center when their first cost-center key equals the
                // row id, and the array is kept in Tag for the second pass.
                var methods = new TzDataTable(dt_CostCenterMethod).Rows.Where(i => i[TzCostCenterMethodFilter.iFID_Kost1].IntValue == dr.ID).ToArray();
                if (methods.Length > 0)
                {
                    drMethods.Add(dr);
                    dr.Tag = methods;
                }
                else
                {
                    var costCenter = new CostCenter(dr, null);
                    _costCenters.Add(costCenter);
                }
            }
            while (drMethods.Count > 0)
            {
                // A row is ready when none of its methods points at a row that is still deferred.
                // Example: A splits onto B, B onto C, and C has no methods; round one builds B and
                // round two builds A.
                var ready = drMethods.Where(d => (d.Tag as TzDataRow[]).All(m => !drMethods.Any(o => o.ID == m[TzCostCenterMethodFilter.iFID_Kost2].IntValue))).ToList();
                // No ready row means the remaining rows reference each other. All of them are
                // built in one round, and targets not yet built resolve to null.
                if (ready.Count == 0)
                    ready = drMethods.ToList();
                drMethods = drMethods.Except(ready).ToList();
                foreach (var dr in ready)
                {
                    List<CostCenterMethod> costCenterMethods = new List<CostCenterMethod>();
                    foreach (TzDataRow dr_Method in (dr.Tag as TzDataRow[]))
                    {
                        var costCenterMethod = new CostCenterMethod(this[dr_Method[TzCostCenterMethodFilter.iFID_Kost2].IntValue], dr_Method[TzCostCenterMethodFilter.fProzent1].DecimalValue);
                        costCenterMethods.Add(costCenterMethod);
                    }
                    var costCenter = new CostCenter(dr, costCenterMethods.ToArray());
                    _costCenters.Add(costCenter);
                }
            }
        }
        /// <summary>
        /// Returns the first match, or null when none exists.
        /// </summary>
        public CostCenter FindById(int costCenterFID) => _costCenters.Where(cc => cc.DataRow.ID == costCenterFID).FirstOrDefault();
        public CostCenter FindByCode(string code) => _costCenters.Where(cc => cc.Code == code).FirstOrDefault();
        public void Dispose()
        {
            Table?.Dispose();
            Table = null;
        }
    }
}
