using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Die Kostenstellen von Kostenstellengruppen (die Kostenstellenspalten der Kontenplan-Berichte, TzCOABaseReport), aus
    /// TzNetClient.BLL.cs hierher verschoben; der Rest jener Datei ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Method to retrieve chilld cost centers by cost center groups.
        /// </summary>
        /// <param name="costCenters">the cost centers</param>
        /// <returns>a list of childs</returns>
        internal TzCommandError GetCostCenterGroupItems(List<int> costCenters, out Dictionary<int, List<int>> childCostCenters)
        {
            TzCommandError errorResult = TzCommandError.NoError;
            TzDBManager Manager = new TzDBManager(this, false);
            childCostCenters = new Dictionary<int, List<int>>();

            DataTable dtCostCenter = null;
            Manager.Table = TzTable.CostCenter;
            Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterFilter.CostCenterID | TzCostCenterFilter.GroupFID | TzCostCenterFilter.IsGroup;

            Manager.Criteria.Add(TzCostCenterFilter.Workgroup, TzSQLOperator.Equal, ClientID);
            Manager.Criteria.Add(TzCostCenterFilter.IsInactive, TzSQLOperator.Equal, false);

            errorResult = Manager.dbSelect(out dtCostCenter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            foreach (var item in costCenters)
            {
                if (!childCostCenters.ContainsKey(item))
                {
                    var childs = new List<int>();
                    childCostCenters.Add(item, childs);

                    DataRow[] drCurrent = dtCostCenter.Select(string.Format("costCenterID = {0}", item));

                    if (drCurrent.Length == 0)
                    {
                        continue;
                    }

                    if (!((bool)drCurrent[0]["isGroup"]))
                    {
                        childs.Add(item);
                    }
                    else
                    {
                        childCostCenters[item] = GetChilds(dtCostCenter, item);
                    }
                }
            }

            return TzCommandError.NoError;
        }

        /// <summary>
        /// Method to retrieve the child of a group
        /// </summary>
        /// <param name="dtCostCenter">the cost center table</param>
        /// <param name="currentGroupID">the group</param>
        /// <returns>the ids of the childs</returns>
        private List<int> GetChilds(DataTable dtCostCenter, int currentGroupID)
        {
            List<int> values = new List<int>();
            DataRow[] drChildsCurrentGroup = dtCostCenter.Select(string.Format("groupFID = {0}", currentGroupID));

            foreach (var item in drChildsCurrentGroup)
            {
                if (!((bool)item["isGroup"]))
                {
                    values.Add((int)item["costCenterID"]);
                }
                else
                {
                    values.AddRange(GetChilds(dtCostCenter, (int)item["costCenterID"]));
                }
            }

            return values;
        }
    }
}
