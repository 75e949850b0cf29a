using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.ServiceModel.Security.Tokens;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Client Business Library implementations
    /// </summary>
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        #region Privates
        /// <summary>
        /// Method add a row to a given data table with a given item, with a option to not add empty items.
        /// </summary>
        /// <param name="item">a COAItem with the information</param>
        /// <param name="dt">a data table reference to add row</param>
        /// <param name="accAreaDict">the account acreas dictionary</param>
        /// <param name="addEmptyItems">flag to not add empty items</param>
        /// <param name="parentRow">a parent row</param>
        /// <returns>the inserted row</returns>
        private DataRow AddItem(COAItem item, DataTable dt,
            IDictionary<string, string> accAreaDict, bool addEmptyItems, DataRow parentRow = null)
        {
            if (item.Type != TzTreeItemType.AccountType &&
                item.Type != TzTreeItemType.Account &&
                item.Type != TzTreeItemType.Title &&
                item.Type != TzTreeItemType.AccountGroup)
                return null;

            var row = dt.NewRow();

            row["KontoNr"] = item.Code;
            row["Bezeichnung"] = item.Name;
            row["Typ"] = item.Type == TzTreeItemType.Account ? "Konto" : "Titel";
            string area = GetAccountAreaName(item.COAFID, item.AccountAreaFID, accAreaDict);
            if (area == null)
            {
                TzServer.LogMessage("HRM2Export", $"Item in wrong COA or Account Area {item.Code}", 1);
                return null;
            }
            row["Bereich"] = area;
            row["Stufe"] = parentRow == null ? 2 : ((byte)parentRow["Stufe"]) + 1;

            dt.Rows.Add(row);

            if (item.Type == TzTreeItemType.AccountType)
            {
                bool empty = true;
                foreach (COAItem childItem in item.Items)
                {
                    if (childItem == null)
                    {
                        continue;
                    }

                    var childRow = AddItem(childItem, dt, accAreaDict, addEmptyItems, row);
                    if (childRow != null)
                    {
                        empty = false;
                        row["SaldoA"] = SumDecValue(row, childRow, "SaldoA");
                        row["SaldoE"] = SumDecValue(row, childRow, "SaldoE");
                        row["SaldoVjA"] = SumDecValue(row, childRow, "SaldoVjA");
                        row["SaldoVjE"] = SumDecValue(row, childRow, "SaldoVjE");
                        row["BudgetA"] = SumDecValue(row, childRow, "BudgetA");
                        row["BudgetE"] = SumDecValue(row, childRow, "BudgetE");
                        row["BudgetFjA"] = SumDecValue(row, childRow, "BudgetFjA");
                        row["BudgetFjE"] = SumDecValue(row, childRow, "BudgetFjE");
                    }
                }
                if (!addEmptyItems & empty)
                {
                    dt.Rows.Remove(row);
                    return null;
                }
            }
            else
            {
                if (item.AccountType == TzAccountTypeEnum.ActiveBalance ||
                    item.AccountType == TzAccountTypeEnum.Expense)
                {
                    row["SaldoA"] = GetValue(item, "balance");
                    row["SaldoVjA"] = GetValue(item, "prevBalance");
                    row["BudgetFjA"] = GetValue(item, "futureBudget");
                    row["SaldoE"] = 0;
                    row["SaldoVjE"] = 0;
                    row["BudgetFjE"] = 0;
                }
                else
                {
                    row["SaldoE"] = -GetValue(item, "balance");
                    row["SaldoVjE"] = -GetValue(item, "prevBalance");
                    row["BudgetFjE"] = GetValue(item, "futureBudget");
                    row["SaldoA"] = 0;
                    row["SaldoVjA"] = 0;
                    row["BudgetFjA"] = 0;
                }
                row["SaldoSoll"] = GetValue(item, "currDebitAmount");
                row["SaldoHaben"] = GetValue(item, "currCreditAmount");
                if (item.AccountType == TzAccountTypeEnum.ActiveBalance ||
                    item.AccountType == TzAccountTypeEnum.Income)
                {
                    if (item.AccountType == TzAccountTypeEnum.ActiveBalance)
                    {
                        row["BudgetA"] = row["SaldoSoll"];
                        row["BudgetE"] = row["SaldoHaben"];
                    }
                    else
                    {
                        row["BudgetA"] = row["SaldoHaben"];
                        row["BudgetE"] = row["SaldoSoll"];
                    }
                }
                else
                {
                    if (item.AccountType == TzAccountTypeEnum.Expense)
                    {
                        row["BudgetA"] = GetValue(item, "budget");
                    }
                    else
                    {
                        row["BudgetE"] = GetValue(item, "budget");
                    }
                }
                if (!addEmptyItems && IsEmpty(row))
                {
                    dt.Rows.Remove(row);

                    return null;
                }
            }

            return row;
        }

        /// <summary>
        /// Checks if a data row is empty.
        /// </summary>
        /// <param name="dr">the row to check</param>
        /// <returns>a flag with the result</returns>
        private bool IsEmpty(DataRow dr)
        {
            return (decimal)dr["SaldoA"] == 0 &&
                (decimal)dr["SaldoE"] == 0 &&
                (decimal)dr["SaldoVjA"] == 0 &&
                (decimal)dr["SaldoVjE"] == 0 &&
                (decimal)dr["BudgetA"] == 0 &&
                (decimal)dr["BudgetE"] == 0 &&
                (decimal)dr["BudgetFjA"] == 0 &&
                (decimal)dr["BudgetFjE"] == 0 &&
                (decimal)dr["SaldoSoll"] == 0 &&
                (decimal)dr["SaldoHaben"] == 0;
        }

        /// <summary>
        /// Method to retrieve a Id string, composing the Coa and Account Area Ids.
        /// </summary>
        /// <param name="coaId">Coa Id</param>
        /// <param name="accAreaId">Account Area Id</param>
        /// <returns>Id string</returns>
        private string GetIdString(int coaId, int accAreaId)
        {
            return $"{coaId}-{accAreaId}";
        }
        /// <summary>
        /// Mehtod to retrieve a value from a COAItem.
        /// </summary>
        /// <param name="item">item to retrieve from</param>
        /// <param name="name">name of the property</param>
        private decimal GetValue(COAItem item, string name)
        {
            return (decimal)item.BalanceItems[name];
        }

        /// <summary>
        /// Method to sum two DataSet columns; one null value is considered zero.
        /// </summary>
        private decimal SumDecValue(DataRow dr1, DataRow dr2, string columnName)
        {
            return (dr1.IsNull(columnName) ? 0 : (decimal)dr1[columnName]) +
                (dr2.IsNull(columnName) ? 0 : (decimal)dr2[columnName]);
        }
        #endregion
        /// <summary>
        /// Save a COA View
        /// </summary>
        /// <returns>errorResult</returns>
        internal TzCommandError bllSaveCoaView()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = TzDataManager.CheckInputValues(this, TzTable.COAView, 1,
                TzFilter.EmptyFilter | TzCOAViewFilter.ID | TzCOAViewFilter.WorkGroupFID | TzCOAViewFilter.IsTemplate);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            TzDataRow r = new TzDataRow(GetDataTableIn(TzTable.COAView).Rows[0]);

            if (r.IsNew)
            {
                if (!Access(TzAccessMethod.New))
                {
                    return TzCommandError.NoRight;
                }
            }
            else
            {
                if (!Access(TzAccessMethod.Edit))
                {
                    return TzCommandError.NoRight;
                }
            }

            TzDataManager Manager = new TzDataManager(this);
            errorResult = Manager.ImportLocalRow(r);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            AddOutTable(r.ExportToDataTable());

            return errorResult;
        }

        /// <summary>
        /// Delete a COA View
        /// </summary>
        /// <returns>errorResult</returns>
        internal TzCommandError bllDeleteCoaView()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            TzDBManager Manager = new TzDBManager(this, false);

            errorResult = TzDataManager.CheckInputValues(this, TzTable.COAView, 1, TzFilter.EmptyFilter | TzCOAViewFilter.ID);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            TzDataRow r = new TzDataRow(GetDataTableIn(TzTable.COAView).Rows[0]);

            Manager.Table = TzTable.COAView;
            Manager.SelFlt = Manager.SelFlt.Empty | TzCOAViewFilter.WorkGroupFID;
            Manager.Criteria.Add(r.PKeyEnum, TzSQLOperator.Equal, r.PKey.IntValue);
            TzDataTable DataTable;
            errorResult = Manager.dbSelect(out DataTable);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            if (DataTable.Rows.Count != 1)
            {
                return TzCommandError.DoppeltUnique;
            }

            int WorkgroupFID = DataTable.Rows[0][TzCOAViewFilter.WorkGroupFID].IntValue;
            Manager.Table = TzTable.COAView;
            Manager.SelFlt = Manager.SelFlt.Empty | TzCOAViewFilter.ID;
            Manager.Criteria.Add(TzCOAViewFilter.WorkGroupFID, TzSQLOperator.Equal, WorkgroupFID);
            int WorkgroupCount;
            errorResult = Manager.dbCount(out WorkgroupCount);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }
            
            if (WorkgroupCount <= 1)
            {
                return TzCommandError.LastCOAView;
            }

            Manager.Table = TzTable.COAView;
            Manager.Criteria.Add(r.PKeyEnum, TzSQLOperator.Equal, r.PKey.IntValue);

            errorResult = Manager.dbDelete();

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            Manager.Table = TzTable.COATreeViewState;
            Manager.Criteria.Add(TzCOATreeViewStateFilter.COAViewFID, TzSQLOperator.Equal, r.PKey.IntValue);

            errorResult = Manager.dbDelete();

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            AddOutTable(r.ExportToDataTable());
            return errorResult;
        }

        // GetCostCenterList (CMD_CC_TREEITEM_GET): nach slib/bll/Client/CTZNetClient.CostCenter.cs verschoben

        /// <summary>
        /// Method to retrive a cost center.
        /// </summary>
        internal TzCommandError GetCostCenter()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = CheckOnInputValues(ds_in, "CostCenter", 1, new object[] { "costCenterID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            DataTable dtCostCenter = ds_in.Tables["CostCenter"];
            int costCenterID = (int)dtCostCenter.Rows[0]["costCenterID"];

            TzDBManager Manager = new TzDBManager(this, false) { Table = TzTable.CostCenterMethod };

            Manager.SelFlt = Manager.SelFlt.All;
            Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.MasterCostCenter | TzCostCenterMethodFrnFilter.ChildCostCenter;
            Manager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, costCenterID);
            errorResult = Manager.dbSelect(out dtCostCenter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            ds_out.Tables.Add(dtCostCenter);
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Method to delete a cost center.
        /// </summary>
        internal TzCommandError DeleteCostCenter()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = CheckOnInputValues(ds_in, "CostCenter", -1, new object[] { "costCenterID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            DataTable dtCostCenter = ds_in.Tables["CostCenter"];


            TzRemover Remover = new TzRemover(dtCostCenter);
            errorResult = Remover.Remove(this, ds_out);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            ds_out.Tables.Add(dtCostCenter.Copy());

            return TzCommandError.NoError;
        }


        /// <summary>
        /// Method to save a cost method
        /// </summary>
        internal TzCommandError SaveCostCenterMethod()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new object[] { "costCenterMethodID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            DataTable dtCostCenter = ds_in.Tables["CostCenterMethod"];
            var row = new TzDataRow(TzTable.CostCenterMethod)
            {
                PKey = { Value = (int)dtCostCenter.Rows[0]["costCenterMethodID"] }
            };


            TzDBManager Manager = new TzDBManager(this, false);
            if (row.PKey.IntValue != -1)
            {
                errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new[] { "percentage", typeof(decimal).ToString() });
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }
                row[TzCostCenterMethodFilter.Percentage].Value = (decimal)dtCostCenter.Rows[0]["percentage"];

                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.MasterCostCenterFID | TzCostCenterMethodFilter.ChildCostCenterFID;
                Manager.Criteria.Add(TzCostCenterMethodFilter.CostCenterMethodID, TzSQLOperator.Equal, row.PKey.IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                row[TzCostCenterMethodFilter.ChildCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterChildFID"];
                row[TzCostCenterMethodFilter.MasterCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterMasterFID"];


                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID | TzCostCenterMethodFilter.Percentage;
                Manager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                decimal percentageSum = 0;

                foreach (var dr in dtCostCenter.Rows.OfType<DataRow>())
                {
                    if ((int)dr["costCenterMethodID"] == row.PKey.IntValue)
                    {
                        dr["percentage"] = row[TzCostCenterMethodFilter.Percentage].DecimalValue;
                    }
                    percentageSum = percentageSum + (decimal)dr["percentage"];
                }

                if (percentageSum > 100)
                {
                    return TzCommandError.CostMethodPercentageExceeded;
                }

                Manager.Table = TzTable.CostCenterMethod;
                Manager.DataRow = row;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID | TzCostCenterMethodFilter.Percentage;
                Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.ChildCostCenter | TzCostCenterMethodFrnFilter.MasterCostCenter;
                Manager.UpdFlt = Manager.UpdFlt.Empty | TzCostCenterMethodFilter.MasterCostCenterFID | TzCostCenterMethodFilter.ChildCostCenterFID | TzCostCenterMethodFilter.Percentage;
                Manager.Criteria.Add(TzCostCenterMethodFilter.CostCenterMethodID, TzSQLOperator.Equal, row.PKey.IntValue);

                errorResult = Manager.dbUpdate(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }
            }
            else
            {
                errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new[] { "costCenterMasterFID", typeof(int).ToString(), "costCenterChildFID", typeof(int).ToString() });

                row[TzCostCenterMethodFilter.ChildCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterChildFID"];
                row[TzCostCenterMethodFilter.MasterCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterMasterFID"];

                if (row[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue == row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue)
                {
                    return TzCommandError.TooMuchCostCenterSelected;
                }


                DataTable dtTemp = null;

                Manager.Table = TzTable.CostCenter;
                Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterFrnFilter.Method;
                Manager.Criteria.Add(TzCostCenterFilter.CostCenterID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtTemp);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (Convert.ToBoolean(dtTemp.Rows[0]["isMethod"]))
                {
                    return TzCommandError.CostMethodIsMethod;
                }

                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID;
                Manager.Criteria.Add(TzCostCenterMethodFilter.ChildCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                {
                    return TzCommandError.CostMethodCirculate;
                }
                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID;
                Manager.Criteria.Add(TzCostCenterMethodFilter.ChildCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue);
                Manager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                {
                    return TzCommandError.CostMethodExist;
                }

                Manager.Table = TzTable.CostCenterMethod;
                Manager.DataRow = row;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID | TzCostCenterMethodFilter.Percentage;
                Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.ChildCostCenter | TzCostCenterMethodFrnFilter.MasterCostCenter;

                errorResult = Manager.dbInsert(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }
            }

            ds_out.Tables.Add(dtCostCenter);
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Method to delete a cost center method
        /// </summary>
        internal TzCommandError DeleteCostCenterMethod()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new object[] { "costCenterMethodID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }


            DataTable dtCostCenter = ds_in.Tables["CostCenterMethod"];
            int costCenterMethodID = (int)dtCostCenter.Rows[0]["costCenterMethodID"];

            TzDBManager Manager = new TzDBManager(this, false)
            {
                Table = TzTable.CostCenterMethod,
                Criteria = { { TzCostCenterMethodFilter.CostCenterMethodID, TzSQLOperator.Equal, costCenterMethodID } }
            };

            errorResult = Manager.dbDelete();

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            ds_out.Tables.Add(dtCostCenter.Copy());

            return TzCommandError.NoError;
        }

        // GetCostCenterTable (drei Formen): nach slib/bll/Client/CTZNetClient.CostCenter.cs verschoben

        /// <summary>
        /// Method to retrieve chilld CostCenter by CostCenter group.
        /// </summary>
        /// <param name="costCenterID">the CostCenter</param>
        /// <returns>a list of childs</returns>
        internal TzCommandError GetCostCenterGroupItems(int costCenterID, out List<int> childCostCenters)
        {
            var ids = new List<int>();
            ids.Add(costCenterID);
            childCostCenters = new List<int>();
            Dictionary<int, List<int>> values;

            var error = GetCostCenterGroupItems(ids, out values);
            if (error != TzCommandError.NoError)
            {
                return error;
            }

            childCostCenters = values[costCenterID];

            return TzCommandError.NoError;
        }

        // GetCostCenterGroupItems(List<int>, ...) und GetChilds: nach TzNetClient.CostCenterGroups.cs verschoben

        #region COACounter


        internal TzCommandError bllGetCOACounter()
        {
            

            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = CheckOnInputValues(ds_in, "CounterDetail", 1, new object[] { "counterFID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            var counterFid = (int)ds_in.Tables["CounterDetail"].Rows[0]["counterFID"];

            TzDBManager Manager = new TzDBManager(this, TzTable.CounterDetail);
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzCounterDetailFilter.CounterFID, TzSQLOperator.Equal, counterFid);

            DataTable dtCounter = null;

            errorResult = Manager.dbSelect(out dtCounter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            AddOutTable(dtCounter);

            return errorResult;
        }
        #endregion
    }
}
